using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a response wrapper into an ANY. Only the ResponseMessages child is taken. Any other
	/// child is passed over by the loop.
	/// </summary>
	internal class SAC : BE<ANY>
	{
		private EAC responseMessagesSerializer;

		public SAC(string elementName)
			: base(elementName)
		{
		}

		public static SAC UE(string elementName)
		{
			SAC serializer = ZE.R<SAC>(elementName);
			if (serializer == null)
			{
				serializer = new SAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, ANY target)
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
					string localName = reader.LocalName;
					string text = localName;
					// If ResponseMessages appears more than once, each occurrence replaces
					// target.D, so only the last one is kept.
					if (text != null && text == "ResponseMessages")
					{
						responseMessagesSerializer = EAC.UE("ResponseMessages");
						// This assigns the result of EAC's one-argument read to target.D,
						// replacing whatever target.D held before.
						target.D = (ONY)responseMessagesSerializer.WE(reader.ReadSubtree());
						TE(reader, "ResponseMessages");
					}
				}
				if (YE)
				{
					AE(reader);
				}
				flag = RE(reader);
			}
			while (flag);
		}
	}
}
