/*
 * Writes an ItemIndexErrorType value as XML text. Each of the eight handled members maps to a
 * literal equal to its name, and other values throw ArgumentOutOfRangeException.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes ItemIndexErrorType values as XML text.
	/// </summary>
	internal class ItemIndexErrorTypeWriter
	{
		public ItemIndexErrorTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ItemIndexErrorType value)
		{
			ItemIndexErrorType kind = value;
			switch (kind)
			{
			// None is a handled member that produces the text None; it does not cause anything to
			// be skipped or omitted.
			case ItemIndexErrorType.None:
				writer.WriteValue("None");
				break;
			case ItemIndexErrorType.GenericError:
				writer.WriteValue("GenericError");
				break;
			case ItemIndexErrorType.Timeout:
				writer.WriteValue("Timeout");
				break;
			case ItemIndexErrorType.StaleEvent:
				writer.WriteValue("StaleEvent");
				break;
			case ItemIndexErrorType.MailboxOffline:
				writer.WriteValue("MailboxOffline");
				break;
			case ItemIndexErrorType.AttachmentLimitReached:
				writer.WriteValue("AttachmentLimitReached");
				break;
			case ItemIndexErrorType.MarsWriterTruncation:
				writer.WriteValue("MarsWriterTruncation");
				break;
			case ItemIndexErrorType.DocumentParserFailure:
				writer.WriteValue("DocumentParserFailure");
				break;
			// Any value outside the eight cases throws here before the writer receives any text.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
