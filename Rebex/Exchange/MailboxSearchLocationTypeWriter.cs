/*
 * Writes a MailboxSearchLocationType as XML text, mapping its three handled members to literals
 * equal to their names; any other value throws ArgumentOutOfRangeException.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes MailboxSearchLocationType values as XML text.
	/// </summary>
	internal class MailboxSearchLocationTypeWriter
	{
		public MailboxSearchLocationTypeWriter()
		{
		}

		/// <summary>
		/// Output goes into whatever element or attribute the caller has open.
		/// </summary>
		public static void Write(XmlWriter writer, MailboxSearchLocationType value)
		{
			MailboxSearchLocationType kind = value;
			switch (kind)
			{
			case MailboxSearchLocationType.PrimaryOnly:
				writer.WriteValue("PrimaryOnly");
				break;
			case MailboxSearchLocationType.ArchiveOnly:
				writer.WriteValue("ArchiveOnly");
				break;
			case MailboxSearchLocationType.All:
				writer.WriteValue("All");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
