using Rebex.Exchange;
using Rebex.Mail;
using Rebex.Mime;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Implements EWS and subset of WebDav protocol (MSXWS, OWAFS).
	/// <para>
	/// Note: connecting to on-line service *.office365.com is not officially supported by Microsoft;
	/// you may use it for your own (testing) risk.
	/// </para>
	/// </summary>
	// The *Impl methods below (readable names: O.FindItem, _helper, RunInTransaction) repeat the *Core methods of
	// Ews.CoreMethods.cs, which are built: they stay out under EWS_READABLE_IMPL and the public methods call the *Core ones
	// inside RunOperation. Built from the readable part: UnpackItemChanges, UnpackFolderChange, CopyPageViewInfo, QueryFolderInfo
	// and FindFolderImpl (4 arguments), the helpers Ews.CoreMethods.cs calls. SearchItems/Search stay out under EWS_SEARCH_EXPRESSIONS (EwsSearchParameter.cs).
	public partial class Ews : NetworkSession, ISslNetworkSession
	{
#if EWS_READABLE_IMPL
		private EwsItemInfo GetItemInfoImpl(EwsItemId id)
		{
			return RunInTransaction("GetItemInfo",
				() =>
				{
					Exchange.CQY info = GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.AllProperties);
					// Only the first returned item is used. The lookup asks for a single id.
					return _helper.EwsItemInfo(info.C[0]);
				});
		}
#endif

		/// <summary>
		/// Retrieves item information for specified item, using given detail set.
		/// </summary>
		/// <param name="itemId">Id of item for which to retrieve information.</param>
		/// <param name="fields">Fields to retrieve for the item.</param>
		/// <returns>Item information for specified item.</returns>
		[EQ]
		public EwsItemInfo GetItemInfo(EwsItemId itemId, EwsItemFields fields)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }

			// Every public entry point checks arguments before CheckComputational, so bad
			// arguments throw before the session state is checked.
			CheckAuthenticated();
			return RunOperation("GetItemInfo", () => GetItemInfoCore(itemId, fields));
		}

#if EWS_READABLE_IMPL
		// this one does not check arguments
		private EwsItemInfo GetItemInfoImpl(EwsItemId id, EwsItemFields fields)
		{
			return RunInTransaction("GetItemInfo",
				() =>
				{
					Exchange.CQY info = GetItems(_helper.EwsItemId(id), _helper.EwsShape(fields));
					return _helper.EwsItemInfo(info.C[0]);
				});
		}
#endif

		/// <summary>
		/// Retrieves message information for specified message.
		/// </summary>
		/// <param name="itemId">Id of message for which to retrieve information.</param>
		/// <returns>Message information for specified message.</returns>
		[EQ]
		public EwsMessageInfo GetMessageInfo(EwsItemId itemId)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }

			CheckAuthenticated();
			return RunOperation("GetMessageInfo", () => GetMessageInfoCore(itemId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsMessageInfo GetMessageInfoImpl(EwsItemId id)
		{
			return RunInTransaction("GetMessageInfo",
				() =>
				{
					Exchange.CQY info = GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.AllProperties);
					// The cast assumes the item is a message. A non-message id fails the cast with
					// InvalidCastException.
					return new EwsMessageInfo((Exchange.TWY)info.C[0]);
				});
		}
#endif

		/// <summary>
		/// Retrieves message information for specified message, using given detail set.
		/// </summary>
		/// <param name="itemId">Id of message for which to retrieve information.</param>
		/// <param name="fields">Fields to retrieve for the message.</param>
		/// <returns>Message information for specified message.</returns>
		[EQ]
		public EwsMessageInfo GetMessageInfo(EwsItemId itemId, EwsItemFields fields)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }

			CheckAuthenticated();
			return RunOperation("GetMessageInfo", () => GetMessageInfoCore(itemId, fields));
		}

#if EWS_READABLE_IMPL
		// this one does not check arguments
		private EwsMessageInfo GetMessageInfoImpl(EwsItemId id, EwsItemFields fields)
		{
			return RunInTransaction("GetMessageInfo",
				() =>
				{
					Exchange.CQY info = GetItems(_helper.EwsItemId(id), _helper.EwsShape(fields));
					// Same cast rule as above: the id has to refer to a message.
					return new EwsMessageInfo((Exchange.TWY)info.C[0]);
				});
		}
#endif

		/// <summary>
		/// Retrieves a collection of updated items and item IDs of deleted items. This method implements exchange synchronization.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to synchronize. The folder must be without transversal.</param>
		/// <param name="fields">Fields of items to retrieve.</param>
		/// <param name="maxChangesCount">Maximum number of objects to retrieve. Zero value means an unlimited value.</param>
		/// <param name="checkpoint">Value obtained from last synchronization or <null/> if this is the first synchronization.</param>
		/// <returns>A structure holding an array of item Ids of newly created items, an array of item Ids of updated items,
		/// an array of item Ids of items that their read flag has been changed, and an array of item Ids of deleted items.</returns>
		/// <seealso cref="EwsItemId"/>
		[EQ]
		public EwsUpdatedItemsInfo GetUpdatedItems(EwsFolderId folderId, EwsItemFields fields, int maxChangesCount, string checkpoint)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId", "Folder id cannot be null."); }
			// maxChangesCount has to be at least 1, and zero or negative values are rejected here.
			if (maxChangesCount <= 0) { throw new ArgumentOutOfRangeException("maxChangesCount", "MaxChangesCount have to be greater than zero."); }

			CheckAuthenticated();
			return RunOperation("GetUpdatedItems", () => GetItemsUpdatedCore(folderId, fields, maxChangesCount, checkpoint));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsUpdatedItemsInfo GetUpdatedItemsImpl(EwsFolderId id, EwsItemFields fields, int maxChanges, string checkpoint)
		{
			return RunInTransaction("GetUpdatedItems",
				() =>
				{
					// The checkpoint and maxChanges are sent as given. A null checkpoint asks for
					// a first synchronization.
					Exchange.SyncFolderItemsResponseType rsp = O.SyncFolderItems(_helper.SyncFolderItemsRequest(id, fields, maxChanges, checkpoint));
					Exchange.SyncFolderItemsResponseMessageType rspMessage = rsp.aB;
					// A set failure flag turns the response into an EwsException with the server's
					// response code.
					if (rspMessage.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(rspMessage), EwsException.StatusFromResponseCode(rspMessage.wl));
					}
					// Without a checkpoint the next synchronization could not continue from here,
					// so its absence fails the call.
					if (rspMessage.wY == null)
					{
						throw new EwsException("Missing synccronization chackpoint state.", EwsExceptionStatus.UnexpectedResponse);
					}
					// The info is built from the new checkpoint before the changes are unpacked
					// into its lists.
					EwsUpdatedItemsInfo info = new EwsUpdatedItemsInfo(rspMessage.wY, rspMessage.cA);

					UnpackItemChanges(rspMessage.nw, info);

					return info;
				});
		}
#endif

		private void UnpackItemChanges(Exchange.SyncFolderItemsChanges changes, EwsUpdatedItemsInfo info)
		{
			// ItemsElementName holds the kind of each change and Items its payload at the same index. The two arrays
			// are read in step.
			for (int i = 0; i < changes.ItemsElementName.Length; i++)
			{
				switch (changes.ItemsElementName[i])
				{
					case Exchange.ItemsChoiceType2.Create:
					case Exchange.ItemsChoiceType2.Update:
						Exchange.SyncFolderItemsCreateOrUpdate innerInfo = (Exchange.SyncFolderItemsCreateOrUpdate)changes.Items[i];
						EwsItemInfo item;
						// Message payloads are wrapped as EwsMessageInfo so callers can use
						// message fields. Everything else becomes plain item info.
						if (innerInfo.Item is Exchange.Message)
						{
							item = new EwsMessageInfo((Exchange.Message)(innerInfo.Item));
						}
						else
						{
							item = new EwsItemInfo(innerInfo.Item);
						}

						// Create and Update share the unpacking. Only the target list differs.
						if (changes.ItemsElementName[i] == Exchange.ItemsChoiceType2.Create)
						{
							info.Created.Add(item);
						}
						else
						{
							info.Updated.Add(item);
						}
						break;

					case Exchange.ItemsChoiceType2.Delete:
						Exchange.SyncFolderItemsDelete deleted = (Exchange.SyncFolderItemsDelete)changes.Items[i];
						info.Deleted.Add(new EwsItemId(deleted.ItemId.Id, deleted.ItemId.ChangeKey));
						break;

					case Exchange.ItemsChoiceType2.ReadFlagChange:
						Exchange.SyncFolderItemsReadFlag readFlagMessage = (Exchange.SyncFolderItemsReadFlag)changes.Items[i];
						// A read-flag change carries only the id and the new flag value, not a
						// full item.
						info.ReadFlagChanged.Add(new EwsItemReadFlagInfo(new EwsItemId(readFlagMessage.ItemId.Id, readFlagMessage.ItemId.ChangeKey), readFlagMessage.IsRead));
						break;

					// An unknown change kind fails the whole batch instead of being dropped
					// silently.
					default:
						throw new EwsException("Unexpected synchronization change received.", EwsExceptionStatus.ParsingError);
				}
			}
		}

		/// <summary>
		/// Retrieves the body of an item as a file.
		/// </summary>
		/// <param name="itemId">Id of an item to retrieve the body for.</param>
		/// <param name="filePath">Path and name of the file to store the body to. If a file with the specified name exists, it is overwritten.</param>
		/// <param name="format">Format of an item body.</param>
		[EQ]
		public void GetItem(EwsItemId itemId, string filePath, EwsItemFormat format)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }
			if (filePath == null) { throw new ArgumentNullException("filePath", "Path cannot be null."); }
			if (filePath.Length == 0) { throw new ArgumentException("Path cannot be empty.", "filePath"); }

			CheckAuthenticated();
			RunOperation("GetItem", () => ExportItemToFileCore(itemId, filePath, format));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void GetItemImpl(EwsItemId id, string path, EwsItemFormat format)
		{
			RunInTransaction("GetItem",
				() =>
				{
					// When MIME content streaming is available, the body is copied straight from
					// the response stream and the format argument is not used. The return here
					// skips the property-based path below.
					if (IsMimeContentStreamingSupported())
					{
						return GetItemsMimeContent(id, (x) =>
						{
							try
							{
								// FileMode.Create truncates an existing file. The buffer size
								// matches StreamCopyBuffer so CopyStream fills it in whole chunks.
								using (Stream outputStream = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write, FileShare.None, StreamCopyBuffer.Length, FileOptions.SequentialScan))
								{
									CopyStream(x, outputStream);
								}
							}
							catch (OperationAbortedException ex)
							{
								// A partly written file is removed before the exception goes on,
								// so a failed download never leaves a truncated file at path.
								TryDeleteFile(path);
								throw ex;
							}
							catch (Exception e)
							{
								TryDeleteFile(path);
								throw e;
							}
						});
					}

					Exchange.NETr props = _helper.EwsPropertyElement(format);
					Exchange.ExportItemsResponse item = (Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, props).C[0];

					// extract message body from response
					if (props.A.Length == 0)
					{
						FollowContentStreaming(item.f, path);
					}
					else
					{
						// dump the raw content to a file (overwriting existing file)
						string mime = item.sV.D[0].B;
						// This overwrites any existing file at path, the same as the streaming
						// branch.
						using (FileStream stream = new FileStream(path, FileMode.Create))
						using (BinaryWriter writer = new BinaryWriter(stream))
						using (StringWriter text = new StringWriter())
						{
							text.Write(mime);
							// The UTF-8 encoder writes no byte order mark and does not throw on
							// invalid characters, so the file holds only the encoded MIME text.
							UTF8Encoding encoding = new UTF8Encoding(false, false);
							byte[] data = encoding.GetBytes(text.GetStringBuilder().ToString());
							writer.Write(data, 0, data.Length);
						}
					}

					// now all wrote OK
					return true;
				});
		}
