/*
 * Records one registry value read during a scan and renders its path, value name and data as XML.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class RegistryInfo : IScanResult
	{
		public string RootKey { get; set; }

		public string Key { get; set; }

		public string SubKey { get; set; }

		public string Value { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			// RootKey and Key are joined with one backslash. For example, HKEY_LOCAL_MACHINE and
			// SOFTWARE\Vendor give HKEY_LOCAL_MACHINE\SOFTWARE\Vendor.
			stringBuilder.AppendLine("<Regkey value=\"" + MyStrings.XMLEncode(RootKey + "\\" + Key) + "\"/>");
			stringBuilder.AppendLine("<Valuename value=\"" + MyStrings.XMLEncode(SubKey) + "\"/>");
			// Value must not be null, because String.Trim is called on it directly.
			stringBuilder.AppendLine("<Value value=\"" + MyStrings.XMLEncode(Value.Trim()) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
