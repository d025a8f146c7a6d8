using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a shape: BaseShape is always written, and each optional element is written only when
	/// its flag is set.
	/// </summary>
	internal class ItemShapeXmlWriter : XmlObjectWriter<ItemShape>
	{
		private BasePathToElementWriter pathWriter;
		private PathToExtendedFieldWriter extendedFieldUriWriter;
		private PathToUnindexedFieldWriter fieldUriWriter;
		private PathToIndexedFieldWriter indexedFieldUriWriter;
		public ItemShapeXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static ItemShapeXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ItemShapeXmlWriter instance = XmlWriterCache.Find<ItemShapeXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ItemShapeXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, ItemShape value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			// BaseShape is written with no flag check, so it appears in every shape.
			ValueWriter.Write(writer, (System.Enum)value.BaseShape, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Each flag guards the value that follows it, so a default value is written only when
			// its flag is true.
			if (value.IncludeMimeContentSpecified)
			{
				ValueWriter.Write(writer, value.IncludeMimeContent, "IncludeMimeContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.BodyTypeSpecified)
			{
				ValueWriter.Write(writer, (System.Enum)value.BodyType, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.UniqueBodyTypeSpecified)
			{
				ValueWriter.Write(writer, (System.Enum)value.UniqueBodyType, "UniqueBodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.NormalizedBodyTypeSpecified)
			{
				ValueWriter.Write(writer, (System.Enum)value.NormalizedBodyType, "NormalizedBodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.FilterHtmlContentSpecified)
			{
				ValueWriter.Write(writer, value.FilterHtmlContent, "FilterHtmlContent", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.ConvertHtmlCodePageToUTF8Specified)
			{
				ValueWriter.Write(writer, value.ConvertHtmlCodePageToUTF8, "ConvertHtmlCodePageToUTF8", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// InlineImageUrlTemplate has no flag, so any skipping is left to ValueWriter.
			ValueWriter.Write(writer, value.InlineImageUrlTemplate, "InlineImageUrlTemplate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			if (value.BlockExternalImagesSpecified)
			{
				ValueWriter.Write(writer, value.BlockExternalImages, "BlockExternalImages", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.AddBlankTargetToLinksSpecified)
			{
				ValueWriter.Write(writer, value.AddBlankTargetToLinks, "AddBlankTargetToLinks", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			if (value.MaximumBodySizeSpecified)
			{
				ValueWriter.Write(writer, value.MaximumBodySize, "MaximumBodySize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			}
			// A null list leaves out AdditionalProperties completely, but an empty list writes an
			// empty AdditionalProperties element.
			if (value.AdditionalProperties != null)
			{
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BasePathToElement path in value.AdditionalProperties)
				{
					// Each path is matched by exact type, so an unlisted subtype is skipped
					// without error.
					if (path.GetType() == typeof(BasePathToElement))
					{
						pathWriter = BasePathToElementWriter.GetWriter("Path", "http://schemas.microsoft.com/exchange/services/2006/types");
						pathWriter.Write(writer, path);
					}
					if (path.GetType() == typeof(PathToExtendedField))
					{
						extendedFieldUriWriter = PathToExtendedFieldWriter.GetWriter("ExtendedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						extendedFieldUriWriter.Write(writer, (PathToExtendedField)(object)path);
					}
					if (path.GetType() == typeof(PathToUnindexedField))
					{
						fieldUriWriter = PathToUnindexedFieldWriter.GetWriter("FieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						fieldUriWriter.Write(writer, (PathToUnindexedField)(object)path);
					}
					if (path.GetType() == typeof(PathToIndexedField))
					{
						indexedFieldUriWriter = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						indexedFieldUriWriter.Write(writer, (PathToIndexedField)(object)path);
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
