/*
 * Maps an ItemChoiceType to one of five literal strings and writes it with XmlWriter.WriteValue;
 * ItemsChoiceType3Writer emits the same five strings for its own enum.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes ItemChoiceType values as XML text.
	/// </summary>
	internal class ItemChoiceTypeWriter
	{
		public ItemChoiceTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ItemChoiceType value)
		{
			ItemChoiceType kind = value;
			switch (kind)
			{
			case ItemChoiceType.AllInternal:
				writer.WriteValue("AllInternal");
				break;
			case ItemChoiceType.And:
				writer.WriteValue("And");
				break;
			case ItemChoiceType.RecipientIs:
				writer.WriteValue("RecipientIs");
				break;
			case ItemChoiceType.SenderDepartments:
				writer.WriteValue("SenderDepartments");
				break;
			// True is written through the string overload of WriteValue rather than the Boolean
			// one, so the text keeps its capital T.
			case ItemChoiceType.True:
				writer.WriteValue("True");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