#endif

		/// <summary>
		/// Retrieves the body of an item as a stream.
		/// </summary>
		/// <param name="itemId">Id of an item to retrieve the body for.</param>
		/// <param name="output">A stream to write an item body to.</param>
		/// <param name="format">>Format of an item body.</param>
		[EQ]
		public void GetItem(EwsItemId itemId, Stream output, EwsItemFormat format)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }
			if (output == null) { throw new ArgumentNullException("output", "Stream cannot be null."); }
			if (!output.CanWrite) { throw new ArgumentException("Stream is not writable.", "output"); }
			CheckAuthenticated();
			RunOperation("GetItem", () => ExportItemToStreamCore(itemId, output, format));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void GetItemImpl(EwsItemId id, Stream output, EwsItemFormat format)
		{
			bool result = RunInTransaction("GetItem",
				() =>
				{
					// Unlike the file overload, the stream overload uses an else branch, so
					// exactly one of the two paths writes to output.
					if (IsMimeContentStreamingSupported())
					{
						GetItemsMimeContent(id, (x) => CopyStream(x, output));
					}
					else
					{
						Exchange.NETr props = _helper.EwsPropertyElement(format);
						Exchange.ExportItemsResponse item =
							(Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, props).C[0];

						// extract message body from response
						if (props.A.Length == 0)
						{
							// The streamed body is appended at the current position of output. The
							// stream is not rewound.
							FollowContentStreaming(item.f, output);
						}
						else
						{
							// dump the raw content to a stream
							string mime = item.sV.D[0].B;
							using (BinaryWriter writer = new BinaryWriter(output, Encoding.UTF8, true))
							using (StringWriter text = new StringWriter())
							{
								text.Write(mime);
								UTF8Encoding encoding = new UTF8Encoding(false, false);
								byte[] data = encoding.GetBytes(text.GetStringBuilder().ToString());
								writer.Write(data, 0, data.Length);
							}
						}
					}

					// now all wrote OK
					return true;

				});
		}
#endif

		/// <summary>
		/// Retrieves the MIME message as a file.
		/// </summary>
		/// <param name="itemId">Id of a message to retrieve the MIME for.</param>
		/// <param name="filePath">Path and name of the file to store the message to. If a file with the specified name exists, it is overwritten.</param>
		[EQ]
		public void GetMessage(EwsItemId itemId, string filePath)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }
			if (filePath == null) { throw new ArgumentNullException("filePath", "Path cannot be null."); }
			if (filePath.Length == 0) { throw new ArgumentException("Path cannot be empty.", "filePath"); }

			CheckAuthenticated();
			RunOperation("GetMessage", () => ExportMimeMessageCore(itemId, filePath));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void GetMessageImpl(EwsItemId id, string path)
		{
			bool result = RunInTransaction("GetMessage", () =>
			{
				// MIME streaming, when available, skips the GetItems request altogether.
				if (IsMimeContentStreamingSupported())
				{
					return GetItemsMimeContent(id, (x) =>
					{
						try
						{
							using (Stream outputStream = new FileStream(path, FileMode.Create, System.IO.FileAccess.Write, FileShare.None, StreamCopyBuffer.Length, FileOptions.SequentialScan))
							{
								CopyStream(x, outputStream);
							}
						}
						catch (OperationAbortedException ex)
						{
							TryDeleteFile(path);
							throw ex;
						}
						catch (Exception e)
						{
							TryDeleteFile(path);
							throw e;
						}
					});
				}

				// IdOnly plus an explicit MIME content property keeps the response down to the id
				// and the MIME body.
				Exchange.ExportItemsResponse msg = (Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, Exchange.NETr.CreateMimeContent(Exchange.DefaultShapeNamesType.AllProperties)).C[0];

				// extract mime data from response
				if (msg.f == null)
				{
					// dump the raw content to a file (overwriting existing file)
					string mime = msg.sV.D[0].B;
					using (FileStream stream = new FileStream(path, FileMode.Create))
					using (BinaryWriter writer = new BinaryWriter(stream))
					using (StringWriter text = new StringWriter())
					{
						text.Write(mime);
						UTF8Encoding encoding = new UTF8Encoding(false, false);
						byte[] data = encoding.GetBytes(text.GetStringBuilder().ToString());
						writer.Write(data, 0, data.Length);
					}
				}
				else
				{
					FollowContentStreaming(msg.f, path);
				}

				// all hurray
				return true;
			});
		}
#endif

		/// <summary>
		/// Retrieves the MIME message as a stream.
		/// </summary>
		/// <param name="itemId">Id of a message to retrieve the MIME for.</param>
		/// <param name="output">A stream to write a message to.</param>
		[EQ]
		public void GetMessage(EwsItemId itemId, Stream output)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId", "Id cannot be null."); }
			if (output == null) { throw new ArgumentNullException("output", "Stream cannot be null."); }
			if (!output.CanWrite) { throw new ArgumentException("Stream is not writable.", "output"); }

			CheckAuthenticated();
			RunOperation("GetMessage", () => ExportMimeMessageCore(itemId, output));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void GetMessageImpl(EwsItemId id, Stream output)
		{
			bool result = RunInTransaction("GetMessage", () =>
			{
				if (IsMimeContentStreamingSupported())
				{
					GetItemsMimeContent(id, (x) => CopyStream(x, output));
				}
				else
				{
					Exchange.ExportItemsResponse msg = (Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, Exchange.NETr.CreateMimeContent(Exchange.DefaultShapeNamesType.AllProperties)).C[0];

					// extract mime data from response
					if (msg.f == null)
					{
						// dump the raw content to a stream
						string mime = msg.sV.D[0].B;
						using (BinaryWriter writer = new BinaryWriter(output, Encoding.UTF8, true))
						using (StringWriter text = new StringWriter())
						{
							text.Write(mime);
							UTF8Encoding encoding = new UTF8Encoding(false, false);
							byte[] data = encoding.GetBytes(text.GetStringBuilder().ToString());
							writer.Write(data, 0, data.Length);
						}
					}
					else
					{
						FollowContentStreaming(msg.f, output);
					}
				}

				// all hurray
				return true;
			});
		}
