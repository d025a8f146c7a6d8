using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the SharingFolderId child into target.RT; the rest goes to the fallback reader.
	/// </summary>
	internal class QGC : BE<XPY>
	{
		private FQC baseSerializer;

		private KZ folderIdSerializer;

		public QGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static QGC UE(string elementName)
		{
			QGC serializer = ZE.R<QGC>(elementName);
			if (serializer == null)
			{
				serializer = new QGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, XPY target)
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
					string localName;
					if ((localName = reader.LocalName) != null && localName == "SharingFolderId")
					{
						this.folderIdSerializer = KZ.UE("SharingFolderId");
						// A subtree view keeps the folder id reader inside its own element.
						target.RT = this.folderIdSerializer.WE(reader.ReadSubtree());
						TE(reader, "SharingFolderId");
					}
					else
					{
						this.baseSerializer.WE(reader, target);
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
