using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a StateDefinition (QSY) with the one state definition it holds, the opposite of PJC and its readers ZJC,
	/// HJC, VJC: DeleteFromFolderStateDefinition (JSY, no fields), DeletedOccurrenceStateDefinition (RSY: OccurrenceDate,
	/// IsOccurrencePresent when T) or LocationBasedStateDefinition (TSY: OrganizerLocation D, AttendeeLocation C).
	/// Written for RNW.
	/// </summary>
	internal class YGW : XmlObjectWriter<QSY>
	{
		private const string TypesNamespace = "http://schemas.microsoft.com/exchange/services/2006/types";

		public YGW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static YGW YE(string elementName, string xmlNamespace)
		{
			YGW instance = XmlWriterCache.Find<YGW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new YGW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, QSY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			JSY deleteFromFolder = value.D as JSY;
			RSY deletedOccurrence = value.D as RSY;
			TSY locationBased = value.D as TSY;
			if (deleteFromFolder != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(TypesNamespace), "DeleteFromFolderStateDefinition", TypesNamespace);
				writer.WriteEndElement();
			}
			else if (deletedOccurrence != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(TypesNamespace), "DeletedOccurrenceStateDefinition", TypesNamespace);
				ValueWriter.Write(writer, deletedOccurrence.O, "OccurrenceDate", TypesNamespace, XmlValueKind.Element);
				if (deletedOccurrence.T)
				{
					ValueWriter.Write(writer, deletedOccurrence.A, "IsOccurrencePresent", TypesNamespace, XmlValueKind.Element);
				}
				writer.WriteEndElement();
			}
			else if (locationBased != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(TypesNamespace), "LocationBasedStateDefinition", TypesNamespace);
				ValueWriter.Write(writer, locationBased.D, "OrganizerLocation", TypesNamespace, XmlValueKind.Element);
				ValueWriter.Write(writer, locationBased.C, "AttendeeLocation", TypesNamespace, XmlValueKind.Element);
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
