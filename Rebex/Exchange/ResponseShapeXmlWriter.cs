using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes a folder shape: BaseShape always, then any additional property paths.
	/// </summary>
	internal class ResponseShapeXmlWriter : XmlObjectWriter<ResponseShape>
	{
		private PathToIndexedFieldWriter indexedFieldUriWriter;
		private BasePathToElementWriter pathWriter;
		private PathToExtendedFieldWriter extendedFieldUriWriter;
		private PathToUnindexedFieldWriter fieldUriWriter;
		public ResponseShapeXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}
		public static ResponseShapeXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			ResponseShapeXmlWriter instance = XmlWriterCache.Find<ResponseShapeXmlWriter>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new ResponseShapeXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, ResponseShape value)
		{
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			ValueWriter.Write(writer, (System.Enum)value.BaseShape, "BaseShape", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// A null list leaves out AdditionalProperties, but an empty list writes an empty
			// element.
			if (value.AdditionalProperties != null)
			{
				writer.WriteStartElement("t", "AdditionalProperties", "http://schemas.microsoft.com/exchange/services/2006/types");
				foreach (BasePathToElement path in value.AdditionalProperties)
				{
					// Paths are matched by exact type. The order of the checks makes no
					// difference, because at most one can match.
					if (path.GetType() == typeof(PathToIndexedField))
					{
						indexedFieldUriWriter = PathToIndexedFieldWriter.GetWriter("IndexedFieldURI", "http://schemas.microsoft.com/exchange/services/2006/types");
						indexedFieldUriWriter.Write(writer, (PathToIndexedField)(object)path);
					}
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
