/*
 * Holds generic key/value records from a scan as a list, and renders each record as one XML
 * element named by its key.
 */
using Ralvorix.Echo.Client.Tools;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
	public class ScanCollection : List<ScanRecord>, IScanResult
	{
		public string ToXml()
		{
			StringBuilder stringBuilder = new StringBuilder();
			foreach (ScanRecord item in this)
			{
				// Keys become element names without encoding, so each must already be a valid XML
				// name. Only values are encoded.
				stringBuilder.AppendLine("<" + item.Key + " value=\"" + MyStrings.XMLEncode(item.Value) + "\"/>");
			}
			return stringBuilder.ToString();
		}
	}
	[DebuggerDisplay("Key", Name = "{Value}")]
	public class ScanRecord
	{
		public string Key { get; set; }

		public string Value { get; set; }
	}
}
