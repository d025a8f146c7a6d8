using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// The Association and Master parts of RBY (read by UpdateMailboxAssociationRequestReader, written by UpdateMailboxAssociationRequestSerializer): each part is kept as the XML element it
	/// came in and written back as it was.
	/// </summary>
	internal class KeptXmlElement
	{
		public XmlElement Element;
	}

	/// <summary>
	/// Reads a part into a KeptXmlElement.
	/// </summary>
	internal abstract class KeptXmlElementReader : XmlObjectReader<KeptXmlElement>
	{
		protected KeptXmlElementReader(string name) : base(name)
		{
		}

		protected static T GetReader<T>(string name, System.Func<string, T> create) where T : XmlObjectReader
		{
			T instance = XmlReaderCache.Find<T>(name);
			if (instance == null)
			{
				instance = create(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, KeptXmlElement value)
		{
			reader.MoveToContent();
			value.Element = (XmlElement)new XmlDocument().ReadNode(reader);
		}
	}

	/// <summary>
	/// Writes a KeptXmlElement under this writer's element name: its attributes and children as read.
	/// </summary>
	internal abstract class KeptXmlElementWriter : XmlObjectWriter<KeptXmlElement>
	{
		protected KeptXmlElementWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		protected static T GetWriter<T>(string elementName, string xmlNamespace, System.Func<string, string, T> create) where T : XmlObjectWriter
		{
			T instance = XmlWriterCache.Find<T>(xmlNamespace + "/" + elementName);
			if (instance == null)
			{
				instance = create(elementName, xmlNamespace);
				XmlWriterCache.Add(instance);
			}
			return instance;
		}

		public override void Write(XmlWriter writer, KeptXmlElement value)
		{
			writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
			if (value.Element != null)
			{
				foreach (XmlAttribute attribute in value.Element.Attributes)
				{
					if (attribute.Prefix != "xmlns" && attribute.Name != "xmlns")
					{
						attribute.WriteTo(writer);
					}
				}
				foreach (XmlNode child in value.Element.ChildNodes)
				{
					child.WriteTo(writer);
				}
			}
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Reads the Association part.
	/// </summary>
	internal class MailboxAssociationReader : KeptXmlElementReader
	{
		public MailboxAssociationReader(string name) : base(name)
		{
		}

		public static MailboxAssociationReader GetReader(string name)
		{
			return GetReader(name, n => new MailboxAssociationReader(n));
		}
	}

	/// <summary>
	/// Reads the Master part.
	/// </summary>
	internal class MasterMailboxReader : KeptXmlElementReader
	{
		public MasterMailboxReader(string name) : base(name)
		{
		}

		public static MasterMailboxReader GetReader(string name)
		{
			return GetReader(name, n => new MasterMailboxReader(n));
		}
	}

	/// <summary>
	/// Writes the Association part.
	/// </summary>
	internal class MailboxAssociationWriter : KeptXmlElementWriter
	{
		public MailboxAssociationWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static MailboxAssociationWriter GetWriter(string elementName, string xmlNamespace)
		{
			return GetWriter(elementName, xmlNamespace, (n, ns) => new MailboxAssociationWriter(n, ns));
		}
	}

	/// <summary>
	/// Writes the Master part.
	/// </summary>
	internal class MasterMailboxWriter : KeptXmlElementWriter
	{
		public MasterMailboxWriter(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
		{
		}

		public static MasterMailboxWriter GetWriter(string elementName, string xmlNamespace)
		{
			return GetWriter(elementName, xmlNamespace, (n, ns) => new MasterMailboxWriter(n, ns));
		}
	}
}
