using System;
using System.IO;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Rebex.Net
{
	public partial class Imap : NetworkSession, RVO, IDisposable
	{
		public ImapMessageCollection Search(params ImapSearchParameter[] parameters)
		{
			return Search(ImapMessageSet.A, ImapListFields.Envelope, parameters);
		}
		
		private byte[] FetchMessageData(int sequenceNumber, int fetchMode, long offset, int length)
		{
			ImapMessageSet set = ImapMessageSet.I(sequenceNumber);
			
			ImapMessageCollection messages = FWC(set, fetchMode, false, offset, length);
			
			ImapMessageInfo info = messages.Find(sequenceNumber);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			byte[] data;
			if (fetchMode == ZO) {
				data = info.RawHeaders;
			} else {
				data = info.RawMessage;
			}
			if (data == null) {
				throw new ImapException("No message data found in response.", ImapExceptionStatus.OperationFailure);
			}
			return data;
		}
		
		private byte[] FetchMessageData(string uniqueId, int fetchMode, long offset, int length)
		{
			ImapMessageSet set = ImapMessageSet.I(uniqueId);
			
			ImapMessageCollection messages = FWC(set, fetchMode, false, offset, length);
			
			ImapMessageInfo info = messages.Find(uniqueId);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			byte[] data;
			if (fetchMode == ZO) {
				data = info.RawHeaders;
			} else {
				data = info.RawMessage;
			}
			if (data == null) {
				throw new ImapException("No message data found in response.", ImapExceptionStatus.OperationFailure);
			}
			
			return data;
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(int sequenceNumber, System.IO.Stream output, long remoteOffset, int length)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			if (remoteOffset < 0L) {
				throw new ArgumentOutOfRangeException("remoteOffset", remoteOffset, "Argument is out of range of valid values.");
			}
			
			return DownloadMessage(sequenceNumber, output, remoteOffset, length);
		}
		
		private long DownloadMessage(int sequenceNumber, System.IO.Stream output, long offset, int length)
		{
			byte[] data = FetchMessageData(sequenceNumber, VO, offset, length);
			output.Write(data, 0, data.Length);
			
			return data.Length;
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(string uniqueId, System.IO.Stream output, long remoteOffset, int length)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			if (remoteOffset < 0L) {
				throw new ArgumentOutOfRangeException("remoteOffset", remoteOffset, "Argument is out of range of valid values.");
			}
			
			return DownloadMessage(uniqueId, output, remoteOffset, length);
		}
		
		private long DownloadMessage(string uniqueId, System.IO.Stream output, long offset, int length)
		{
			byte[] data = FetchMessageData(uniqueId, VO, offset, length);
			output.Write(data, 0, data.Length);
			
			return data.Length;
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(int sequenceNumber, System.IO.Stream output)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			return DownloadMessage(sequenceNumber, output, -1, -1);
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(string uniqueId, System.IO.Stream output)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			return DownloadMessage(uniqueId, output, -1, -1);
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(int sequenceNumber, string fileName, long remoteOffset, int length)
		{
			if (fileName == null) {
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0) {
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}
			if (remoteOffset < 0L) {
				throw new ArgumentOutOfRangeException("remoteOffset", remoteOffset, "Argument is out of range of valid values.");
			}
			
			ImapMessageSet.Z(sequenceNumber);
			
			return DownloadMessage(sequenceNumber, fileName, remoteOffset, length);
		}
		
		private long DownloadMessage(int sequenceNumber, string fileName, long offset, int length)
		{
			System.IO.Stream stream = YK.N(fileName, new YK.WK(AB));
			try
			{
				return DownloadMessage(sequenceNumber, stream, offset, length);
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(string uniqueId, string fileName, long remoteOffset, int length)
		{
			if (fileName == null) {
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0) {
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}
			if (remoteOffset < 0L) {
				throw new ArgumentOutOfRangeException("remoteOffset", remoteOffset, "Argument is out of range of valid values.");
			}
			
			ImapMessageSet.Z(uniqueId);
			
			return DownloadMessage(uniqueId, fileName, remoteOffset, length);
		}
		
		private long DownloadMessage(string uniqueId, string fileName, long offset, int length)
		{
			using (System.IO.Stream stream = YK.N(fileName, new YK.WK(AB)))
			{
				return DownloadMessage(uniqueId, stream, offset, length);
			}
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(int sequenceNumber, string fileName)
		{
			if (fileName == null) {
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0) {
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}
			ImapMessageSet.Z(sequenceNumber);
			
			return DownloadMessage(sequenceNumber, fileName);
		}
		
		private long DownloadMessage(int sequenceNumber, string fileName)
		{
			System.IO.Stream stream = YK.N(fileName, new YK.WK(AB));
			try
			{
				return GetMessage(sequenceNumber, stream);
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}
		 /// <returns>
		 /// Size of the downloaded message.
		 /// </returns>
		[EQ]
		public long GetMessage(string uniqueId, string fileName)
		{
			if (fileName == null) {
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0) {
				throw new ArgumentException("Path cannot be empty.", "fileName");
			}
			
			ImapMessageSet.Z(uniqueId);
			
			return DownloadMessage(uniqueId, fileName);
		}
		
		private long DownloadMessage(string uniqueId, string fileName)
		{
			System.IO.Stream stream = YK.N(fileName, new YK.WK(AB));
			try
			{
				return DownloadMessage(uniqueId, stream, -1, -1);
			}
			finally
			{
				if (stream != null)
				{
					stream.Dispose();
				}
			}
		}
		[EQ]
		public Rebex.Mime.MimeMessage GetMimeMessage(int sequenceNumber)
		{
			return DownloadMimeMessage(sequenceNumber);
		}
		
		private Rebex.Mime.MimeMessage DownloadMimeMessage(int sequenceNumber)
		{
			byte[] data = FetchMessageData(sequenceNumber, VO, -1, -1);
			System.IO.MemoryStream input = new System.IO.MemoryStream(data);
			
			Rebex.Mime.MimeMessage message = new Rebex.Mime.MimeMessage();
			if (Settings.IgnoreUnparsableHeaders) {
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableHeaders;
			}
			if (Settings.IgnoreUnparsableSignatures) {
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableSignatures;
			}
			
			message.Load(input);
			return message;
		}
		[EQ]
		public Rebex.Mime.MimeMessage GetMimeMessage(string uniqueId)
		{
			return DownloadMimeMessage(uniqueId);
		}
		
		private Rebex.Mime.MimeMessage DownloadMimeMessage(string uniqueId)
		{
			byte[] data = FetchMessageData(uniqueId, VO, -1, -1);
			
			System.IO.MemoryStream input = new System.IO.MemoryStream(data);
			
			Rebex.Mime.MimeMessage message = new Rebex.Mime.MimeMessage();
			if (Settings.IgnoreUnparsableHeaders) {
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableHeaders;
			}
			if (Settings.IgnoreUnparsableSignatures) {
				message.Options |= Rebex.Mime.MimeOptions.IgnoreUnparsableSignatures;
			}
			message.Load(input);
			
			return message;
		}
		[EQ]
		public Rebex.Mail.MailMessage GetMailMessage(int sequenceNumber)
		{
			return DownloadMailMessage(sequenceNumber);
		}
		
		private Rebex.Mail.MailMessage DownloadMailMessage(int sequenceNumber)
		{
			Rebex.Mime.MimeMessage mime = GetMimeMessage(sequenceNumber);
			
			return new Rebex.Mail.MailMessage(mime);
		}
		[EQ]
		public Rebex.Mail.MailMessage GetMailMessage(string uniqueId)
		{
			return DownloadMailMessage(uniqueId);
		}
		
		private Rebex.Mail.MailMessage DownloadMailMessage(string uniqueId)
		{
			Rebex.Mime.MimeMessage mime = GetMimeMessage(uniqueId);
			
			return new Rebex.Mail.MailMessage(mime);
		}
		 /// <returns>
		 /// Size of the message headers.
		 /// </returns>
		[EQ]
		public long GetMessageHeaders(int sequenceNumber, System.IO.Stream output)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			
			return DownloadMessageHeaders(sequenceNumber, output);
		}
		
		private long DownloadMessageHeaders(int sequenceNumber, System.IO.Stream output)
		{
			byte[] data = FetchMessageData(sequenceNumber, ZO, -1, -1);
			output.Write(data, 0, data.Length);
			
			return data.Length;
		}
		 /// <returns>
		 /// Size of the message headers.
		 /// </returns>
		[EQ]
		public long GetMessageHeaders(string uniqueId, System.IO.Stream output)
		{
			if (output == null) {
				throw new ArgumentNullException("output");
			}
			if (!output.CanWrite) {
				throw new IOException("Stream is not writable.");
			}
			
			return DownloadMessageHeaders(uniqueId, output);
		}
		
		private long DownloadMessageHeaders(string uniqueId, System.IO.Stream output)
		{
			byte[] data = FetchMessageData(uniqueId, ZO, -1, -1);
			output.Write(data, 0, data.Length);
			
			return data.Length;
		}
		[EQ]
		public byte[] GetMessagePart(int sequenceNumber, string partId)
		{
			ImapMessageSet set = ImapMessageSet.I(sequenceNumber);
			return DownloadMessagePart(set, partId, null, false);
		}
		[EQ]
		public byte[] GetMessagePart(string uniqueId, string partId)
		{
			ImapMessageSet set = ImapMessageSet.I(uniqueId);
			
			return DownloadMessagePart(set, partId, null, false);
		}
		[EQ(IgnoreReturnType = true)]
		public void GetMessagePart(int sequenceNumber, string partId, System.IO.Stream output)
		{
			ImapMessageSet set = ImapMessageSet.I(sequenceNumber);
			
			DownloadMessagePart(set, partId, output, true);
		}
		[EQ(IgnoreReturnType = true)]
		public void GetMessagePart(string uniqueId, string partId, System.IO.Stream output)
		{
			ImapMessageSet set = ImapMessageSet.I(uniqueId);
			
			DownloadMessagePart(set, partId, output, true);
		}
		
		private byte[] DownloadMessagePart(ImapMessageSet set, string partId, System.IO.Stream output, bool throwOnError)
		{
			System.IO.MemoryStream buffer;
			
			if (output == null) {
				buffer = new System.IO.MemoryStream();
				output = buffer;
			} else {
				buffer = null;
			}
			if (!RWC(set, partId, false, output)) {
				if (throwOnError) {
					throw new ImapException("Error while downloading message part.", ImapExceptionStatus.OperationFailure);
				}
				return null;
			}
			
			if (buffer != null) {
				return buffer.ToArray();
			}
			return null;
		}
		public string StoreMessage(string folder, Rebex.Mime.MimeMessage message)
		{
			return StoreMessage(folder, message, ImapMessageFlags.None, null);
		}
		public string StoreMessage(string folder, Rebex.Mail.MailMessage message)
		{
			return StoreMessage(folder, message, ImapMessageFlags.None, null);
		}
		public string StoreMessage(string folder, string from, string to, string subject, string body)
		{
			return StoreMessage(folder, from, to, subject, body, ImapMessageFlags.None, null);
		}
		public string StoreMessage(string folder, System.IO.Stream input)
		{
			return StoreMessage(folder, input, ImapMessageFlags.None, null);
		}
		public string StoreMessage(string folder, string path)
		{
			return StoreMessage(folder, path, ImapMessageFlags.None, null);
		}
		[EQ]
		public string StoreMessage(string folder, Rebex.Mime.MimeMessage message, ImapMessageFlags flags)
		{
			return StoreMessage(folder, message, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public string StoreMessage(string folder, Rebex.Mail.MailMessage message, ImapMessageFlags flags)
		{
			return StoreMessage(folder, message, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public string StoreMessage(string folder, string from, string to, string subject, string body, ImapMessageFlags flags)
		{
			return StoreMessage(folder, from, to, subject, body, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public string StoreMessage(string folder, System.IO.Stream input, ImapMessageFlags flags)
		{
			return StoreMessage(folder, input, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public string StoreMessage(string folder, string path, ImapMessageFlags flags)
		{
			return StoreMessage(folder, path, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public string StoreRawMessage(string folder, System.IO.Stream input, ImapMessageFlags flags, Rebex.Mime.Headers.MailDateTime internalDate)
		{
			return StoreRawMessage(folder, input, flags, internalDate, null);
		}
		[EQ]
		public ImapMessageCollection GetMessageList(ImapMessageSet messageSet, ImapListFields fields)
		{
			if (fields == 0) {
				throw new ArgumentException("No fields specified.", "fields");
			}
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}
			return ListMessages(messageSet, fields);
		}
		public ImapMessageCollection GetMessageList(ImapMessageSet messageSet)
		{
			if (messageSet == null) {
				throw new ArgumentNullException("messageSet");
			}
			return ListMessages(messageSet, ImapListFields.Envelope);
		}
		[EQ]
		public ImapMessageCollection GetMessageList(ImapListFields fields)
		{
			if (fields == 0) {
				throw new ArgumentException("No fields specified.", "fields");
			}
			return ListMessages(ImapMessageSet.A, fields);
		}
		public ImapMessageCollection GetMessageList()
		{
			return ListMessages(ImapMessageSet.A, ImapListFields.Envelope);
		}
		
		private ImapMessageCollection ListMessages(ImapMessageSet set, ImapListFields fields)
		{
			ImapMessageCollection messages = FWC(set, (int)fields, true, 0L, -1);
			
			messages.N(fields);
			return messages;
		}
		[EQ]
		public ImapMessageInfo GetMessageInfo(int sequenceNumber, ImapListFields fields)
		{
			return FetchMessageInfo(sequenceNumber, fields);
		}
		
		private ImapMessageInfo FetchMessageInfo(int sequenceNumber, ImapListFields fields)
		{
			ImapMessageCollection messages = FWC(ImapMessageSet.I(sequenceNumber), (int)fields, false, 0L, -1);
			
			ImapMessageInfo info = messages.Find(sequenceNumber);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			info.D(fields);
			
			return info;
		}
		[EQ]
		public ImapMessageInfo GetMessageInfo(string uniqueId, ImapListFields fields)
		{
			return FetchMessageInfo(uniqueId, fields);
		}
		
		private ImapMessageInfo FetchMessageInfo(string uniqueId, ImapListFields fields)
		{
			ImapMessageCollection messages = FWC(ImapMessageSet.I(uniqueId), (int)fields, false, 0L, -1);
			
			ImapMessageInfo info = messages.Find(uniqueId);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			info.D(fields);
			
			return info;
		}
		[EQ(OldStyleOnly = true)]
		public void SetMessageFlags(ImapMessageSet messageSet, ImapFlagAction action, ImapMessageFlags flags)
		{
			SetMessageFlags(messageSet, action, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public void SetMessageFlags(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags)
		{
			SetMessageFlags(ImapMessageSet.I(sequenceNumber), action, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public void SetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags)
		{
			SetMessageFlags(ImapMessageSet.I(uniqueId), action, flags, null);
		}
		[EQ]
		public void SetMessageFlags(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, params string[] keywords)
		{
			SetMessageFlags(ImapMessageSet.I(sequenceNumber), action, flags, keywords);
		}
		[EQ]
		public void SetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags, params string[] keywords)
		{
			SetMessageFlags(ImapMessageSet.I(uniqueId), action, flags, keywords);
		}
		[EQ]
		public void DeleteMessage(int sequenceNumber)
		{
			XWC(ImapMessageSet.I(sequenceNumber), ImapFlagAction.Add, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void DeleteMessage(string uniqueId)
		{
			XWC(ImapMessageSet.I(uniqueId), ImapFlagAction.Add, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void UndeleteMessage(int sequenceNumber)
		{
			XWC(ImapMessageSet.I(sequenceNumber), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void UndeleteMessage(string uniqueId)
		{
			XWC(ImapMessageSet.I(uniqueId), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public ImapCopyResult CopyMessage(int sequenceNumber, string destinationFolder)
		{
			return CopyMessage(ImapMessageSet.I(sequenceNumber), destinationFolder);
		}
		[EQ]
		public ImapCopyResult CopyMessage(string uniqueId, string destinationFolder)
		{
			return CopyMessage(ImapMessageSet.I(uniqueId), destinationFolder);
		}
		public ImapFolder CurrentFolder {
			get {
				lock (HC) {
					this.DU();
					return DA;
				}
			}
		}
		public Proxy Proxy {
			get {
				lock (HC) {
					if (Z == null) {
						
						Z = new Proxy();
					}
					
					return Z as Proxy;
				}
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				lock (HC) {
					Z = value;
				}
			}
		}
		public void SetSocketFactory(ISocketFactory factory)
		{
			CG();
			
			Z = factory;
			JH();
		}
		public System.Text.Encoding Encoding {
			get {
				return RC;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				lock (HC) {
					RC = value;
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("Options property is obsolete. Please use Settings property instead.", false)]
		public ImapOptions Options {
			get {
				return T.MW();
			}
			set {
				if (T.ZW > 1) {
					throw new InvalidOperationException("Invalid call of old API. Use the Settings properties instead.");
				}
				lock (HC) {
					T.DY(value);
				}
			}
		}
		public ImapSettings Settings {
			get {
				return T;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value", "Value cannot be null.");
				}
				lock (HC) {
					T = value;
					T.ZW++;
				}
			}
		}
		SslSettings RVO.UK {
			get {
				return Settings;
			}
		}
		public ImapExtensions SupportedExtensions {
			get {
				lock (HC) {
					this.DU();
					return LW;
				}
			}
		}
		public ImapExtensions EnabledExtensions {
			get {
				return PC;
			}
			set {
				lock (HC) {
					PC = value;
				}
			}
		}
		public ImapAuthentication[] GetSupportedAuthenticationMethods()
		{
			lock (HC) {
				this.DU();
				return XO;
			}
		}
		public bool IsSecured {
			get {
				lock (HC) {
					this.DU();
					return WY;
				}
			}
		}
		public TlsSocket TlsSocket {
			get {
				lock (HC) {
					this.DU();
					return this.IO.YC;
				}
			}
		}
		public int Timeout {
			get {
				return I;
			}
			set {
				if (value < -1) {
					throw new ArgumentOutOfRangeException("value", value, "Timeout is out of range of valid values.");
				}
				if (value < 1) {
					value = -1;
				} else if (value < 1000) {
					value = 1000;
				}
				lock (HC) {
					I = value;
				}
			}
		}
		public int AbortTimeout {
			get {
				return ZC;
			}
			set {
				if (value < 1000) {
					value = 1000;
				}
				lock (HC) {
					ZC = value;
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ImapState State {
			get {
				return OW;
			}
		}
		public System.Net.EndPoint LocalEndPoint {
			get {
				lock (HC) {
					this.DU();
					return this.IO.DC;
				}
			}
		}
		public System.Net.EndPoint RemoteEndPoint {
			get {
				lock (HC) {
					this.DU();
					return this.IO.WC;
				}
			}
		}
		public override bool IsConnected {
			get {
				return KW;
			}
		}
		public override bool IsAuthenticated {
			get {
				return A;
			}
		}
		public bool ClearTextLoginDisabled {
			get {
				return MO;
			}
		}
		public bool IsBusy {
			get {
				return TW;
			}
		}
		public static System.Version Version
		{
			get
			{
				return LQ.I(typeof(Imap));
			}
		}
		
		private static object GN(object target, System.Enum method, object[] args)
		{
			Imap imap = (Imap)target;
			
			PTO operation = (PTO)method;
			
			switch (operation) {
				case PTO.D:
					return imap.VCC((string)args[0], (object[])args[1]);
				case PTO.C:
					return imap.LG((string)args[0], (int)args[1], (TlsParameters)args[2], (SslMode)args[3]);
				case PTO.O:
					return imap.NG();
				case PTO.A:
					imap.PP((TlsParameters)args[0]);
					return null;
				case PTO.T:
					imap.EG((ImapAuthentication)args[0]);
					return null;
				case PTO.J:
					imap.EG((GssApiProvider)args[0]);
					return null;
				case PTO.R:
					imap.EG((string)args[0], (string)args[1], (ImapAuthentication)args[2]);
					return null;
				case PTO.Q:
					return imap.ZWC((int)args[0]);
				case PTO.U:
					return imap.AL((string)args[0]);
				case PTO.L:
					return imap.GL((string)args[0], (ImapFolderListMode)args[1], (bool)args[2]);
				case PTO.N:
					imap.HWC((bool)args[0]);
					return null;
				case PTO.V:
					imap.PWC((string)args[0], (bool)args[1]);
					return null;
				case PTO.Z:
					return imap.RL((string)args[0]);
				case PTO.I:
					imap.IWC();
					return null;
				case PTO.B:
					imap.BWC((ImapMessageSet)args[0]);
					return null;
				case PTO.M:
					return imap.OL((ImapMessageSet)args[0], (ImapListFields)args[1], (ImapSearchParameter[])args[2]);
				case PTO.DC:
					imap.XWC((ImapMessageSet)args[0], (ImapFlagAction)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
					return null;
				case PTO.WC:
					return imap.MWC((ImapMessageSet)args[0], (string)args[1]);
				case PTO.YC:
					return imap.EL((string)args[0], (Rebex.Mime.MimeMessage)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case PTO.OC:
					return imap.EL((string)args[0], (Rebex.Mail.MailMessage)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case PTO.AC:
					return imap.EL((string)args[0], (string)args[1], (string)args[2], (string)args[3], (string)args[4], (ImapMessageFlags)args[5], (string[])args[6]);
				case PTO.TC:
					return imap.EL((string)args[0], (System.IO.Stream)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case PTO.JC:
					return imap.DYC((string)args[0], (System.IO.Stream)args[1], (ImapMessageFlags)args[2], (Rebex.Mime.Headers.MailDateTime)args[3], (string[])args[4]);
				case PTO.RC:
					return imap.EL((string)args[0], (string)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case PTO.QC:
					imap.CF((string)args[0], (object[])args[1]);
					return null;
				case PTO.KC:
					return imap.WF();
				case PTO.UC:
					return imap.DownloadMessage((int)args[0], (System.IO.Stream)args[1], (long)args[2], (int)args[3]);
				case PTO.GC:
					return imap.DownloadMessage((string)args[0], (System.IO.Stream)args[1], (long)args[2], (int)args[3]);
				case PTO.LC:
					return imap.DownloadMessage((int)args[0], (string)args[1], (long)args[2], (int)args[3]);
				case PTO.NC:
					return imap.DownloadMessage((string)args[0], (string)args[1], (long)args[2], (int)args[3]);
				case PTO.EC:
					return imap.DownloadMessage((int)args[0], (string)args[1]);
				case PTO.SC:
					return imap.DownloadMessage((string)args[0], (string)args[1]);
				case PTO.VC:
					return imap.DownloadMimeMessage((int)args[0]);
				case PTO.ZC:
					return imap.DownloadMimeMessage((string)args[0]);
				case PTO.HC:
					return imap.DownloadMailMessage((int)args[0]);
				case PTO.PC:
					return imap.DownloadMailMessage((string)args[0]);
				case PTO.IC:
					return imap.DownloadMessageHeaders((int)args[0], (System.IO.Stream)args[1]);
				case PTO.BC:
					return imap.DownloadMessageHeaders((string)args[0], (System.IO.Stream)args[1]);
				case PTO.FC:
					return imap.DownloadMessagePart((ImapMessageSet)args[0], (string)args[1], (System.IO.Stream)args[2], (bool)args[3]);
				case PTO.XC:
					return imap.ListMessages((ImapMessageSet)args[0], (ImapListFields)args[1]);
				case PTO.MC:
					return imap.FetchMessageInfo((int)args[0], (ImapListFields)args[1]);
				case PTO.DW:
					return imap.FetchMessageInfo((string)args[0], (ImapListFields)args[1]);
				default:
					throw new InvalidOperationException("Invalid asynchronous method.");
			}
		}
		
		private static Task<TResult> LN<TResult, TSource>(Imap imap, PTO method, ITO<TResult, TSource> converter, object state, params object[] args)
		{
			BTO<TResult, TSource> operation = new BTO<TResult, TSource>();
			operation.O = imap;
			operation.A = method;
			operation.T = converter;
			operation.D = new TaskCompletionSource<TResult>(state);
			
			operation.C = KG(operation.O, operation.A);
			System.AsyncCallback callback = new System.AsyncCallback(operation.J);
			
			JG(true, operation.O, operation.A, callback, state, args);
			
			return operation.D.Task;
		}
		
		private static Task<TResult> LN<TResult>(Imap imap, PTO method, object state, params object[] args)
		{
			return LN<TResult, TResult>(imap, method, null, state, args);
		}
		
		internal System.IAsyncResult NN(string serverName, System.AsyncCallback callback, object state)
		{
			return XF(serverName, DefaultPort, null, SslMode.None, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, object state = null)
		{
			return MF(serverName, DefaultPort, null, SslMode.None, state);
		}
		
		internal System.IAsyncResult NN(string serverName, int serverPort, System.AsyncCallback callback, object state)
		{
			return XF(serverName, serverPort, null, SslMode.None, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, int serverPort, object state = null)
		{
			return MF(serverName, serverPort, null, SslMode.None, state);
		}
		
		[Browsable(false)]
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal System.IAsyncResult NN(string serverName, int serverPort, TlsParameters parameters, ImapSecurity security, System.AsyncCallback callback, object state)
		{
			return XF(serverName, serverPort, parameters, (SslMode)security, callback, state);
		}
		
		internal System.IAsyncResult NN(string serverName, SslMode security, System.AsyncCallback callback, object state)
		{
			return XF(serverName, 0, null, security, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, SslMode security, object state = null)
		{
			return MF(serverName, 0, null, security, state);
		}
		
		internal System.IAsyncResult NN(string serverName, int serverPort, SslMode security, System.AsyncCallback callback, object state)
		{
			return XF(serverName, serverPort, null, security, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, int serverPort, SslMode security, object state = null)
		{
			return MF(serverName, serverPort, null, security, state);
		}
		
		internal string EN(System.IAsyncResult asyncResult)
		{
			return DX(asyncResult, "Connect");
		}
	}
}
