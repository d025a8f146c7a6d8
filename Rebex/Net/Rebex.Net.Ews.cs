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
		/// ObjectDisposedException in BeginAsyncOperation.
		/// </summary>
		internal const string ObjectName = "Ews";

		private EwsHttpClient httpTransport;		//  EWS transport stream
		private Rebex.Exchange.EwsSoapClient soapClient;	//  EWS client

		private bool isAuthenticated;			//  is authenticated?

		private EwsSettings sessionSettings;
		private HttpAuthenticationSchemes? supportedAuthenticationMethods;		//  authentication methods the server offers

		private bool oauthEnabled = false;	//  server supports OAuth 2.0?
		private System.Version serverVersion;	//  server version within Exchange

		private EwsServerInfo serverInfo;	//  server info (version, ...)

		private EwsOperationLock operationLock = new EwsOperationLock();//  lock object
		private IAsyncResultNoResult pendingOperation;			//  async operation info object
		private Rebex.Threading.SynchronizationContextNotifier contextNotifier;//  synchronization context; conditionally created at BeginXXX() methods only

		private ISocketFactory socketFactory;//  socket factory (may be proxy)
		private int timeoutMilliseconds = 120000;	//  timeout

		private bool isDisposed;			//  object was disposed?

		private EventHandler<SslCertificateValidationEventArgs> validatingCertificate;

		/// <summary>
		/// Initializes a new instance of the <see cref="Ews"/> class.
		/// </summary>
		public Ews()
		{
			sessionSettings = new EwsSettings();
			DeleteMode = EwsDeleteMode.MoveToDeletedItems;
		}

		private EwsDeleteMode currentDeleteMode;

		/// <summary>
		/// Occurs when the server presents SSL or TLS certificate that requires validation.
		/// </summary>
		public event EventHandler<SslCertificateValidationEventArgs> ValidatingCertificate
		{
			// Lock-free add: the combined delegate is stored only if validatingCertificate is still the value it was
			// read from. Otherwise the loop retries with the newer value, so handlers added from
			// two threads at once are both kept.
			add
			{
				EventHandler<SslCertificateValidationEventArgs> current = validatingCertificate;
				EventHandler<SslCertificateValidationEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<SslCertificateValidationEventArgs> combined = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref validatingCertificate, combined, previous);
				} while(current != previous);
			}
			// Same compare-and-swap loop as add. Removing a handler that was never added leaves validatingCertificate
			// unchanged and the loop ends on the first pass.
			remove
			{
				EventHandler<SslCertificateValidationEventArgs> current = validatingCertificate;
				EventHandler<SslCertificateValidationEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<SslCertificateValidationEventArgs> reduced = (EventHandler<SslCertificateValidationEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref validatingCertificate, reduced, previous);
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
				// Before Connect there is no transport or client to update. CreateSoapClient later reads
				// LogWriter when it builds the client, so the value set here still takes effect.
				if(httpTransport != null)
				{
					httpTransport.LogWriter = SessionLogWriter.Create(value, this.GetType(), InstanceId, true);

					soapClient.LogWriter = SessionLogWriter.Create(value, this.GetType(), InstanceId, false);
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
				lock(operationLock)
				{
					// Busy when an asynchronous operation is registered (pendingOperation) or a synchronous
					// operation holds the operation lock.
					return pendingOperation != null || operationLock.IsHeld;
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
				return isAuthenticated;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public override bool IsConnected
		{
			get
			{
				return httpTransport != null;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsSettings Settings
		{
			get
			{
				return sessionSettings;
			}
			set
			{
				// Null is rejected because settings are read without null checks, for example
				// sessionSettings.ConvertToParameters(), Settings.CultureOrInvariant and Settings.Impersonation.
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				sessionSettings = value;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsDeleteMode DeleteMode
		{
			get
			{
				return currentDeleteMode;
			}
			set
			{
				currentDeleteMode = value;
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
				// ConnectionCheck.Skipped skips the connected check in EnterOperation, so the proxy can be read and changed
				// before Connect. It still fails while another operation is pending.
				using(EnterOperation(ConnectionCheck.Skipped))
				{
					if(socketFactory == null)
					{
						socketFactory = new Proxy();
					}
					// The as-cast returns null when socketFactory holds a factory set through SetSocketFactory
					// that is not a Proxy.
					return socketFactory as Proxy;
				}
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value");
				}

				using(EnterOperation(ConnectionCheck.Skipped))
				{
					socketFactory = value;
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
				lock(operationLock)
				{
					return httpTransport == null ? null : httpTransport.ActiveTlsSocket;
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
			using(EnterOperation(ConnectionCheck.Skipped))
			{
				socketFactory = factory;
			}
		}

		/// <summary>
		/// [preliminary]
		/// </summary>
		public EwsServerInfo Server
		{
			get
			{
				// Throws unless the session is both connected and authenticated. serverInfo is filled by CompleteLogin
				// during login.
				this.CheckAuthenticated();

				//  return cached value
				return serverInfo;
			}
		}

		/// <summary>
		/// Gets or sets a timeout in milliseconds.
		/// </summary>
		public int Timeout
		{
			get
			{
				return timeoutMilliseconds;
			}
			set
			{
				// Values below 1 throw. Values from 1 to 999 are silently raised to 1000. For
				// example, 250 becomes 1000 and 5000 stays 5000.
				if(value < 1)
				{
					throw ArgumentExceptionHelper.CreateOutOfRange("value", value, "Timeout is out of range of valid values.");
				}

				if(value < 1000)
				{
					value = 1000;
				}

				timeoutMilliseconds = value;

				// The new value reaches a live transport at once. Before Connect it is only stored
				// in timeoutMilliseconds.
				if(httpTransport != null)
				{
					//  apply timeout immediatelly
					httpTransport.Timeout = value;
				}
			}
		}

		private void CheckDisposed()
		{
			if(isDisposed)
			{
				throw new ObjectDisposedException(this.GetType().Name);
			}
		}

		private void CheckConnected()
		{
			if(httpTransport == null)
			{
				throw new InvalidOperationException("Not connected to the server.");
			}
		}

		private void CheckAuthenticated()
		{
			this.CheckConnected();

			if(!isAuthenticated)
			{
				throw new InvalidOperationException("Not authenticated to the server.");
			}
		}

		private TlsParameters GetTlsParameters(string serverName)
		{
			TlsParameters parameters = sessionSettings.ConvertToParameters();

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

		private static EwsItemFieldSet CreateFieldSet(EwsItemFields itemFields)
		{
			EwsItemFieldSet fieldSet = new EwsItemFieldSet(EwsItemFieldGroup.Id);

			// Full returns at once, and any other flags in the same mask are ignored.
			if((itemFields & EwsItemFields.Full) == EwsItemFields.Full)
			{
				fieldSet.Add((EwsItemFieldGroup)134217728, EwsItemFieldGroup.RW);

				return fieldSet;
			}

			// Each flag test below requires every bit of that flag. A composite flag therefore
			// adds its fields only when all of its bits are set.
			if((itemFields & EwsItemFields.Default) == EwsItemFields.Default)
			{
				fieldSet.Add(EwsItemFieldGroup.Default);
			}

			if((itemFields & EwsItemFields.Body) == EwsItemFields.Body)
			{
				fieldSet.Add(EwsItemFieldGroup.Body);
			}

			if((itemFields & EwsItemFields.TextBody) == EwsItemFields.TextBody)
			{
				fieldSet.Add(EwsItemFieldGroup.TextBody);
			}

			if((itemFields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
			{
				fieldSet.Add(EwsItemFieldGroup.Attachments);
			}

			if((itemFields & EwsItemFields.Fast) == EwsItemFields.Fast)
			{
				fieldSet.Add((EwsItemFieldGroup)22, EwsItemFieldGroup.Fast);
			}

			if((itemFields & EwsItemFields.Envelope) == EwsItemFields.Envelope)
			{
				fieldSet.Add((EwsItemFieldGroup)20, EwsItemFieldGroup.Envelope);
			}

			if((itemFields & EwsItemFields.Info) == EwsItemFields.Info)
			{
				fieldSet.Add((EwsItemFieldGroup)83, EwsItemFieldGroup.AW, EwsItemFieldGroup.TW, EwsItemFieldGroup.JW, EwsItemFieldGroup.WC, EwsItemFieldGroup.L, EwsItemFieldGroup.RW, EwsItemFieldGroup.Q, EwsItemFieldGroup.FC, EwsItemFieldGroup.Z, EwsItemFieldGroup.Attachments);
			}

			return fieldSet;
		}

		private Rebex.Exchange.BaseFolderId[] ToNativeFolderIds(EwsFolderId folderId)
		{
			return new Rebex.Exchange.BaseFolderId[] {
				ToNativeFolderId(folderId)
			};
		}

		private Rebex.Exchange.BaseFolderId ToNativeFolderId(EwsFolderId folderId)
		{
			Rebex.Exchange.BaseFolderId result;

			// An ordinary folder is sent with its ID and change key. A special folder is sent by
			// name, with an optional mailbox for another user's folder.
			if(!folderId.IsSpecial)
			{
				Rebex.Exchange.FolderId plainId = new Rebex.Exchange.FolderId();
				plainId.Id = folderId.GetNativeValue();
				plainId.ChangeKey = folderId.GetNativeChangeKey();
				result = plainId;
			}
			else
			{
				Rebex.Exchange.DistinguishedFolderId specialId = new Rebex.Exchange.DistinguishedFolderId();
				specialId.Id = EwsEnumConversions.ToDistinguishedFolderId(folderId.SpecialFolder);
				if(folderId.Mailbox != null)
				{
					specialId.Mailbox = new Rebex.Exchange.EwsEmailAddress();
					specialId.Mailbox.EmailAddress = folderId.Mailbox;
				}
				result = specialId;
			}

			return result;
		}

		private static Rebex.Exchange.ItemId ToNativeItemId(EwsItemId itemId)
		{
			Rebex.Exchange.ItemId result = new Rebex.Exchange.ItemId();
			result.Id = itemId.GetNativeValue();
			result.ChangeKey = itemId.GetNativeChangeKey();

			return result;
		}

		private Rebex.Exchange.TargetFolderId ToTargetFolderId(EwsFolderId folderId)
		{
			Rebex.Exchange.TargetFolderId target = new Rebex.Exchange.TargetFolderId();
			target.Item = ToNativeFolderId(folderId);

			return target;
		}

		private static Rebex.Exchange.DefaultShapeNamesType GetShape(EwsItemFieldSet fieldSet)
		{
			// Later checks override earlier ones, so EwsItemFieldGroup.AllProperties wins over EwsItemFieldGroup.Default. With neither present,
			// only IDs are requested.
			Rebex.Exchange.DefaultShapeNamesType shape = Rebex.Exchange.DefaultShapeNamesType.IdOnly;
			if(fieldSet.Groups.Contains(EwsItemFieldGroup.Default))
			{
				shape = Rebex.Exchange.DefaultShapeNamesType.Default;
			}
			if(fieldSet.Groups.Contains(EwsItemFieldGroup.AllProperties))
			{
				shape = Rebex.Exchange.DefaultShapeNamesType.AllProperties;
			}
			return shape;
		}

		private static Rebex.Exchange.GetAttachmentType CreateGetAttachmentRequest(EwsAttachmentId attachmentId)
		{
			Rebex.Exchange.RequestAttachmentId nativeId = new Rebex.Exchange.RequestAttachmentId();
			nativeId.Id = attachmentId.GetNativeValue();

			Rebex.Exchange.GetAttachmentType request = new Rebex.Exchange.GetAttachmentType();
			request.AttachmentIds = new Rebex.Exchange.RequestAttachmentId[] {
				nativeId
			};
			request.AttachmentShape = new Rebex.Exchange.AttachmentShapeType();
			// Both options of the attachment shape are switched on for every attachment fetch.
			request.AttachmentShape.IncludeMimeContent = true;
			request.AttachmentShape.FilterHtmlContent = true;

			return request;
		}

		private EwsAttachmentId CreateAttachmentCore(Rebex.Exchange.CreateAttachmentType request)
		{
			Rebex.Exchange.AttachmentInfoResponseMessage response = this.GetResponseMessage<Rebex.Exchange.AttachmentInfoResponseMessage>(soapClient.CreateAttachment(request));

			// Exactly one attachment is sent per request, so only the first returned attachment is
			// read. Its ID is the result.
			if(response.Attachments == null || response.Attachments.Length == 0)
			{
				throw new EwsException("Attachment was not created.", EwsExceptionStatus.UnexpectedResponse);
			}

			Rebex.Exchange.EwsAttachment attachment = response.Attachments[0];

			if(attachment.AttachmentId == null)
			{
				throw new EwsException("ID have not been assigned to the attachment.", EwsExceptionStatus.UnexpectedResponse);
			}

			return new EwsAttachmentId(attachment.AttachmentId.Id);
		}

		private static byte[] ReadFileData(string path)
		{
			return File.ReadAllBytes(path);
		}

		private static byte[] ReadStreamData(Stream stream)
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

		private Rebex.Exchange.ItemInfoResponseMessage CreateNativeItem(EwsFolderId folderId, Rebex.Exchange.Item item, Rebex.Exchange.MessageDispositionType disposition)
		{
			Rebex.Exchange.TargetFolderId target = null;
			// A null folderId leaves the target unset, so the request is sent without a
			// destination folder.
			if(folderId != null)
			{
				target = new Rebex.Exchange.TargetFolderId();
				target.Item = ToNativeFolderId(folderId);
			}

			Rebex.Exchange.CreateItemType request = new Rebex.Exchange.CreateItemType();
			request.MessageDisposition = disposition;
			request.MessageDispositionSpecified = true;
			request.SavedItemFolderId = target;

			// This type is the only one given these two extra settings: no invitations are sent,
			// and the second option is turned on.
			if(item is Rebex.Exchange.CalendarItem)
			{
				request.SendMeetingInvitations = Rebex.Exchange.CalendarItemCreateOrDeleteOperationType.SendToNone;
				request.SendMeetingInvitationsSpecified = true;
			}

			request.Items = new Rebex.Exchange.ArrayOfItems();
			request.Items.Items = new Rebex.Exchange.Item[] { item };

			return this.GetResponseMessage<Rebex.Exchange.ItemInfoResponseMessage>(this.soapClient.CreateItem(request));
		}

		private Rebex.Exchange.ItemInfoResponseMessage CreateMimeItem(EwsFolderId folderId, byte[] mime, Rebex.Exchange.MessageDispositionType disposition)
		{
			Rebex.Exchange.TargetFolderId target = null;
			if(folderId != null)
			{
				target = new Rebex.Exchange.TargetFolderId();
				target.Item = ToNativeFolderId(folderId);
			}

			Rebex.Exchange.MimeContent content = new Rebex.Exchange.MimeContent();
			// The MIME bytes are sent Base64-encoded. An empty array produces an empty string and
			// is not rejected here.
			content.Value = Convert.ToBase64String(mime, 0, mime.Length);

			Rebex.Exchange.Message message = new Rebex.Exchange.Message();
			message.MimeContent = content;

			Rebex.Exchange.CreateItemType request = new Rebex.Exchange.CreateItemType();
			request.MessageDisposition = disposition;
			request.MessageDispositionSpecified = true;
			request.SavedItemFolderId = target;
			request.Items = new Rebex.Exchange.ArrayOfItems();
			request.Items.Items = new Rebex.Exchange.Item[] { message };

			return this.GetResponseMessage<Rebex.Exchange.ItemInfoResponseMessage>(this.soapClient.CreateItem(request));
		}

		private byte[] GetMimeContent(EwsItemId itemId)
		{
			Rebex.Exchange.Message message = this.GetNativeItem<Rebex.Exchange.Message>(itemId, Rebex.Exchange.DefaultShapeNamesType.IdOnly, true, null);

			Rebex.Exchange.MimeContent content = message.MimeContent;
			if(content == null)
			{
				throw new EwsException("Missing MIME content.", EwsExceptionStatus.UnexpectedResponse);
			}

			string base64 = content.Value;

			// A malformed Base64 string from the server throws FormatException. RunOperation wraps it as an
			// UnclassifiableError.
			byte[] data = Convert.FromBase64String(base64);

			return data;
		}

#if EWS_SEARCH_EXPRESSIONS
		private Rebex.Exchange.FindItemParent FindNativeItems(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter search)
#else
		// EwsSearchParameter stays out (EwsSearchParameter.cs): the callers built pass null.
		private Rebex.Exchange.FindItemParent FindNativeItems(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, object search)
#endif
		{
			EwsItemFieldSet fieldSet = CreateFieldSet(fields);

			Rebex.Exchange.FindItemType request = new Rebex.Exchange.FindItemType();
			request.ParentFolderIds = ToNativeFolderIds(folderId);
			request.ItemShape = new Rebex.Exchange.ItemShape();
			request.ItemShape.BaseShape = GetShape(fieldSet);
			request.ItemShape.AdditionalProperties = fieldSet.GetPropertyPaths(serverInfo.ExchangeVersion).ToArray();
			request.Traversal = Rebex.Exchange.ItemQueryTraversalType.Shallow;

			// Servers below this version number cap a single page at 1000 items. A missing page
			// view gets the default, and a larger one is replaced through EwsPageView.Update.
			if((int)serverInfo.ExchangeVersion < 9)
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
				request.PageView = pageView.ToEws();
			}

#if EWS_SEARCH_EXPRESSIONS
			if(search != null)
			{
				// The search is prepared against the current settings before its condition is
				// attached. Doing this mutates the search object passed in.
				search.Optimize(sessionSettings.CultureOrInvariant);

				request.Restriction = new Rebex.Exchange.Restriction();
				request.Restriction.Item = search.InternalValue;
			}
#endif

			Rebex.Exchange.FindItemResponseMessage response = this.GetResponseMessage<Rebex.Exchange.FindItemResponseMessage>(this.soapClient.FindItem(request));

			if(response.RootFolder == null)
			{
				throw new EwsException("Folder missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			// Only an item list is accepted as the folder content. Any other result type is
			// treated as an unexpected response.
			Rebex.Exchange.ArrayOfRealItems items = response.RootFolder.Item as Rebex.Exchange.ArrayOfRealItems;

			if(items == null)
			{
				throw new EwsException("Items missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			return response.RootFolder;
		}

		private Rebex.Exchange.FieldOrderType[] GetDefaultSortOrder()
		{
			Rebex.Exchange.FieldOrderType byReceived = new Rebex.Exchange.FieldOrderType();
			byReceived.Path = EwsSearchParameterHelper.CreateLeftSide(Rebex.Exchange.UnindexedFieldURIType.itemDateTimeReceived);
			byReceived.Order = Rebex.Exchange.SortDirectionType.Descending;

			Rebex.Exchange.FieldOrderType bySent = new Rebex.Exchange.FieldOrderType();
			bySent.Path = EwsSearchParameterHelper.CreateLeftSide(Rebex.Exchange.UnindexedFieldURIType.itemDateTimeSent);
			bySent.Order = Rebex.Exchange.SortDirectionType.Descending;

			// Newest items come first: sorted by received time, with sent time breaking ties.
			Rebex.Exchange.FieldOrderType[] order = new Rebex.Exchange.FieldOrderType[] { byReceived, bySent };

			return order;
		}

		private TResult GetItemInfoWithFallback<TNative, TResult>(EwsItemId itemId, EwsItemFieldSet fieldSet, ItemInfoFallback<TResult> fallback, ItemInfoConverter<TNative, TResult> convert)
			where TNative : Rebex.Exchange.Item where TResult : EwsItemInfo
		{
			// A null field set skips the server request and returns the fallback result for the
			// ID.
			if(fieldSet == null)
			{
				return fallback(itemId);
			}

			Rebex.Exchange.BasePathToElement[] properties = fieldSet.GetPropertyPaths(serverInfo.ExchangeVersion).ToArray();

			TNative native;

			// A field set holding just the ID field is requested as IdOnly, with no property list.
			if(fieldSet.Groups.Count == 1 && (fieldSet.Groups[0] == EwsItemFieldGroup.IdOnly || fieldSet.Groups[0] == EwsItemFieldGroup.Id))
			{
				native = GetNativeItem<TNative>(itemId, Rebex.Exchange.DefaultShapeNamesType.IdOnly, false, null);
			}
			else
			{
				native = GetNativeItem<TNative>(itemId, GetShape(fieldSet), false, properties);
			}

			return convert(native);
		}

		private TNative GetNativeItem<TNative>(EwsItemId itemId, Rebex.Exchange.DefaultShapeNamesType shape, bool includeMime, Rebex.Exchange.BasePathToElement[] properties)
		{
			Rebex.Exchange.ItemId nativeId = ToNativeItemId(itemId);
			Rebex.Exchange.ItemShape shapeType = new Rebex.Exchange.ItemShape();
			shapeType.IncludeMimeContent = includeMime;
			// This flag is always set on item fetches. MIME content is included only when
			// includeMime is true, as in GetMimeContent.
			shapeType.IncludeMimeContentSpecified = true;
			shapeType.BaseShape = shape;
			shapeType.AdditionalProperties = properties;

			Rebex.Exchange.GetItemType request = new Rebex.Exchange.GetItemType();
			request.ItemIds = new Rebex.Exchange.BaseItemId[] {
				nativeId
			};
			request.ItemShape = shapeType;

			Rebex.Exchange.ItemInfoResponseMessage response = this.GetResponseMessage<Rebex.Exchange.ItemInfoResponseMessage>(this.soapClient.GetItem(request));

			TNative item = GetFirstItem<TNative>(response.Items);

			return item;
		}

		private static string GetResponseCode(Rebex.Exchange.ResponseMessage response)
		{
			if(!response.ResponseCodeSpecified)
			{
				return null;
			}

			// Returns null when the server set no value. Otherwise it returns the value's text.
			return response.ResponseCode.ToString();
		}

		private static string GetMessageText(Rebex.Exchange.ResponseMessage response)
		{
			if(!string.IsNullOrEmpty(response.MessageText))
			{
				// Trailing periods are stripped, for example "Access is denied." becomes "Access
				// is denied". A missing or empty message becomes "Unspecified error".
				return response.MessageText.TrimEnd('.');
			}

			return "Unspecified error";
		}

		private static string[] GetFieldUris(Rebex.Exchange.ResponseMessage response)
		{
			if(response.MessageXml == null || response.MessageXml.Elements == null)
			{
				return null;
			}

			List<string> fieldUris = new List<string>();
			foreach(System.Xml.XmlElement element in response.MessageXml.Elements)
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

		private static Rebex.Exchange.ResponseMessage GetSingleResponseMessage(Rebex.Exchange.BaseResponseMessage response)
		{
			if(response.ResponseMessages == null)
			{
				throw new EwsException("Empty response.", EwsExceptionStatus.UnexpectedResponse);
			}

			Rebex.Exchange.ResponseMessage[] messages = response.ResponseMessages.Items;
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

			Rebex.Exchange.ResponseMessage message = messages[0];

			return message;
		}

		private static TItem GetFirstItem<TItem>(Rebex.Exchange.ArrayOfRealItems items)
		{
			if(items.Items == null || items.Items.Length == 0)
			{
				throw new EwsException("Empty item array.", EwsExceptionStatus.UnexpectedResponse);
			}

			return GetFirstItem<TItem>(items.Items);
		}

		/// <summary>
		/// Same as GetFirstItem, except an empty or missing item array returns default(TItem) instead of
		/// throwing.
		/// </summary>
		private static TItem GetFirstItemOrDefault<TItem>(Rebex.Exchange.ArrayOfRealItems items)
		{
			if(items.Items == null || items.Items.Length == 0)
			{
				return default(TItem);
			}

			return GetFirstItem<TItem>(items.Items);
		}

		private IDisposable EnterOperation(ConnectionCheck kind)
		{
			lock(operationLock)
			{
				this.CheckDisposed();

				//  check that we are connected, if needed
				if(kind == 0)
				{
					this.CheckConnected();
				}

				//  new asynchronous operation cannot be started from within one that is currently in progress
				// allow this, but throw an error later, if operation lock cannot be acquired
				if(pendingOperation != null && pendingOperation.CallerThreadId != Thread.CurrentThread.ManagedThreadId)
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				IDisposable handle;

				// The operation lock is not reentrant here. A nested call on the same thread fails
				// as Pending rather than blocking.
				if(!operationLock.TryAcquire(out handle))
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				return handle;
			}
		}

		private TResult RunOperation<TResult>(string methodName, Func<TResult> action, ConnectionCheck kind = ConnectionCheck.Required)
		{
			WriteLogMessage(LogLevel.Debug, "Executing {0} method.", methodName);
			bool succeeded = false;
			try
			{
				using(EnterOperation(kind))
				{
					// Before each call, the client's shared header state is reset from the current
					// settings. Impersonation is set or cleared each time, so a value left from an
					// earlier call never persists.
					if(this.soapClient != null)
					{
						ApplyMailboxCulture(this.soapClient);

						if(Settings.Impersonation != null)
						{
							Rebex.Exchange.PrimarySmtpAddress userId = new Rebex.Exchange.PrimarySmtpAddress();
							userId.Value = Settings.Impersonation.SmtpAddress;

							Rebex.Exchange.ExchangeImpersonationType impersonation = new Rebex.Exchange.ExchangeImpersonationType();
							impersonation.ConnectingSID = new Rebex.Exchange.ConnectingSID();
							impersonation.ConnectingSID.Identity = userId;

							this.soapClient.ExchangeImpersonation = impersonation;
						}
						else
						{
							this.soapClient.ExchangeImpersonation = null;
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
					WriteLogMessage(LogLevel.Error, "{0} failed: {1}", methodName, ex);
					throw new EwsException(ex.Message, ex, EwsExceptionStatus.UnclassifiableError);
				}
				else
				{
					if(ewsEx.LogException)
					{
						WriteLogMessage(LogLevel.Error, "{0} failed: {1}", methodName, ex);
					}

					throw new EwsException(ewsEx);
				}
			}
			finally
			{
				// Success is logged only after the operation lock has been released.
				if(succeeded)
				{
					WriteLogMessage(LogLevel.Debug, "{0} succeeded.", methodName);
				}
			}
		}

		private Rebex.Exchange.EwsSoapClient CreateSoapClient(EwsHttpClient transport)
		{
			Rebex.Exchange.EwsSoapClient client = new Rebex.Exchange.EwsSoapClient(transport, "/EWS/Exchange.asmx");
			client.RequestServerVersion = new Rebex.Exchange.RequestServerVersion();
			// Requests start with the Exchange2007 version header. CompleteLogin raises it to the detected
			// server version after login.
			client.RequestServerVersion.Version = Rebex.Exchange.ExchangeVersionType.Exchange2007;

			ApplyMailboxCulture(client);

			client.LogWriter = SessionLogWriter.Create(LogWriter, GetType(), InstanceId, false);

			return client;
		}

		private void ApplyMailboxCulture(Rebex.Exchange.EwsSoapClient client)
		{
			if(!string.IsNullOrEmpty(Settings.CultureOrInvariant.Name))
			{
				client.MailboxCulture = new Rebex.Exchange.MailboxCultureType();
				client.MailboxCulture.Value = Settings.CultureOrInvariant.Name;
			}
			else
			{
				client.MailboxCulture = null;
			}
		}

		private void ProbeAuthentication()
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

				EwsHttpResponse response = webEx.Response as EwsHttpResponse;
				if(response == null)
				{
					throw;
				}

				//  Exchange returns 401 Unauthorized if we are not authenticated
				if(response.StatusCode != HttpStatusCode.Unauthorized)
				{
					throw;
				}
			}
		}

		private void CloseTransport()
		{
			// The client is disposed before the transport it uses. The authenticated flag is
			// cleared, so a later login must start over.
			if(this.soapClient != null)
			{
				this.soapClient.Dispose();
				this.soapClient = null;
			}

			if(this.httpTransport != null)
			{
				this.httpTransport.Dispose();
				this.httpTransport = null;
			}

			this.isAuthenticated = false;
		}

		private static IAsyncResult BeginAsyncOperation(bool flag, Ews session, AsyncOperation operation, AsyncCallback callback, object state, params object[] args)
		{
			// With no session, the operation is started without being registered as pending.
			if(session != null)
			{
				return session.BeginAsyncOperation(flag, operation, callback, state, args);
			}

			IAsyncResultNoResult info = new IAsyncResultNoResult(flag, RunAsyncOperation, null, operation, null, callback, state, args);
			info.Execute();

			return info;
		}

		private IAsyncResult BeginAsyncOperation(bool flag, AsyncOperation operation, AsyncCallback callback, object state, params object[] args)
		{
			lock(operationLock)
			{
				// Only one asynchronous operation may be registered at a time, and none may start
				// while a synchronous one holds the lock.
				if(pendingOperation != null || operationLock.IsHeld)
				{
					throw new EwsException("Another operation is pending.", EwsExceptionStatus.Pending);
				}

				if(isDisposed)
				{
					throw new ObjectDisposedException(Ews.ObjectName, "Ews object was disposed.");
				}

				IAsyncResultNoResult info = new IAsyncResultNoResult(flag, RunAsyncOperation, this, operation, null, callback, state, args);
				pendingOperation = info;
				// The synchronization context is created only here. RaiseLogData and RaiseProgress raise events
				// directly when contextNotifier is null.
				contextNotifier = new Rebex.Threading.SynchronizationContextNotifier();

				info.Execute();

				return info;
			}
		}

		private static object EndAsyncOperation(IAsyncResult asyncResult, Ews session, string methodName, out Exception error, params Enum[] operations)
		{
			IAsyncResultNoResult info = IAsyncResultNoResult.Unwrap(asyncResult, session, methodName, operations);

			if(session != null)
			{
				// The pending operation is cleared under the lock, so IsBusy and the next Begin
				// call see the session as free.
				lock(session.operationLock)
				{
					if(session.contextNotifier != null)
					{
						session.contextNotifier.Dispose();
					}

					session.pendingOperation = null;
					session.contextNotifier = null;
				}
			}

			error = info.AsyncException;

			return info.AsyncResult;
		}

		private static object EndAsyncOperation(IAsyncResult asyncResult, Ews session, string methodName, params Enum[] operations)
		{
			Exception error;

			object result = EndAsyncOperation(asyncResult, session, methodName, out error, operations);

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

		private static bool RaiseEventAsync(object state, AsyncOperation operation)
		{
			return false;
		}

		private void RaiseLogData<TArgs>(Rebex.Threading.AsyncDataHandler<TArgs> handler, TArgs args)
		{
			// Events run inline for synchronous calls, or when RaiseEventsFromCurrentThread is
			// set. Otherwise they are handed to the context created by the Begin call.
			if(contextNotifier == null || Settings.RaiseEventsFromCurrentThread)
			{
				handler(args);
			}
			else
			{
				contextNotifier.SendLogData<TArgs>(handler, args);
			}
		}

		private void RaiseProgress<TArgs>(Rebex.Threading.AsyncDataHandler<TArgs> handler, TArgs args)
		{
			if(contextNotifier == null || Settings.RaiseEventsFromCurrentThread)
			{
				handler(args);
			}
			else
			{
				contextNotifier.SendProgress<TArgs>(handler, args);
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
					throw ArgumentExceptionHelper.CreateOutOfRange("mode", mode, "Explicit TLS/SSL not supported, use implicit TLS/SSL instead.");
				default:
					throw new InvalidOperationException("Unsupported protocol.");
			}

			ConnectOperation(serverName, serverPort, mode, scheme);
		}

		private void ConnectOperation(string serverName, int serverPort, SslMode mode, string scheme)
		{
			Ews.ConnectState closure = new Ews.ConnectState();
			closure.ServerName = serverName;
			closure.Port = serverPort;
			closure.Security = mode;
			closure.Scheme = scheme;
			closure.Owner = this;
			bool connected = RunOperation<bool>("Connect", closure.Connect, ConnectionCheck.Skipped);
		}

		[EQ]
		public void Disconnect()
		{
			DisconnectOperation();
		}

		private void DisconnectOperation()
		{
			if(httpTransport == null)
			{
				return;
			}

			bool result = RunOperation<bool>("Disconnect", DisconnectCore, ConnectionCheck.Skipped);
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

			LoginOperation(token);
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

			HttpAuthenticationSchemes methods;

			switch(method)
			{
				case EwsAuthentication.Auto:
					methods = HttpAuthenticationSchemes.All;

					if(userName == null)
					{
						// Without credentials, Auto drops the lowest method bit, leaving only the
						// methods that can sign in without a user name.
						methods &= (HttpAuthenticationSchemes)(-2);
					}

					break;

				case EwsAuthentication.Basic:
					if(userName == null)
					{
						throw new ArgumentException("'Basic' authentication requires user name and password.", "method");
					}
					methods = (HttpAuthenticationSchemes)method;
					break;

				case EwsAuthentication.Ntlm:
				case EwsAuthentication.Kerberos:
				case EwsAuthentication.Negotiate:
					methods = (HttpAuthenticationSchemes)method;
					break;

				default:
					throw ArgumentExceptionHelper.CreateOutOfRange("method", method, "Unsupported authentication method.");
			}

			//  i.e. running on non-Windows, userName is null
			if(PlatformHelper.IsNonWindows && userName == null)
			{
				throw new EwsException("Single sign-on authentication is not supported on non-Windows systems.", EwsExceptionStatus.OperationFailure);
			}

			CheckConnected();

			LoginOperation(userName, password, methods);
		}

		private void LoginOperation(string token)
		{
			Ews.OAuthLoginState closure = new Ews.OAuthLoginState();
			closure.AccessToken = token;
			closure.Owner = this;
			bool result = RunOperation<bool>("Login", closure.Login, ConnectionCheck.Required);
		}

		private void LoginOperation(string userName, string password, HttpAuthenticationSchemes methods)
		{
			Ews.LoginState closure = new Ews.LoginState();
			closure.UserName = userName;
			closure.Password = password;
			closure.Methods = methods;
			closure.Owner = this;
			bool result = RunOperation<bool>("Login", closure.Login, ConnectionCheck.Required);
		}

		private void CompleteLogin()
		{
			Rebex.Exchange.ServerVersionInfo version = soapClient.ServerVersionInfo;
			serverVersion = new System.Version(version.MajorVersion, version.MinorVersion, version.MajorBuildNumber, version.MinorBuildNumber);
			serverInfo = new EwsServerInfo(serverVersion);

			//  EWS client will use version within each request's SOAP header
			soapClient.RequestServerVersion.Version = serverInfo.ConvertToEws();

			WriteLogMessage(LogLevel.Info, "Authenticated to {0}.", serverInfo.ProductName);

			//  user logged in
			UserName = httpTransport.UserName;
			isAuthenticated = true;
			soapClient.IsAuthenticated = true;
		}

		/// <summary>
		/// Gets the authentication methods supported by the Exchange server.
		/// </summary>
		/// <returns>Array of supported authentication methods.</returns>
		public EwsAuthentication[] GetSupportedAuthenticationMethods()
		{
			this.CheckConnected();

			return RunOperation<EwsAuthentication[]>("GetSupportedAuthenticationMethods", ListAuthenticationMethods, ConnectionCheck.Required);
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

			this.CheckAuthenticated();

			return ItemExistsOperation(itemId);
		}

		private bool ItemExistsOperation(EwsItemId itemId)
		{
			Ews.ItemExistsState closure = new Ews.ItemExistsState();
			closure.ItemId = itemId;
			closure.Owner = this;
			return RunOperation<bool>("ItemExists", closure.ItemExists, ConnectionCheck.Required);
		}

		[EQ]
		public EwsItemInfo GetItemInfo(EwsItemId itemId)
		{
			if(itemId == null)
			{
				throw new ArgumentNullException("itemId", "ID cannot be null.");
			}

			this.CheckAuthenticated();

			return RunOperation("GetItemInfo", () => GetItemInfoCore(itemId));
		}
	}
}
