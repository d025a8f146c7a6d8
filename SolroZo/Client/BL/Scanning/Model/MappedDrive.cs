/*
 * Describes one mapped network drive and renders it as three XML elements.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class MappedDrive : IScanResult
	{
		public string DriveLetter { get; set; }

		public string UserName { get; set; }

		public string UserDomain { get; set; }

		public string RemotePath { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<Driveletter value=\"" + MyStrings.XMLEncode(MyStrings.Trim(DriveLetter) + ":") + "\"/>");
			stringBuilder.AppendLine("<UserName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(UserDomain + "\\" + UserName)) + "\"/>");
			stringBuilder.AppendLine("<RemotePath value=\"" + MyStrings.XMLEncode(MyStrings.Trim(RemotePath)) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
