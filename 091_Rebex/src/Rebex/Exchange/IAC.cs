using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a KNY through the shared SAC reader, which accepts it as an ANY. Only ResponseMessages
	/// is filled.
	/// </summary>
	internal class IAC : BE<KNY>
	{
		private SAC responseSerializer;

		public IAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks ZE.R for the same SAC as the other outer
			// readers.
			responseSerializer = SAC.UE(null);
		}

		public static IAC UE(string elementName)
		{
			IAC serializer = ZE.R<IAC>(elementName);
			if (serializer == null)
			{
				serializer = new IAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, KNY target)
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
					// The name read above is never used. The whole target goes to SAC on the same
					// reader, which SAC moves forward.
					responseSerializer.WE(reader, target);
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
