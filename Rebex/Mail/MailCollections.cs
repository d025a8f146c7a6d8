using System.Collections.Generic;

namespace Rebex.Mail
{
	/// <summary>The attachments of a mail message.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AttachmentCollection : List<Attachment>
	{
	}

	/// <summary>The linked resources of the HTML body of a mail message.</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class LinkedResourceCollection : List<LinkedResource>
	{
	}

	/// <summary>Further alternate views of the body (besides the text and HTML bodies).</summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class AlternateViewCollection : List<AlternateView>
	{
	}
}
