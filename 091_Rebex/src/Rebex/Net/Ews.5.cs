namespace Rebex.Net
{
	using Rebex.Mail;
	using Rebex.Mime;
	using Rebex.Mime.Headers;
	using Rebex.Exchange;
	using System;
	using System.Collections.Generic;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.IO;

	/// <summary>
	/// Allows to manage EWS mail and other resources.
	/// </summary>
	public partial class Ews : NetworkSession, ISslNetworkSession, System.IDisposable
	{
		#region Single item operations

		/// <summary>
		/// Gets an item with the default fields.
		/// </summary>
		private EwsItemInfo GetItemInfoCore(EwsItemId itemId)
		{
			AWY item = HU<AWY>(itemId, DefaultShapeNamesType.Default, false, null);
			// Message items get the richer EwsMessageInfo; all other items get the base
			// EwsItemInfo.
			if (item is TWY)
			{
				return new EwsMessageInfo((TWY)item);
			}
			return new EwsItemInfo(item);
		}

		/// <summary>
		/// Gets an item with the specified default fields.
		/// </summary>
		private EwsItemInfo GetItemInfoCore(EwsItemId itemId, EwsItemFields fields)
		{
			JE shape = YU(fields);
			return ZU<AWY, EwsItemInfo>(itemId, shape, GetItemInfo, yy => yy is TWY ? new EwsMessageInfo((TWY)yy) : new EwsItemInfo(yy));
		}

		/// <summary>
		/// Gets a message with the default fields.
		/// </summary>
		private EwsMessageInfo GetMessageInfoCore(EwsItemId itemId)
		{
			AWY item = HU<AWY>(itemId, DefaultShapeNamesType.Default, false, null);
			if (item is TWY)
			{
				return new EwsMessageInfo(item as TWY);
			}
			// Non-message items are converted through EC so callers always get an EwsMessageInfo.
			return EwsMessageInfo.EC(item);
		}

		/// <summary>
		/// Gets a message with the specified default fields.
		/// </summary>
		private EwsMessageInfo GetMessageInfoCore(EwsItemId itemId, EwsItemFields fields)
		{
			JE shape = YU(fields);
			return ZU<AWY, EwsMessageInfo>(itemId, shape, GetMessageInfo, yy =>
			{
				if (yy is TWY)
				{
					return new EwsMessageInfo(yy as TWY);
				}
				return EwsMessageInfo.EC(yy);
			});
		}

		/// <summary>
		/// Gets updated items in the given folder according to the specified synchronization state.
		/// </summary>
		private EwsUpdatedItemsInfo GetItemsUpdatedCore(
			EwsFolderId folderId,
			EwsItemFields fields,
			int maxUpdates,
			string syncState)
		{
			JE fieldShape = YU(fields);
			DefaultShapeNamesType shape = RU(fieldShape);

			var request = new QIY();
			request.DJ = maxUpdates;
			// A null or empty sync state is left unset, which starts the sync from the beginning;
			// otherwise only changes since that state are returned.
			if (!string.IsNullOrEmpty(syncState))
			{
				request.XT = syncState;
			}
			request.EW = new WZY();
			request.EW.D = shape;
			request.FT = new GJY();
			request.FT.D = AU(folderId);

			SQY response = PU<SQY>(O.DC(request));
			EwsUpdatedItemsInfo result = new EwsUpdatedItemsInfo(response.YY);
			// IsLastResult is taken from the response only when the server marks the flag as
			// present; otherwise the default stays.
			if (response.AY)
			{
				result.IsLastResult = response.OY;
			}
			UnpackItemChanges(response.TY, result);
			return result;
		}

		/// <summary>
		/// Exports an item to a file in the specified format.
		/// </summary>
		private bool ExportItemToFileCore(EwsItemId itemId, string fileName, EwsItemFormat format)
		{
			// FileMode.Create overwrites an existing file; FileShare.Read lets other readers open
			// it while it is written.
			using (Stream output = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read))
			{
				ExportItemToStreamCore(itemId, output, format);
			}
			return true;
		}

		/// <summary>
		/// Exports item to the specified stream.
		/// </summary>
		private bool ExportItemToStreamCore(EwsItemId itemId, Stream output, EwsItemFormat format)
		{
			switch (format)
			{
				case EwsItemFormat.Mime:
					MimeMessage mimeMessage = GetMimeMessageCore(itemId);
					mimeMessage.Save(output);
					break;

				case EwsItemFormat.Xml:
				{
					// XML export requests AllProperties, so the output carries every property, not
					// only the default fields.
					AWY item = HU<AWY>(itemId, DefaultShapeNamesType.AllProperties, false, null);
					EwsItemInfo itemInfo = new EwsItemInfo(item);
					string xml = itemInfo.ToXml();
					// The XML string is written as UTF-8 bytes with no byte order mark, since
					// GetBytes does not emit one.
					byte[] bytes = Encoding.UTF8.GetBytes(xml);
					output.Write(bytes, 0, bytes.Length);
					break;
				}

				case EwsItemFormat.Native:
				{
					byte[] binaryItem = ExportItemCore(itemId);
					output.Write(binaryItem, 0, binaryItem.Length);
					break;
				}

				default:
					// Any format other than Mime, Xml or Native is rejected before anything is
					// written to the stream.
					throw new ArgumentException(string.Format("Format '{0}' is not supported.", format), "format");
			}
			return true;
		}

		#endregion

		/// <summary>
		/// Exports a message to a file in MIME format.
		/// </summary>
		private bool ExportMimeMessageCore(EwsItemId itemId, string fileName)
		{
			ExportItemToFileCore(itemId, fileName, EwsItemFormat.Mime);
			return true;
		}

		/// <summary>
		/// Exports a message to a stream in MIME format.
		/// </summary>
		private bool ExportMimeMessageCore(EwsItemId itemId, Stream output)
		{
			ExportItemToStreamCore(itemId, output, EwsItemFormat.Mime);
			return true;
		}

		/// <summary>
		/// Gets a message and returns it as MailMessage.
		/// </summary>
		private MailMessage GetMailMessageCore(EwsItemId itemId)
		{
			byte[] binaryItem = EU(itemId);
			MailMessage message = new MailMessage();
			message.Load(binaryItem);
			return message;
		}

		/// <summary>
		/// Gets a message and returns it as MimeMessage.
		/// </summary>
		private MimeMessage GetMimeMessageCore(EwsItemId itemId)
		{
			byte[] binaryItem = EU(itemId);
			MimeMessage message = new MimeMessage();
			// The buffer is wrapped read-only, so loading cannot change the downloaded bytes.
			message.Load(new MemoryStream(binaryItem, false));
			return message;
		}

		#region Item listing

		/// <summary>
		/// Gets page of items from the specified folder.
		/// </summary>
		private EwsItemCollection GetItemsCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page)
		{
			// submit request
			NGY response = SU(folderId, fields, page, null);

			// initialize item collection
			VGY fiResult = response.D as VGY;
			EwsItemCollection items = new EwsItemCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.D != null)
			{
				foreach (AWY item in fiResult.D)
				{
					TWY msg = item as TWY;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(new EwsItemInfo(item));
					}
				}
			}

			return items;
		}

		/// <summary>
		/// Gets page of messages from the specified folder.
		/// </summary>
		private EwsMessageCollection GetMessagesCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page)
		{
			// submit request
			NGY response = SU(folderId, fields, page, null);

			// initialize message collection
			VGY fiResult = response.D as VGY;
			EwsMessageCollection items = new EwsMessageCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.D != null)
			{
				foreach (AWY item in fiResult.D)
				{
					TWY msg = item as TWY;

					EwsMessageInfo emi;
					// Items that are not messages are still returned, converted through EC so the
					// collection keeps a single element type.
					if (msg == null)
					{
						emi = EwsMessageInfo.EC(item);
					}
					else
					{
						emi = new EwsMessageInfo(msg);
					}

					items.Add(emi);
				}
			}

			return items;
		}

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Gets page of items from the specified folder which match the specified criteria.
		/// </summary>
		private EwsItemCollection GetItemsCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page, EwsSearchParameter[] filters)
		{
			// copy valid filters
			List<EwsSearchParameter> validFilters = new List<EwsSearchParameter>();
			foreach (EwsSearchParameter filter in filters)
			{
				if (filter != null)
				{
					validFilters.Add(filter);
				}
			}

			// check if no criteria was provided
			if (validFilters.Count == 0)
			{
				EwsItemCollection emptyResult = new EwsItemCollection();
				emptyResult.PageResult.IsLastPage = true;
				emptyResult.PageResult.ItemsTotal = 0;
				return emptyResult;
			}

			// All non-null filters are combined with AND, so an item must match every one.
			EwsSearchParameter criteria = EwsSearchParameter.And(validFilters.ToArray());
			NGY response = SU(folderId, fields, page, criteria);
			VGY fiResult = response.D as VGY;

			EwsItemCollection items = new EwsItemCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.D != null)
			{
				foreach (AWY item in fiResult.D)
				{
					TWY msg = item as TWY;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(new EwsItemInfo(item));
					}
				}
			}

			return items;
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Gets page of messages from the specified folder which match the specified criteria.
		/// </summary>
		private EwsMessageCollection GetMessagesCore(EwsFolderId folderId, EwsItemFields fields, EwsPageView page, EwsSearchParameter[] filters)
		{
			// copy valid filters
			List<EwsSearchParameter> validFilters = new List<EwsSearchParameter>();
			foreach (EwsSearchParameter filter in filters)
			{
				if (filter != null)
				{
					validFilters.Add(filter);
				}
			}

			// check if no criteria was provided
			if (validFilters.Count == 0)
			{
				EwsMessageCollection emptyResult = new EwsMessageCollection();
				emptyResult.PageResult.IsLastPage = true;
				emptyResult.PageResult.ItemsTotal = 0;
				return emptyResult;
			}

			EwsSearchParameter criteria = EwsSearchParameter.And(validFilters.ToArray());
			NGY response = SU(folderId, fields, page, criteria);
			VGY fiResult = response.D as VGY;

			EwsMessageCollection items = new EwsMessageCollection();
			CopyPageViewInfo(items.PageResult, response);
			if (fiResult.D != null)
			{
				foreach (AWY item in fiResult.D)
				{
					TWY msg = item as TWY;
					if (msg != null)
					{
						items.Add(new EwsMessageInfo(msg));
					}
					else
					{
						items.Add(EwsMessageInfo.EC(item));
					}
				}
			}

			return items;
		}
