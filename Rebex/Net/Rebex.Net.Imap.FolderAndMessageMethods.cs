using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

using Rebex;
using Rebex.Net;
using Rebex.IO;
using Rebex.Mail;
using Rebex.Mime;
using Rebex.Mime.Headers;
using Rebex.Security;
using Rebex.Security.Cryptography;
using Rebex.Security.Certificates;

namespace Rebex.Net
{
	/// <summary>
	/// Implements an IMAP protocol client.
	/// </summary>
	public partial class Imap
	{
		#region Public Methods

		private ImapFolderCollection _GetFolderList(
			string folder,
			ImapFolderListMode mode,
			bool includeChildrenInfo
			)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				// An empty name, null, or a bare "\" or "/" means the root. "*" lists the whole
				// tree and "%" lists a single level.
				if (folder == null || folder.Length == 0 || folder == "\\" || folder == "/")
				{
					folder = (includeChildrenInfo ? "*" : "%");
				}
				else
				{
					// A name without any HO characters (presumably wildcards) is resolved to the
					// server's folder first. This takes its exact name and hierarchy delimiter, so
					// the pattern becomes, for example, "Inbox" + "/" + "%" = "Inbox/%".
					if (folder.IndexOfAny(ListMailbox_WildCards) < 0)
					{
						ImapFolder f = GetFolder(folder, true);

						if (f == null)
						{
							// Listing under a folder that the server does not report is a failure,
							// not an empty result.
							throw new ImapException("Folder not found.", ImapExceptionStatus.OperationFailure);
						}

						folder = f.Name;

						if (f.Delimiter.Length > 0)
						{
							// The delimiter is appended only once, so a name that already ends
							// with it does not get a doubled separator.
							if (!folder.EndsWith(f.Delimiter))
								folder += f.Delimiter;
						}

						folder += (includeChildrenInfo ? '*' : '%');
					}
					else
					{
						if (includeChildrenInfo)
						{
							if (folder.EndsWith("%")) folder = folder.Substring(0, folder.Length - 1) + '*';
						}
						else
						{
							if (folder.EndsWith("*")) folder = folder.Substring(0, folder.Length - 1) + '%';
						}
					}
				}

				string cmd;

				switch (mode)
				{
					case ImapFolderListMode.Subscribed:
						cmd = "LSUB";
						break;
					default:
						// XLIST is used only when the extension is both known locally (extensions) and
						// advertised by the server (enabledExtensions). LSUB always wins in Subscribed mode.
						if ((extensions & enabledExtensions & ImapExtensions.XLIST) != 0)
							cmd = "XLIST";
						else
							cmd = "LIST";
						break;
				}

				ImapResponse resp = WriteInternal(cmd, "", Rebex.Net.ImapTools.QuoteString(folder));

				ImapFolderCollection result = new ImapFolderCollection();

				foreach (ImapResponseLine line in resp.GetResponseLines())
				{
					// Lines are filtered by the command that was actually sent, because the
					// untagged responses from XLIST are named XLIST, not LIST.
					if (line.Code != cmd) continue;

					ImapResponses tokens = ImapResponses.Parse(
						line.Parameters,
						resp,
						encoding
						);
					ImapFolder f = ImapFolder.Parse(tokens, cmd);

					result.Add(f);
				}

				return result;
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Un-selects the current folder and optionally purges messages marked as deleted.
		/// </summary>
		/// <param name="purgeDeleted">If true, delete messages will be purged prior to un-selecting the folder.</param>
		/// <remarks>
		/// This method will delete all messages marked as deleted in the
		/// current folder prior to un-selecting the folder if and only if
		/// <c>purgeDeleted</c> is set to true. If false, no messages will
		/// be purged and messages marked as deleted will be kept.
		/// </remarks>
		[PublicMethod]
		public void UnselectFolder(bool purgeDeleted)
		{
			_UnselectFolder(purgeDeleted);
		}

		private void _UnselectFolder(bool purgeDeleted)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				// Unselecting with nothing selected is an error, even when purgeDeleted is false
				// and no command would be sent.
				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				if (purgeDeleted)
				{
					// CLOSE both expunges and deselects on the server. Without purging, only the
					// local selection state is dropped and the server keeps the folder selected.
					WriteInternal("CLOSE");
				}

				currentFolder = null;
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Selects given folder.
		/// </summary>
		/// <param name="folder">Folder name.</param>
		/// <param name="readOnly">Specifies, if folder is selected in read-only mode.</param>
		/// <remarks>
		/// If server successfully select the folder, this method returns. If selecting fails, appropriate exception is thrown.
		/// 
		/// Setting <c>readOnly</c> may affect availability of command in selected folder.
		/// Commands that change message flags cannot be executed in read-only mode.
		/// </remarks>
		[PublicMethod]
		public void SelectFolder(
			string folder,
			bool readOnly
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}

			_SelectFolder(folder, readOnly);
		}

		private void _SelectFolder(
			string folder,
			bool readOnly
			)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				StringBuilder quotedFolderName = Rebex.Net.ImapTools.QuoteString(folder);

