/*
 * Holds the display name and email address of one mailbox resolved by the server. Both are copied
 * from the response's Mailbox, which must not be null.
 */
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public class EwsResolvedName
	{
		string name;
		string emailAddress;


		internal EwsResolvedName(Rebex.Exchange.Resolution response)
		{
			this.Name = response.Mailbox.Name;
			this.EmailAddress = response.Mailbox.EmailAddress;
		}


		public string Name
		{
			get { return name; }
			private set { name = value; }
		}

		public string EmailAddress
		{
			get { return emailAddress; }
			private set { emailAddress = value; }
		}
	}
}
