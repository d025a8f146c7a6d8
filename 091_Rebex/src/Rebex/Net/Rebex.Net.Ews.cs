using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Net;
using System.Net.Security;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Reflection;
using System.Xml;

using Rebex;
using Rebex.Net;
using Rebex.Security;
using Rebex.Security.Certificates;
using Rebex.Security.Cryptography;

#pragma warning disable  CS1591  //  Missing XML comment for publicly visible type or member

namespace Rebex.Net
{
	[ComVisible(false)]
	public partial class Ews: NetworkSession, ISslNetworkSession, IDisposable
	{
		/// <summary>
		/// Name string used as the object name when a disposed session raises
		/// ObjectDisposedException in JG.
		/// </summary>
		internal const string D = "Ews";

		private BGO C;		//  EWS transport stream
		private Rebex.Exchange.NXW O;	//  EWS client

		private bool A;			//  is authenticated?

		private EwsSettings T;
		private PGO? J;		//  last successful authentication method

		private bool R = false;	//  already disposed?
		private System.Version Q;	//  server version within Exchange

		private EwsServerInfo U;	//  server info (version, ...)

		private JK L = new JK();//  lock object
		private IAsyncResultNoResult N;			//  async operation info object
		private Rebex.Threading.IR V;//  synchronization context; conditionally created at BeginXXX() methods only

		private ISocketFactory Z;//  socket factory (may be proxy)
		private int I = 120000;	//  timeout

		private bool B;			//  object was disposed?

		private EventHandler<SslCertificateValidationEventArgs> M;

		/// <summary>
		/// Initializes a new instance of the <see cref="Ews"/> class.
		/// </summary>
		public Ews()
		{
			T = new EwsSettings();
			DeleteMode = EwsDeleteMode.MoveToDeletedItems;
		}

		private EwsDeleteMode DC;