#endif

		#endregion

		#region Single folder operations

		/// <summary>
		/// Checks if the folder exists.
		/// </summary>
		private bool FolderExistsCore(EwsFolderId folderId, string sortExpression)
		{
			return FindFolderImpl(folderId, EwsTraversalScope.Shallow, sortExpression, DefaultShapeNamesType.IdOnly) != null;
		}

		/// <summary>
		/// Checks if a folder exists.
		/// </summary>
		/// <param name="folderId">Folder whose existence should be checked.</param>
		/// <returns>False when no folder is returned or the server returns exactly ErrorItemNotFound.</returns>
		private bool CheckFolderExistsCore(EwsFolderId folderId)
		{
			UZY shape = new UZY();
			shape.D = DefaultShapeNamesType.IdOnly;

			QFY request = new QFY();
			request.DY = OU(folderId);
			request.YJ = shape;

			try
			{
				JLY response = PU<JLY>(O.HO(request));
				// A response with a null or empty folder array also counts as not existing.
				return response.YA != null && response.YA.Length != 0;
			}
			catch (EwsException ex)
			{
				// Only the exact ErrorItemNotFound protocol code means "does not exist"; every
				// other failure, including other protocol errors, is rethrown to the caller.
				if (ex.Status == EwsExceptionStatus.ProtocolError &&
					ex.ProtocolCode == "ErrorItemNotFound")
				{
					return false;
				}
				throw;
			}
		}

		/// <summary>
		/// Returns information of specified folder.
		/// </summary>
		private EwsFolderInfo GetFolderInfoCore(EwsFolderId folderId, EwsTraversalScope scope, string sortExpression)
		{
			return FindFolderImpl(folderId, scope, sortExpression, DefaultShapeNamesType.AllProperties);
		}

		/// <summary>
		/// Gets the specified folder with the given shape.
		/// </summary>
		private EwsFolderInfo GetFolderInfoCore(EwsFolderId folderId, DefaultShapeNamesType shape)
		{
			return QueryFolderInfo(folderId, shape);
		}

		/// <summary>
		/// Gets updated folders in the given folder according to the specified synchronization state.
		/// </summary>
		private EwsUpdatedFoldersInfo GetFoldersUpdatedCore(EwsFolderId folderId, string syncState)
		{
			var request = new KIY();
			request.YJ = new UZY();
			request.YJ.D = DefaultShapeNamesType.AllProperties;
			// Same as item sync: an empty state requests the full folder hierarchy from the start.
			if (!string.IsNullOrEmpty(syncState))
			{
				request.XT = syncState;
			}
			request.FT = new GJY();
			request.FT.D = AU(folderId);

			// submit request
			IQY response = PU<IQY>(O.MY(request));
			EwsUpdatedFoldersInfo result = new EwsUpdatedFoldersInfo(response.YY);
			// The last-result flag is copied only when the response marks it as present.
			if (response.RY)
			{
				result.IsLastResult = response.JY;
			}
			UnpackFolderChange(response.TY, result);
			return result;
		}
		#endregion

		#region Folder listing

		/// <summary>
		/// Lists subfolders of the specified folder, recursively if requested.
		/// </summary>
		private List<EwsFolderInfo> ListSubFoldersCore(EwsFolderId folderId, EwsTraversalScope scope)
		{
			UZY shape = new UZY();
			shape.D = DefaultShapeNamesType.AllProperties;

			var req = new AFY();
			req.BJ = OU(folderId);
			req.YJ = shape;
			req.IR = KE.D(scope);

			// submit request
			ALY response = PU<ALY>(O.VO(req));

			// Both the container and its folder array are checked, so a malformed response fails
			// with a clear error instead of a null reference below.
			if (response.RO == null)
			{
				throw new EwsException("Folder missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}
			XQY[] folders = response.RO.D;
			if (folders == null)
			{
				throw new EwsException("Folders missing in response.", EwsExceptionStatus.UnexpectedResponse);
			}

			// go through response and construct all paths
			Dictionary<string, XQY> foldersByIdName = new Dictionary<string, XQY>();
			foreach (var baseFolderType in folders)
			{
				// Dictionary.Add throws ArgumentException if the response holds the same folder id
				// twice.
				foldersByIdName.Add(baseFolderType.D.D, baseFolderType);
			}

			List<EwsFolderInfo> resultingFolders = new List<EwsFolderInfo>();
			foreach (XQY bft in foldersByIdName.Values)
			{
				string path = bft.A;
				XQY tempBft = bft;
				// Walks up the parent chain while the parent id is one of the returned folders,
				// prepending each ancestor name with "/"; a folder whose parent is 'a' under
				// 'root' gets "root/a/name". The walk stops at the first parent not in the
				// response, so paths are relative to the listed folder.
				while (foldersByIdName.TryGetValue(tempBft.C.D, out tempBft))
				{
					// The separator is always a forward slash, independent of the platform path
					// separator.
					path = string.Concat(tempBft.A, "/", path); // do not use 'Path.Combine'
				}

				EwsFolderInfo folderInfo = new EwsFolderInfo(path, bft);
				resultingFolders.Add(folderInfo);
			}

			return resultingFolders;
		}

		/// <summary>
		/// Gets the Id of the specified folder.
		/// </summary>
		private EwsFolderId GetFolderIdCore(EwsFolderId folderId)
		{
			EwsFolderInfo folderInfo = QueryFolderInfo(folderId, DefaultShapeNamesType.IdOnly);
			return folderInfo.Id;
		}

		#endregion

		/// <summary>
		/// Creates new item in the specified folder.
		/// </summary>
		private EwsItemId CreateItemCore(EwsFolderId folderId, EwsItemInfo item)
		{
			CLY createResponse = LU(folderId, item.GC, MessageDispositionType.SaveOnly);
			AWY newItem = MU<AWY>(createResponse.DA);
			return new EwsItemId(newItem.C.D, newItem.C.C);
		}

		/// <summary>
		/// Stores MailMessage in the specified folder.
		/// </summary>
		private EwsItemId StoreMailMessageCore(EwsFolderId folderId, MailMessage message)
		{
			// SaveOnly stores the message in the folder without sending it.
			CLY response = NU(folderId, message.ToByteArray(), MessageDispositionType.SaveOnly);
			TWY item = MU<TWY>(response.DA);
			return new EwsItemId(item.C.D, item.C.C);
		}

		/// <summary>
		/// Stores MimeMessage in the specified folder.
		/// </summary>
		private EwsItemId StoreMimeMessageCore(EwsFolderId folderId, MimeMessage message)
		{
			MemoryStream ms = new MemoryStream();
			message.Save(ms);
			CLY response = NU(folderId, ms.ToArray(), MessageDispositionType.SaveOnly);
			TWY item = MU<TWY>(response.DA);
			return new EwsItemId(item.C.D, item.C.C);
		}

		/// <summary>
		/// Checks if provisioning is done for all custom headers.
		/// </summary>
		private bool CheckProvisioning(IEnumerable<string> customHeaders)
		{
			TWY message = new TWY();
			List<UDY> xHeaders = new List<UDY>();
			foreach (string customHeader in customHeaders)
			{
				UDY xHeaderProp = new UDY();
				xHeaderProp.D = new PathToExtendedField();
				xHeaderProp.D.D = DistinguishedPropertySetType.InternetHeaders;
				xHeaderProp.D.C = true;
				xHeaderProp.D.Q = MapiPropertyTypeType.String;
				xHeaderProp.D.T = customHeader;
				xHeaderProp.C = string.Format("Provision {0} value", customHeader);
				xHeaders.Add(xHeaderProp);
			}

			// With no custom headers there is nothing to provision, so no message is created and
			// the result is true.
			if (xHeaders.Count == 0)
			{
				UN(LogLevel.Debug, "Obtained no X-Header, nothing to prepare on server.");
				return true;
			}

			// Each header becomes an extended property in the InternetHeaders property set, so
			// saving one message carrying all of them provisions every name in a single round
			// trip.
			message.YW = xHeaders.ToArray();

			// save message in EWS
			BDY[] toRecipients = new BDY[] { new BDY { C = "user@example.org" } };
			message.EY = toRecipients;

			BBY req = new BBY
			{
				VQ = MessageDispositionType.SaveOnly,
				ZQ = true,
				IQ = new OWY
				{
					D = new AWY[] { message }
				}
			};
			CLY response = PU<CLY>(O.HW(req));

			// delete it after saving
			AWY item = MU<AWY>(response.DA);
			EwsItemId newItemId = new EwsItemId(item.C.D, item.C.C);
			DeleteItemCore(newItemId, EwsDeleteMode.Permanent);

			return true;
		}

		/// <summary>
		/// Sends MailMessage.
		/// </summary>
		private bool SendMailMessageCore(MailMessage message, EwsFolderId parentFolderId)
		{
			// With no parent folder the message is sent without keeping a copy; otherwise a copy
			// is saved to that folder.
			MessageDispositionType disp = MessageDispositionType.SendAndSaveCopy;
			if (parentFolderId == null)
			{
				disp = MessageDispositionType.SendOnly;
			}

			NU(parentFolderId, message.ToByteArray(), disp);
			return true;
		}

		/// <summary>
		/// Sends MimeMessage.
		/// </summary>
		private bool SendMimeMessageCore(MimeMessage message, EwsFolderId parentFolderId)
		{
			MessageDispositionType disp = MessageDispositionType.SendAndSaveCopy;
			if (parentFolderId == null)
			{
				disp = MessageDispositionType.SendOnly;
			}

			MemoryStream ms = new MemoryStream();
			message.Save(ms);

			NU(parentFolderId, ms.ToArray(), disp);
			return true;
		}

		/// <summary>
		/// Helper function which composes and sends a message without an explicit sender.
		/// </summary>
		private bool SendMessageHelper(string toAddress, string subject, EwsMessageBody body, EwsFolderId parentFolderId)
		{
			MailMessage email = new MailMessage();
			email.To = toAddress;
			email.Subject = subject;
			if (body.Format == EwsBodyFormat.Text)
			{
				email.BodyText = body.Content;
			}
			else
			{
				email.BodyHtml = body.Content;
			}

			SendMailMessageCore(email, parentFolderId);
			return true;
		}

		/// <summary>
		/// Helper function which composes and sends a message.
		/// </summary>
		private bool SendMessageHelper(string fromAddress, string toAddress, string subject, EwsMessageBody body, EwsFolderId parentFolderId)
		{
			MailMessage email = new MailMessage();
			email.From = fromAddress;
			email.To = toAddress;
			email.Subject = subject;
			if (body.Format == EwsBodyFormat.Text)
			{
				email.BodyText = body.Content;
			}
			else
			{
				email.BodyHtml = body.Content;
			}

			SendMailMessageCore(email, parentFolderId);
			return true;
		}

		/// <summary>
		/// Sends an existing item, saving a copy to the specified folder if any.
		/// </summary>
		private bool SendItemCore(EwsItemId itemId, EwsFolderId saveFolderId)
		{
			MXW id = TU(itemId);
			NBY request = new NBY();
			request.YW = new XXW[] { id };
			if (saveFolderId != null)
			{
				request.DQ = new GJY();
				request.DQ.D = AU(saveFolderId);
			}
			// Saving a copy is requested only when a folder is given, matching the folder set
			// above.
			request.CQ = saveFolderId != null;

			PU<HXW>(O.IC(request));
			return true;
		}

		/// <summary>
		/// Implements actual deletion.
		/// </summary>
		private bool DeleteItemCore(EwsItemId itemId, EwsDeleteMode mode)
		{
			MXW id = TU(itemId);

			// create delete request
			HBY request = new HBY();
			request.TQ = KE.Q(mode);
			// AllOccurrences makes deleting a recurring task remove every occurrence, not just the
			// current one.
			request.QQ = AffectedTaskOccurrencesType.AllOccurrences;
			request.KQ = true;
			request.YW = new XXW[] { id };

			// submit deletion request
			TEY rawResponse = O.DW(request);
			HXW response = PU<HXW>(rawResponse);
			return true;
		}

		/// <summary>
		/// Core function which implements actual copying.
		/// </summary>
		private EwsItemId CopyItemCore(EwsItemId itemId, EwsFolderId destinationFolderId)
		{
			MXW id = TU(itemId);
			VBY request = new VBY();
			request.YW = new XXW[] { id };
			// These two request flags are only set for Exchange 2010 SP1 or later; older servers
			// get the request without them.
			if (U.ExchangeVersion >= ExchangeVersion.Exchange2010_SP1)
			{
				request.OQ = true;
				request.AQ = true;
			}
			request.YQ = new GJY();
			request.YQ.D = AU(destinationFolderId);

			CLY response = PU<CLY>(O.EO(request));
			AWY item = MU<AWY>(response.DA);
			return new EwsItemId(item.C.D, item.C.C);
		}

		/// <summary>
		/// Core function which implements actual moving of the item.
		/// </summary>
		private EwsItemId MoveItemCore(EwsItemId itemId, EwsFolderId destinationFolderId)
		{
			MXW id = TU(itemId);
			ZBY request = new ZBY();
			request.YW = new XXW[] { id };
			// Same version rule as in copying: the flags are set only for Exchange 2010 SP1 or
			// later.
			if (U.ExchangeVersion >= ExchangeVersion.Exchange2010_SP1)
			{
				request.OQ = true;
				request.AQ = true;
			}
			request.YQ = new GJY();
			request.YQ.D = AU(destinationFolderId);

			// submit the request
			CLY response = PU<CLY>(O.OC(request));

			// obtain item info from response; keep the original id when none is returned
			AWY item = DG<AWY>(response.DA);
			if (item == null)
			{
				return new EwsItemId(itemId);
			}
			return new EwsItemId(item.C.D, item.C.C);
		}

		/// <summary>
		/// Core function which exports an item in its native binary form.
		/// </summary>
		private byte[] ExportItemCore(EwsItemId itemId)
		{
			MXW id = TU(itemId);
			var exportRequest = new JFY();
			exportRequest.YW = new MXW[] { id };

			// send the request, obtain a binary item, return it
			RLY response = PU<RLY>(O.EC(exportRequest));
			return response.AA;
		}

		/// <summary>
		/// Core function which does the actual item creation from a binary input.
		/// </summary>
		private EwsItemId CreateItemFromBinaryCore(EwsFolderId folderId, byte[] itemBuffer)
		{
			// check if the folder id is special folder.. otherwise we cannot set it to ParentFolderId
			if (folderId.IsSpecial)
			{
				folderId = GetFolderIdCore(folderId);
			}

			MDY id = new MDY();
			id.D = folderId.GetNativeValue();

			KZY item = new KZY();
			item.A = CreateActionType.CreateNew;
			item.O = itemBuffer;
			item.D = id;

			RFY request = new RFY();
			request.IQ = new KZY[] { item };

			QLY response = PU<QLY>(O.KW(request));
			return new EwsItemId(response.OA.D, response.OA.C);
		}

		/// <summary>
		/// Core code which copies a folder.
		/// </summary>
		private EwsFolderId CopyFolderCore(EwsFolderId srcFolderId, EwsFolderId destFolderId)
		{
			CFY request = new CFY();
			request.DY = OU(srcFolderId);
			request.YQ = new GJY();
			request.YQ.D = AU(destFolderId);

			JLY response = PU<JLY>(O.CW(request));

			// An empty or missing folder array means nothing was copied, so it is reported as an
			// unexpected response rather than failing on index 0.
			if (response.YA == null || response.YA.Length == 0)
			{
				throw new EwsException("Folder was not copied.", EwsExceptionStatus.UnexpectedResponse);
			}

			// Only the first returned folder is used, since the request names one source folder.
			return new EwsFolderId(response.YA[0].D.D, response.YA[0].D.C);
		}
	}
}
