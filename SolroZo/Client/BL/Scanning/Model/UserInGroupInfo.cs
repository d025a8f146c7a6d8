/*
 * Records one user's membership in a group, along with the group's admin flag, and renders it as
 * five XML elements.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class UserInGroupInfo : IScanResult
	{
		public bool IsAdminGroup { get; set; }

		public string GroupName { get; set; }

		public string DomainName { get; set; }

		public string UserName { get; set; }

		public string AccountType { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// The admin flag is written straight from ToXmlString without encoding. The four
			// strings are encoded but not trimmed, so surrounding spaces reach the output.
			stringBuilder.AppendLine("<Admingroup value=\"" + IsAdminGroup.ToXmlString() + "\"/>");
			stringBuilder.AppendLine("<Groupname value=\"" + MyStrings.XMLEncode(GroupName) + "\"/>");
			stringBuilder.AppendLine("<Domainname value=\"" + MyStrings.XMLEncode(DomainName) + "\"/>");
			stringBuilder.AppendLine("<UserName value=\"" + MyStrings.XMLEncode(UserName) + "\"/>");
			stringBuilder.AppendLine("<AccountType value=\"" + MyStrings.XMLEncode(AccountType) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