		/// <summary>
		/// Occurs when the server presents SSL or TLS certificate that requires validation.
		/// </summary>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate
		{
			// Lock-free add: the combined delegate is stored only if M is still the value it was
			// read from. Otherwise the loop retries with the newer value, so handlers added from
			// two threads at once are both kept.
			add
			{
				EventHandler<SslCertificateValidationEventArgs> current = M;
				EventHandler<SslCertificateValidationEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<SslCertificateValidationEventArgs> combined = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref M, combined, previous);
				} while(current != previous);
			}
			// Same compare-and-swap loop as add. Removing a handler that was never added leaves M
			// unchanged and the loop ends on the first pass.
			remove
			{
				EventHandler<SslCertificateValidationEventArgs> current = M;
				EventHandler<SslCertificateValidationEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<SslCertificateValidationEventArgs> reduced = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref M, reduced, previous);
				} while(current != previous);
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public override ILogWriter LogWriter
		{
			get
			{
				return base.LogWriter;
			}
			set
			{
				base.LogWriter = value;
				// Before Connect there is no transport or client to update. YG later reads
				// LogWriter when it builds the client, so the value set here still takes effect.
				if(C != null)
				{
					C.LC = QK.OC(value, this.GetType(), InstanceId, true);

					O.LogWriter = QK.OC(value, this.GetType(), InstanceId, false);
				}
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public bool IsBusy
		{
			get
			{
				lock(L)
				{
					// Busy when an asynchronous operation is registered (N) or a synchronous
					// operation holds the operation lock.
					return N != null || L.O;
				}
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public override bool IsAuthenticated
		{
			get
			{
				return A;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public override bool IsConnected
		{
			get
			{
				return C != null;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsSettings Settings
		{
			get
			{
				return T;
			}
			set
			{
				// Null is rejected because settings are read without null checks, for example
				// T.ConvertToParameters(), Settings.CultureOrInvariant and Settings.Impersonation.
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				T = value;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsDeleteMode DeleteMode
		{
			get
			{
				return DC;
			}
			set
			{
				DC = value;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		/// <seealso cref="Rebex.Net.Proxy"/>
		/// <seealso cref="Ews.SetSocketFactory"/>
		public Proxy Proxy
		{
			get
			{
				// kw.C skips the connected check in CG, so the proxy can be read and changed
				// before Connect. It still fails while another operation is pending.
				using(CG(kw.C))
				{
					if(Z == null)
					{
						Z = new Proxy();
					}
					// The as-cast returns null when Z holds a factory set through SetSocketFactory
					// that is not a Proxy.
					return Z as Proxy;
				}
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				using(CG(kw.C))
				{
					Z = value;
				}
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public TlsSocket TlsSocket
		{
			get
			{
				lock(L)
				{
					return C == null ? null : C.SW;
				}
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		/// <seealso cref="Rebex.Net.ISocketFactory"/>
		/// <seealso cref="Ews.Proxy"/>
		public void SetSocketFactory(ISocketFactory factory)
		{
			using(CG(kw.C))
			{
				Z = factory;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsServerInfo Server
		{
			get
			{
				// Throws unless the session is both connected and authenticated. U is filled by SG
				// during login.
				this.CU();

				//  return cached value
				return U;
			}
		}

		/// <summary>
		/// Gets or sets a timeout in milliseconds.
		/// </summary>
		public int Timeout
		{
			get
			{
				return I;
			}
			set
			{
				// Values below 1 throw. Values from 1 to 999 are silently raised to 1000. For
				// example, 250 becomes 1000 and 5000 stays 5000.
				if(value < 1)
				{
					throw UK.CY("value", value, "Timeout is out of range of valid values.");
				}

				if(value < 1000)
				{
					value = 1000;
				}

				I = value;

				// The new value reaches a live transport at once. Before Connect it is only stored
				// in I.
				if(C != null)
				{
					//  apply timeout immediatelly
					C.MC = value;
				}
			}
		}

		private void MK()
		{
			if(B)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}
		}

		private void DU()
		{
			if(C == null)
			{
				throw new InvalidOperationException("Not connected to the server.");
			}
		}

		private void CU()
		{
			this.DU();

			if(!A)
			{
				throw new InvalidOperationException("Not authenticated to the server.");
			}
		}

		private TlsParameters WU(string serverName)
		{
			TlsParameters parameters = T.ConvertToParameters();

			NetworkHelper.CheckTlsParameters<EwsException>(parameters, EwsExceptionStatus.OperationFailure);

			// An empty or missing CommonName falls back to the host name passed to Connect, so
			// certificate checks match the host that was dialed.
			if(parameters.CommonName == null || parameters.CommonName.Length == 0)
			{
				parameters.CommonName = serverName;
			}

			// The configured verifier is wrapped, not replaced. The wrapper receives this session
			// and the original verifier.
			parameters.CertificateVerifier = new CertificateVerifierWrapper(this, parameters.CertificateVerifier);

			return parameters;
		}

		private static JE YU(EwsItemFields itemFields)
		{
			JE fieldSet = new JE(TE.D);

			// Full returns at once, and any other flags in the same mask are ignored.
			if((itemFields & EwsItemFields.Full) == EwsItemFields.Full)
			{
				fieldSet.O((TE)134217728, TE.RW);

				return fieldSet;
			}

			// Each flag test below requires every bit of that flag. A composite flag therefore
			// adds its fields only when all of its bits are set.
			if((itemFields & EwsItemFields.Default) == EwsItemFields.Default)
			{
				fieldSet.O(TE.KW);
			}

			if((itemFields & EwsItemFields.Body) == EwsItemFields.Body)
			{
				fieldSet.O(TE.OC);
			}

			if((itemFields & EwsItemFields.TextBody) == EwsItemFields.TextBody)
			{
				fieldSet.O(TE.PC);
			}

			if((itemFields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
			{
				fieldSet.O(TE.A);
			}

			if((itemFields & EwsItemFields.Fast) == EwsItemFields.Fast)
			{
				fieldSet.O((TE)22, TE.J);
			}

			if((itemFields & EwsItemFields.Envelope) == EwsItemFields.Envelope)
			{
				fieldSet.O((TE)20, TE.YW);
			}

			if((itemFields & EwsItemFields.Info) == EwsItemFields.Info)
			{
				fieldSet.O((TE)83, TE.AW, TE.TW, TE.JW, TE.WC, TE.L, TE.RW, TE.Q, TE.FC, TE.Z, TE.A);
			}

			return fieldSet;
		}

		private Rebex.Exchange.XDY[] OU(EwsFolderId folderId)
		{
			return new Rebex.Exchange.XDY[] {
				AU(folderId)
			};
		}

		private Rebex.Exchange.XDY AU(EwsFolderId folderId)
		{
			Rebex.Exchange.XDY result;

			// An ordinary folder is sent with its ID and change key. A special folder is sent by
			// name, with an optional mailbox for another user's folder.
			if(!folderId.IsSpecial)
			{
				Rebex.Exchange.MDY plainId = new Rebex.Exchange.MDY();
				plainId.D = folderId.GetNativeValue();
				plainId.C = folderId.GetNativeChangeKey();
				result = plainId;
			}
			else
			{
				Rebex.Exchange.CCY specialId = new Rebex.Exchange.CCY();
				specialId.D = KE.A(folderId.SpecialFolder);
				if(folderId.Mailbox != null)
				{
					specialId.O = new Rebex.Exchange.BDY();
					specialId.O.C = folderId.Mailbox;
				}
				result = specialId;
			}

			return result;
		}

		private static Rebex.Exchange.MXW TU(EwsItemId itemId)
		{
			Rebex.Exchange.MXW result = new Rebex.Exchange.MXW();
			result.D = itemId.GetNativeValue();
			result.C = itemId.GetNativeChangeKey();

			return result;
		}

		private Rebex.Exchange.GJY JU(EwsFolderId folderId)
		{
			Rebex.Exchange.GJY target = new Rebex.Exchange.GJY();
			target.D = AU(folderId);

			return target;
		}

		private static Rebex.Exchange.DefaultShapeNamesType RU(JE fieldSet)
		{
			// Later checks override earlier ones, so TE.UW wins over TE.KW. With neither present,
			// only IDs are requested.
			Rebex.Exchange.DefaultShapeNamesType shape = Rebex.Exchange.DefaultShapeNamesType.IdOnly;
			if(fieldSet.C.Contains(TE.KW))
			{
				shape = Rebex.Exchange.DefaultShapeNamesType.Default;
			}
			if(fieldSet.C.Contains(TE.UW))
			{
				shape = Rebex.Exchange.DefaultShapeNamesType.AllProperties;
			}
			return shape;
		}

		private static Rebex.Exchange.YBY QU(EwsAttachmentId attachmentId)
		{
			Rebex.Exchange.YMW nativeId = new Rebex.Exchange.YMW();
			nativeId.D = attachmentId.GetNativeValue();

			Rebex.Exchange.YBY request = new Rebex.Exchange.YBY();
			request.AR = new Rebex.Exchange.YMW[] {
				nativeId
			};
			request.OR = new Rebex.Exchange.YVY();
			// Both options of the attachment shape are switched on for every attachment fetch.
			request.OR.D = true;
			request.OR.C = true;

			return request;
		}

		private EwsAttachmentId KU(Rebex.Exchange.ABY request)
		{
			Rebex.Exchange.DLY response = this.PU<Rebex.Exchange.DLY>(O.YO(request));

			// Exactly one attachment is sent per request, so only the first returned attachment is
			// read. Its ID is the result.
			if(response.MO == null || response.MO.Length == 0)
			{
				throw new EwsException("Attachment was not created.", EwsExceptionStatus.UnexpectedResponse);
			}

			Rebex.Exchange.HWY attachment = response.MO[0];

			if(attachment.D == null)
			{
				throw new EwsException("ID have not been assigned to the attachment.", EwsExceptionStatus.UnexpectedResponse);
			}

			return new EwsAttachmentId(attachment.D.D);
		}

		private static byte[] UU(string path)
		{
			return File.ReadAllBytes(path);
		}

		private static byte[] GU(Stream stream)
		{
			MemoryStream buffer = new MemoryStream();

			byte[] chunk = new byte[1024];
			int read = 0;
			// Reads until Read returns 0. Writing a zero-length chunk on the final pass does
			// nothing. The whole stream is buffered in memory.
			do
			{
				read = stream.Read(chunk, 0, chunk.Length);

				buffer.Write(chunk, 0, read);
			} while(read > 0);

			// An empty stream, or one already at its end, is rejected.
			if(buffer.Length == 0)
			{
				throw new ArgumentException("Attachment stream have to contain some data.");
			}

			return buffer.ToArray();
		}

		private Rebex.Exchange.CLY LU(EwsFolderId folderId, Rebex.Exchange.AWY item, Rebex.Exchange.MessageDispositionType disposition)
		{
			Rebex.Exchange.GJY target = null;
			// A null folderId leaves the target unset, so the request is sent without a
			// destination folder.
			if(folderId != null)
			{
				target = new Rebex.Exchange.GJY();
				target.D = AU(folderId);
			}

			Rebex.Exchange.BBY request = new Rebex.Exchange.BBY();
			request.VQ = disposition;
			request.ZQ = true;
			request.DQ = target;

			// This type is the only one given these two extra settings: no invitations are sent,
			// and the second option is turned on.
			if(item is Rebex.Exchange.FWY)
			{
				request.BQ = Rebex.Exchange.CalendarItemCreateOrDeleteOperationType.SendToNone;
				request.FQ = true;
			}

			request.IQ = new Rebex.Exchange.OWY();
			request.IQ.D = new Rebex.Exchange.AWY[] { item };

			return this.PU<Rebex.Exchange.CLY>(this.O.HW(request));
		}

		private Rebex.Exchange.CLY NU(EwsFolderId folderId, byte[] mime, Rebex.Exchange.MessageDispositionType disposition)
		{
			Rebex.Exchange.GJY target = null;
			if(folderId != null)
			{
				target = new Rebex.Exchange.GJY();
				target.D = AU(folderId);
			}

			Rebex.Exchange.VWY content = new Rebex.Exchange.VWY();
			// The MIME bytes are sent Base64-encoded. An empty array produces an empty string and
			// is not rejected here.
			content.C = Convert.ToBase64String(mime, 0, mime.Length);

			Rebex.Exchange.TWY message = new Rebex.Exchange.TWY();
			message.D = content;

			Rebex.Exchange.BBY request = new Rebex.Exchange.BBY();
			request.VQ = disposition;
			request.ZQ = true;
			request.DQ = target;
			request.IQ = new Rebex.Exchange.OWY();
			request.IQ.D = new Rebex.Exchange.AWY[] { message };

			return this.PU<Rebex.Exchange.CLY>(this.O.HW(request));
		}

		private byte[] EU(EwsItemId itemId)
		{
			Rebex.Exchange.TWY message = this.HU<Rebex.Exchange.TWY>(itemId, Rebex.Exchange.DefaultShapeNamesType.IdOnly, true, null);

			Rebex.Exchange.VWY content = message.D;
			if(content == null)
			{
				throw new EwsException("Missing MIME content.", EwsExceptionStatus.UnexpectedResponse);
			}

			string base64 = content.C;

			// A malformed Base64 string from the server throws FormatException. WG wraps it as an
			// UnclassifiableError.
			byte[] data = Convert.FromBase64String(base64);

			return data;
		}

#if EWS_SEARCH_EXPRESSIONS
		private Rebex.Exchange.NGY SU(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter search)
#else
		// EwsSearchParameter stays out (ews.7.cs): the callers built pass null.
		private Rebex.Exchange.NGY SU(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, object search)
#endif
		{
			JE fieldSet = YU(fields);

			Rebex.Exchange.LBY request = new Rebex.Exchange.LBY();
			request.BJ = OU(folderId);
			request.EW = new Rebex.Exchange.WZY();
			request.EW.D = RU(fieldSet);
			request.EW.AC = fieldSet.A(U.ExchangeVersion).ToArray();
			request.IR = Rebex.Exchange.ItemQueryTraversalType.Shallow;

			// Servers below this version number cap a single page at 1000 items. A missing page
			// view gets the default, and a larger one is replaced through EwsPageView.N.
			if((int)U.ExchangeVersion < 9)
			{
				if(pageView == null)
				{
					//  max is 1000
					pageView = EwsPageView.All;
				}
				else if(pageView.Count > 1000)
				{
					pageView = EwsPageView.Update(pageView);
				}
			}

			if(pageView != null)
			{
				request.RJ = pageView.ToEws();
			}

#if EWS_SEARCH_EXPRESSIONS
			if(search != null)
			{
				// The search is prepared against the current settings before its condition is
				// attached. Doing this mutates the search object passed in.
				search.Optimize(T.CultureOrInvariant);

				request.ER = new Rebex.Exchange.UKY();
				request.ER.D = search.InternalValue;
			}
#endif

			Rebex.Exchange.LGY response = this.PU<Rebex.Exchange.LGY>(this.O.GO(request));

			if(response.RO == null)
			{
				throw new EwsException("Folder missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			// Only an item list is accepted as the folder content. Any other result type is
			// treated as an unexpected response.
			Rebex.Exchange.VGY items = response.RO.D as Rebex.Exchange.VGY;

			if(items == null)
			{
				throw new EwsException("Items missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			return response.RO;
		}

		private Rebex.Exchange.LVY[] VU()
		{
			Rebex.Exchange.LVY byReceived = new Rebex.Exchange.LVY();
			byReceived.D = EwsSearchParameterHelper.CreateLeftSide(Rebex.Exchange.UnindexedFieldURIType.itemDateTimeReceived);
			byReceived.C = Rebex.Exchange.SortDirectionType.Descending;

			Rebex.Exchange.LVY bySent = new Rebex.Exchange.LVY();
			bySent.D = EwsSearchParameterHelper.CreateLeftSide(Rebex.Exchange.UnindexedFieldURIType.itemDateTimeSent);
			bySent.C = Rebex.Exchange.SortDirectionType.Descending;

			// Newest items come first: sorted by received time, with sent time breaking ties.
			Rebex.Exchange.LVY[] order = new Rebex.Exchange.LVY[] { byReceived, bySent };

			return order;
		}

		private TResult ZU<TNative, TResult>(EwsItemId itemId, JE fieldSet, ky<TResult> fallback, kx<TNative, TResult> convert)
			where TNative : Rebex.Exchange.AWY where TResult : EwsItemInfo
		{
			// A null field set skips the server request and returns the fallback result for the
			// ID.
			if(fieldSet == null)
			{
				return fallback(itemId);
			}

			Rebex.Exchange.GDY[] properties = fieldSet.A(U.ExchangeVersion).ToArray();

			TNative native;

			// A field set holding just the ID field is requested as IdOnly, with no property list.
			if(fieldSet.C.Count == 1 && (fieldSet.C[0] == TE.QW || fieldSet.C[0] == TE.D))
			{
				native = HU<TNative>(itemId, Rebex.Exchange.DefaultShapeNamesType.IdOnly, false, null);
			}
			else
			{
				native = HU<TNative>(itemId, RU(fieldSet), false, properties);
			}

			return convert(native);
		}

		private TNative HU<TNative>(EwsItemId itemId, Rebex.Exchange.DefaultShapeNamesType shape, bool includeMime, Rebex.Exchange.GDY[] properties)
		{
			Rebex.Exchange.MXW nativeId = TU(itemId);
			Rebex.Exchange.WZY shapeType = new Rebex.Exchange.WZY();
			shapeType.C = includeMime;
			// This flag is always set on item fetches. MIME content is included only when
			// includeMime is true, as in EU.
			shapeType.O = true;
			shapeType.D = shape;
			shapeType.AC = properties;

			Rebex.Exchange.FBY request = new Rebex.Exchange.FBY();
			request.YW = new Rebex.Exchange.XXW[] {
				nativeId
			};
			request.EW = shapeType;

			Rebex.Exchange.CLY response = this.PU<Rebex.Exchange.CLY>(this.O.WW(request));

			TNative item = MU<TNative>(response.DA);

			return item;
		}

		private static string IU(Rebex.Exchange.HXW response)
		{
			if(!response.O)
			{
				return null;
			}

			// Returns null when the server set no value. Otherwise it returns the value's text.
			return response.C.ToString();
		}

		private static string BU(Rebex.Exchange.HXW response)
		{
			if(!string.IsNullOrEmpty(response.D))
			{
				// Trailing periods are stripped, for example "Access is denied." becomes "Access
				// is denied". A missing or empty message becomes "Unspecified error".
				return response.D.TrimEnd('.');
			}

			return "Unspecified error";
		}

		private static string[] FU(Rebex.Exchange.HXW response)
		{
			if(response.J == null || response.J.D == null)
			{
				return null;
			}

			List<string> fieldUris = new List<string>();
			foreach(System.Xml.XmlElement element in response.J.D)
			{
				System.Xml.XmlAttribute attribute = element.Attributes["FieldURI"];
				if(attribute != null)
				{
					fieldUris.Add(attribute.Value);
				}
			}
			// Returns null, not an empty array, when no element carries a FieldURI attribute.
			if(fieldUris.Count == 0)
			{
				return null;
			}

			return fieldUris.ToArray();
		}

		private static Rebex.Exchange.HXW XU(Rebex.Exchange.ANY response)
		{
			if(response.D == null)
			{
				throw new EwsException("Empty response.", EwsExceptionStatus.UnexpectedResponse);
			}

			Rebex.Exchange.HXW[] messages = response.D.D;
			// A reply is accepted only with exactly one response message. Zero messages and more
			// than one both throw.
			if(messages.Length == 0)
			{
				throw new EwsException("Empty response.", EwsExceptionStatus.UnexpectedResponse);
			}
			else if(messages.Length > 1)
			{
				throw new EwsException("Too many responses.", EwsExceptionStatus.UnexpectedResponse);
			}

			Rebex.Exchange.HXW message = messages[0];

			return message;
		}

		private static TItem MU<TItem>(Rebex.Exchange.VGY items)
		{
			if(items.D == null || items.D.Length == 0)
			{
				throw new EwsException("Empty item array.", EwsExceptionStatus.UnexpectedResponse);
			}

			return MU<TItem>(items.D);
		}

		/// <summary>
		/// Same as MU, except an empty or missing item array returns default(TItem) instead of
		/// throwing.
		/// </summary>
		private static TItem DG<TItem>(Rebex.Exchange.VGY items)
		{
			if(items.D == null || items.D.Length == 0)
			{
				return default(TItem);
			}

			return MU<TItem>(items.D);
		}

		private IDisposable CG(kw kind)
		{
			lock(L)
			{
				this.MK();

				//  check that we are connected, if needed
				if((int)kind == 0)
				{
					this.DU();
				}

				//  new asynchronous operation cannot be started from within one that is currently in progress
				// allow this, but throw an error later, if operation lock cannot be acquired
				if(N != null && N.CallerThreadId != Thread.CurrentThread.ManagedThreadId)
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				IDisposable handle;

				// The operation lock is not reentrant here. A nested call on the same thread fails
				// as Pending rather than blocking.
				if(!L.T(out handle))
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				return handle;
			}
		}

		private TResult WG<TResult>(string methodName, Func<TResult> action, kw kind = kw.D)
		{
			UN(LogLevel.Debug, "Executing {0} method.", methodName);
			bool succeeded = false;
			try
			{
				using(CG(kind))
				{
					// Before each call, the client's shared header state is reset from the current
					// settings. Impersonation is set or cleared each time, so a value left from an
					// earlier call never persists.
					if(this.O != null)
					{
						OG(this.O);

						if(Settings.Impersonation != null)
						{
							Rebex.Exchange.UFY userId = new Rebex.Exchange.UFY();
							userId.D = Settings.Impersonation.SmtpAddress;

							Rebex.Exchange.VFY impersonation = new Rebex.Exchange.VFY();
							impersonation.Z = new Rebex.Exchange.NFY();
							impersonation.Z.D = userId;

							this.O.J = impersonation;
						}
						else
						{
							this.O.J = null;
						}
					}

					var result = action();
					succeeded = true;
					return result;
				}
			}
			catch(ObjectDisposedException)
			{
				// Disposal errors pass through unwrapped and unlogged.
				throw;
			}
			catch(Exception ex)
			{
				// Every other failure reaches the caller as an EwsException. Foreign exceptions
				// are kept as the inner exception. EwsExceptions are copied, and logged only when
				// their LogException flag is set.
				EwsException ewsEx = ex as EwsException;
				if(ewsEx == null)
				{
					UN(LogLevel.Error, "{0} failed: {1}", methodName, ex);
					throw new EwsException(ex.Message, ex, EwsExceptionStatus.UnclassifiableError);
				}
				else
				{
					if(ewsEx.LogException)
					{
						UN(LogLevel.Error, "{0} failed: {1}", methodName, ex);
					}

					throw new EwsException(ewsEx);
				}
			}
			finally
			{
				// Success is logged only after the operation lock has been released.
				if(succeeded)
				{
					UN(LogLevel.Debug, "{0} succeeded.", methodName);
				}
			}
		}

		private Rebex.Exchange.NXW YG(BGO transport)
		{
			Rebex.Exchange.NXW client = new Rebex.Exchange.NXW(transport, "/EWS/Exchange.asmx");
			client.Q = new Rebex.Exchange.ZFY();
			// Requests start with the Exchange2007 version header. SG raises it to the detected
			// server version after login.
			client.Q.N = Rebex.Exchange.ExchangeVersionType.Exchange2007;

			OG(client);

			client.LogWriter = QK.OC(LogWriter, GetType(), InstanceId, false);

			return client;
		}

		private void OG(Rebex.Exchange.NXW client)
		{
			if(!string.IsNullOrEmpty(Settings.CultureOrInvariant.Name))
			{
				client.R = new Rebex.Exchange.VXW();
				client.R.C = Settings.CultureOrInvariant.Name;
			}
			else
			{
				client.R = null;
			}
		}

		private void AG()
		{
			try
			{
				//  simple request to find out if we are authenticated
				this.QueryFolderInfo(EwsFolderId.Root, Rebex.Exchange.DefaultShapeNamesType.IdOnly);
			}
			catch(EwsException ex)
			{
				System.Net.WebException webEx = ex.InnerException as WebException;
				if(webEx == null)
				{
					throw;
				}

				FGO response = webEx.Response as FGO;
				if(response == null)
				{
					throw;
				}

				//  Exchange returns 401 Unauthorized if we are not authenticated
				if(response.V != HttpStatusCode.Unauthorized)
				{
					throw;
				}
			}
		}

		private void TG()
		{
			// The client is disposed before the transport it uses. The authenticated flag is
			// cleared, so a later login must start over.
			if(this.O != null)
			{
				this.O.Dispose();
				this.O = null;
			}

			if(this.C != null)
			{
				this.C.Dispose();
				this.C = null;
			}

			this.A = false;
		}

		private static IAsyncResult JG(bool flag, Ews session, kz operation, AsyncCallback callback, object state, params object[] args)
		{
			// With no session, the operation is started without being registered as pending.
			if(session != null)
			{
				return session.JG(flag, operation, callback, state, args);
			}

			IAsyncResultNoResult info = new IAsyncResultNoResult(flag, GN, null, operation, null, callback, state, args);
			info.Execute();

			return info;
		}

		private IAsyncResult JG(bool flag, kz operation, AsyncCallback callback, object state, params object[] args)
		{
			lock(L)
			{
				// Only one asynchronous operation may be registered at a time, and none may start
				// while a synchronous one holds the lock.
				if(N != null || L.O)
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				if(B)
				{
					throw new ObjectDisposedException(Ews.D, "Ews object was disposed.");
				}

				IAsyncResultNoResult info = new IAsyncResultNoResult(flag, GN, this, operation, null, callback, state, args);
				N = info;
				// The synchronization context is created only here. UG and GG raise events
				// directly when V is null.
				V = new Rebex.Threading.IR();

				info.Execute();

				return info;
			}
		}

		private static object RG(IAsyncResult asyncResult, Ews session, string methodName, out Exception error, params Enum[] operations)
		{
			IAsyncResultNoResult info = IAsyncResultNoResult.Unwrap(asyncResult, session, methodName, operations);

			if(session != null)
			{
				// The pending operation is cleared under the lock, so IsBusy and the next Begin
				// call see the session as free.
				lock(session.L)
				{
					if(session.V != null)
					{
						session.V.Dispose();
					}

					session.N = null;
					session.V = null;
				}
			}

			error = info.AsyncException;

			return info.AsyncResult;
		}

		private static object QG(IAsyncResult asyncResult, Ews session, string methodName, params Enum[] operations)
		{
			Exception error;

			object result = RG(asyncResult, session, methodName, out error, operations);

			if(error != null)
			{
				EwsException ewsError = error as EwsException;
				if(ewsError != null)
				{
					throw new EwsException(ewsError);
				}
				else
				{
					throw new EwsException("Asynchronous call exception.", error, EwsExceptionStatus.AsyncError);
				}
			}

			return result;
		}

		private static bool KG(object state, kz operation)
		{
			return false;
		}

		private void UG<TArgs>(Rebex.Threading.HR<TArgs> handler, TArgs args)
		{
			// Events run inline for synchronous calls, or when RaiseEventsFromCurrentThread is
			// set. Otherwise they are handed to the context created by the Begin call.
			if(V == null || Settings.RaiseEventsFromCurrentThread)
			{
				handler(args);
			}
			else
			{
				V.SendLogData<TArgs>(handler, args);
			}
		}

		private void GG<TArgs>(Rebex.Threading.HR<TArgs> handler, TArgs args)
		{
			if(V == null || Settings.RaiseEventsFromCurrentThread)
			{
				handler(args);
			}
			else
			{
				V.SendProgress<TArgs>(handler, args);
			}
		}

		[EQ]
		public void Connect(string serverName)
		{
			// Port 0 is passed on as given and not replaced here.
			Connect(serverName, 0, SslMode.Implicit);
		}

		[EQ]
		public void Connect(string serverName, SslMode mode)
		{
			Connect(serverName, 0, mode);
		}

		[EQ]
		public void Connect(string serverName, int serverPort, SslMode mode)
		{
			if(serverName == null)
			{
				throw new ArgumentNullException("serverName");
			}

			// Whitespace-only names are not rejected here. Only the empty string is.
			if(serverName == string.Empty)
			{
				throw new ArgumentException("Server name cannot be empty.", "serverName");
			}

			string scheme;

			switch(mode)
			{
				case SslMode.None:
					scheme = "http";
					break;
				case SslMode.Implicit:
					scheme = "https";
					break;
				case SslMode.Explicit:
					throw UK.CY("mode", mode, "Explicit TLS/SSL not supported, use implicit TLS/SSL instead.");
				default:
					throw new InvalidOperationException("Unsupported protocol.");
			}

			LG(serverName, serverPort, mode, scheme);
		}

		private void LG(string serverName, int serverPort, SslMode mode, string scheme)
		{
			Ews.ConnectState closure = new Ews.ConnectState();
			closure.ServerName = serverName;
			closure.Port = serverPort;
			closure.Security = mode;
			closure.Scheme = scheme;
			closure.Owner = this;
			bool connected = WG<bool>("Connect", closure.Connect, kw.C);
		}

		[EQ]
		public void Disconnect()
		{
			NG();
		}

		private void NG()
		{
			if(C == null)
			{
				return;
			}

			bool result = WG<bool>("Disconnect", DisconnectCore, kw.C);
		}

		[EQ]
		public void Login(EwsAuthentication method)
		{
			Login(null, null, method);
		}

		public void Login(string token, EwsAuthentication method)
		{
			if(token == null)
			{
				throw new ArgumentNullException("token");
			}

			// A whitespace-only token is rejected. Only OAuth20 accepts a token.
			if(token.Trim().Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "token");
			}

			if(method != EwsAuthentication.OAuth20)
			{
				throw new EwsException(string.Format("Authentication method {0} is not token-based.", method), EwsExceptionStatus.OperationFailure);
			}

			EG(token);
		}

		[EQ]
		public void Login(string userName, string password)
		{
			Login(userName, password, EwsAuthentication.Auto);
		}

		[EQ]
		public void Login(string userName, string password, EwsAuthentication method)
		{
			// Whitespace-only values count as missing. Both credentials must be given, or neither.
			userName = userName != null && userName.Trim().Length > 0 ? userName : null;
			password = password != null && password.Trim().Length > 0 ? password : null;

			if(userName == null && password != null)
			{
				throw new ArgumentException("Password specified, but user name missing.", "userName");
			}
			else if(userName != null && password == null)
			{
				throw new ArgumentException("User name specified, but password missing.", "password");
			}

			PGO methods;

			switch(method)
			{
				case EwsAuthentication.Auto:
					methods = PGO.J;

					if(userName == null)
					{
						// Without credentials, Auto drops the lowest method bit, leaving only the
						// methods that can sign in without a user name.
						methods &= (PGO)(-2);
					}

					break;

				case EwsAuthentication.Basic:
					if(userName == null)
					{
						throw new ArgumentException("'Basic' authentication requires user name and password.", "method");
					}
					methods = (PGO)method;
					break;

				case EwsAuthentication.Ntlm:
				case EwsAuthentication.Kerberos:
				case EwsAuthentication.Negotiate:
					methods = (PGO)method;
					break;

				default:
					throw UK.CY("method", method, "Unsupported authentication method.");
			}

			//  i.e. running on non-Windows, userName is null
			if(LQ.KC && userName == null)
			{
				throw new EwsException("Single sign-on authentication is not supported on non-Windows systems.", EwsExceptionStatus.OperationFailure);
			}

			DU();

			EG(userName, password, methods);
		}

		private void EG(string token)
		{
			Ews.OAuthLoginState closure = new Ews.OAuthLoginState();
			closure.AccessToken = token;
			closure.Owner = this;
			bool result = WG<bool>("Login", closure.Login, kw.D);
		}

		private void EG(string userName, string password, PGO methods)
		{
			Ews.LoginState closure = new Ews.LoginState();
			closure.UserName = userName;
			closure.Password = password;
			closure.Methods = methods;
			closure.Owner = this;
			bool result = WG<bool>("Login", closure.Login, kw.D);
		}

		private void SG()
		{
			Rebex.Exchange.EFY version = O.U;
			Q = new System.Version(version.O, version.T, version.R, version.U);
			U = new EwsServerInfo(Q);

			//  EWS client will use version within each request's SOAP header
			O.Q.N = U.ConvertToEws();

			UN(LogLevel.Info, "Authenticated to {0}.", U.ProductName);

			//  user logged in
			UserName = C.UserName;
			A = true;
			O.IsAuthenticated = true;
		}

		/// <summary>
		/// Gets the authentication methods supported by the Exchange server.
		/// </summary>
		/// <returns>Array of supported authentication methods.</returns>
		public EwsAuthentication[] GetSupportedAuthenticationMethods()
		{
			this.DU();

			return WG<EwsAuthentication[]>("GetSupportedAuthenticationMethods", ListAuthenticationMethods, kw.D);
		}

		/// <summary>
		/// A preliminary API, subject to change.
		/// </summary>
		[EQ]
		public bool ItemExists(EwsItemId itemId)
		{
			if(itemId == null)
			{
				throw new ArgumentNullException("itemId", "ID cannot be null.");
			}

			this.CU();

			return VG(itemId);
		}

		private bool VG(EwsItemId itemId)
		{
			Ews.ItemExistsState closure = new Ews.ItemExistsState();
			closure.ItemId = itemId;
			closure.Owner = this;
			return WG<bool>("ItemExists", closure.ItemExists, kw.D);
		}

		[EQ]
		public EwsItemInfo GetItemInfo(EwsItemId itemId)
		{
			if(itemId == null)
			{
				throw new ArgumentNullException("itemId", "ID cannot be null.");
			}

			this.CU();

			return WG("GetItemInfo", () => GetItemInfoCore(itemId));
		}
	}
}
