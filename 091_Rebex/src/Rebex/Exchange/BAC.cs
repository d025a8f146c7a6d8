using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a UNY through the shared SAC reader, which accepts it as an ANY. Only ResponseMessages
	/// is read into it.
	/// </summary>
	internal class BAC : BE<UNY>
	{
		private SAC responseSerializer;

		public BAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks ZE.R for the same SAC as the other outer
			// readers.
			responseSerializer = SAC.UE(null);
		}

		public static BAC UE(string elementName)
		{
			BAC serializer = ZE.R<BAC>(elementName);
			if (serializer == null)
			{
				serializer = new BAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, UNY target)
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
					_ = reader.LocalName;
					// The reader is passed directly, not as a subtree, so SAC's loop moves it
					// forward before this loop continues.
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
