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
		private delegate O ky<O>(EwsItemId itemId);
		private delegate A la<out A, T>(T source);
		private delegate C kx<D, C>(D item) where D : Rebex.Exchange.AWY where C : EwsItemInfo;

		private enum kw { D, C }
		private enum kz
		{
			D,
			C,
			O,
			A,
			T,
			J,
			R,
			Q,
			U,
			L,
			N,
			V,
			Z,
			I,
			B,
			M,
			DC,
			WC,
			YC,
			OC,
			AC,
			TC,
			JC,
			RC,
			QC,
			KC,
			UC,
			GC,
			LC,
			NC,
			EC,
			SC,
			VC,
			ZC,
			HC,
			PC,
			IC,
			BC,
			FC,
			XC,
			MC,
			DW,
			CW,
			WW,
			YW,
			OW,
			AW,
			TW,
			JW,
			RW,
			QW,
			KW,
			UW,
			GW
		}

		private sealed partial class mq
		{
			public EwsFolderId A()
			{
				TFY createFolder = new TFY();
				createFolder.VR = this.D.JU(this.C);
				JKY folder = new JKY();
				folder.A = this.O;
				createFolder.CK = new XQY[] { folder };
				// The server's reply is read as a folder response; at least one folder is
				// required, and the first one supplies the new id and change key.
				JLY response = this.D.PU<JLY>(this.D.O.FW(createFolder));
				if (response.YA == null || response.YA.Length == 0)
				{
					throw new EwsException("Folder was not created.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.YA[0].D.D, response.YA[0].D.C);
			}
		}

		private sealed class mr
		{
			public Ews D;
			public EwsFolderId C;

			public mr()
			{
			}

			public bool O()
			{
				XDY folderId = this.D.AU(this.C);
				OFY deleteFolder = new OFY();
				deleteFolder.DY = new XDY[] { folderId };
				deleteFolder.TQ = KE.Q(this.D.DeleteMode);
				this.D.PU<HXW>(this.D.O.JO(deleteFolder));
				return true;
			}
		}

		private sealed class ms
		{
			public Ews D;
			public EwsFolderId C;
			public EwsDeleteScope O;

			public ms()
			{
			}

			public bool A()
			{
				YFY emptyFolder = new YFY();
				// Subfolders are removed only for ItemsAndSubfolders; any other scope empties
				// items alone.
				emptyFolder.DK = this.O == EwsDeleteScope.ItemsAndSubfolders;
				emptyFolder.TQ = KE.Q(this.D.DeleteMode);
				emptyFolder.DY = this.D.OU(this.C);
				HXW response = this.D.PU<HXW>(this.D.O.OY(emptyFolder));
				return true;
			}
		}

		private sealed class mt
		{
			public Ews D;
			public EwsFolderId C;
			public EwsFolderId O;

			public mt()
			{
			}

			public EwsFolderId A()
			{
				WFY moveFolder = new WFY();
				moveFolder.YQ = new GJY();
				moveFolder.YQ.D = this.D.AU(this.O);
				XDY folderId = this.D.AU(this.C);
				moveFolder.DY = new XDY[] { folderId };
				// A move returns the folder under a new id, and the caller must use that id from
				// then on.
				JLY response = this.D.PU<JLY>(this.D.O.GW(moveFolder));
				if (response.YA == null || response.YA.Length == 0)
				{
					throw new EwsException("Folder was not created.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.YA[0].D.D, response.YA[0].D.C);
			}
		}

		private sealed class mu
		{
			public Ews D;
			public EwsItemId C;
			public string O;
			public byte[] A;
			public string T;

			public mu()
			{
			}

			public EwsAttachmentId J()
			{
				ABY createAttachment = new ABY();
				createAttachment.TR = Ews.TU(this.C);
				PWY fileAttachment = new PWY();
				fileAttachment.C = this.O;
				fileAttachment.I = this.A;
				fileAttachment.O = T;
				createAttachment.JR = new HWY[] { fileAttachment };
				return this.D.KU(createAttachment);
			}
		}

		private sealed class mv
		{
			public Ews D;
			public EwsItemId C;
			public MimeMessage O;

			public mv()
			{
			}

			public EwsAttachmentId A()
			{
				// The whole message is serialized into memory, then attached with its subject as
				// the attachment name.
				MemoryStream ms = new MemoryStream();
				this.O.Save(ms);
				return this.D.AddMimeAttachmentCore(this.C, this.O.Subject, ms.ToArray());
			}
		}

		private sealed class mw
		{
			public Ews D;
			public EwsItemId C;
			public string O;
			public byte[] A;

			public mw()
			{
			}

			public EwsAttachmentId T()
			{
				TWY content = new TWY();
				content.D = new VWY();
				content.D.D = "UTF-8";
				// The message bytes travel as base64 MIME content tagged UTF-8, and the content
				// type below marks the attachment as an RFC 822 message.
				content.D.C = Convert.ToBase64String(this.A);
				BWY itemAttachment = new BWY();
				itemAttachment.C = this.O;
				// The two extra flags are set only when the configured Exchange version is 5 or
				// higher in the enum's numbering; older versions get the attachment without them.
				if ((int) this.D.U.ExchangeVersion >= 5)
				{
					itemAttachment.L = false;
					itemAttachment.N = true;
				}
				itemAttachment.M = content;
				itemAttachment.O = "message/rfc822";
				ABY createAttachment = new ABY();
				createAttachment.TR = Ews.TU(this.C);
				createAttachment.JR = new HWY[] { itemAttachment };
				return this.D.KU(createAttachment);
			}
		}

		private sealed class mx
		{
			public Ews D;
			public EwsAttachmentId C;

			public mx()
			{
			}

			public Attachment O()
			{
				YBY getAttachment = Ews.QU(this.C);
				DLY response = this.D.PU<DLY>(this.D.O.DO(getAttachment));
				if (response.MO == null || response.MO.Length == 0)
				{
					throw new EwsException("Attachment was not received.", EwsExceptionStatus.UnexpectedResponse);
				}
				HWY attachment = response.MO[0];
				Attachment attach = null;
				// Anything that is not a file attachment is treated as an item attachment, and its
				// base64 content is parsed as a MIME message.
				if (attachment is PWY)
				{
					PWY fileAttachment = (PWY) attachment;
					attach = new Attachment(new MemoryStream(fileAttachment.I), fileAttachment.C);
				}
				else
				{
					BWY itemAttachment = (BWY) attachment;
					MimeMessage m = new MimeMessage();
					byte[] bytes = Convert.FromBase64String(itemAttachment.M.D.C);
					m.Load(new MemoryStream(bytes));
					MailMessage mail = new MailMessage(m);
					attach = new Attachment(mail);
				}
				return attach;
			}
		}

		private sealed class my
		{
			public Ews D;
			public EwsAttachmentId C;

			public my()
			{
			}

			public bool O()
			{
				OMW attachmentId = new OMW();
				attachmentId.D = this.C.GetNativeValue();
				OBY deleteAttachment = new OBY();
				deleteAttachment.AR = new YMW[] { attachmentId };
				this.D.PU<MGY>(this.D.O.CO(deleteAttachment));
				return true;
			}
		}

		private sealed class mz
		{
			public Ews D;
			public string C;

			public mz()
			{
			}

			public List<EwsResolvedName> O()
			{
				CBY resolveNames = new CBY();
				resolveNames.FJ = this.C;
				// The lookup covers both the directory and contacts; XJ is turned off.
				resolveNames.MJ = ResolveNamesSearchScopeType.ActiveDirectoryContacts;
				resolveNames.XJ = false;
				RGY response = this.D.PU<RGY>(this.D.O.KC(resolveNames));
				if (response.TO == null || response.TO.D == null)
				{
					throw new EwsException("Resolution set was not found in a ResolveName response.", EwsExceptionStatus.UnexpectedResponse);
				}
				List<EwsResolvedName> rn = new List<EwsResolvedName>();
				foreach (KGY resolution in response.TO.D)
				{
					// Resolutions whose D is null are skipped, so the returned list may be shorter
					// than the server's set, or empty.
					if (resolution.D != null)
					{
						rn.Add(new EwsResolvedName(resolution));
					}
				}
				return rn;
			}
		}

		private sealed class na
		{
			public Ews D;
			public EwsFolderId C;
			public string O;

			public na()
			{
			}

			public EwsFolderId A()
			{
				YZY folderChange = new YZY();
				folderChange.D = this.D.AU(this.C);
				PathToUnindexedField field = new PathToUnindexedField();
				field.FieldURI = UnindexedFieldURIType.folderDisplayName;
				JKY folder = new JKY();
				folder.A = this.O;
				MVY setField = new MVY();
				setField.D = field;
				setField.C = folder;
				folderChange.C = new BVY[] { setField };
				MBY updateFolder = new MBY();
				updateFolder.MQ = new YZY[] { folderChange };
				JLY response = this.D.PU<JLY>(this.D.O.EY(updateFolder));
				// Unlike create and move, only null is checked here, so an empty result array
				// fails on the index below with IndexOutOfRangeException instead of EwsException.
				if (response.YA == null)
				{
					throw new EwsException("Renamed folder was not found in the response.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsFolderId(response.YA[0].D.D, response.YA[0].D.C);
			}
		}

#if EWS_ITEM_METADATA // EwsItemMetadata (the item update profile) exists nowhere
		private sealed class nb
		{
			public Ews D;
			public EwsItemId C;
			public EwsItemMetadata O;

			public nb()
			{
			}

			public EwsItemId A()
			{
				// When the metadata reports nothing to change, no request is sent and a new id
				// holding only the existing value is returned.
				if (!this.O.R)
				{
					return new EwsItemId(this.C.Value);
				}
				ZVY itemChange = new ZVY();
				itemChange.D = Ews.TU(this.C);
				((MXW) itemChange.D).C = this.C.GetNativeChangeKey();
				List<PVY> fields = this.O.Q();
				itemChange.C = fields.ToArray();
				IBY updateItem = new IBY();
				updateItem.SQ = ConflictResolutionType.AutoResolve;
				updateItem.EQ = new ZVY[] { itemChange };
				updateItem.VQ = MessageDispositionType.SaveOnly;
				updateItem.ZQ = true;
				OLY response = this.D.PU<OLY>(this.D.O.MC(updateItem));
				if (response.DA == null || response.DA.D == null || response.DA.D.Length == 0)
				{
					throw new EwsException("Updated items was not found in the response.", EwsExceptionStatus.UnexpectedResponse);
				}
				return new EwsItemId(response.DA.D[0].C.D, response.DA.D[0].C.C);
			}
		}
#endif

		private sealed class nc<T0, R>
		{
			public TaskCompletionSource<T0> D;
			public bool C;
			public Ews O;
			public Ews.kz A;
			public Ews.la<T0, R> T;

			public nc()
			{
			}

			/// <summary>
			/// Completion callback for an async operation: every outcome ends in exactly one TrySet
			/// call on D, so a waiting task never hangs. TrySet is used rather than Set so a second
			/// completion attempt is ignored instead of throwing.
			/// </summary>
			public void J(IAsyncResult asyncResult)
			{
				try
				{
					Exception e;
					Enum[] enums = new Enum[] { this.A };
					// The operation code A is passed along so the end call can match this result
					// to the operation that started it; any error comes back through e rather than
					// as a throw.
					object r = Ews.RG(asyncResult, this.O, null, out e, enums);
					if (e == null)
					{
						T0 o;
						// When no converter T is given, the raw result must already be of type T0,
						// or the cast throws and the outer catch faults the task.
						if (this.T != null)
						{
							o = this.T((R) r);
						}
						else
						{
							o = (T0) r;
						}
						this.D.TrySetResult(o);
					}
					else if (e is OperationCanceledException)
					{
						this.D.TrySetCanceled();
					}
					else
					{
						this.D.TrySetException(e);
					}
				}
				catch (OperationCanceledException)
				{
					this.D.TrySetCanceled();
				}
				catch (Exception e)
				{
					this.D.TrySetException(e);
				}
				// Reading Task.Exception marks a faulted task's exception as observed, so it is
				// not raised later as an unobserved task exception; the value itself is never
				// used.
				if (this.C)
				{
					AggregateException ae = this.D.Task.Exception;
				}
			}
		}
	}
}
