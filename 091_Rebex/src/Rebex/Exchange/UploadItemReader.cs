using System;
using System.Xml;
namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one UploadItems entry (UploadItemType): the CreateAction and IsAssociated attributes,
	/// ParentFolderId, ItemId and the base64 Data, the fields ONW writes.
	/// </summary>
	internal class UploadItemReader : BE<KZY>
	{
		private KZ parentFolderIdReader;
		private JS itemIdReader;

		public UploadItemReader(string elementName) : base(elementName)
		{
		}

		public static UploadItemReader UE(string elementName)
		{
			UploadItemReader reader = ZE.R<UploadItemReader>(elementName);
			if (reader == null)
			{
				reader = new UploadItemReader(elementName);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader reader, KZY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "CreateAction":
							target.A = CreateActionTypeParser.Parse(reader.Value);
							break;
						case "IsAssociated":
							target.T = XmlConvert.ToBoolean(reader.Value);
							target.J = true;
							break;
						case "ParentFolderId":
							this.parentFolderIdReader = KZ.UE("ParentFolderId");
							target.D = this.parentFolderIdReader.WE(reader.ReadSubtree());
							TE(reader, "ParentFolderId");
							break;
						case "ItemId":
							this.itemIdReader = JS.UE("ItemId");
							target.C = this.itemIdReader.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						case "Data":
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							target.O = Convert.FromBase64String(reader.Value);
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
