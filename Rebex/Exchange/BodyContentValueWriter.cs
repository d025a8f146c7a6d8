using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	///   Value serializer.
	/// </summary>
	/// <remarks>
	///   Represents XML serializer used to serialize instances of the <see cref="BodyContent" /> type.
	/// </remarks>
	internal class BodyContentValueWriter : XmlObjectWriter<BodyContent>
	{
		public BodyContentValueWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		/// <summary>
		/// Only one instance per element name and namespace will be created in an application domain. This is its getter.
		/// </summary>
		/// <param name="elementName">
		/// Name of XML element to serialize/deserialize.
		/// </param>
		/// <param name="xmlNamespace">
		/// Namespace of XML element to serialize/deserialize.
		/// </param>
		/// <returns>New or existing singleton instance.</returns>
		public static BodyContentValueWriter GetWriter(string elementName, string xmlNamespace)
		{
			BodyContentValueWriter singleton = XmlWriterCache.Find<BodyContentValueWriter>(xmlNamespace + "/" + elementName);
			if (singleton == null)
			{
				singleton = new BodyContentValueWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(singleton);
			}

			return singleton;
		}

		/// <summary>
		///   Serializes the object to the specified <seealso cref="XmlWriter" />.
		/// </summary>
		/// <param name="writer">Writer to serialize to.</param>
		/// <param name="value">The instance to serialize.</param>
		public override void Write(XmlWriter writer, BodyContent value)
		{
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}

			// The text is written before the body type, and this order fixes the order of the two
			// child elements in the output.
			ValueWriter.Write(writer, value.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// The body type is cast to System.Enum so the enum overload of the value writer is
			// used and it is written by name.
			ValueWriter.Write(writer, (System.Enum)value.BodyType, "BodyType", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
			// Closes only the element opened above under the same check, keeping the caller's
			// element tree balanced.
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
