/*
 * Describes one installed software entry and renders its name, publisher, install date, version
 * and two flags as XML elements.
 */
using Ralvorix.Echo.Client.Tools;
using System;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SoftwareInfo : IScanResult
	{
		public string SoftwareName { get; set; }

		public string SoftwarePublisher { get; set; }

		public string InstallDate { get; set; }

		public string Version { get; set; }

		public bool IsWindowsInstaller { get; set; }

		public bool IsCurrentUser { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<softwareName value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SoftwareName)) + "\"/>");
			stringBuilder.AppendLine("<softwarePublisher value=\"" + MyStrings.XMLEncode(MyStrings.Trim(SoftwarePublisher)) + "\"/>");
			// A null InstallDate becomes an empty value. Unlike name and publisher, InstallDate
			// and Version are not trimmed.
			stringBuilder.AppendLine("<InstallDate value=\"" + MyStrings.XMLEncode(InstallDate ?? "") + "\"/>");
			stringBuilder.AppendLine("<softwareVersion value=\"" + MyStrings.XMLEncode(Version) + "\"/>");
			// IsWindowsInstaller goes out under the element name msi and IsCurrentUser under
			// CurrentUser. Both pass through ToXmlString and are then trimmed.
			stringBuilder.AppendLine("<msi value=\"" + MyStrings.XMLEncode(MyStrings.Trim(IsWindowsInstaller.ToXmlString())) + "\"/>");
			stringBuilder.AppendLine("<CurrentUser value=\"" + MyStrings.XMLEncode(MyStrings.Trim(IsCurrentUser.ToXmlString())) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
