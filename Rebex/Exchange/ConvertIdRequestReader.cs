using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the id conversion list and the target format.
	/// </summary>
	internal class ConvertIdRequestReader : XmlObjectReader<ConvertIdType>
	{
		private BaseRequestReader baseSerializer;

		private AlternateIdReader alternateIdSerializer;

		private AlternatePublicFolderIdReader publicFolderIdSerializer;

		private AlternatePublicFolderItemIdReader publicFolderItemIdSerializer;

		public ConvertIdRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static ConvertIdRequestReader GetReader(string elementName)
		{
			ConvertIdRequestReader serializer = XmlReaderCache.Find<ConvertIdRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new ConvertIdRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, ConvertIdType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			bool flag;
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
					case "SourceIds":
					{
						// Three id kinds go into one AlternateIdBase list in document order; unknown child
						// names are skipped without error.
						XmlReader xmlReader = reader.ReadSubtree();
						List<AlternateIdBase> list = new List<AlternateIdBase>();
						while (HasSubtreeNodes(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								switch (xmlReader.LocalName)
								{
								case "AlternateId":
									this.alternateIdSerializer = AlternateIdReader.GetReader("AlternateId");
									list.Add(this.alternateIdSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "AlternateId");
									break;
								case "AlternatePublicFolderId":
									this.publicFolderIdSerializer = AlternatePublicFolderIdReader.GetReader("AlternatePublicFolderId");
									list.Add(this.publicFolderIdSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "AlternatePublicFolderId");
									break;
								case "AlternatePublicFolderItemId":
									this.publicFolderItemIdSerializer = AlternatePublicFolderItemIdReader.GetReader("AlternatePublicFolderItemId");
									list.Add(this.publicFolderItemIdSerializer.Read(xmlReader.ReadSubtree()));
									SkipToEndElement(reader, "AlternatePublicFolderItemId");
									break;
								}
							}
							Advance(xmlReader);
						}
						target.SourceIds = list.ToArray();
						break;
					}
					case "DestinationFormat":
					{
						// Unlike the other readers, this takes the content with no empty element
						// check, so an empty DestinationFormat reaches IdFormatTypeParser.Parse as an empty string.
						string text2 = reader.ReadContentAsString();
						target.DestinationFormat = IdFormatTypeParser.Parse(text2);
						break;
					}
					default:
						this.baseSerializer.Read(reader, target);
						break;
					}
				}
				if (base.NeedsAdvance)
				{
					Advance(reader);
				}
				flag = HasMoreNodes(reader);
			}
			while (flag);
		}
	}
}
