using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads SmtpAddress, DataType and SharedFolderId into the request; other names go to the
	/// fallback.
	/// </summary>
	internal class GetSharingFolderRequestReader : XmlObjectReader<GetSharingFolderType>
	{
		private BaseRequestReader baseSerializer;

		public GetSharingFolderRequestReader(string elementName)
			: base(elementName)
		{
			this.baseSerializer = BaseRequestReader.GetReader(null);
		}

		public static GetSharingFolderRequestReader GetReader(string elementName)
		{
			GetSharingFolderRequestReader serializer = XmlReaderCache.Find<GetSharingFolderRequestReader>(elementName);
			if (serializer == null)
			{
				serializer = new GetSharingFolderRequestReader(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, GetSharingFolderType target)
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
					case "SmtpAddress":
						// An empty element has no text node, so its field keeps its earlier value
						// instead of receiving the next node's value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.SmtpAddress = value;
						}
						break;
					case "DataType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							target.DataType = SharingDataTypeTextParser.Parse(text);
							// DataTypeSpecified marks that DataType was present, so a parsed default enum value
							// can be told apart from an absent element.
							target.DataTypeSpecified = true;
						}
						break;
					case "SharedFolderId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.SharedFolderId = reader.Value;
						}
						break;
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
