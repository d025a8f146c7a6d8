using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	///   Body serializer.
	/// </summary>
	/// <remarks>
	///   Represents XML serializer used to serialize instances of the <see cref="BodyContentAttributedValue" /> type.
	/// </remarks>
	internal class BodyContentAttributedValueXmlWriter : XmlObjectWriter<BodyContentAttributedValue>
	{
		private BodyContentValueWriter valueSerializer;

		public BodyContentAttributedValueXmlWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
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
		public static BodyContentAttributedValueXmlWriter GetWriter(string elementName, string xmlNamespace)
		{
			BodyContentAttributedValueXmlWriter singleton = XmlWriterCache.Find<BodyContentAttributedValueXmlWriter>(xmlNamespace + "/" + elementName);
			if (singleton == null)
			{
				singleton = new BodyContentAttributedValueXmlWriter(elementName, xmlNamespace);
				XmlWriterCache.Add(singleton);
			}

			return singleton;
		}

		/// <summary>
		///   Serializes the object to the specified <seealso cref="XmlWriter" />.
		/// </summary>
		/// <param name="writer">Writer to serialize to.</param>
		/// <param name="value">The instance to serialize.</param>
		public override void Write(XmlWriter writer, BodyContentAttributedValue value)
		{
			// With a null element name only the inner value and attributions are written, for
			// callers that supply their own wrapper.
			if (this.ElementName != null)
			{
				writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(this.XmlNamespace), this.ElementName, this.XmlNamespace);
			}

			// When the body value is null the "Value" child is skipped and only the attributions,
			// if any, are written.
			if (value.Value != null)
			{
				this.valueSerializer = BodyContentValueWriter.GetWriter("Value", "http://schemas.microsoft.com/exchange/services/2006/types");
				this.valueSerializer.WriteObject(writer, value.Value);
			}

			if (value.Attributions != null)
			{
				writer.WriteStartElement("t", "Attributions", "http://schemas.microsoft.com/exchange/services/2006/types");
				// Each attribution string becomes its own "Attribution" element, in list order,
				// and an empty list leaves an empty "Attributions" wrapper.
				foreach (string item in value.Attributions)
				{
					ValueWriter.Write(writer, item, "Attribution", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
				}

				writer.WriteEndElement();
			}

			// Only closes the element that was opened above, so start and end tags stay balanced.
			if (this.ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
