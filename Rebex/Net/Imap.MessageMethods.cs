using System;
using System.IO;
using System.ComponentModel;
using System.Threading.Tasks;

namespace Rebex.Net
{
	public partial class Imap : NetworkSession, ISslNetworkSession, IDisposable
	{
		public ImapMessageCollection Search(params ImapSearchParameter[] parameters)
		{
			return Search(ImapMessageSet.All, ImapListFields.Envelope, parameters);
		}
		
		private byte[] FetchMessageData(int sequenceNumber, int fetchMode, long offset, int length)
		{
			ImapMessageSet set = ImapMessageSet.FromSequenceNumber(sequenceNumber);
			
			ImapMessageCollection messages = _GetMessageList(set, fetchMode, false, offset, length);
			
			ImapMessageInfo info = messages.Find(sequenceNumber);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			byte[] data;
			if (fetchMode == FetchHeaders) {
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
			ImapMessageSet set = ImapMessageSet.FromUniqueId(uniqueId);
			
			ImapMessageCollection messages = _GetMessageList(set, fetchMode, false, offset, length);
			
			ImapMessageInfo info = messages.Find(uniqueId);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			byte[] data;
			if (fetchMode == FetchHeaders) {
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
			byte[] data = FetchMessageData(sequenceNumber, FetchMessage, offset, length);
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
			byte[] data = FetchMessageData(uniqueId, FetchMessage, offset, length);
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
			
			ImapMessageSet.CheckSequenceNumber(sequenceNumber);
			
			return DownloadMessage(sequenceNumber, fileName, remoteOffset, length);
		}
		
		private long DownloadMessage(int sequenceNumber, string fileName, long offset, int length)
		{
			System.IO.Stream stream = FileHelper.CreateFile(fileName, CreateFileException);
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
			
			ImapMessageSet.CheckUniqueId(uniqueId);
			
			return DownloadMessage(uniqueId, fileName, remoteOffset, length);
		}
		
		private long DownloadMessage(string uniqueId, string fileName, long offset, int length)
		{
			using (System.IO.Stream stream = FileHelper.CreateFile(fileName, CreateFileException))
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
			ImapMessageSet.CheckSequenceNumber(sequenceNumber);
			
			return DownloadMessage(sequenceNumber, fileName);
		}
		
		private long DownloadMessage(int sequenceNumber, string fileName)
		{
			System.IO.Stream stream = FileHelper.CreateFile(fileName, CreateFileException);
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
			
			ImapMessageSet.CheckUniqueId(uniqueId);
			
			return DownloadMessage(uniqueId, fileName);
		}
		
		private long DownloadMessage(string uniqueId, string fileName)
		{
			System.IO.Stream stream = FileHelper.CreateFile(fileName, CreateFileException);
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
			byte[] data = FetchMessageData(sequenceNumber, FetchMessage, -1, -1);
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
			byte[] data = FetchMessageData(uniqueId, FetchMessage, -1, -1);
			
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
			byte[] data = FetchMessageData(sequenceNumber, FetchHeaders, -1, -1);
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
			byte[] data = FetchMessageData(uniqueId, FetchHeaders, -1, -1);
			output.Write(data, 0, data.Length);
			
			return data.Length;
		}
		[EQ]
		public byte[] GetMessagePart(int sequenceNumber, string partId)
		{
			ImapMessageSet set = ImapMessageSet.FromSequenceNumber(sequenceNumber);
			return DownloadMessagePart(set, partId, null, false);
		}
		[EQ]
		public byte[] GetMessagePart(string uniqueId, string partId)
		{
			ImapMessageSet set = ImapMessageSet.FromUniqueId(uniqueId);
			
			return DownloadMessagePart(set, partId, null, false);
		}
		[EQ(IgnoreReturnType = true)]
		public void GetMessagePart(int sequenceNumber, string partId, System.IO.Stream output)
		{
			ImapMessageSet set = ImapMessageSet.FromSequenceNumber(sequenceNumber);
			
			DownloadMessagePart(set, partId, output, true);
		}
		[EQ(IgnoreReturnType = true)]
		public void GetMessagePart(string uniqueId, string partId, System.IO.Stream output)
		{
			ImapMessageSet set = ImapMessageSet.FromUniqueId(uniqueId);
			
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
			if (!SaveMessagePart(set, partId, false, output)) {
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
			return ListMessages(ImapMessageSet.All, fields);
		}
		public ImapMessageCollection GetMessageList()
		{
			return ListMessages(ImapMessageSet.All, ImapListFields.Envelope);
		}
		
		private ImapMessageCollection ListMessages(ImapMessageSet set, ImapListFields fields)
		{
			ImapMessageCollection messages = _GetMessageList(set, (int)fields, true, 0L, -1);
			
			messages.CleanFlags(fields);
			return messages;
		}
		[EQ]
		public ImapMessageInfo GetMessageInfo(int sequenceNumber, ImapListFields fields)
		{
			return FetchMessageInfo(sequenceNumber, fields);
		}
		
		private ImapMessageInfo FetchMessageInfo(int sequenceNumber, ImapListFields fields)
		{
			ImapMessageCollection messages = _GetMessageList(ImapMessageSet.FromSequenceNumber(sequenceNumber), (int)fields, false, 0L, -1);
			
			ImapMessageInfo info = messages.Find(sequenceNumber);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			info.CleanupInvalidFields(fields);
			
			return info;
		}
		[EQ]
		public ImapMessageInfo GetMessageInfo(string uniqueId, ImapListFields fields)
		{
			return FetchMessageInfo(uniqueId, fields);
		}
		
		private ImapMessageInfo FetchMessageInfo(string uniqueId, ImapListFields fields)
		{
			ImapMessageCollection messages = _GetMessageList(ImapMessageSet.FromUniqueId(uniqueId), (int)fields, false, 0L, -1);
			
			ImapMessageInfo info = messages.Find(uniqueId);
			if (info == null) {
				throw new ImapException("Message not found.", ImapExceptionStatus.OperationFailure);
			}
			
			info.CleanupInvalidFields(fields);
			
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
			SetMessageFlags(ImapMessageSet.FromSequenceNumber(sequenceNumber), action, flags, null);
		}
		[EQ(OldStyleOnly = true)]
		public void SetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags)
		{
			SetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), action, flags, null);
		}
		[EQ]
		public void SetMessageFlags(int sequenceNumber, ImapFlagAction action, ImapMessageFlags flags, params string[] keywords)
		{
			SetMessageFlags(ImapMessageSet.FromSequenceNumber(sequenceNumber), action, flags, keywords);
		}
		[EQ]
		public void SetMessageFlags(string uniqueId, ImapFlagAction action, ImapMessageFlags flags, params string[] keywords)
		{
			SetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), action, flags, keywords);
		}
		[EQ]
		public void DeleteMessage(int sequenceNumber)
		{
			_SetMessageFlags(ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Add, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void DeleteMessage(string uniqueId)
		{
			_SetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Add, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void UndeleteMessage(int sequenceNumber)
		{
			_SetMessageFlags(ImapMessageSet.FromSequenceNumber(sequenceNumber), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public void UndeleteMessage(string uniqueId)
		{
			_SetMessageFlags(ImapMessageSet.FromUniqueId(uniqueId), ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}
		[EQ]
		public ImapCopyResult CopyMessage(int sequenceNumber, string destinationFolder)
		{
			return CopyMessage(ImapMessageSet.FromSequenceNumber(sequenceNumber), destinationFolder);
		}
		[EQ]
		public ImapCopyResult CopyMessage(string uniqueId, string destinationFolder)
		{
			return CopyMessage(ImapMessageSet.FromUniqueId(uniqueId), destinationFolder);
		}
		public ImapFolder CurrentFolder {
			get {
				lock (callLock) {
					this.CheckConnection();
					return currentFolder;
				}
			}
		}
		public Proxy Proxy {
			get {
				lock (callLock) {
					if (socketFactory == null) {
						
						socketFactory = new Proxy();
					}
					
					return socketFactory as Proxy;
				}
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				lock (callLock) {
					socketFactory = value;
				}
			}
		}
		public void SetSocketFactory(ISocketFactory factory)
		{
			BeginCall();
			
			socketFactory = factory;
			EndCall();
		}
		public System.Text.Encoding Encoding {
			get {
				return encoding;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				lock (callLock) {
					encoding = value;
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		[Obsolete("Options property is obsolete. Please use Settings property instead.", false)]
		public ImapOptions Options {
			get {
				return settings.GetOptions();
			}
			set {
				if (settings._version > 1) {
					throw new InvalidOperationException("Invalid call of old API. Use the Settings properties instead.");
				}
				lock (callLock) {
					settings.SetOptions(value);
				}
			}
		}
		public ImapSettings Settings {
			get {
				return settings;
			}
			set {
				if (value == null) {
					throw new ArgumentNullException("value", "Value cannot be null.");
				}
				lock (callLock) {
					settings = value;
					settings._version++;
				}
			}
		}
		SslSettings ISslNetworkSession.Settings {
			get {
				return Settings;
			}
		}
		public ImapExtensions SupportedExtensions {
			get {
				lock (callLock) {
					this.CheckConnection();
					return extensions;
				}
			}
		}
		public ImapExtensions EnabledExtensions {
			get {
				return enabledExtensions;
			}
			set {
				lock (callLock) {
					enabledExtensions = value;
				}
			}
		}
		public ImapAuthentication[] GetSupportedAuthenticationMethods()
		{
			lock (callLock) {
				this.CheckConnection();
				return infoSupportedAuthentication;
			}
		}
		public bool IsSecured {
			get {
				lock (callLock) {
					this.CheckConnection();
					return secured;
				}
			}
		}
		public TlsSocket TlsSocket {
			get {
				lock (callLock) {
					this.CheckConnection();
					return this.writer.TlsSocket;
				}
			}
		}
		public int Timeout {
			get {
				return timeout;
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
				lock (callLock) {
					timeout = value;
				}
			}
		}
		public int AbortTimeout {
			get {
				return abortTimeout;
			}
			set {
				if (value < 1000) {
					value = 1000;
				}
				lock (callLock) {
					abortTimeout = value;
				}
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public ImapState State {
			get {
				return state;
			}
		}
		public System.Net.EndPoint LocalEndPoint {
			get {
				lock (callLock) {
					this.CheckConnection();
					return this.writer.LocalEndPoint;
				}
			}
		}
		public System.Net.EndPoint RemoteEndPoint {
			get {
				lock (callLock) {
					this.CheckConnection();
					return this.writer.RemoteEndPoint;
				}
			}
		}
		public override bool IsConnected {
			get {
				return connected;
			}
		}
		public override bool IsAuthenticated {
			get {
				return loginDone;
			}
		}
		public bool ClearTextLoginDisabled {
			get {
				return clearTextLoginDisabled;
			}
		}
		public bool IsBusy {
			get {
				return pending;
			}
		}
		public static System.Version Version
		{
			get
			{
				return ComponentInfo.GetVersion(typeof(Imap));
			}
		}
		
		private static object ExecuteCall(object target, System.Enum method, object[] args)
		{
			Imap imap = (Imap)target;
			
			AsyncMethod operation = (AsyncMethod)method;
			
			switch (operation) {
				case AsyncMethod.WriteCommand:
					return imap.Write((string)args[0], (object[])args[1]);
				case AsyncMethod.Connect:
					return imap.ConnectCore((string)args[0], (int)args[1], (TlsParameters)args[2], (SslMode)args[3]);
				case AsyncMethod.Disconnect:
					return imap.DisconnectInternal();
				case AsyncMethod.Secure:
					imap.SecureInternal((TlsParameters)args[0]);
					return null;
				case AsyncMethod.Login:
					imap.LoginCore((ImapAuthentication)args[0]);
					return null;
				case AsyncMethod.LoginWithGssApi:
					imap.LoginCore((GssApiProvider)args[0]);
					return null;
				case AsyncMethod.LoginWithCredentials:
					imap.LoginCore((string)args[0], (string)args[1], (ImapAuthentication)args[2]);
					return null;
				case AsyncMethod.CheckForUpdates:
					return imap.CheckForUpdatesCore((int)args[0]);
				case AsyncMethod.FolderExists:
					return imap.FolderExistsCore((string)args[0]);
				case AsyncMethod.GetFolderList:
					return imap._GetFolderList((string)args[0], (ImapFolderListMode)args[1], (bool)args[2]);
				case AsyncMethod.UnselectFolder:
					imap._UnselectFolder((bool)args[0]);
					return null;
				case AsyncMethod.SelectFolder:
					imap._SelectFolder((string)args[0], (bool)args[1]);
					return null;
				case AsyncMethod.GetFolderInfo:
					return imap._GetFolderInfo((string)args[0]);
				case AsyncMethod.RequestCheckpoint:
					imap._RequestCheckpoint();
					return null;
				case AsyncMethod.Purge:
					imap._Purge((ImapMessageSet)args[0]);
					return null;
				case AsyncMethod.Search:
					return imap._Search((ImapMessageSet)args[0], (ImapListFields)args[1], (ImapSearchParameter[])args[2]);
				case AsyncMethod.SetMessageFlags:
					imap._SetMessageFlags((ImapMessageSet)args[0], (ImapFlagAction)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
					return null;
				case AsyncMethod.CopyMessage:
					return imap._CopyMessage((ImapMessageSet)args[0], (string)args[1]);
				case AsyncMethod.StoreMimeMessage:
					return imap._StoreMessage((string)args[0], (Rebex.Mime.MimeMessage)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case AsyncMethod.StoreMailMessage:
					return imap._StoreMessage((string)args[0], (Rebex.Mail.MailMessage)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case AsyncMethod.StoreNewMessage:
					return imap._StoreMessage((string)args[0], (string)args[1], (string)args[2], (string)args[3], (string)args[4], (ImapMessageFlags)args[5], (string[])args[6]);
				case AsyncMethod.StoreMessageFromStream:
					return imap._StoreMessage((string)args[0], (System.IO.Stream)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case AsyncMethod.StoreRawMessage:
					return imap._StoreRawMessage((string)args[0], (System.IO.Stream)args[1], (ImapMessageFlags)args[2], (Rebex.Mime.Headers.MailDateTime)args[3], (string[])args[4]);
				case AsyncMethod.StoreMessageFromFile:
					return imap._StoreMessage((string)args[0], (string)args[1], (ImapMessageFlags)args[2], (string[])args[3]);
				case AsyncMethod.SendCommand:
					imap._SendUserCommand((string)args[0], (object[])args[1]);
					return null;
				case AsyncMethod.ReadResponse:
					return imap._ReadResponse();
				case AsyncMethod.GetMessageRangeToStream:
					return imap.DownloadMessage((int)args[0], (System.IO.Stream)args[1], (long)args[2], (int)args[3]);
				case AsyncMethod.GetMessageRangeToStreamByUniqueId:
					return imap.DownloadMessage((string)args[0], (System.IO.Stream)args[1], (long)args[2], (int)args[3]);
				case AsyncMethod.GetMessageRangeToFile:
					return imap.DownloadMessage((int)args[0], (string)args[1], (long)args[2], (int)args[3]);
				case AsyncMethod.GetMessageRangeToFileByUniqueId:
					return imap.DownloadMessage((string)args[0], (string)args[1], (long)args[2], (int)args[3]);
				case AsyncMethod.GetMessageToFile:
					return imap.DownloadMessage((int)args[0], (string)args[1]);
				case AsyncMethod.GetMessageToFileByUniqueId:
					return imap.DownloadMessage((string)args[0], (string)args[1]);
				case AsyncMethod.GetMimeMessage:
					return imap.DownloadMimeMessage((int)args[0]);
				case AsyncMethod.GetMimeMessageByUniqueId:
					return imap.DownloadMimeMessage((string)args[0]);
				case AsyncMethod.GetMailMessage:
					return imap.DownloadMailMessage((int)args[0]);
				case AsyncMethod.GetMailMessageByUniqueId:
					return imap.DownloadMailMessage((string)args[0]);
				case AsyncMethod.GetMessageHeaders:
					return imap.DownloadMessageHeaders((int)args[0], (System.IO.Stream)args[1]);
				case AsyncMethod.GetMessageHeadersByUniqueId:
					return imap.DownloadMessageHeaders((string)args[0], (System.IO.Stream)args[1]);
				case AsyncMethod.GetMessagePart:
					return imap.DownloadMessagePart((ImapMessageSet)args[0], (string)args[1], (System.IO.Stream)args[2], (bool)args[3]);
				case AsyncMethod.GetMessageList:
					return imap.ListMessages((ImapMessageSet)args[0], (ImapListFields)args[1]);
				case AsyncMethod.GetMessageInfo:
					return imap.FetchMessageInfo((int)args[0], (ImapListFields)args[1]);
				case AsyncMethod.GetMessageInfoByUniqueId:
					return imap.FetchMessageInfo((string)args[0], (ImapListFields)args[1]);
				default:
					throw new InvalidOperationException("Invalid asynchronous method.");
			}
		}
		
		private static Task<TResult> CreateTask<TResult, TSource>(Imap imap, AsyncMethod method, ResultConverter<TResult, TSource> converter, object state, params object[] args)
		{
			AsyncOperationCompletion<TResult, TSource> operation = new AsyncOperationCompletion<TResult, TSource>();
			operation.Session = imap;
			operation.Operation = method;
			operation.Converter = converter;
			operation.TaskSource = new TaskCompletionSource<TResult>(state);
			
			operation.ObserveException = ShouldObserveException(operation.Session, operation.Operation);
			System.AsyncCallback callback = new System.AsyncCallback(operation.OnCompleted);
			
			BeginOperation(true, operation.Session, operation.Operation, callback, state, args);
			
			return operation.TaskSource.Task;
		}
		
		private static Task<TResult> CreateTask<TResult>(Imap imap, AsyncMethod method, object state, params object[] args)
		{
			return CreateTask<TResult, TResult>(imap, method, null, state, args);
		}
		
		internal System.IAsyncResult BeginConnect(string serverName, System.AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, DefaultPort, null, SslMode.None, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, object state = null)
		{
			return ConnectAsync(serverName, DefaultPort, null, SslMode.None, state);
		}
		
		internal System.IAsyncResult BeginConnect(string serverName, int serverPort, System.AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, null, SslMode.None, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, int serverPort, object state = null)
		{
			return ConnectAsync(serverName, serverPort, null, SslMode.None, state);
		}
		
		[Browsable(false)]
		[Obsolete("This overload of the Connect method is deprecated. Please use another variant and specify parameters using Settings object instead.", false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		internal System.IAsyncResult BeginConnect(string serverName, int serverPort, TlsParameters parameters, ImapSecurity security, System.AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, parameters, (SslMode)security, callback, state);
		}
		
		internal System.IAsyncResult BeginConnect(string serverName, SslMode security, System.AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, 0, null, security, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, SslMode security, object state = null)
		{
			return ConnectAsync(serverName, 0, null, security, state);
		}
		
		internal System.IAsyncResult BeginConnect(string serverName, int serverPort, SslMode security, System.AsyncCallback callback, object state)
		{
			return BeginConnect(serverName, serverPort, null, security, callback, state);
		}
		public Task<string> ConnectAsync(string serverName, int serverPort, SslMode security, object state = null)
		{
			return ConnectAsync(serverName, serverPort, null, security, state);
		}
		
		internal string EndConnect(System.IAsyncResult asyncResult)
		{
			return EndConnect(asyncResult, "Connect");
		}
	}
}
