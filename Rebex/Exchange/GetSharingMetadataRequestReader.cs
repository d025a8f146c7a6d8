using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the folder to share, the sender address and the recipient list.
	/// </summary>
	internal class GetSharingMetadataRequestReader : XmlObjectReader<GetSharingMetadataType>
	{
		private BaseRequestReader baseSerializer;

		private FolderIdReader folderIdSerializer;

		public GetSharingMetadataRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static GetSharingMetadataRequestReader GetReader(string elementName)
		{
			GetSharingMetadataRequestReader serializer = XmlReaderCache.Find<GetSharingMetadataRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetSharingMetadataRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetSharingMetadataType target)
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
					case "IdOfFolderToShare":
						this.folderIdSerializer = FolderIdReader.GetReader("IdOfFolderToShare");
						target.IdOfFolderToShare = this.folderIdSerializer.Read(reader.ReadSubtree());
						SkipToEndElement(reader, "IdOfFolderToShare");
						break;
					case "SenderSmtpAddress":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.SenderSmtpAddress = value2;
						}
						break;
					case "Recipients":
					{
						// Gathers each SmtpAddress child in order and keeps duplicates; with no
						// children Recipients becomes an empty array, not null.
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (HasSubtreeNodes(xmlReader))
						{
							// The node type is tested on the outer reader, while the name is taken
							// from the subtree reader.
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "SmtpAddress")
							{
								xmlReader.Read();
								string value = xmlReader.Value;
								list.Add(value);
							}
							Advance(xmlReader);
						}
						target.Recipients = list.ToArray();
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
