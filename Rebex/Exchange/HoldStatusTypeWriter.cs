/*
 * Emits the XML text for a HoldStatusType value by matching it against five members and writing a
 * fixed string; unmatched values throw ArgumentOutOfRangeException instead of writing anything.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes HoldStatusType values as XML text.
	/// </summary>
	internal class HoldStatusTypeWriter
	{
		public HoldStatusTypeWriter()
		{
		}

		/// <summary>
		/// The writer must be positioned where text content is allowed, inside an open element or
		/// attribute.
		/// </summary>
		public static void Write(XmlWriter writer, HoldStatusType value)
		{
			HoldStatusType kind = value;
			switch (kind)
			{
			case HoldStatusType.NotOnHold:
				writer.WriteValue("NotOnHold");
				break;
			case HoldStatusType.Pending:
				writer.WriteValue("Pending");
				break;
			case HoldStatusType.OnHold:
				writer.WriteValue("OnHold");
				break;
			case HoldStatusType.PartialHold:
				writer.WriteValue("PartialHold");
				break;
			case HoldStatusType.Failed:
				writer.WriteValue("Failed");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
