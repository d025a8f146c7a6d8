using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a shape: BaseShape is always written, and each optional element is written only when
	/// its flag is set.
	/// </summary>
	internal class BLW : XmlObjectWriter<WZY>
	{
		private TBC pathWriter;
		private JBC extendedFieldUriWriter;
		private KBC fieldUriWriter;
		private QBC indexedFieldUriWriter;
		public BLW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static BLW YE(string elementName, string xmlNamespace)
		{
			BLW instance = XmlWriterCache.Find<BLW>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new BLW(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, WZY value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// BaseShape is written with no flag check, so it appears in every shape.
			ValueWriter.Write(writer, (System.Enum)value.D, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Each flag guards the value that follows it, so a default value is written only when
			// its flag is true.
			if (value.O)
			{
				ValueWriter.Write(writer, value.C, "IncludeMimeContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.T)
			{
				ValueWriter.Write(writer, (System.Enum)value.A, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.R)
			{
				ValueWriter.Write(writer, (System.Enum)value.J, "UniqueBodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.U)
			{
				ValueWriter.Write(writer, (System.Enum)value.Q, "NormalizedBodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.N)
			{
				ValueWriter.Write(writer, value.L, "FilterHtmlContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.Z)
			{
				ValueWriter.Write(writer, value.V, "ConvertHtmlCodePageToUTF8", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// InlineImageUrlTemplate has no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.I, "InlineImageUrlTemplate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.M)
			{
				ValueWriter.Write(writer, value.B, "BlockExternalImages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.WC)
			{
				ValueWriter.Write(writer, value.DC, "AddBlankTargetToLinks", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.OC)
			{
				ValueWriter.Write(writer, value.YC, "MaximumBodySize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// A null list leaves out AdditionalProperties completely, but an empty list writes an
			// empty AdditionalProperties element.
			if (value.AC != null)
			{
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (GDY path in value.AC)
				{
					// Each path is matched by exact type, so an unlisted subtype is skipped
					// without error.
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
					if (path.GetType() == typeof(EDY))
					{
						indexedFieldUriWriter = QBC.YE("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						indexedFieldUriWriter.Write(writer, (EDY)(object)path);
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
