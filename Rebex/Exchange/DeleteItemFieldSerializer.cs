using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Writes the update by handing all fields to the base writer, and adds nothing of its own.
	/// </summary>
	internal class DeleteItemFieldSerializer : XmlObjectWriter<DeleteItemFieldType>
	{
		private ItemChangeDescriptionSerializer baseWriter;
		public DeleteItemFieldSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
			baseWriter = ItemChangeDescriptionSerializer.GetInstance(null, xmlNamespace);
		}
		public static DeleteItemFieldSerializer GetWriter(string elementName, string xmlNamespace)
		{
			DeleteItemFieldSerializer instance = XmlWriterCache.Find<DeleteItemFieldSerializer>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = new DeleteItemFieldSerializer(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}
		public override void Write(XmlWriter writer, DeleteItemFieldType value)
		{
			// With a null element name, only the base writer's fields are written into the current
			// element.
			if (ElementName != null)
			{
				writer.WriteStartElement(Rebex.Exchange.XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			}
			baseWriter.Write(writer, value);
			if (ElementName != null)
			{
				writer.WriteEndElement();
			}
		}
	}
}
