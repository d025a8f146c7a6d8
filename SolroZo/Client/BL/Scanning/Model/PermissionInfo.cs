/*
 * Represents one access entry: a trustee with read, write and full flags plus a deny value. It
 * renders as six XML elements, which SharePermissionInfo wraps in a PERMISSIONS element.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class PermissionInfo : IScanResult
	{
		public string Name { get; set; }

		public string Trustee { get; set; }

		public bool ReadAccess { get; set; }

		public bool WriteAccess { get; set; }

		public bool FullAccess { get; set; }

		public string DenyAccess { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<Name value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Name)) + "\"/>");
			stringBuilder.AppendLine("<trustee value=\"" + MyStrings.XMLEncode(MyStrings.Trim(Trustee)) + "\"/>");
			// The three flags go through the ToXmlString extension before encoding, whereas
			// DenyAccess is a string written without trimming.
			stringBuilder.AppendLine("<readAccess value=\"" + MyStrings.XMLEncode(ReadAccess.ToXmlString()) + "\"/>");
			stringBuilder.AppendLine("<writeAccess value=\"" + MyStrings.XMLEncode(WriteAccess.ToXmlString()) + "\"/>");
			stringBuilder.AppendLine("<fullAccess value=\"" + MyStrings.XMLEncode(FullAccess.ToXmlString()) + "\"/>");
			stringBuilder.AppendLine("<denyAccess value=\"" + MyStrings.XMLEncode(DenyAccess) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
