using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public class EwsResolvedName
	{
		string name;
		string emailAddress;


		/// <summary>
		/// Reads response.Mailbox without a null check, so a resolution that carries no mailbox
		/// throws here.
		/// </summary>
		internal EwsResolvedName(Rebex.Exchange.KGY response)
		{
			this.Name = response.D.D;
			this.EmailAddress = response.D.C;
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
