namespace Rebex.Net
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Threading.Tasks;
	using Rebex.Exchange;
	using Rebex.Mail;
	using Rebex.Mime;

	public partial class Ews : NetworkSession, ISslNetworkSession, IDisposable
	{
		private delegate O ItemInfoFallback<O>(EwsItemId itemId);
		private delegate A ResultProjection<out A, T>(T source);
		private delegate C ItemInfoConverter<D, C>(D item) where D : Rebex.Exchange.Item where C : EwsItemInfo;

		private enum ConnectionCheck { Required, Skipped }
		private enum AsyncOperation
		{
			Connect,
			Disconnect,
			LoginWithToken,
			Login,
			ItemExists,
			GetItemInfo,
			GetItemInfoWithFields,
			GetMessageInfo,
			GetMessageInfoWithFields,
			GetUpdatedItems,
			GetItemToFile,
			GetItemToStream,
			GetMessageToFile,
			GetMessageToStream,
			GetMailMessage,
			GetMimeMessage,
			GetItemList,
			GetMessageList,
			SearchItems,
			Search,
			FolderExistsByName,
			FolderExists,
			FindFolder,
			GetFolderInfo,
			GetUpdatedFolders,
			GetFolderList,
			GetFolderId,
			StoreItem,
			StoreMailMessage,
			StoreMimeMessage,
			ProvisionHeaders,
			SendMailMessage,
			SendMimeMessage,
			SendNewMessage,
			SendNewMessageFrom,
			SendItem,
			DeleteItem,
			CopyItem,
			MoveItem,
			ExportItem,
			ImportItem,
			CopyFolder,
			CreateFolder,
			DeleteFolder,
			DeleteFolderContent,
			MoveFolder,
			AddAttachment,
			AddMessageAttachment,
			AddMimeAttachment,
			GetAttachment,
			DeleteAttachment,
			ResolveNames,
			RenameFolder,
			UpdateItem
		}

		private sealed partial class CreateFolderState
		{
			public EwsFolderId CreateFolder()
			{
				CreateFolderType createFolder = new CreateFolderType();
				createFolder.ParentFolderId = this.Owner.ToTargetFolderId(this.ParentId);
				Folder folder = new Folder();
				folder.DisplayName = this.FolderName;
				createFolder.Folders = new BaseFolder[] { folder };
				// The server's reply is read as a folder response; at least one folder is
				// required, and the first one supplies the new id and change key.
				FolderInfoResponseMessage response = this.Owner.GetResponseMessage<FolderInfoResponseMessage>(this.Owner.soapClient.CreateFolder(createFolder));
				if (response.Folders == null || response.Folders.Length == 0)
				{
					throw new EwsException("Folder was not created.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.Folders[0].FolderId.Id, response.Folders[0].FolderId.ChangeKey);
			}
		}

		private sealed class DeleteFolderState
		{
			public Ews Owner;
			public EwsFolderId FolderId;

			public DeleteFolderState()
			{
			}

			public bool DeleteFolder()
			{
				BaseFolderId folderId = this.Owner.ToNativeFolderId(this.FolderId);
				DeleteFolderType deleteFolder = new DeleteFolderType();
				deleteFolder.FolderIds = new BaseFolderId[] { folderId };
				deleteFolder.DeleteType = EwsEnumConversions.ToDisposalType(this.Owner.DeleteMode);
				this.Owner.GetResponseMessage<ResponseMessage>(this.Owner.soapClient.DeleteFolder(deleteFolder));
				return true;
			}
		}

		private sealed class DeleteFolderContentState
		{
			public Ews Owner;
			public EwsFolderId FolderId;
			public EwsDeleteScope DeleteScope;

			public DeleteFolderContentState()
			{
			}

			public bool DeleteFolderContent()
			{
				EmptyFolderType emptyFolder = new EmptyFolderType();
				// Subfolders are removed only for ItemsAndSubfolders; any other scope empties
				// items alone.
				emptyFolder.DeleteSubFolders = this.DeleteScope == EwsDeleteScope.ItemsAndSubfolders;
				emptyFolder.DeleteType = EwsEnumConversions.ToDisposalType(this.Owner.DeleteMode);
				emptyFolder.FolderIds = this.Owner.ToNativeFolderIds(this.FolderId);
				ResponseMessage response = this.Owner.GetResponseMessage<ResponseMessage>(this.Owner.soapClient.EmptyFolder(emptyFolder));
				return true;
			}
		}

		private sealed class MoveFolderState
		{
			public Ews Owner;
			public EwsFolderId FolderId;
			public EwsFolderId TargetFolderId;

			public MoveFolderState()
			{
			}

			public EwsFolderId MoveFolder()
			{
				MoveFolderType moveFolder = new MoveFolderType();
				moveFolder.ToFolderId = new TargetFolderId();
				moveFolder.ToFolderId.Item = this.Owner.ToNativeFolderId(this.TargetFolderId);
				BaseFolderId folderId = this.Owner.ToNativeFolderId(this.FolderId);
				moveFolder.FolderIds = new BaseFolderId[] { folderId };
				// A move returns the folder under a new id, and the caller must use that id from
				// then on.
				FolderInfoResponseMessage response = this.Owner.GetResponseMessage<FolderInfoResponseMessage>(this.Owner.soapClient.MoveFolder(moveFolder));
				if (response.Folders == null || response.Folders.Length == 0)
				{
					throw new EwsException("Folder was not created.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.Folders[0].FolderId.Id, response.Folders[0].FolderId.ChangeKey);
			}
		}

		private sealed class AddAttachmentState
		{
			public Ews Owner;
			public EwsItemId ItemId;
			public string Name;
			public byte[] Content;
			public string ContentType;

			public AddAttachmentState()
			{
			}

			public EwsAttachmentId AddAttachment()
			{
				CreateAttachmentType createAttachment = new CreateAttachmentType();
				createAttachment.ParentItemId = Ews.ToNativeItemId(this.ItemId);
				FileAttachment fileAttachment = new FileAttachment();
				fileAttachment.Name = this.Name;
				fileAttachment.Content = this.Content;
				fileAttachment.ContentType = ContentType;
				createAttachment.Attachments = new EwsAttachment[] { fileAttachment };
				return this.Owner.CreateAttachmentCore(createAttachment);
			}
		}

		private sealed class AddMessageAttachmentState
		{
			public Ews Owner;
			public EwsItemId ItemId;
			public MimeMessage Message;

			public AddMessageAttachmentState()
			{
			}

			public EwsAttachmentId AddAttachment()
			{
				// The whole message is serialized into memory, then attached with its subject as
				// the attachment name.
				MemoryStream ms = new MemoryStream();
				this.Message.Save(ms);
				return this.Owner.AddMimeAttachmentCore(this.ItemId, this.Message.Subject, ms.ToArray());
			}
		}

		private sealed class AddMimeAttachmentState
		{
			public Ews Owner;
			public EwsItemId ItemId;
			public string Name;
			public byte[] MimeContent;

			public AddMimeAttachmentState()
			{
			}

			public EwsAttachmentId AddMimeAttachment()
			{
				Message content = new Message();
				content.MimeContent = new MimeContent();
				content.MimeContent.CharacterSet = "UTF-8";
				// The message bytes travel as base64 MIME content tagged UTF-8, and the content
				// type below marks the attachment as an RFC 822 message.
				content.MimeContent.Value = Convert.ToBase64String(this.MimeContent);
				ItemAttachment itemAttachment = new ItemAttachment();
				itemAttachment.Name = this.Name;
				// The two extra flags are set only when the configured Exchange version is 5 or
				// higher in the enum's numbering; older versions get the attachment without them.
				if ((int) this.Owner.serverInfo.ExchangeVersion >= 5)
				{
					itemAttachment.IsInline = false;
					itemAttachment.IsInlineSpecified = true;
				}
				itemAttachment.Item = content;
				itemAttachment.ContentType = "message/rfc822";
				CreateAttachmentType createAttachment = new CreateAttachmentType();
				createAttachment.ParentItemId = Ews.ToNativeItemId(this.ItemId);
				createAttachment.Attachments = new EwsAttachment[] { itemAttachment };
				return this.Owner.CreateAttachmentCore(createAttachment);
			}
		}

		private sealed class GetAttachmentState
		{
			public Ews Owner;
			public EwsAttachmentId AttachmentId;

			public GetAttachmentState()
			{
			}

			public Attachment GetAttachment()
			{
				GetAttachmentType getAttachment = Ews.CreateGetAttachmentRequest(this.AttachmentId);
				AttachmentInfoResponseMessage response = this.Owner.GetResponseMessage<AttachmentInfoResponseMessage>(this.Owner.soapClient.GetAttachment(getAttachment));
				if (response.Attachments == null || response.Attachments.Length == 0)
				{
					throw new EwsException("Attachment was not received.", EwsExceptionStatus.UnexpectedResponse);
				}
				EwsAttachment attachment = response.Attachments[0];
				Attachment attach = null;
				// Anything that is not a file attachment is treated as an item attachment, and its
				// base64 content is parsed as a MIME message.
				if (attachment is FileAttachment)
				{
					FileAttachment fileAttachment = (FileAttachment) attachment;
					attach = new Attachment(new MemoryStream(fileAttachment.Content), fileAttachment.Name);
				}
				else
				{
					ItemAttachment itemAttachment = (ItemAttachment) attachment;
					MimeMessage m = new MimeMessage();
					byte[] bytes = Convert.FromBase64String(itemAttachment.Item.MimeContent.Value);
					m.Load(new MemoryStream(bytes));
					MailMessage mail = new MailMessage(m);
					attach = new Attachment(mail);
				}
				return attach;
			}
		}

		private sealed class DeleteAttachmentState
		{
			public Ews Owner;
			public EwsAttachmentId AttachmentId;

			public DeleteAttachmentState()
			{
			}

			public bool DeleteAttachment()
			{
				AttachmentId attachmentId = new AttachmentId();
				attachmentId.Id = this.AttachmentId.GetNativeValue();
				DeleteAttachmentType deleteAttachment = new DeleteAttachmentType();
				deleteAttachment.AttachmentIds = new RequestAttachmentId[] { attachmentId };
				this.Owner.GetResponseMessage<DeleteAttachmentResponseMessage>(this.Owner.soapClient.DeleteAttachment(deleteAttachment));
				return true;
			}
		}

		private sealed class ResolveNamesState
		{
			public Ews Owner;
			public string Name;

			public ResolveNamesState()
			{
			}

			public List<EwsResolvedName> ResolveNames()
			{
				ResolveNamesType resolveNames = new ResolveNamesType();
				resolveNames.UnresolvedEntry = this.Name;
				// The lookup covers both the directory and contacts; XJ is turned off.
				resolveNames.SearchScope = ResolveNamesSearchScopeType.ActiveDirectoryContacts;
				resolveNames.ReturnFullContactData = false;
				ResolveNamesResponseMessage response = this.Owner.GetResponseMessage<ResolveNamesResponseMessage>(this.Owner.soapClient.ResolveNames(resolveNames));
				if (response.ResolutionSet == null || response.ResolutionSet.Resolution == null)
				{
					throw new EwsException("Resolution set was not found in a ResolveName response.", EwsExceptionStatus.UnexpectedResponse);
				}
				List<EwsResolvedName> rn = new List<EwsResolvedName>();
				foreach (Resolution resolution in response.ResolutionSet.Resolution)
				{
					// Resolutions whose Mailbox is null are skipped, so the returned list may be shorter
					// than the server's set, or empty.
					if (resolution.Mailbox != null)
					{
						rn.Add(new EwsResolvedName(resolution));
					}
				}
				return rn;
			}
		}

		private sealed class RenameFolderState
		{
			public Ews Owner;
			public EwsFolderId FolderId;
			public string NewName;

			public RenameFolderState()
			{
			}

			public EwsFolderId RenameFolder()
			{
				FolderChangeType folderChange = new FolderChangeType();
				folderChange.FolderId = this.Owner.ToNativeFolderId(this.FolderId);
				PathToUnindexedField field = new PathToUnindexedField();
				field.FieldURI = UnindexedFieldURIType.folderDisplayName;
				Folder folder = new Folder();
				folder.DisplayName = this.NewName;
				SetFolderFieldType setField = new SetFolderFieldType();
				setField.Path = field;
				setField.Folder = folder;
				folderChange.Updates = new FolderChangeDescriptionType[] { setField };
				UpdateFolderType updateFolder = new UpdateFolderType();
				updateFolder.FolderChanges = new FolderChangeType[] { folderChange };
				FolderInfoResponseMessage response = this.Owner.GetResponseMessage<FolderInfoResponseMessage>(this.Owner.soapClient.UpdateFolder(updateFolder));
				// Unlike create and move, only null is checked here, so an empty result array
				// fails on the index below with IndexOutOfRangeException instead of EwsException.
				if (response.Folders == null)
				{
					throw new EwsException("Renamed folder was not found in the response.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.Folders[0].FolderId.Id, response.Folders[0].FolderId.ChangeKey);
			}
		}

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
		private sealed class UpdateItemState
		{
			public Ews Owner;
			public EwsItemId ItemId;
			public EwsItemMetadata Metadata;

			public UpdateItemState()
			{
			}

			public EwsItemId UpdateItem()
			{
				// When the metadata reports nothing to change, no request is sent and a new id
				// holding only the existing value is returned.
				if (!this.Metadata.HasChanges)
				{
					return new EwsItemId(this.ItemId.Value);
				}
				ItemChangeType itemChange = new ItemChangeType();
				itemChange.ItemId = Ews.ToNativeItemId(this.ItemId);
				((ItemId) itemChange.ItemId).ChangeKey = this.ItemId.GetNativeChangeKey();
				List<ItemChangeDescriptionType> fields = this.Metadata.GetItemChanges();
				itemChange.Updates = fields.ToArray();
				UpdateItemType updateItem = new UpdateItemType();
				updateItem.ConflictResolution = ConflictResolutionType.AutoResolve;
				updateItem.ItemChanges = new ItemChangeType[] { itemChange };
				updateItem.MessageDisposition = MessageDispositionType.SaveOnly;
				updateItem.MessageDispositionSpecified = true;
				UpdateItemResponseMessage response = this.Owner.GetResponseMessage<UpdateItemResponseMessage>(this.Owner.soapClient.UpdateItem(updateItem));
				if (response.Items == null || response.Items.Items == null || response.Items.Items.Length == 0)
				{
					throw new EwsException("Updated items was not found in the response.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsItemId(response.Items.Items[0].ItemId.Id, response.Items.Items[0].ItemId.ChangeKey);
			}
		}
#endif

		private sealed class EapTask<T0, R>
		{
			public TaskCompletionSource<T0> Completion;
			public bool ObserveException;
			public Ews Owner;
			public Ews.AsyncOperation Operation;
			public Ews.ResultProjection<T0, R> Projection;

			public EapTask()
			{
			}

			/// <summary>
			/// Completion callback for an async operation: every outcome ends in exactly one TrySet
			/// call on D, so a waiting task never hangs. TrySet is used rather than Set so a second
			/// completion attempt is ignored instead of throwing.
			/// </summary>
			public void OnCompleted(IAsyncResult asyncResult)
			{
				try
				{
					Exception e;
					Enum[] enums = new Enum[] { this.Operation };
					// The operation code Operation is passed along so the end call can match this result
					// to the operation that started it; any error comes back through e rather than
					// as a throw.
					object r = Ews.EndAsyncOperation(asyncResult, this.Owner, null, out e, enums);
					if (e == null)
					{
						T0 o;
						// When no converter Projection is given, the raw result must already be of type T0,
						// or the cast throws and the outer catch faults the task.
						if (this.Projection != null)
						{
							o = this.Projection((R) r);
						}
						else
						{
							o = (T0) r;
						}
						this.Completion.TrySetResult(o);
					}
					else if (e is OperationCanceledException)
					{
						this.Completion.TrySetCanceled();
					}
					else
					{
						this.Completion.TrySetException(e);
					}
				}
				catch (OperationCanceledException)
				{
					this.Completion.TrySetCanceled();
				}
				catch (Exception e)
				{
					this.Completion.TrySetException(e);
				}
				// Reading Task.Exception marks a faulted task's exception as observed, so it is
				// not raised later as an unobserved task exception; the value itself is never
				// used.
				if (this.ObserveException)
				{
					AggregateException ae = this.Completion.Task.Exception;
				}
			}
		}
	}
}
