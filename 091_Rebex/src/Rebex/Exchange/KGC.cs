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
	internal class KGC : BE<MPY>
	{
		private FQC baseSerializer;

		private KZ folderIdSerializer;

		public KGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static KGC UE(string elementName)
		{
			KGC serializer = ZE.R<KGC>(elementName);
			if (serializer == null)
			{
				serializer = new KGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, MPY target)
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
					case "IdOfFolderToShare":
						this.folderIdSerializer = KZ.UE("IdOfFolderToShare");
						target.QT = this.folderIdSerializer.WE(reader.ReadSubtree());
						TE(reader, "IdOfFolderToShare");
						break;
					case "SenderSmtpAddress":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value2 = reader.Value;
							target.KT = value2;
						}
						break;
					case "Recipients":
					{
						// Gathers each SmtpAddress child in order and keeps duplicates; with no
						// children AO becomes an empty array, not null.
						XmlReader xmlReader = reader.ReadSubtree();
						List<string> list = new List<string>();
						while (JE(xmlReader))
						{
							// The node type is tested on the outer reader, while the name is taken
							// from the subtree reader.
							if (reader.NodeType == XmlNodeType.Element && xmlReader.LocalName == "SmtpAddress")
							{
								xmlReader.Read();
								string value = xmlReader.Value;
								list.Add(value);
							}
							AE(xmlReader);
						}
						target.AO = list.ToArray();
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