				StringBuilder queue = null;

				ImapResponse statusResponse;
				ImapResponseLine statusLine;

				// STATUS is issued before SELECT/EXAMINE because STATUS on the selected folder is
				// discouraged. This is how the unseen count is obtained without searching.
				if (!settings.DisableStatusOnSelectFolder)
				{
					queue = new StringBuilder("(UNSEEN)");
					statusResponse = WriteInternal("STATUS", quotedFolderName, queue);
					statusLine = statusResponse.GetLine("STATUS", null);
				}
				else
				{
					statusResponse = null;
					statusLine = null;
				}

				// The previous selection is cleared before the command, so a failed SELECT leaves
				// no folder selected locally, matching the server, which deselects on a failed
				// SELECT.
				currentFolder = null;

				string cmd = readOnly ? "EXAMINE" : "SELECT";

				string cmdText = BuildCommand(cmd, quotedFolderName);
				ImapResponse response = _SendCommand(cmd, ImapSendOption.Normal, cmdText, false);

				// A non-OK response leaves currentFolder null. The response still goes to EmitNotifications,
				// which is expected to raise the failure.
				if (response.Code == ImapResponseCode.Ok)
				{
					// check for trailing special code for read-only mode

					readOnly |= (response.GetLine("OK", "READ-ONLY") != null);

					// create object

					currentFolder = new ImapFolder(folder, readOnly, true);

					// parse FolderInfo

					if (statusLine != null)
					{
						if (statusLine.Parameters != null)
						{
							ImapResponses tokens = ImapResponses.Parse(
								statusLine.Parameters,
								statusResponse,
								encoding
								);

							currentFolder.UpdateNotSeenCount(tokens);
						}
					}
				}

				EmitNotifications(cmd, response);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Creates new folder.
		/// </summary>
		/// <param name="folder">New folder name</param>
		[PublicMethod]
		public void CreateFolder(
			string folder
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			ImapResponse response = Write("CREATE", Rebex.Net.ImapTools.QuoteString(folder));
		}

		/// <summary>
		/// Deletes folder.
		/// </summary>
		/// <param name="folder">Folder name</param>
		[PublicMethod]
		public void DeleteFolder(
			string folder
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			ImapResponse response = Write("DELETE", Rebex.Net.ImapTools.QuoteString(folder));
		}

		/// <summary>
		/// Renames a folder.
		/// </summary>
		/// <param name="folder">Folder name</param>
		/// <param name="newFolderName">Renamed folder name</param>
		[PublicMethod]
		public void RenameFolder(
			string folder,
			string newFolderName
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (newFolderName == null)
			{
				throw new ArgumentNullException("newFolderName");
			}
			if (newFolderName.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "newFolderName");
			}

