using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a folder shape: BaseShape always, then any additional property paths.
	/// </summary>
	internal class ANW : XmlObjectWriter<UZY>
	{
		private QBC indexedFieldUriWriter;
		private TBC pathWriter;
		private JBC extendedFieldUriWriter;
		private KBC fieldUriWriter;
		public ANW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static ANW YE(string elementName, string xmlNamespace)
		{
			ANW instance = XmlWriterCache.Find<ANW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ANW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, UZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, (System.Enum)value.D, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null list leaves out AdditionalProperties, but an empty list writes an empty
			// element.
			if (value.C != null)
			{
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (GDY path in value.C)
				{
					// Paths are matched by exact type. The order of the checks makes no
					// difference, because at most one can match.
					if (path.GetType() == typeof(EDY))
					{
						indexedFieldUriWriter = QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						indexedFieldUriWriter.Write(writer, (EDY)(object)path);
					}
					if (path.GetType() == typeof(GDY))
					{
						pathWriter = TBC.YE("Path", "http://schemas.microsoft.com/exchange/services/2006/types");
						pathWriter.WE(writer, path);
					}
					if (path.GetType() == typeof(PathToExtendedField))
					{
						extendedFieldUriWriter = JBC.YE("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						extendedFieldUriWriter.Write(writer, (PathToExtendedField)(object)path);
					}
					if (path.GetType() == typeof(PathToUnindexedField))
					{
						fieldUriWriter = KBC.YE("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						fieldUriWriter.Write(writer, (PathToUnindexedField)(object)path);
					}
				}
				writer.WriteEndElement();
			}
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
