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
	internal class SGC : BE<AIY>
	{
		private FQC baseSerializer;

		private DCC alternateIdSerializer;

		private XDC publicFolderIdSerializer;

		private MDC publicFolderItemIdSerializer;

		public SGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static SGC UE(string elementName)
		{
			SGC serializer = ZE.R<SGC>(elementName);
			if (serializer == null)
			{
				serializer = new SGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, AIY target)
		{
			if (OE(reader))
			{
				AE(reader);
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
						// Three id kinds go into one GQY list in document order; unknown child
						// names are skipped without error.
						XmlReader xmlReader = reader.ReadSubtree();
						List<GQY> list = new List<GQY>();
						while (JE(xmlReader))
						{
							if (reader.NodeType == XmlNodeType.Element)
							{
								switch (xmlReader.LocalName)
								{
								case "AlternateId":
									this.alternateIdSerializer = DCC.UE("AlternateId");
									list.Add(this.alternateIdSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "AlternateId");
									break;
								case "AlternatePublicFolderId":
									this.publicFolderIdSerializer = XDC.UE("AlternatePublicFolderId");
									list.Add(this.publicFolderIdSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "AlternatePublicFolderId");
									break;
								case "AlternatePublicFolderItemId":
									this.publicFolderItemIdSerializer = MDC.UE("AlternatePublicFolderItemId");
									list.Add(this.publicFolderItemIdSerializer.WE(xmlReader.ReadSubtree()));
									TE(reader, "AlternatePublicFolderItemId");
									break;
								}
							}
							AE(xmlReader);
						}
						target.VT = list.ToArray();
						break;
					}
					case "DestinationFormat":
					{
						// Unlike the other readers, this takes the content with no empty element
						// check, so an empty DestinationFormat reaches ZVC.D as an empty string.
						string text2 = reader.ReadContentAsString();
						target.ZT = ZVC.D(text2);
						break;
					}
					default:
						this.baseSerializer.WE(reader, target);
						break;
					}
				}
				if (base.YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
