using System;
using System.Globalization;
using System.Text;
using System.Threading;

namespace Rebex.Net
{
	/// <summary>
	/// State of the Imap client that the connection, login and select code keeps besides the
	/// fields in Rebex.Net.Imap.cs, and the user-command path of SendCommand/ReadResponse.
	/// </summary>
	public partial class Imap
	{
		/// <summary>FETCH modes of the whole message and of its header, above the ImapListFields bits.</summary>
		private const int FetchHeaders = 0x10000001;
		private const int FetchMessage = 0x10000002;

		private string serverGreeting = "";
		private ImapServerKind serverKind;
		private string capabilities = "";
		private bool clearTextLoginDisabled;
		private bool secured;
		private string userCommand;
		private string userCommandText;

		/// <summary>
		/// A command line as SendCommand would send it, without the tag: StringBuilder arguments
		/// verbatim, strings as atoms or quoted strings, byte arrays as quoted text.
		/// </summary>
		private string BuildCommand(string command, params object[] args)
		{
			StringBuilder sb = new StringBuilder(command);
			foreach (object arg in args)
			{
				sb.Append(' ');
				byte[] data = arg as byte[];
				if (data != null)
					sb.Append(ImapUtil.CookQ(encoding.GetString(data)));
				else if (arg is string)
					sb.Append(ImapUtil.CookAtom((string)arg) ?? ImapUtil.CookQ((string)arg));
				else
					sb.Append(arg);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Sends a command line built by BuildCommand under a new tag and reads the response up to
		/// the tagged completion.
		/// </summary>
		private ImapResponse _SendCommand(string command, ImapSendOption option, string commandText, bool doNotSetState)
		{
			string tag = CreateCommandTag();
			SendLine(tag + " " + commandText);
			return ReceiveResponse(command, ImapResponseKind.PostCommand, tag, doNotSetState);
		}

		/// <summary>
		/// A task whose caller may never wait for it (Disconnect) has its exception observed, so
		/// that a failure is not reported again when the task is finalized.
		/// </summary>
		private static bool ShouldObserveException(Imap imap, AsyncMethod method)
		{
			return method == AsyncMethod.Disconnect;
		}

		/// <summary>
		/// The error a server sends in a SASL XOAUTH2 continuation: a base64 JSON text. Returns the
		/// JSON, or null (with the raw text in resultJson) when it is not base64.
		/// </summary>
		private static string ParseOAuthError(string description, out string resultJson)
		{
			resultJson = description;
			try
			{
				string json = Encoding.UTF8.GetString(Convert.FromBase64String(description));
				resultJson = "OAuth authentication failed: " + json;
				return json;
			}
			catch (FormatException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// The operations ExecuteCall runs for the Begin/End and task methods (the names are those
	/// the callers use; see ExecuteCall for what each one runs).
	/// </summary>
	internal enum AsyncMethod
	{
		WriteCommand, Connect, Disconnect, Secure, Login, LoginWithGssApi, LoginWithCredentials, CheckForUpdates, FolderExists, GetFolderList, UnselectFolder, SelectFolder, GetFolderInfo, RequestCheckpoint, Purge, Search,
		SetMessageFlags, CopyMessage, StoreMimeMessage, StoreMailMessage, StoreNewMessage, StoreMessageFromStream, StoreRawMessage, StoreMessageFromFile, SendCommand, ReadResponse, GetMessageRangeToStream, GetMessageRangeToStreamByUniqueId, GetMessageRangeToFile, GetMessageRangeToFileByUniqueId, GetMessageToFile, GetMessageToFileByUniqueId, GetMimeMessage, GetMimeMessageByUniqueId, GetMailMessage, GetMailMessageByUniqueId, GetMessageHeaders, GetMessageHeadersByUniqueId, GetMessagePart, GetMessageList, GetMessageInfo, GetMessageInfoByUniqueId,
	}

	/// <summary>Servers whose greeting asks for a workaround.</summary>
	internal enum ImapServerKind
	{
		Other,
		Exchange,
		Gmail,
		QQMail,
		DavidFx,
		OutlookCom,
	}
}