#endif

		/// <summary>
		/// Retrieves the MIME message as an instance of <see cref="Rebex.Mail.MailMessage"/>.
		/// </summary>
		/// <param name="itemId">Id of a message to retrieve.</param>
		/// <returns>Mail message retrieved from the server.</returns>
		[EQ]
		public MailMessage GetMailMessage(EwsItemId itemId)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId"); }

			CheckAuthenticated();
			return RunOperation("GetMailMessage", () => GetMailMessageCore(itemId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private MailMessage GetMailMessageImpl(EwsItemId id)
		{
			return RunInTransaction("GetMailMessage",
				() =>
				{
					if (IsMimeContentStreamingSupported())
					{
						return GetItemsMimeContent(id, _helper.GetMailMessage);
					}

					// get message with mime body
					Exchange.ExportItemsResponse msg = (Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, Exchange.NETr.CreateMimeContent(Exchange.DefaultShapeNamesType.AllProperties)).C[0];

					// extract mime data
					string mime;
					// A small message fits in the response and is parsed straight from the string.
					// A larger one is streamed into memory first.
					if (msg.f == null)
					{
						// all fit in response -> use it
						mime = msg.sV.D[0].B;
						return MailMessage.Parse(mime);
					}

					using (MemoryStream stream = new MemoryStream())
					{
						// process streaming response
						FollowContentStreaming(msg.f, stream);

						// The stream has to be rewound after FollowContentStreaming has written to
						// it, or the parser would start at the end and read nothing.
						stream.Position = 0;
						return MailMessage.UnsafeParseNoClone(stream);
					}
				});
		}
#endif

		/// <summary>
		/// Retrieves the MIME message as an instance of <see cref="Rebex.Mime.MimeMessage"/>.
		/// </summary>
		/// <param name="itemId">Id of a message to retrieve.</param>
		/// <returns>Mime message retrieved from the server.</returns>
		[EQ]
		public MimeMessage GetMimeMessage(EwsItemId itemId)
		{
			if (itemId == null) { throw new ArgumentNullException("itemId"); }

			CheckAuthenticated();
			return RunOperation("GetMimeMessage", () => GetMimeMessageCore(itemId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private MimeMessage GetMimeMessageImpl(EwsItemId id)
		{
			return RunInTransaction("GetMimeMessage",
				() =>
				{
					if (IsMimeContentStreamingSupported())
					{
						return GetItemsMimeContent(id, _helper.GetMimeMessage);
					}

					Exchange.ExportItemsResponse msg =
						(Exchange.ExportItemsResponse)GetItems(_helper.EwsItemId(id), Exchange.DefaultShapeNamesType.IdOnly, Exchange.NETr.CreateMimeContent(Exchange.DefaultShapeNamesType.AllProperties)).C[0];

					string mime;

					if (msg.f == null)
					{
						mime = msg.sV.D[0].B;
						return MimeMessage.Parse(mime);
					}

					using (MemoryStream stream = new MemoryStream())
					{
						// process streaming response
						FollowContentStreaming(msg.f, stream);

						// The stream is rewound so parsing starts at the first byte written by
						// FollowContentStreaming.
						stream.Position = 0;
						return MimeMessage.UnsafeParse(stream);
					}

				});
		}
#endif

		/// <summary>
		/// Retrieves a collection of item information for all items in specified folder.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <returns>Collection of item information objects for items in specified folder.</returns>
		[EQ]
		public EwsItemCollection GetItemList(EwsFolderId folderId)
		{
			// The short overloads fill in Default fields and no page view, then go through the
			// full validation.
			return GetItemList(folderId, EwsItemFields.Default, null);
		}

		/// <summary>
		/// Retrieves a collection of item information for all items in specified folder, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="fields">Fields to retrieve for items.</param>
		/// <returns>Collection of item information objects for items in specified folder.</returns>
		[EQ]
		public EwsItemCollection GetItemList(EwsFolderId folderId, EwsItemFields fields)
		{
			return GetItemList(folderId, fields, null);
		}

		/// <summary>
		/// Retrieves a collection of item information for items in specified folder in specified view.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <returns>Collection of item information objects for items in specified folder.</returns>
		[EQ]
		public EwsItemCollection GetItemList(EwsFolderId folderId, EwsPageView pageView)
		{
			return GetItemList(folderId, EwsItemFields.Default, pageView);
		}

		/// <summary>
		/// Retrieves a collection of item information for items in specified folder in specified view, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="fields">Fields to retrieve for items.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <returns>Collection of item information objects for items in specified folder.</returns>
		[EQ]
		public EwsItemCollection GetItemList(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			// Full skips these checks entirely. Any other combination may not include the
			// attachment-info, body or info flags.
			if (fields != EwsItemFields.Full)
			{
				// Each test needs every bit of the flag to be present, so a partial overlap with a
				// multi-bit flag passes.
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();
			return RunOperation("GetItemList", () => GetItemsCore(folderId, fields, pageView));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsItemCollection GetItemListImpl(EwsFolderId id, EwsItemFields fields, EwsPageView pageView)
		{
			return RunInTransaction("GetItemList",
				() =>
				{
					Exchange.FindItemResponseType response = O.FindItem(_helper.FindItemRequest(id, null, fields, pageView, null));
					Exchange.FindItemResponseMessageType message = response.eq;

					if (message.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(message), EwsException.StatusFromResponseCode(message.wl));
					}

					// Only the first entry of the FindItem result is read.
					Exchange.NGY fioInfo = (Exchange.NGY)message.rA.J[0];

					// ItemsRemaining is the server total AD minus the entries in this page. Item
					// entries in C are counted first, and the B list only when C is empty. For
					// example, AD = 50 with 10 entries gives 40. A negative result is reported as
					// 0.
					int remainingItems = fioInfo.AD - ((fioInfo.HJ.C.Length > 0) ? fioInfo.HJ.C.Length : fioInfo.HJ.B.Length);
					EwsItemCollection collection = new EwsItemCollection();
					collection.PageViewResult = new EwsPageViewResult()
					{
						FirstIndex = fioInfo.LC,
						ReturnedItemsCount = fioInfo.CD,
						ItemsRemaining = remainingItems >= 0 ? remainingItems : 0,
					};
					CopyPageViewInfo(collection.PageViewResult, fioInfo);
					// FindItem returns only the list shape. Unless both AttachmentAll and BodyAll
					// are requested, a second GetItem round trip fetches the requested fields for
					// the ids just found, and only that second result fills the collection.
					if ((fields & EwsItemFields.AttachmentAll) != EwsItemFields.AttachmentAll || (fields & EwsItemFields.BodyAll) != EwsItemFields.BodyAll)
					{
						List<EwsItemInfo> items = new List<EwsItemInfo>();
						Exchange.ZTY itemArray = fioInfo.HJ;
						// Ordinary item entries in C take precedence. The B list is read only when
						// C is empty.
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								// Entries of kind rp become generic item info and entries of kind
								// rn become message info. Any other kind aborts the whole listing.
								if (choiceType == Exchange.ItemsChoiceType1.rp)
								{
									items.Add(_helper.EwsItemInfo(itemArray.D[index]));
								}
								else if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									items.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.", EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
						else if (itemArray.B.Length > 0)
						{
							foreach (Exchange.RequestAttachmentIdType attachmentReq in itemArray.B)
							{
								items.Add(_helper.EwsItemInfo(attachmentReq));
							}
						}

						Exchange.GetItemResponseType itemResponse = O.GetItem(_helper.GetItemRequest(_helper.EwsItemIds(items), fields));

						// One failing response message fails the whole call, and items gathered so
						// far are dropped.
						foreach (Exchange.GetItemResponseMessageType itemMessage in itemResponse.eR)
						{
							if (itemMessage.m)
							{
								throw new EwsException(_helper.EwsResponseInfo(itemMessage),
									EwsException.StatusFromResponseCode(itemMessage.wl));
							}
							Exchange.ArrayOfRealItemsType realItems = itemMessage.nF;
							for (int i = 0; i < realItems.C.Length; i++)
							{
								if (realItems.C[i] == Exchange.ItemsChoiceType3.rp)
								{
									EwsItemInfo itemInfo = new EwsItemInfo(realItems.D[i]);
									collection.Add(itemInfo);
								}
								else if (realItems.C[i] == Exchange.ItemsChoiceType3.rn)
								{
									EwsMessageInfo itemInfo = new EwsMessageInfo((Exchange.TWY)realItems.D[i]);
									collection.Add(itemInfo);
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					else
					{
						// When both AttachmentAll and BodyAll are set, the FindItem entries are
						// used as they are, with no second request.
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								if (choiceType == Exchange.ItemsChoiceType1.rp)
								{
									collection.Add(_helper.EwsItemInfo(itemArray.D[index]));
								}
								else if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									collection.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}

					return collection;
				});
		}
#endif

		private static void CopyPageViewInfo(EwsPageViewResult result, Exchange.FindItemParent info)
		{
			// Each value is copied only when its presence flag is set. A value the server did not
			// send keeps the default of EwsPageViewResult.
			if (info.AbsoluteDenominatorSpecified)
			{
				result.NextDenominator = info.AbsoluteDenominator;
			}
			if (info.IndexedPagingOffsetSpecified)
			{
				result.NextOffset = info.IndexedPagingOffset;
			}
			if (info.IncludesLastItemInRangeSpecified)
			{
				result.IsLastPage = info.IncludesLastItemInRange;
			}
			if (info.NumeratorOffsetSpecified)
			{
				result.NextNumerator = info.NumeratorOffset;
			}
			if (info.TotalItemsInViewSpecified)
			{
				result.ItemsTotal = info.TotalItemsInView;
			}
		}

		/// <summary>
		/// Retrieves a collection of email message information for all messages in specified folder.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <returns>Collection of email message information objects for messages in specified folder.</returns>
		[EQ]
		public EwsMessageCollection GetMessageList(EwsFolderId folderId)
		{
			return GetMessageList(folderId, EwsItemFields.Default, null);
		}

		/// <summary>
		/// Retrieves a collection of email message information for all messages in specified folder, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="fields">Fields to retrieve for messages.</param>
		/// <returns>Collection of email message information objects for messages in specified folder.</returns>
		[EQ]
		public EwsMessageCollection GetMessageList(EwsFolderId folderId, EwsItemFields fields)
		{
			return GetMessageList(folderId, fields, null);
		}

		/// <summary>
		/// Retrieves a collection of email message information for messages in specified folder in specified view.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <returns>Collection of email message information objects for messages in specified folder.</returns>
		[EQ]
		public EwsMessageCollection GetMessageList(EwsFolderId folderId, EwsPageView pageView)
		{
			return GetMessageList(folderId, EwsItemFields.Default, pageView);
		}

		/// <summary>
		/// Retrieves a collection of email message information for messages in specified folder in specified view, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to fetch.</param>
		/// <param name="fields">Fields to retrieve for messages.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <returns>Collection of email message information objects for messages in specified folder.</returns>
		[EQ]
		public EwsMessageCollection GetMessageList(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			if (fields != EwsItemFields.Full)
			{
				if ((fields & EwsItemFields.AttachmentInfo) == EwsItemFields.AttachmentInfo)
				{
					throw new ArgumentException("Attachment info fields are not supported.", "fields");
				}
				if ((fields & EwsItemFields.Body) == EwsItemFields.Body)
				{
					throw new ArgumentException("Body field is not supported.", "fields");
				}
				if ((fields & EwsItemFields.Info) == EwsItemFields.Info)
				{
					throw new ArgumentException("Info field is not supported.", "fields");
				}
			}

			CheckAuthenticated();
			return RunOperation("GetMessageList", () => GetMessagesCore(folderId, fields, pageView));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsMessageCollection GetMessageListImpl(EwsFolderId id, EwsItemFields fields, EwsPageView pageView)
		{
			return RunInTransaction("GetMessageList",
				() =>
				{
					Exchange.FindItemResponseType response = O.FindItem(_helper.FindItemRequest(id, null, fields, pageView, null));
					Exchange.FindItemResponseMessageType message = response.eq;

					if (message.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(message), EwsException.StatusFromResponseCode(message.wl));
					}

					Exchange.NGY fioInfo = (Exchange.NGY)message.rA.J[0];

					// Message listing counts only the C entries in ItemsRemaining, because message
					// lists never read the B list.
					int remainingItems = fioInfo.AD - fioInfo.HJ.C.Length;
					EwsMessageCollection collection = new EwsMessageCollection();
					collection.PageViewResult = new EwsPageViewResult()
					{
						FirstIndex = fioInfo.LC,
						ReturnedItemsCount = fioInfo.CD,
						ItemsRemaining = remainingItems >= 0 ? remainingItems : 0,
					};
					CopyPageViewInfo(collection.PageViewResult, fioInfo);
					if ((fields & EwsItemFields.AttachmentAll) != EwsItemFields.AttachmentAll || (fields & EwsItemFields.BodyAll) != EwsItemFields.BodyAll)
					{
						List<EwsMessageInfo> items = new List<EwsMessageInfo>();
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								// Message lists accept only entries of kind rn. A non-message item
								// in the folder makes the call throw rather than being skipped.
								if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									items.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.", EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}

						Exchange.GetItemResponseType itemResponse = O.GetItem(_helper.GetItemRequest(_helper.EwsItemIds(items), fields));

						foreach (Exchange.GetItemResponseMessageType itemMessage in itemResponse.eR)
						{
							if (itemMessage.m)
							{
								throw new EwsException(_helper.EwsResponseInfo(itemMessage),
									EwsException.StatusFromResponseCode(itemMessage.wl));
							}
							Exchange.ArrayOfRealItemsType realItems = itemMessage.nF;
							for (int i = 0; i < realItems.C.Length; i++)
							{
								// The second round trip also accepts only messages, so every entry
								// in the result is EwsMessageInfo.
								if (realItems.C[i] == Exchange.ItemsChoiceType3.rn)
								{
									EwsMessageInfo itemInfo = new EwsMessageInfo((Exchange.TWY)realItems.D[i]);
									collection.Add(itemInfo);
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					else
					{
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									collection.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					return collection;
				});
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of item information for all items matching the specified conditions.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of item information objects for items in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsItemCollection SearchItems(EwsFolderId folderId, params EwsSearchParameter[] condition)
		{
			// condition may be empty but not null, and the null check is in the full overload.
			return SearchItems(folderId, EwsItemFields.Default, null, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of item information for all items matching the specified conditions.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of item information objects for items in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsItemCollection SearchItems(EwsFolderId folderId, EwsPageView pageView, params EwsSearchParameter[] condition)
		{
			return SearchItems(folderId, EwsItemFields.Default, pageView, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of item information for all items matching the specified conditions, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="fields">Fields to retrieve for items.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of item information objects for items in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsItemCollection SearchItems(EwsFolderId folderId, EwsItemFields fields, params EwsSearchParameter[] condition)
		{
			return SearchItems(folderId, fields, null, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of item information for all items matching the specified conditions in specified view, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="fields">Fields to retrieve for items.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of item information objects for items in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsItemCollection SearchItems(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, params EwsSearchParameter[] condition)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();
			return RunOperation("SearchItems", () => GetItemsCore(folderId, fields, pageView, condition));
		}
#endif

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsItemCollection SearchItemsImpl(EwsFolderId id, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition)
		{
			return RunInTransaction("SearchItems",
				() =>
				{
					Exchange.FindItemResponseType response = O.FindItem(_helper.FindItemRequest(id, condition, fields, pageView, null));
					Exchange.FindItemResponseMessageType message = response.eq;
					if (message.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(message), EwsException.StatusFromResponseCode(message.wl));
					}

					Exchange.NGY fioInfo = (Exchange.NGY)message.rA.J[0];

					// The same remaining-count rule is used here, counting C entries only.
					int remainingItems = fioInfo.AD - fioInfo.HJ.C.Length;
					EwsItemCollection collection = new EwsItemCollection();
					collection.PageViewResult = new EwsPageViewResult()
					{
						FirstIndex = fioInfo.LC,
						ReturnedItemsCount = fioInfo.CD,
						ItemsRemaining = remainingItems >= 0 ? remainingItems : 0,
					};
					CopyPageViewInfo(collection.PageViewResult, fioInfo);
					// Full detail is gathered by a second GetItem call unless both AttachmentAll
					// and BodyAll are set.
					if ((fields & EwsItemFields.AttachmentAll) != EwsItemFields.AttachmentAll || (fields & EwsItemFields.BodyAll) != EwsItemFields.BodyAll)
					{
						List<EwsItemInfo> items = new List<EwsItemInfo>();
						Exchange.ZTY itemArray = fioInfo.HJ;

						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								if (choiceType == Exchange.ItemsChoiceType1.rp)
								{
									items.Add(_helper.EwsItemInfo(itemArray.D[index]));
								}
								else if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									items.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.", EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
						else
						{
							// When no ordinary entries came back, the B list is turned into item
							// info so their ids still reach the GetItem request.
							if (itemArray.B.Length > 0)
							{
								foreach (Exchange.RequestAttachmentIdType attachmentReq in itemArray.B)
								{
									items.Add(_helper.EwsItemInfo(attachmentReq));
								}
							}
						}

						Exchange.GetItemResponseType itemResponse = O.GetItem(_helper.GetItemRequest(_helper.EwsItemIds(items), fields));

						foreach (Exchange.GetItemResponseMessageType itemMessage in itemResponse.eR)
						{
							if (itemMessage.m)
							{
								throw new EwsException(_helper.EwsResponseInfo(itemMessage),
									EwsException.StatusFromResponseCode(itemMessage.wl));
							}
							Exchange.ArrayOfRealItemsType realItems = itemMessage.nF;
							for (int i = 0; i < realItems.C.Length; i++)
							{
								if (realItems.C[i] == Exchange.ItemsChoiceType3.rp)
								{
									EwsItemInfo itemInfo = new EwsItemInfo(realItems.D[i]);
									collection.Add(itemInfo);
								}
								else if (realItems.C[i] == Exchange.ItemsChoiceType3.rn)
								{
									EwsMessageInfo itemInfo = new EwsMessageInfo((Exchange.TWY)realItems.D[i]);
									collection.Add(itemInfo);
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					else
					{
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								if (choiceType == Exchange.ItemsChoiceType1.rp)
								{
									collection.Add(_helper.EwsItemInfo(itemArray.D[index]));
								}
								else if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									collection.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					return collection;
				});
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of email message information for all messages matching the specified conditions.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of email message information objects for messages in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsMessageCollection Search(EwsFolderId folderId, params EwsSearchParameter[] condition)
		{
			return Search(folderId, EwsItemFields.Default, null, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of email message information for all messages matching the specified conditions.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of email message information objects for messages in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsMessageCollection Search(EwsFolderId folderId, EwsPageView pageView, params EwsSearchParameter[] condition)
		{
			return Search(folderId, EwsItemFields.Default, pageView, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of email message information for all messages matching the specified conditions, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="fields">Fields to retrieve for messages.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of email message information objects for messages in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsMessageCollection Search(EwsFolderId folderId, EwsItemFields fields, params EwsSearchParameter[] condition)
		{
			return Search(folderId, fields, null, condition);
		}
#endif

#if EWS_SEARCH_EXPRESSIONS
		/// <summary>
		/// Retrieves a collection of email message information for all messages matching the specified conditions in specified view, using given detail set.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to search.</param>
		/// <param name="fields">Fields to retrieve for messages.</param>
		/// <param name="pageView">A page view to use.</param>
		/// <param name="condition">Conditions to match in search.</param>
		/// <returns>Collection of email message information objects for messages in specified folder matching specified set of conditions.</returns>
		[EQ]
		public EwsMessageCollection Search(EwsFolderId folderId, EwsItemFields fields, EwsPageView pageView, params EwsSearchParameter[] condition)
		{
			if (folderId == null)
			{
				throw new ArgumentNullException("folderId");
			}

			if (condition == null)
			{
				throw new ArgumentNullException("condition");
			}

			CheckAuthenticated();
			return RunOperation("Search", () => GetMessagesCore(folderId, fields, pageView, condition));
		}
#endif
#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsMessageCollection SearchImpl(EwsFolderId id, EwsItemFields fields, EwsPageView pageView, EwsSearchParameter[] condition)
		{
			return RunInTransaction("Search",
				() =>
				{
					Exchange.FindItemResponseType response = O.FindItem(_helper.FindItemRequest(id, condition, fields, pageView, null));
					Exchange.FindItemResponseMessageType message = response.eq;

					if (message.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(message), EwsException.StatusFromResponseCode(message.wl));
					}

					Exchange.NGY fioInfo = (Exchange.NGY)message.rA.J[0];

					int remainingItems = fioInfo.AD - fioInfo.HJ.C.Length;
					EwsMessageCollection collection = new EwsMessageCollection();
					collection.PageViewResult = new EwsPageViewResult()
					{
						FirstIndex = fioInfo.LC,
						ReturnedItemsCount = fioInfo.CD,
						ItemsRemaining = remainingItems >= 0 ? remainingItems : 0,
					};
					CopyPageViewInfo(collection.PageViewResult, fioInfo);
					if ((fields & EwsItemFields.AttachmentAll) != EwsItemFields.AttachmentAll || (fields & EwsItemFields.BodyAll) != EwsItemFields.BodyAll)
					{
						List<EwsMessageInfo> items = new List<EwsMessageInfo>();
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								// Search returns messages only, and any other item kind throws.
								if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									items.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.", EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}

						Exchange.GetItemResponseType itemResponse = O.GetItem(_helper.GetItemRequest(_helper.EwsItemIds(items), fields));

						foreach (Exchange.GetItemResponseMessageType itemMessage in itemResponse.eR)
						{
							if (itemMessage.m)
							{
								throw new EwsException(_helper.EwsResponseInfo(itemMessage),
									EwsException.StatusFromResponseCode(itemMessage.wl));
							}
							Exchange.ArrayOfRealItemsType realItems = itemMessage.nF;
							for (int i = 0; i < realItems.C.Length; i++)
							{
								if (realItems.C[i] == Exchange.ItemsChoiceType3.rn)
								{
									EwsMessageInfo itemInfo = new EwsMessageInfo((Exchange.TWY)(realItems.D[i]));
									collection.Add(itemInfo);
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}
					else
					{
						Exchange.ZTY itemArray = fioInfo.HJ;
						if (itemArray.C.Length > 0)
						{
							for (int index = 0; index < itemArray.C.Length; index++)
							{
								Exchange.ItemsChoiceType1 choiceType = itemArray.C[index];
								if (choiceType == Exchange.ItemsChoiceType1.rn)
								{
									collection.Add(new EwsMessageInfo((Exchange.TWY)itemArray.D[index]));
								}
								else
								{
									throw new EwsException("Unexpected item type found.",
										EwsExceptionStatus.UnexpectedResponse);
								}
							}
						}
					}

					return collection;
				});
		}
#endif

		/// <summary>
		/// Checks whether specified folder exists.
		/// </summary>
		/// <param name="parentId">Identifier of a folder to check for.</param>
		/// <param name="name">Name of a folder to check for.</param>
		/// <returns>Value indicating whether specified folder exists.</returns>
		[EQ]
		public bool FolderExists(EwsFolderId parentId, string name)
		{
			if (parentId == null) { throw new ArgumentNullException("parentId"); }
			if (string.IsNullOrEmpty(name)) { throw new ArgumentException("Folder name cannot be null or empty.", "name"); }

			CheckAuthenticated();
			return RunOperation("FolderExists", () => FolderExistsCore(parentId, name));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private bool FolderExistsImpl(EwsFolderId id, string name)
		{
			// A shallow name search under id is reported as a plain true or false.
			return RunInTransaction("FolderExists",
				() => FindFolderImpl(id, EwsTraversalScope.Shallow, name) != null);
		}
#endif

		/// <summary>
		/// Checks whether specified folder exists.
		/// </summary>
		/// <param name="id">Identifier of a folder to check for.</param>
		/// <returns>Value indicating whether specified folder exists.</returns>
		[EQ]
		public bool FolderExists(EwsFolderId id)
		{
			if (id == null) { throw new ArgumentNullException("id"); }

			// This overload checks only for null before running the query.
			return RunOperation("FolderExists", () => CheckFolderExistsCore(id));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private bool FolderExistsImpl(EwsFolderId id)
		{
			// GetFolderInfo throws rather than returning null when the folder is missing, so this
			// returns true or throws.
			return RunInTransaction("FolderExists",
				() => GetFolderInfo(id) != null);
		}
#endif

		/// <summary>
		/// Finds specified folder.
		/// </summary>
		/// <param name="parentId">Identifier of a folder to search for.</param>
		/// <param name="name">Name of a folder to search for.</param>
		/// <returns>Information for the found folder or <null/> if no such folder is found.</returns>
		[EQ]
		public EwsFolderInfo FindFolder(EwsFolderId parentId, string name)
		{
			if (parentId == null) { throw new ArgumentNullException("parentId"); }
			if (string.IsNullOrEmpty(name)) { throw new ArgumentException("Folder name cannot be null or empty.", "name"); }

			CheckAuthenticated();
			return RunOperation("FindFolder", () => GetFolderInfoCore(parentId, EwsTraversalScope.Shallow, name));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsFolderInfo FindFolderImpl(EwsFolderId id, EwsTraversalScope traversal, string name)
		{
			return RunInTransaction("FindFolder",
				() => FindFolderImpl(id, traversal, name, Exchange.DefaultShapeNamesType.AllProperties));
		}
#endif

		private EwsFolderInfo FindFolderImpl(EwsFolderId id, EwsTraversalScope traversal, string name, Exchange.DefaultShapeNamesType datails)
		{
			// set to get only matching folders
			Exchange.ResponseShape folderDetails = new Exchange.ResponseShape
			{
				BaseShape = datails,
			};

			// define what to search and how to filter out results
			Exchange.FindFolderType request = new Exchange.FindFolderType()
			{
				ParentFolderIds = ToNativeFolderIds(id),
				FolderShape = folderDetails,
				Traversal = Rebex.Net.EwsEnumConversions.ToFolderTraversal(traversal),
			};
			// The search is restricted to folders whose display name matches name, so a shallow
			// search returns at most that one child.
			Exchange.PathToUnindexedField displayNameField = EwsSearchParameterHelper.CreateLeftSide(Exchange.UnindexedFieldURIType.folderDisplayName);
			Exchange.ConstantValue nameConstant = EwsSearchParameterHelper.CreateConstant(name);
			request.Restriction = new Exchange.Restriction();
			request.Restriction.Item = EwsSearchParameterHelper.Equal(displayNameField, nameConstant);

			// do the search
			Exchange.FindFolderResponseMessage response = GetResponseMessage<Exchange.FindFolderResponseMessage>(soapClient.FindFolder(request));

			// check whether there is any results
			if (response.RootFolder == null)
			{
				// seam that the response is empty
				return null;
			}

			Exchange.BaseFolder[] folders = response.RootFolder.Folders;

			// No match returns null, which FolderExists relies on. More than one match counts as
			// an unexpected response.
			if (folders == null || folders.Length == 0)
			{
				return null;
			}
			else if (folders.Length > 1)
			{
				throw new EwsException("Too many folders in response.", EwsExceptionStatus.UnexpectedResponse);
			}
			else
			{
				Exchange.BaseFolder info = folders[0];
				return new EwsFolderInfo(info.DisplayName, info);
			}
		}

		/// <summary>
		/// Retrieves folder information for specified folder.
		/// </summary>
		/// <param name="folderId">Identifier of a folder for which to retrieve information.</param>
		/// <returns>Folder information for specified folder.</returns>
		[EQ]
		public EwsFolderInfo GetFolderInfo(EwsFolderId folderId)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }

			CheckAuthenticated();
			return RunOperation("GetFolderInfo", () => GetFolderInfoCore(folderId, Exchange.DefaultShapeNamesType.AllProperties));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsFolderInfo GetFolderInfoImpl(EwsFolderId id, Exchange.DefaultShapeNamesType details)
		{
			return RunInTransaction("GetFolderInfo",
				() => QueryFolderInfo(id, details));
		}
#endif

		private EwsFolderInfo QueryFolderInfo(EwsFolderId id, Exchange.DefaultShapeNamesType details)
		{
			Exchange.ResponseShape folderDetails = new Exchange.ResponseShape
			{
				BaseShape = details,
			};

			Exchange.GetFolderType request = new Exchange.GetFolderType
			{
				FolderIds = ToNativeFolderIds(id),
				FolderShape = folderDetails,
			};

			Exchange.FolderInfoResponseMessage response = GetResponseMessage<Exchange.FolderInfoResponseMessage>(soapClient.GetFolder(request));

			// GetFolder has to return exactly one folder, and zero or several both throw. A
			// missing folder therefore surfaces as an exception, not null.
			if (response.Folders == null || response.Folders.Length == 0)
			{
				throw new EwsException("No folder in response.", EwsExceptionStatus.UnexpectedResponse);
			}
			else if (response.Folders.Length > 1)
			{
				throw new EwsException("Too many folders in response.", EwsExceptionStatus.UnexpectedResponse);
			}
			else
			{
				Exchange.BaseFolder info = response.Folders[0];
				return new EwsFolderInfo(info.DisplayName, info);
			}
		}

		/// <summary>
		/// Retrieves a collection of updated folders and folder IDs of deleted folders since last synchronization.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to synchronize. The folder must be without transversal.</param>
		/// <param name="checkpoint">Value obtained from last synchronization or <null/> if this is the first synchronization.</param>
		/// <returns>A structure holding an array of updated folders and an array of IDs of the deleted folders.</returns>
		/// <seealso cref="EwsFolderInfo"/>
		/// <seealso cref="EwsFolderId"/>
		[EQ]
		public EwsUpdatedFoldersInfo GetUpdatedFolders(EwsFolderId folderId, string checkpoint)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }

			CheckAuthenticated();
			return RunOperation("GetUpdatedFolders", () => GetFoldersUpdatedCore(folderId, checkpoint));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsUpdatedFoldersInfo GetUpdatedFoldersImpl(EwsFolderId id, string checkpoint)
		{
			return RunInTransaction("GetUpdatedFolders",
				() =>
				{
					Exchange.SyncFolderHierarchyResponseType response = O.SyncFolderHierarchy(_helper.SyncFolderHierarchyRequest(id, checkpoint));

					Exchange.SyncFolderHierarchyResponseMessageType message = response.kV;

					if (message.m)
					{
						throw new EwsException(_helper.EwsResponseInfo(message), EwsException.StatusFromResponseCode(message.wl));
					}
					// Folder synchronization has the same requirement: no checkpoint means the
					// call fails.
					if (message.wY == null)
					{
						throw new EwsException("Missing synccronization chackpoint state.", EwsExceptionStatus.UnexpectedResponse);
					}

					EwsUpdatedFoldersInfo info = new EwsUpdatedFoldersInfo(message.wY, message.cA);

					UnpackFolderChange(message.sX, info);

					return info;
				});
		}
#endif

		private void UnpackFolderChange(Exchange.SyncFolderHierarchyChanges changes, EwsUpdatedFoldersInfo info)
		{
			for (int i = 0; i < changes.ItemsElementName.Length; i++)
			{
				switch (changes.ItemsElementName[i])
				{
					case Exchange.ItemsChoiceType1.Create:
					case Exchange.ItemsChoiceType1.Update:
						Exchange.SyncFolderHierarchyCreateOrUpdate innerInfo = (Exchange.SyncFolderHierarchyCreateOrUpdate)changes.Items[i];
						EwsFolderInfo folder = new EwsFolderInfo(innerInfo.Item.DisplayName, innerInfo.Item);
						// Created and updated folders are unpacked the same way, and only the
						// destination list differs.
						if (changes.ItemsElementName[i] == Exchange.ItemsChoiceType1.Create)
						{
							info.Created.Add(folder);
						}
						else
						{
							info.Updated.Add(folder);
						}
						break;

					case Exchange.ItemsChoiceType1.Delete:
						Exchange.SyncFolderHierarchyDelete deleted = (Exchange.SyncFolderHierarchyDelete)changes.Items[i];
						info.Deleted.Add(new EwsFolderId(deleted.FolderId.Id, deleted.FolderId.ChangeKey));
						break;

					default:
						// Unknown folder change kinds abort unpacking with a parsing error.
						throw new EwsException("Unexpected synchronization change received.", EwsExceptionStatus.ParsingError);
				}
			}
		}

		/// <summary>
		/// Retrieves a collection of folder information for all folders in the root folder.
		/// </summary>
		/// <returns>Collection of folder information objects for all folders in the root folder.</returns>
		[EQ]
		public IList<EwsFolderInfo> GetFolderList()
		{
			// Root is listed with shallow traversal.
			return GetFolderList(EwsFolderId.Root);
		}

		/// <summary>
		/// Retrieves a collection of folder information for all folders in specified folder.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to list.</param>
		/// <returns>Collection of folder information objects for all folders in specified folder.</returns>
		[EQ]
		public IList<EwsFolderInfo> GetFolderList(EwsFolderId folderId)
		{
			return GetFolderList(folderId, EwsTraversalScope.Shallow);
		}

		/// <summary>
		/// Retrieves a collection of folder information for all folders in specified user's folder, in specified traversing mode.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to list.</param>
		/// <param name="traversingMode">Traversing mode to use.</param>
		/// <returns>Collection of folder information objects for all folders in specified folder.</returns>
		[EQ]
		public IList<EwsFolderInfo> GetFolderList(EwsFolderId folderId, EwsTraversalScope traversingMode)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }

			CheckAuthenticated();
			return RunOperation("GetFolderList", () => (IList<EwsFolderInfo>)ListSubFoldersCore(folderId, traversingMode));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private IList<EwsFolderInfo> GetFolderListImpl(EwsFolderId id, EwsTraversalScope traversingMode)
		{
			return RunInTransaction("GetFolderList",
				() =>
				{
					// This reads the restriction list once, so changing restricted below never
					// alters _allowedFolders.
					EwsFolderId[] restricted = _allowedFolders;

					// will do only one iteration - just to avoid goto
					do
					{
						// With no restriction list the folder ids pass unfiltered. With one,
						// filtering applies only when the requested folder is itself listed, and
						// is turned off again for Deep traversal.
						if (restricted != null)
						{
							// if folder is not explicitly enumerated -> getting list of #all# children is disallowed
							if (!_allowedFolders.Contains(id))
							{
								restricted = null;
								break;       // no filtering
							}

							// all folders will be enumerated, but there may be forbidden ones - no Deep list (aka SubTree)
							if (traversingMode == EwsTraversalScope.Deep)
							{
								restricted = null;
							}
						}

					} while (false); // end of goto hack

					Exchange.UZY folderDetails = new Exchange.UZY
					{
						D = Exchange.DefaultShapeNamesType.AllProperties,
					};

					// The requested folder id is passed to the helper together with the
					// restriction list, which is null when no filtering applies.
					Exchange.AFY request = new Exchange.AFY
					{
						BJ = _helper.FolderIds(null, restricted, id),
						YJ = folderDetails,
						IR = Rebex.Net.EwsEnumConversions.D(traversingMode),
					};

					Exchange.ALY response = GetResponseMessage<Exchange.ALY>(O.VO(request));

					// A response without a folder container throws. An empty container gives an
					// empty list.
					if (response.RO == null || response.RO.D == null)
					{
						throw new EwsException("No folder in response.", EwsExceptionStatus.UnexpectedResponse);
					}

					int folderCount = response.RO.D.Length;
					// The capacity is preset to the exact folder count.
					List<EwsFolderInfo> folders = new List<EwsFolderInfo>(folderCount);

					for (int i = 0; i < folderCount; i++)
					{
						Exchange.XQY info = response.RO.D[i];
						folders.Add(new EwsFolderInfo(info.A, info));
					}

					return folders;
				});
		}
#endif

		/// <summary>
		/// Gets the identifier of well-known folder.
		/// </summary>
		/// <param name="folder">Well-known folder to get the ID of.</param>
		/// <returns>A folder identifier that can be used further on.</returns>
		[EQ]
		public EwsFolderId GetFolderId(EwsSpecialFolder folder)
		{
			// The special folder is wrapped in an id and resolved the same way as any other id.
			return GetFolderId(new EwsFolderId(folder));
		}

		/// <summary>
		/// Gets the identifier of well-known folder.
		/// </summary>
		/// <param name="folderId">Well-known folder to get the ID of.</param>
		/// <returns>A folder identifier that can be used further on.</returns>
		[EQ]
		public EwsFolderId GetFolderId(EwsFolderId folderId)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }
			CheckAuthenticated();
			return RunOperation("GetFolderId", () => GetFolderIdCore(folderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsFolderId GetFolderIdImpl(EwsFolderId id)
		{
			// The lookup is wrapped in Retry with a count of 1. A distinguished id is returned as
			// is, with no server call.
			return RunInTransaction("GetFolderId", () => Retry(1, () =>
			{
				// A distinguished id needs no round trip and is valid as it stands.
				if (id.Distinguished)
				{
					return id;
				}

				// for now, API does not allows to get complete folder path, only its name
				if (id.HasPath)
				{
					string[] path = id.EwsSpecialPath;
					EwsFolderId parent = path.Length != 1 ? id.Parent : EwsFolderId.Root;
					// A path id is resolved one level at a time. The parent is resolved
					// recursively, down to Root for a single-segment path. Then the last segment
					// is looked up by name in that parent. If a segment is not found,
					// FindFolderImpl returns null and reading .Id on it throws.
					id = FindFolderImpl(GetFolderIdImpl(parent), EwsTraversalScope.Shallow, path[path.Length - 1], Exchange.DefaultShapeNamesType.IdOnly).Id;
					return id;
				}

				// 'real' folder: get its id
				Exchange.QFY request = new Exchange.QFY()
				{
					DY = ToNativeFolderIds(id),
					YJ = new Exchange.UZY() { D = Exchange.DefaultShapeNamesType.IdOnly },
				};

				Exchange.JLY response = GetResponseMessage<Exchange.JLY>(O.HO(request));

				if (response.YA == null || response.YA.Length == 0)
				{
					throw new EwsException("No folder in response.", EwsExceptionStatus.UnexpectedResponse);
				}

				if (response.YA.Length > 1)
				{
					throw new EwsException("Too many folders in response.", EwsExceptionStatus.UnexpectedResponse);
				}

				Exchange.XQY info = response.YA[0];

				// Only the Id of the folder info is returned. IdOnly was requested because no
				// other property is needed.
				return new EwsFolderInfo(info.A, info).Id;
			}));
		}
#endif

		/// <summary>
		/// Stores an item to specified folder, setting its contents and properties. Ignores email-specific fields.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to save to.</param>
		/// <param name="item">Item to save to the folder.</param>
		/// <returns>An identifier of the newly created message.</returns>
		[EQ]
		public EwsItemId StoreItem(EwsFolderId folderId, EwsItemInfo item)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }
			if (item == null) { throw new ArgumentNullException("info"); }

			CheckAuthenticated();
			return RunOperation("StoreItem", () => CreateItemCore(folderId, item));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsItemId StoreItemImpl(EwsFolderId id, EwsItemInfo info)
		{
			return RunInTransaction("StoreItem",
				() =>
				{
					// create message and fill properties from message info
					Exchange.TWY item = new Exchange.TWY();
					Exchange.VPI message = new Exchange.VPI();
					// The item info fills in the new item's properties before it is wrapped for
					// the create request.
					info.PrepareItemCreation(item);
					message.cY = item;

					// add a new message to specified folder
					Exchange.MDY request = new Exchange.MDY()
					{
						JP = new Exchange.MessageDispositionType() { D = true },
						nN = new Exchange.ArrayOfAllItemsType
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { message },
						},
						jB = _helper.Root(),
						lB = _helper.DistinguishedFolderId(id),
					};

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));
					// The id of the first created item is returned. The request holds exactly one
					// item.
					return _helper.EwsItemId((Exchange.TWY)response.wH.nF.D[0]);
				});
		}
#endif

		/// <summary>
		/// Stores a message to specified folder, setting its contents and properties.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to save to.</param>
		/// <param name="message">Message to save to the folder.</param>
		/// <returns>An identifier of the newly created message.</returns>
		[EQ]
		public EwsItemId StoreMessage(EwsFolderId folderId, MailMessage message)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }
			if (message == null) { throw new ArgumentNullException("message"); }

			CheckAuthenticated();
			return RunOperation("StoreMessage", () => StoreMailMessageCore(folderId, message));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsItemId StoreMessageImpl(EwsFolderId id, MailMessage message)
		{
			return RunInTransaction("StoreMessage",
				() =>
				{
					// we need to convert MailMessage to MimeMessage as it is used in message body
					MimeMessage mime = _helper.ConvertMessage(message);

					// serialize message to string and hence to base64 encoded bytes
					byte[] content = null;
					{
						// The MIME text is serialized to bytes and sent as the item's raw content.
						// The properties are then copied separately from the parsed MIME.
						MemoryStream mimeStream = new MemoryStream();
						mime.Save(mimeStream);
						content = mimeStream.ToArray();
					}

					// create message implementation
					Exchange.TWY messageOut = new Exchange.TWY();
					// IB is set together with NA, the raw content, and the pairing is repeated in
					// every store and send path.
					messageOut.IB = true;
					messageOut.NA = new Exchange.Base64Binary() { Value = content };

					// and fill its properties
					_helper.FillMessageProperties(mime, messageOut);

					// create message object
					Exchange.VPI messageOuter = new Exchange.VPI();
					messageOuter.cY = messageOut;

					// add a new message to specified folder
					Exchange.MDY request = new Exchange.MDY()
					{
						JP = new Exchange.MessageDispositionType() { D = true },
						nN = new Exchange.ArrayOfAllItemsType
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { messageOuter },
						},
						jB = _helper.Root(),
						lB = _helper.DistinguishedFolderId(id),
					};

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));

					return _helper.EwsItemId((Exchange.TWY)response.wH.nF.D[0]);
				});
		}
#endif

		/// <summary>
		/// Stores a message to specified folder, setting its contents and properties.
		/// </summary>
		/// <param name="folderId">Identifier of a folder to save to.</param>
		/// <param name="message">Message to save to the folder.</param>
		/// <returns>An identifier of the newly created message.</returns>
		[EQ]
		public EwsItemId StoreMessage(EwsFolderId folderId, MimeMessage message)
		{
			if (folderId == null) { throw new ArgumentNullException("folderId"); }
			if (message == null) { throw new ArgumentNullException("message"); }

			CheckAuthenticated();
			return RunOperation("StoreMessage", () => StoreMimeMessageCore(folderId, message));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private EwsItemId StoreMessageImpl(EwsFolderId id, MimeMessage message)
		{
			return RunInTransaction("StoreMessage",
				() =>
				{
					// serialize message to string and hence to base64 encoded bytes
					byte[] content = null;
					{
						MemoryStream mimeStream = new MemoryStream();
						message.Save(mimeStream);
						content = mimeStream.ToArray();
					}

					// create message implementation
					Exchange.TWY messageOut = new Exchange.TWY();
					messageOut.IB = true;
					messageOut.NA = new Exchange.Base64Binary() { Value = content };

					// and fill its properties
					_helper.FillMessageProperties(message, messageOut);

					// create message object
					Exchange.VPI messageOuter = new Exchange.VPI();
					messageOuter.cY = messageOut;

					// add a new message to specified folder
					Exchange.MDY request = new Exchange.MDY()
					{
						JP = new Exchange.MessageDispositionType() { D = true },
						nN = new Exchange.ArrayOfAllItemsType
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { messageOuter },
						},
						jB = _helper.Root(),
						lB = _helper.DistinguishedFolderId(id),
					};

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));

					return _helper.EwsItemId((Exchange.TWY)response.wH.nF.D[0]);
				});
		}
#endif

		/// <summary>
		/// Provisions specified custom headers (forces them to be available). Especially needed for .office365.com
		/// </summary>
		/// <param name="headers">Header names (with the X- prefix).</param>
		[EQ]
		public void ProvisionHeaders(params string[] headers)
		{
			if (headers == null)
			{
				throw new ArgumentNullException("headers");
			}

			foreach (string header in headers)
			{
				// One bad name rejects the whole call before anything is sent.
				if (string.IsNullOrEmpty(header))
				{
					throw new ArgumentException("One of the X-Headers has null or empty name.", "headers");
				}
				// Only names with an X- prefix are accepted, matched without regard to case.
				if (!header.StartsWith("X-", StringComparison.OrdinalIgnoreCase))
				{
					throw new ArgumentException("One of the X-Headers has invalid name, it does not starts with 'X-' string.", "headers");
				}
			}

			RunOperation("ProvisionHeaders", () => CheckProvisioning(headers));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void ProvisionHeadersImpl(IEnumerable<string> headers)
		{
			bool result = RunInTransaction("ProvisionHeaders",
				() =>
				{
					// OWAFS has no limit, but limit EWS requests to 20 headers
					const int requestLimit = 20;

					List<string> concreteSendList = new List<string>();
					List<string> statementList = new List<string>();

					foreach (string header in headers)
					{
						bool provisioned;

						// Names already in _provisionedHeaders are never sent again as new
						// headers. Names cached as false only join the statement list of the next
						// request.
						if (_provisionedHeaders.TryGetValue(header, out provisioned))
						{
							// already cached
							if (!provisioned)
							{
								statementList.Add(header);      // add it to the notification
							}

							continue;
						}

						concreteSendList.Add(header);       // header will be sent concretely

						// The threshold shrinks as cached-but-unprovisioned names pile up, so one
						// request never carries more than requestLimit names in total. For
						// example, with 5 names in statementList a batch is sent once 15 new names
						// are queued (15 >= 20 - 5).
						if (concreteSendList.Count >= requestLimit - statementList.Count)
						{
							bool sent = ProvisionHeadersReal(concreteSendList, statementList);
							concreteSendList.Clear();
							statementList.Clear();

							// Both lists were cleared just above. After a failed batch the loop
							// stops, and the final flush below finds nothing to send, so later
							// names in this call are skipped.
							if (!sent)
							{
								break;
							}
						}
					}

					// This sends whatever is left when the loop ends without hitting the
					// threshold, including a batch of only cached names.
					if (concreteSendList.Count + statementList.Count > 0)
					{
						ProvisionHeadersReal(concreteSendList, statementList);
					}
					return true;
				});
		}
#endif

		/// <summary>
		/// Sends a message.
		/// </summary>
		/// <param name="message">The mail message to send.</param>
		[EQ]
		public void SendMessage(MailMessage message)
		{
			SendMessage(message, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a message.
		/// </summary>
		/// <param name="message">The mail message to send.</param>
		/// <param name="saveFolderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(MailMessage message, EwsFolderId saveFolderId)
		{
			if (message == null) { throw new ArgumentNullException("message", "Message to send cannot be null."); }

			CheckAuthenticated();
			RunOperation("SendMessage", () => SendMailMessageCore(message, saveFolderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void SendMessageImpl(MailMessage message, EwsFolderId saveFolderId)
		{
			RunInTransaction("SendMessage",
				() =>
				{
					// message conversion may throw exception
					MimeMessage mime = _helper.ConvertMessage(message);

					// serialize message to string and hence to base64 encoded bytes
					byte[] content = null;
					{
						MemoryStream mimeStream = new MemoryStream();
						mime.Save(mimeStream);
						content = mimeStream.ToArray();
					}

					// create message implementation
					Exchange.TWY messageOut = new Exchange.TWY();
					messageOut.IB = true;
					messageOut.NA = new Exchange.Base64Binary() { Value = content };

					// create message object
					Exchange.VPI messageOuter = new Exchange.VPI();
					messageOuter.cY = messageOut;

					// send a new message
					Exchange.CXY request = new Exchange.CXY()
					{
						oM = new Exchange.MessageDispositionType()
						{
							D = true
						},
						nN = new Exchange.ArrayOfAllItemsType()
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { messageOuter },
						},
					};

					// fill outgoing message fields
					if (saveFolderId == null)
					{
						// A null save folder means send without keeping a copy. Any other id keeps
						// a copy in that folder.
						request.jP = Exchange.MessageDispositionType.SendOnly;
					}
					else
					{
						request.jP = Exchange.MessageDispositionType.SendAndSaveCopy;
						request.lB = _helper.DistinguishedFolderId(saveFolderId);
					}

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));
					return true;
				});
		}
#endif

		/// <summary>
		/// Sends a message.
		/// </summary>
		/// <param name="message">The mime message to send.</param>
		[EQ]
		public void SendMessage(MimeMessage message)
		{
			SendMessage(message, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a message.
		/// </summary>
		/// <param name="message">The mime message to send.</param>
		/// <param name="saveFolderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(MimeMessage message, EwsFolderId saveFolderId)
		{
			if (message == null) { throw new ArgumentNullException("message", "Message to send cannot be null."); }

			CheckAuthenticated();
			RunOperation("SendMessage", () => SendMimeMessageCore(message, saveFolderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void SendMessageImpl(MimeMessage message, EwsFolderId saveFolderId)
		{
			bool result = RunInTransaction("SendMessage",
				() =>
				{
					// serialize message to string and hence to base64 encoded bytes
					byte[] content = null;
					{
						MemoryStream mimeStream = new MemoryStream();
						message.Save(mimeStream);
						content = mimeStream.ToArray();
					}

					// create message implementation
					Exchange.TWY messageOut = new Exchange.TWY();
					messageOut.IB = true;
					messageOut.NA = new Exchange.Base64Binary() { Value = content };

					// create message object
					Exchange.VPI messageOuter = new Exchange.VPI();
					messageOuter.cY = messageOut;

					// send a new message
					Exchange.CXY request = new Exchange.CXY()
					{
						oM = new Exchange.MessageDispositionType()
						{
							D = true
						},
						nN = new Exchange.ArrayOfAllItemsType()
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { messageOuter },
						},
					};

					// fill outgoing message fields
					if (saveFolderId == null)
					{
						request.jP = Exchange.MessageDispositionType.SendOnly;
					}
					else
					{
						request.jP = Exchange.MessageDispositionType.SendAndSaveCopy;
						request.lB = _helper.DistinguishedFolderId(saveFolderId);
					}

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));
					return true;
				});
		}
#endif

		/// <summary>
		/// Sends a plain text message with given to, subject, and body.
		/// </summary>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message.</param>
		[EQ]
		public void SendMessage(string to, string subject, string body)
		{
			SendMessage(to, subject, body, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a message with given to, subject, and body.
		/// </summary>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message.</param>
		[EQ]
		public void SendMessage(string to, string subject, EwsMessageBody body)
		{
			SendMessage(to, subject, body, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a plain text message with given to, subject, and body to given folder.
		/// </summary>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message. Can be <null/> to send the message without body.</param>
		/// <param name="folderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(string to, string subject, string body, EwsFolderId folderId)
		{
			SendMessage(to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId);
		}

		/// <summary>
		/// Sends a message with given to, subject, and body.
		/// </summary>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message.</param>
		/// <param name="folderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(string to, string subject, EwsMessageBody body, EwsFolderId folderId)
		{
			if (to == null) { throw new ArgumentNullException("to"); }
			if (to.Length == 0) { throw new ArgumentException("String cannot have zero length.", "to"); }

			CheckAuthenticated();

			// A null subject or body is replaced by an empty one, so the send path never receives
			// null.
			if (subject == null) { subject = ""; }
			if (body == null) { body = (EwsMessageBody)""; }

			RunOperation("SendMessage", () => SendMessageHelper(to, subject, body, folderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void SendMessageImpl(string to, string subject, EwsMessageBody body, EwsFolderId folderId)
		{
			bool result = RunInTransaction("SendMessage",
				() =>
				{
					MailMessage message = new MailMessage();
					message.To.Add(to);
					message.Subject = subject;
					if (body != null)
					{
						body.WriteTo(message);
					}

					// The composed message is sent through the MailMessage path, inside the
					// current transaction.
					SendMessageImpl(message, folderId);
					return true;
				});
		}
#endif

		/// <summary>
		/// Sends a plain text message with given from, to, subject, and body.
		/// </summary>
		/// <param name="from">Mailbox that is specified as the From of the message. This mailbox is NOT used to actually send the message.</param>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message.</param>
		[EQ]
		public void SendMessage(string from, string to, string subject, string body)
		{
			SendMessage(from, to, subject, body, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a message with given from, to, subject, and body.
		/// </summary>
		/// <param name="from">Mailbox that is specified as the From of the message. This mailbox is NOT used to actually send the message.</param>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message.</param>
		[EQ]
		public void SendMessage(string from, string to, string subject, EwsMessageBody body)
		{
			SendMessage(from, to, subject, body, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends a plain text message with given from, to, subject, and body.
		/// </summary>
		/// <param name="from">Mailbox that is specified as the From of the message. This mailbox is NOT used to actually send the message.</param>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message. Can be <null/> to send the message without body.</param>
		/// <param name="folderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(string from, string to, string subject, string body, EwsFolderId folderId)
		{
			SendMessage(from, to, subject, new EwsMessageBody(body, EwsBodyFormat.Text), folderId);
		}

		/// <summary>
		/// Sends a plain text message with given from, to, subject, and body.
		/// </summary>
		/// <param name="from">Mailbox that is specified as the From of the message. This mailbox is NOT used to actually send the message.</param>
		/// <param name="to">Destination mailbox to send the message to.</param>
		/// <param name="subject">Subject of the message.</param>
		/// <param name="body">Body of the message. Can be <null/> to send the message without body.</param>
		/// <param name="folderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId)
		{
			if (from == null) { throw new ArgumentNullException("from"); }
			if (to == null) { throw new ArgumentNullException("to"); }
			if (from.Length == 0) { throw new ArgumentException("String cannot have zero length.", "from"); }
			if (to.Length == 0) { throw new ArgumentException("String cannot have zero length.", "to"); }

			CheckAuthenticated();

			if (subject == null) { subject = ""; }
			if (body == null) { body = (EwsMessageBody)""; }

			RunOperation("SendMessage", () => SendMessageHelper(from, to, subject, body, folderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void SendMessageImpl(string from, string to, string subject, EwsMessageBody body, EwsFolderId folderId)
		{
			bool result = RunInTransaction("SendMessage",
				() =>
				{
					MailMessage message = new MailMessage();
					// From is written into the message header only, and the mailbox of the session
					// still does the sending.
					message.From.Add(from);
					message.To.Add(to);
					message.Subject = subject;
					if (body != null)
					{
						body.WriteTo(message);
					}

					SendMessageImpl(message, folderId);
					return true;
				});
		}
#endif

		/// <summary>
		/// Sends an item. The item is moved to sent items folder.
		/// </summary>
		/// <param name="itemId">ID of a message to send.</param>
		[EQ]
		public void SendMessage(EwsItemId itemId)
		{
			SendMessage(itemId, EwsFolderId.SentItems);
		}

		/// <summary>
		/// Sends an item.
		/// </summary>
		/// <param name="itemId">ID of a message to send.</param>
		/// <param name="saveFolderId">Identifier of the folder into which the message will be saved. Specify null if the message should not be saved.</param>
		[EQ]
		public void SendMessage(EwsItemId itemId, EwsFolderId saveFolderId)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId", "Id of a message to send cannot be null.");
			}
			CheckAuthenticated();
			RunOperation("SendMessage", () => SendItemCore(itemId, saveFolderId));
		}

#if EWS_READABLE_IMPL
		// this one does not check args
		private void SendMessageImpl(EwsItemId itemId, EwsFolderId saveFolderId)
		{
			bool result = RunInTransaction("SendMessage",
				() =>
				{
					// reference message id
					Exchange.TWY messageId = new Exchange.TWY()
					{
						N = _helper.EwsItemId(itemId),
					};

					// create message object
					Exchange.VPI messageOut = new Exchange.VPI()
					{
						cY = messageId
					};

					// send a new message
					Exchange.CXY request = new Exchange.CXY()
					{
						nN = new Exchange.ArrayOfAllItemsType()
						{
							C = new Exchange.ItemsChoiceType4[] { Exchange.ItemsChoiceType4.XN },
							D = new object[] { messageOut },
						},
					};

					// fill outgoing message fields
					if (saveFolderId == null)
					{
						request.jP = Exchange.MessageDispositionType.SendOnly;
					}
					else
					{
						request.jP = Exchange.MessageDispositionType.SendAndSaveCopy;
						request.lB = _helper.DistinguishedFolderId(saveFolderId);
					}

					// process response
					Exchange.CreateItemResponseType response = CheckResponse<Exchange.CreateItemResponseType>(O.CreateItem(request));
					return true;
				});
		}
#endif

		/// <summary>
		/// Deletes the item.
		/// </summary>
		/// <param name="itemId">Id of the item to delete.</param>
		[EQ]
		public void DeleteItem(EwsItemId itemId)
		{
			if (itemId == null)
			{
				throw new ArgumentNullException("itemId");
			}

			CheckAuthenticated();
			// The deletion uses the session's current DeleteMode.
			RunOperation("DeleteItem", () => DeleteItemCore(itemId, DeleteMode));
		}
	}
}
