#if REBEX_IMAP
// Types of the IMAP client that stand on ImapResponse.cs (ImapParenthesis) and ImapEvents.cs (the event
// arguments); define REBEX_IMAP when those files are built.
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	/// <summary>The parentheses of search and list syntax.</summary>
	internal static class ImapSpecialChars
	{
		public static readonly ImapParenthesis BlockBegin = ImapParenthesis.OpenParenthesis;
		public static readonly ImapParenthesis BlockEnd = ImapParenthesis.CloseParenthesis;
	}

	[ComVisible(false)]
	public delegate void ImapCommandSentEventHandler(object sender, ImapCommandSentEventArgs e);

	[ComVisible(false)]
	public delegate void ImapResponseReadEventHandler(object sender, ImapResponseReadEventArgs e);

	[ComVisible(false)]
	public delegate void ImapStateChangedEventHandler(object sender, ImapStateChangedEventArgs e);

	[ComVisible(false)]
	public delegate void ImapTransferProgressEventHandler(object sender, ImapTransferProgressEventArgs e);

	[ComVisible(false)]
	public delegate void ImapNotificationEventHandler(object sender, ImapNotificationEventArgs e);
}
#endif
