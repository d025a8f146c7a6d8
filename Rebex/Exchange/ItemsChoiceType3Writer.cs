/*
 * Maps an ItemsChoiceType3 value to one of five literal strings written through
 * XmlWriter.WriteValue; these match the strings ItemChoiceTypeWriter writes for its enum.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes ItemsChoiceType3 values as XML text.
	/// </summary>
	internal class ItemsChoiceType3Writer
	{
		public ItemsChoiceType3Writer()
		{
		}

		public static void Write(XmlWriter writer, ItemsChoiceType3 value)
		{
			ItemsChoiceType3 kind = value;
			switch (kind)
			{
			case ItemsChoiceType3.AllInternal:
				writer.WriteValue("AllInternal");
				break;
			case ItemsChoiceType3.And:
				writer.WriteValue("And");
				break;
			case ItemsChoiceType3.RecipientIs:
				writer.WriteValue("RecipientIs");
				break;
			case ItemsChoiceType3.SenderDepartments:
				writer.WriteValue("SenderDepartments");
				break;
			// Passed as a string, so the text is True with a capital T rather than the lowercase
			// form the Boolean overload of WriteValue produces.
			case ItemsChoiceType3.True:
				writer.WriteValue("True");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
