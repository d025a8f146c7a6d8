/*
 * Holds one product's name, id and serial, and renders them as three trimmed, encoded XML
 * elements.
 */
using Ralvorix.Echo.Client.Tools;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class SerialInfo : IScanResult
	{
		public string ProductName { get; set; }

		public string ProductId { get; set; }

		public string ProductSerial { get; set; }

		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendLine("<Product value=\"" + MyStrings.XMLEncode(MyStrings.Trim(ProductName)) + "\"/>");
			stringBuilder.AppendLine("<ProductID value=\"" + MyStrings.XMLEncode(MyStrings.Trim(ProductId)) + "\"/>");
			// The ProductSerial property is emitted under the element name ProductKey.
			stringBuilder.AppendLine("<ProductKey value=\"" + MyStrings.XMLEncode(MyStrings.Trim(ProductSerial)) + "\"/>");
			return stringBuilder.ToString();
		}
	}
}