			ImapResponse response = Write("RENAME",
				Rebex.Net.ImapTools.QuoteString(folder),
				Rebex.Net.ImapTools.QuoteString(newFolderName)
				);
		}

		/// <summary>
		/// Adds the specified folder to the subscribed set.
		/// </summary>
		/// <param name="folder">folder name</param>
		[PublicMethod]
		public void Subscribe(
			string folder
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			ImapResponse response = Write("SUBSCRIBE", Rebex.Net.ImapTools.QuoteString(folder));
		}

		/// <summary>
		/// Removes the specified folder from the subscribed set.
		/// </summary>
		/// <param name="folder">Folder name</param>
		[PublicMethod]
		public void Unsubscribe(
			string folder
			)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			ImapResponse response = Write("UNSUBSCRIBE", Rebex.Net.ImapTools.QuoteString(folder));
		}

		/// <summary>
		/// Gets information about specified folder.
		/// </summary>
		/// <param name="folder">Folder name.</param>
		/// <returns>ImapFolder instance that provides the current folder info</returns>
		[PublicMethod]
		public ImapFolder GetFolderInfo(
			string folder
		)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			return _GetFolderInfo(folder);
		}

		private ImapFolder _GetFolderInfo(
			string folder
			)
		{
			// This requests every counter that ImapFolder.FromStatusTokenCollection can fill. It
			// does not require the folder to be selected.
			StringBuilder queue = new StringBuilder("(MESSAGES RECENT UNSEEN UIDNEXT UIDVALIDITY)");
			ImapResponse response = Write("STATUS", Rebex.Net.ImapTools.QuoteString(folder), queue);
			ImapResponseLine line = response.GetLine("STATUS", null);

			// A tagged OK without an untagged STATUS line is treated as a protocol violation
			// rather than as empty info.
			if (line == null || line.Parameters == null)
			{
				throw new ImapException(
					string.Format(
					System.Globalization.CultureInfo.InvariantCulture,
					"Missing expected '{0}' response.",
					"STATUS"),
					ImapExceptionStatus.ServerProtocolViolation);
			}

			ImapResponses tokens = ImapResponses.Parse(line.Parameters, response, encoding);
			ImapFolder folderInfo = ImapFolder.ParseStatus(folder, tokens);

			return folderInfo;
		}

		/// <summary>
		/// Requests checkpoint of the currently selected folder.
		/// </summary>
		/// <remarks>
		/// This method can be used to request a
		/// checkpoint of the currently selected folder.
		/// </remarks>
		/// <exception cref="InvalidOperationException">No folder is currently selected.</exception>
		[PublicMethod]
		public void RequestCheckpoint()
		{
			_RequestCheckpoint();
		}

		private void _RequestCheckpoint()
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				WriteInternal("CHECK");
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Deletes messages marked as deleted.
		/// </summary>
		/// <param name="messageSet">Specifies the message set; only sets based on unique IDs are accepted unless all messages are specified.</param>
		[PublicMethod]
		public void Purge(ImapMessageSet messageSet)
		{
			// A null or All set is accepted anywhere. A partial set must use unique IDs and needs
			// UIDPLUS, because only UID EXPUNGE can limit a purge to certain messages.
			if (messageSet != null)
			{
				if (!messageSet.IsAll)
				{
					if (!messageSet.IsUniqueIdSet)
					{
						throw new ArgumentException("Purge method only accepts message sets based on unique IDs.", "messageSet");
					}
					if ((extensions & enabledExtensions & ImapExtensions.UidPlus) == 0)
					{
						throw new InvalidOperationException("Purge method can only accept message sets on servers that support the UIDPLUS extension.");
					}
				}
			}

			_Purge(messageSet);
		}

		private void _Purge(ImapMessageSet messageSet)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				// A null set purges everything in the selected folder, the same as
				// ImapMessageSet.All.
				if (messageSet == null || messageSet.IsAll)
				{
					WriteInternal("EXPUNGE");
				}
				else
				{
					WriteInternal("UID", "EXPUNGE", messageSet);
				}
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		private ImapMessageCollection _GetMessageList(
			ImapMessageSet messageSet,
			int fields,
			bool peek,
			long partialOffset,
			int partialLength
			)
		{
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}
			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}
			// An empty set returns without touching the connection and does not require a selected
			// folder.
			if (messageSet.RangesCount == 0)
			{
				return new ImapMessageCollection();
			}

			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				// A zero count may be stale, so NOOP lets the server push fresh EXISTS updates
				// before giving up with an empty result.
				if (currentFolder.TotalMessageCount == 0)
				{
					WriteInternal("NOOP");
					if (currentFolder.TotalMessageCount == 0)
					{
						return new ImapMessageCollection();
					}
				}

				// The validity ID is cast to 32 bits because the UIDVALIDITY value sent on the
				// wire is unsigned 32-bit.
				uint validityId = (uint)currentFolder.ValidityId;

				string partial;
				// Any non-negative length, or a positive offset alone, requests a partial body. A
				// negative length with a positive offset reads to the end, for example offset 100
				// gives "100.2147483647". Otherwise partialOffset is normalized to -1 to mean the
				// whole body.
				if (partialOffset > 0 || (partialLength >= 0 && partialOffset >= 0))
				{
					if (partialLength >= 0)
					{
						partial = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", partialOffset, partialLength);
					}
					else
					{
						partial = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1}", partialOffset, int.MaxValue);
					}
				}
				else
				{
					partialOffset = -1;
					partial = null;
				}

				ImapMessageCollection result = new ImapMessageCollection();
				GetMessages(result, messageSet, fields, validityId, peek, partial, partialOffset);
				GetParts(result, fields);
				return result;
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Gets messages from the specified set in the current folder matching the search criteria.
		/// </summary>
		/// <param name="messageSet">Specifies the message set.</param>
		/// <param name="fields">Which message details to retrieve.</param>
		/// <param name="parameters">Specify the search criteria</param>
		[PublicMethod]
		public ImapMessageCollection Search(
			ImapMessageSet messageSet,
			ImapListFields fields,
			params ImapSearchParameter[] parameters
			)
		{
			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}
			if (fields == 0)
			{
				throw new ArgumentException("No fields specified.", "fields");
			}

			return _Search(messageSet, fields, parameters);
		}

		private ImapMessageCollection _Search(
			ImapMessageSet messageSet,
			ImapListFields fields,
			ImapSearchParameter[] parameters
			)
		{
			// When UniqueId is requested, SEARCH runs as UID SEARCH, so the returned numbers are
			// UIDs rather than sequence numbers.
			ImapMessageSetMode setType;
			if ((fields & ImapListFields.UniqueId) == ImapListFields.UniqueId)
				setType = ImapMessageSetMode.UniqueId;
			else
				setType = ImapMessageSetMode.SequenceNumber;

			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				// An empty set is checked before the selection, so it returns empty even when no
				// folder is selected.
				if (messageSet.RangesCount == 0)
				{
					return new ImapMessageCollection();
				}

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				uint validityId = (uint)currentFolder.ValidityId;

				// isAscii is cleared by any parameter that needs a wider encoding. Null parameters
				// are skipped, and an all-null array gives an empty result without sending
				// anything.
				bool isAscii = true;
				bool isEmpty = true;
				for (int i = 0; i < parameters.Length; i++)
				{
					if (parameters[i] != null)
					{
						isEmpty = false;
						if (!parameters[i].CheckAscii(encoding, ref isAscii))
						{
							throw new ArgumentException("The specified criteria contains characters that cannot be encoded using the current encoding.", "parameters");
						}
					}
				}

				if (isEmpty)
				{
					return new ImapMessageCollection();
				}

				ArrayList args = new ArrayList();
				// CHARSET is sent only for non-ASCII criteria, and it is named with the encoding's
				// upper-case web name.
				if (!isAscii)
				{
					args.Add("CHARSET");
					args.Add(encoding.WebName.ToUpper(System.Globalization.CultureInfo.InvariantCulture));
				}

				if (!messageSet.IsAll)
				{
					if (messageSet.IsUniqueIdSet)
					{
						args.Add("UID");
					}
					args.Add(messageSet.ToString(validityId));
				}

				for (int i = 0; i < parameters.Length; i++)
				{
					if (parameters[i] != null)
					{
						parameters[i].Serialize(args, isAscii);
					}
				}

				ImapResponse response;
				if (setType == ImapMessageSetMode.UniqueId)
					response = WriteInternal("UID SEARCH", args.ToArray());
				else
					response = WriteInternal("SEARCH", args.ToArray());

				ImapMessageCollection result = new ImapMessageCollection();
				ArrayList sets = new ArrayList();
				ImapMessageSet set = new ImapMessageSet(setType, validityId);

				foreach (ImapResponseLine line in response.GetResponseLines())
				{
					if (line.Code != "SEARCH") continue;

					foreach (string item in line.Parameters.Split(' '))
					{
						if (item.Length == 0) continue;

						uint number = ImapTools.ParseUInt32(ImapResponses.Convert(item, EncodingTools.ASCII), 0);
						// Zero is never a valid sequence number or UID, so a zero from ParseUInt32
						// means the item did not parse.
						if (number == 0)
						{
							throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
						}

						// When only the number or only the UID is requested, results are built
						// straight from the SEARCH hits and no FETCH is issued. Other field
						// combinations fall through to be fetched.
						switch (fields)
						{
							case ImapListFields.SequenceNumber:
								// Sequence numbers are stored as int, so values above int.MaxValue
								// are rejected rather than wrapped.
								if (number > int.MaxValue)
								{
									throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
								}
								result.Add(new ImapMessageInfo((int)number, fields));
								continue;
							case ImapListFields.UniqueId:
								ImapMessageInfo info = new ImapMessageInfo(0, fields);
								info.SetValue("UID", ImapMessageSet.BuildUniqueId(validityId, number), true);
								result.Add(info);
								continue;
						}

						set.AddId(number);
						// Hits are fetched in batches of at most 65 numbers, which keeps each
						// FETCH command line bounded.
						if (set.RangesCount > 64)
						{
							set.Recalculate();
							sets.Add(set);
							set = new ImapMessageSet(setType, validityId);
						}
					}
				}

				if (set.RangesCount > 0)
				{
					set.Recalculate();
					sets.Add(set);
				}

				switch (fields)
				{
					case ImapListFields.SequenceNumber:
					case ImapListFields.UniqueId:
						result.CleanFlags(fields);
						return result;
					default:
						foreach (ImapMessageSet partSet in sets)
						{
							GetMessages(result, partSet, (int)fields, validityId, true, null, -1);
						}
						GetParts(result, (int)fields);
						result.CleanFlags(fields);
						return result;
				}
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Adds, removes or replaces flags and keywords of the specified messages.
		/// </summary>
		/// <param name="messageSet">Specifies the message set.</param>
		/// <param name="action">Specifies how the flags are changed.</param>
		/// <param name="flags">Message flags.</param>
		/// <param name="keywords">Message keywords.</param>
		[PublicMethod]
		public void SetMessageFlags(
			ImapMessageSet messageSet,
			ImapFlagAction action,
			ImapMessageFlags flags,
			params string[] keywords
			)
		{
			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}
			// \Recent is controlled by the server and cannot be set, removed or replaced with
			// STORE.
			if ((flags & ImapMessageFlags.Recent) != 0)
			{
				throw new ArgumentException("The 'Recent' flag cannot be set by the client, it is assigned and cleared automatically by the server.", "flags");
			}

			ImapTools.ValidateKeywords(keywords);
			_SetMessageFlags(messageSet, action, flags, keywords);
		}

		private void _SetMessageFlags(
			ImapMessageSet messageSet,
			ImapFlagAction action,
			ImapMessageFlags flags,
			string[] keywords
			)
		{
			if (messageSet.RangesCount == 0)
			{
				return;
			}

			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				StringBuilder item = new StringBuilder("FLAGS");
				// Only Remove and Replace are handled explicitly. Any other action value is
				// treated as Add ("+FLAGS").
				switch (action)
				{
					case ImapFlagAction.Remove:
						item.Insert(0, "-");
						break;
					case ImapFlagAction.Replace:
						break;
					default:
						item.Insert(0, "+");
						break;
				}

				StringBuilder flagList = ImapTools.BuildFlagList(flags, keywords);
				uint validityId = (uint)currentFolder.ValidityId;
				StringBuilder set = messageSet.ToString(validityId);

				if (messageSet.IsUniqueIdSet)
				{
					WriteInternal("UID STORE", set, item, flagList);
				}
				else
				{
					WriteInternal("STORE", set, item, flagList);
				}
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Copies the specified messages to another folder.
		/// </summary>
		/// <param name="messageSet">Specifies the message set.</param>
		/// <param name="destinationFolder">Target folder name.</param>
		/// <returns>Mapping of the copied unique IDs if the server supports UIDPLUS; otherwise null.</returns>
		[PublicMethod]
		public ImapCopyResult CopyMessage(
			ImapMessageSet messageSet,
			string destinationFolder
			)
		{
			if (messageSet == null)
			{
				throw new ArgumentNullException("messageSet");
			}
			if (destinationFolder == null)
			{
				throw new ArgumentNullException("destinationFolder");
			}
			if (destinationFolder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "destinationFolder");
			}

			return _CopyMessage(messageSet, destinationFolder);
		}

		private ImapCopyResult _CopyMessage(
			ImapMessageSet messageSet,
			string destinationFolder
			)
		{
			if (messageSet.RangesCount == 0)
			{
				return null;
			}

			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();

				if (currentFolder == null)
				{
					throw new InvalidOperationException("No folder is selected.");
				}

				uint validityId = (uint)currentFolder.ValidityId;
				StringBuilder set = messageSet.ToString(validityId);

				ImapResponse response;
				if (messageSet.IsUniqueIdSet)
				{
					response = WriteInternal("UID COPY", set, ImapTools.QuoteString(destinationFolder));
				}
				else
				{
					response = WriteInternal("COPY", set, ImapTools.QuoteString(destinationFolder));
				}

				// Without UIDPLUS the server sends no COPYUID, so null means the mapping is
				// unknown, not that the copy failed.
				if ((extensions & enabledExtensions & ImapExtensions.UidPlus) == 0)
				{
					return null;
				}

				ImapResponseLine line = response.GetLine("OK", "COPYUID");
				if (line == null || line.Parameters == null)
				{
					return null;
				}

				ImapResponses tokens = ImapResponses.Parse(line.Parameters, response, encoding);
				// The check only requires two tokens, yet the next lines read index 2, the target
				// set, as well.
				if (tokens.Count < 2)
				{
					throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
				}

				uint targetValidityId = ImapTools.ParseUInt32(tokens.ParseString(0), 0);
				string sourceSet = tokens.ParseString(1);
				string targetSet = tokens.ParseString(2);
				uint[] sourceIds = ImapTools.ParseUidSet(sourceSet);
				uint[] targetIds = ImapTools.ParseUidSet(targetSet);

				return new ImapCopyResult(validityId, targetValidityId, sourceIds, targetIds);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Stores a MIME message into the specified folder.
		/// </summary>
		[PublicMethod]
		public string StoreMessage(string folder, MimeMessage message, ImapMessageFlags flags, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			return _StoreMessage(folder, message, flags, keywords);
		}

		private string _StoreMessage(string folder, MimeMessage message, ImapMessageFlags flags, string[] keywords)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				// A clone is appended so that any changes made while preparing the upload do not
				// alter the caller's message.
				return AppendMessage(folder, message.Clone(), flags, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Stores a mail message into the specified folder.
		/// </summary>
		[PublicMethod]
		public string StoreMessage(string folder, MailMessage message, ImapMessageFlags flags, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (message == null)
			{
				throw new ArgumentNullException("message");
			}

			return _StoreMessage(folder, message, flags, keywords);
		}

		private string _StoreMessage(string folder, MailMessage message, ImapMessageFlags flags, string[] keywords)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				return AppendMessage(folder, message.ToMimeMessage(), flags, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Creates a simple message and stores it into the specified folder.
		/// </summary>
		[PublicMethod]
		public string StoreMessage(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}

			return _StoreMessage(folder, from, to, subject, body, flags, keywords);
		}

		private string _StoreMessage(string folder, string from, string to, string subject, string body, ImapMessageFlags flags, string[] keywords)
		{
			MimeMessage message = new MimeMessage();
			if (from != null && from.Length > 0)
			{
				message.Headers.Add("From", from);
			}
			if (to != null && to.Length > 0)
			{
				message.Headers.Add("To", to);
			}
			// The Date uses local time and a fresh Message-ID is generated on every call. Empty
			// From, To and Subject are omitted, and a null body is sent as empty.
			message.Date = new Rebex.Mime.Headers.MailDateTime(DateTime.Now);
			message.MessageId = new Rebex.Mime.Headers.MessageId();
			if (subject != null && subject.Length > 0)
			{
				message.Subject = subject;
			}
			if (body == null)
			{
				body = "";
			}
			message.SetContent(body);

			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				return AppendMessage(folder, message, flags, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Stores a message read from a stream into the specified folder.
		/// </summary>
		[PublicMethod]
		public string StoreMessage(string folder, Stream input, ImapMessageFlags flags, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}

			return _StoreMessage(folder, input, flags, keywords);
		}

		private string _StoreMessage(string folder, Stream input, ImapMessageFlags flags, string[] keywords)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				MimeMessage message = new MimeMessage();
				// The MIME tree is not parsed, so the loaded message is uploaded as raw data
				// without restructuring. The same applies when loading from a file.
				message.Options = MimeOptions.DoNotParseMimeTree;
				message.Load(input);
				return AppendMessage(folder, message, flags, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Stores raw message data from a stream into the specified folder with the given internal date.
		/// </summary>
		[PublicMethod]
		public string StoreRawMessage(string folder, Stream input, ImapMessageFlags flags, Rebex.Mime.Headers.MailDateTime internalDate, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (input == null)
			{
				throw new ArgumentNullException("input");
			}
			if (internalDate == null)
			{
				throw new ArgumentNullException("internalDate");
			}

			// Reading Length requires a seekable stream. The message literal sent to the server is
			// limited to int.MaxValue bytes.
			long length = input.Length;
			if (length > int.MaxValue)
			{
				throw new InvalidOperationException("Stream is too long.");
			}

			return _StoreRawMessage(folder, input, flags, internalDate, keywords);
		}

		private string _StoreRawMessage(string folder, Stream input, ImapMessageFlags flags, Rebex.Mime.Headers.MailDateTime internalDate, string[] keywords)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				return AppendMessage(folder, input, flags, internalDate, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Stores a message loaded from a file into the specified folder.
		/// </summary>
		[PublicMethod]
		public string StoreMessage(string folder, string path, ImapMessageFlags flags, params string[] keywords)
		{
			if (folder == null)
			{
				throw new ArgumentNullException("folder");
			}
			if (folder.Length == 0)
			{
				throw new ArgumentException("String cannot have zero length.", "folder");
			}
			if (path == null)
			{
				throw new ArgumentNullException("path");
			}

			return _StoreMessage(folder, path, flags, keywords);
		}

		private string _StoreMessage(string folder, string path, ImapMessageFlags flags, string[] keywords)
		{
			BeginCall();
			try
			{
				CheckAuthenticationAndConnection();
				MimeMessage message = new MimeMessage();
				message.Options = MimeOptions.DoNotParseMimeTree;
				message.Load(path);
				return AppendMessage(folder, message, flags, keywords);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Sends a custom command to the server. Use <see cref="ReadResponse"/> to read its response.
		/// </summary>
		/// <param name="command">Command name.</param>
		/// <param name="parameters">Command parameters (strings or byte arrays).</param>
		[PublicMethod]
		public void SendCommand(string command, params object[] parameters)
		{
			if (command == null)
			{
				throw new ArgumentNullException("command");
			}
			if (command.Length == 0)
			{
				throw new ArgumentException("Command has zero length.", "command");
			}
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}

			_SendUserCommand(command, parameters);
		}

		private void _SendUserCommand(string command, object[] parameters)
		{
			BeginCall();
			try
			{
				CheckConnection();

				// For UID commands the first string parameter is the real command (for example
				// "UID" + "FETCH"), so it is merged into the command name. That name later tells
				// apart the untagged responses.
				bool isUid = string.Compare(command, "UID", true, System.Globalization.CultureInfo.InvariantCulture) == 0;
				int offset = 0;
				if (isUid && parameters.Length > 0 && parameters[0] is string)
				{
					command = command + " " + parameters[0];
					offset = 1;
				}

				object[] args = new object[parameters.Length - offset];
				for (int i = 0; i < args.Length; i++)
				{
					object parameter = parameters[i + offset];
					if (parameter == null)
					{
						throw new ArgumentException(
							string.Format(System.Globalization.CultureInfo.InvariantCulture, "Parameter at index '{0}' is null.", i + offset),
							"parameters");
					}

					if (parameter is byte[])
					{
						args[i] = parameter;
					}
					else if (parameter is string)
					{
						// Strings are wrapped in StringBuilder so BuildCommand writes them
						// verbatim, while byte arrays pass through as raw data.
						args[i] = new StringBuilder(parameter.ToString());
					}
					else
					{
						throw new ArgumentException(
							string.Format(System.Globalization.CultureInfo.InvariantCulture, "Unsupported parameters type '{0}' at index '{1}'.", parameter.GetType().ToString(), i + offset),
							"parameters");
					}
				}

				// Nothing is sent yet. The built command and its upper-case name are held until
				// ReadResponse sends it and collects the reply.
				userCommandText = BuildCommand(command, args);
				userCommand = command.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Reads the response to a command sent by <see cref="SendCommand"/>.
		/// </summary>
		[PublicMethod]
		public ImapResponse ReadResponse()
		{
			return _ReadResponse();
		}

		private ImapResponse _ReadResponse()
		{
			BeginCall();
			try
			{
				CheckConnection();
				ImapResponse response = _SendCommand(userCommand, ImapSendOption.Normal, userCommandText, false);
				EmitNotifications(userCommand, response, false);
				return response;
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				// The pending command is cleared even on failure, so a second ReadResponse does
				// not resend it.
				userCommand = null;
				userCommandText = null;
				EndCall();
			}
		}

		/// <summary>
		/// Probes liveness without reading or writing protocol data. Returns null when the
		/// connection looks alive, otherwise the socket error that describes the failure. When the
		/// underlying raw socket is unavailable, the connection is treated as alive.
		/// </summary>
		private SocketException _CheckConnection()
		{
			BeginCall();
			try
			{
				CheckConnection();

				ISocket socket = writer.Socket;
				ProxySocket proxySocket = socket as ProxySocket;
				if (proxySocket != null)
				{
					System.Net.Sockets.Socket rawSocket = proxySocket.Socket;
					if (rawSocket == null)
					{
						return null;
					}

					bool blocking = rawSocket.Blocking;
					try
					{
						rawSocket.Blocking = false;
						// A zero-length non-blocking send reaches the socket layer without putting
						// any bytes on the wire. A dead connection makes it throw, while a live
						// one either succeeds or reports would-block.
						rawSocket.Send(new byte[1], 0, SocketFlags.None);
					}
					catch (SocketException socketException)
					{
						// 10035 = WSAEWOULDBLOCK, the connection is still alive
						if (socketException.NativeErrorCode != 10035)
						{
							// Only a real socket failure resets the connection. The would-block
							// code counts as alive.
							ResetInternal();
							return socketException;
						}
					}
					// The original blocking mode is restored only on the paths that fall through
					// here. When a failure returns early, the connection has already been reset.
					rawSocket.Blocking = blocking;
					return null;
				}

				// A socket that is not a proxy socket is only asked for its state. Any state other
				// than Connected is reported as a connection reset, so CheckConnectionState maps
				// it to ConnectionClosed.
				if (socket != null)
				{
					if (socket.GetConnectionState() != SocketState.Connected)
					{
						// 10054 = WSAECONNRESET
						return new SocketException(10054);
					}
				}

				return null;
			}
			catch (Exception exception)
			{
				CheckException(exception);
				throw;
			}
			finally
			{
				EndCall();
			}
		}

		/// <summary>
		/// Checks whether the connection is still alive and throws an <see cref="ImapException"/> if it is not.
		/// </summary>
		public void CheckConnectionState()
		{
			SocketException error = _CheckConnection();
			if (error == null)
			{
				return;
			}

			ImapExceptionStatus status;
			// Both an explicit reset and the synthetic 10054 from _CheckConnection become
			// ConnectionClosed. Every other socket error becomes SocketError.
			if (error.NativeErrorCode == 10054)
			{
				status = ImapExceptionStatus.ConnectionClosed;
			}
			else
			{
				status = ImapExceptionStatus.SocketError;
			}

			throw new ImapException(error, status);
		}

		/// <summary>
		/// Gets the state of the connection.
		/// </summary>
		public ImapConnectionState GetConnectionState()
		{
			if (state == ImapState.Disposed)
			{
				throw new ObjectDisposedException(Imap.FormatDebugId);
			}

			// When not connected, this returns immediately with error code 0 and never touches the
			// socket.
			if (!connected)
			{
				return new ImapConnectionState(false, 0);
			}

			SocketException error = _CheckConnection();
			if (error == null)
			{
				return ImapConnectionState.Default;
			}

			return new ImapConnectionState(false, error.NativeErrorCode);
		}

		/// <summary>
		/// Returns a string that identifies this instance.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}({1})", Imap.FormatDebugId, InstanceId);
		}

		/// <summary>
		/// Authenticates the user using the best available method.
		/// </summary>
		[PublicMethod]
		public void Login(string userName, string password)
		{
			Login(userName, password, ImapAuthentication.Auto);
		}

		/// <summary>
		/// Checks the server for updates of the selected folder.
		/// </summary>
		[PublicMethod]
		public bool CheckForUpdates()
		{
			return CheckForUpdates(1);
		}

		/// <summary>
		/// Deletes all messages marked as deleted.
		/// </summary>
		/// <remarks>
		/// Calling this method will delete all messages marked as
		/// deleted in the current folder. This operation cannot
		/// be undone.
		///
		/// This method is shortcut for using Purge(<see cref='ImapMessageSet.All'/>).
		/// </remarks>
		/// <exception cref="ImapException" />
		/// <seealso cref="DeleteMessage(Rebex.Net.ImapMessageSet)"/>
		/// <seealso cref="Purge(Rebex.Net.ImapMessageSet)"/>
		[PublicMethod]
		public void Purge()
		{
			Purge(ImapMessageSet.All);
		}

		/// <summary>
		/// Marks messages as deleted.
		/// </summary>
		/// <param name="messageSet">Specifies the message set.</param>
		[PublicMethod]
		public void DeleteMessage(
			ImapMessageSet messageSet
			)
		{
			if (messageSet == null)
				throw new ArgumentNullException("messageSet");

			_SetMessageFlags(messageSet, ImapFlagAction.Add, ImapMessageFlags.Deleted, null);
		}

		/// <summary>
		/// Marks all messages in the current folder as not deleted.
		/// </summary>
		public void UndeleteMessage()
		{
			// This uses a sequence-based All set, so it works without UIDPLUS and affects every
			// message in the selected folder.
			_SetMessageFlags(ImapMessageSet.All, ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}

		/// <summary>
		/// Marks specified messages as not deleted.
		/// </summary>
		/// <param name="messageSet">Specifies the message set.</param>
		[PublicMethod]
		public void UndeleteMessage(
			ImapMessageSet messageSet
			)
		{
			if (messageSet == null)
				throw new ArgumentNullException("messageSet");

			_SetMessageFlags(messageSet, ImapFlagAction.Remove, ImapMessageFlags.Deleted, null);
		}

		/// <summary>
		/// Gets folder list from IMAP server.
		/// </summary>
		/// <param name="folder">Parent folder</param>
		/// <param name="mode">Specifies, what type of folders should be listed.</param>
		/// <returns>List of <see cref="ImapFolder" /> instances.</returns>
		/// <remarks>
		/// This is a shortcut method - calling the appropriate <see cref="Imap.GetFolderList">overloaded method</see>
		/// with third parameter set to <c>false</c>.
		/// </remarks>
		public ImapFolderCollection GetFolderList(
			string folder,
			ImapFolderListMode mode
			)
		{
			return GetFolderList(folder, mode, false);
		}

		/// <summary>
		/// Gets all folders from the IMAP server.
		/// </summary>
		/// <param name="folder">Parent folder.</param>
		/// <returns>List of <see cref="ImapFolder" /> instances.</returns>
		/// <remarks>
		/// This is a shortcut method - calling the appropriate <see cref="Imap.GetFolderList">overloaded method</see>
		/// with second parameter set to <c>ImapFolderListMode.All</c> and third
		/// parameter set to <c>false</c>.
		/// </remarks>
		public ImapFolderCollection GetFolderList(
			string folder
			)
		{
			return GetFolderList(folder, ImapFolderListMode.All, false);
		}

		/// <summary>
		/// Gets all folders from the IMAP server.
		/// </summary>
		/// <returns>List of <see cref="ImapFolder" /> instances.</returns>
		/// <remarks>
		/// This is a shortcut method - calling the <see cref="Imap.GetFolderList">overloaded method</see>
		/// with first parameter set to an empty string, second parameter set to <c>ImapFolderListMode.All</c> and third
		/// parameter set to <c>false</c>.
		/// </remarks>
		public ImapFolderCollection GetFolderList()
		{
			return GetFolderList("", ImapFolderListMode.All, false);
		}

		/// <summary>
		/// Selects the specified folder in the read/write mode.
		/// </summary>
		/// <remarks>
		/// If server successfully select the folder, this method returns. If selecting fails, appropriate exception is thrown.
		///
		/// This is a shortcut method - calling the <see cref="Imap.SelectFolder">overloaded method</see>
		/// with <c>readOnly</c> parameter set to <c>false</c>.
		///
		/// Setting <c>readOnly</c> may affect availability of command in selected folder.
		/// Commands that change message flags cannot be executed in read-only mode.
		/// </remarks>
		public void SelectFolder(string folder)
		{
			SelectFolder(folder, false);
		}

		/// <summary>
		/// Un-selects the current folder.
		/// </summary>
		/// <remarks>
		/// This method will not purge messages marked as deleted from
		/// the folder (Expunge Functionality). If you wish to also purge
		/// messages marked as deleted,
		/// use the <see cref="Imap.UnselectFolder"/> overloaded method
		/// with the <c>purgeDeleted</c> set to <c>true</c>, instead.
		/// </remarks>
		[PublicMethod]
		public void UnselectFolder()
		{
			this.UnselectFolder(false);
		}

		/// <summary>
		/// Gets all messages in the current folder with given parameters matching the search criteria.
		/// </summary>
		/// <param name="fields">Which message details to retrieve.</param>
		/// <param name="parameters">Specify the search criteria</param>
		/// <remarks>
		/// This is a shortcut method for the overloaded <see cref="Rebex.Net.Imap.Search" /> method
		/// with <c>messageSet</c> parameter set to all messages.
		/// </remarks>
		[PublicMethod]
		public ImapMessageCollection Search(
			ImapListFields fields,
			params ImapSearchParameter[] parameters
		)
		{
			return Search(ImapMessageSet.All, fields, parameters);
		}

		#endregion
	}  // class Imap
}  // namespace Rebex.Net
