using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a JNY through the shared SAC reader, which accepts it as an ANY. Only the
	/// ResponseMessages part is filled.
	/// </summary>
	internal class ZAC : BE<JNY>
	{
		private SAC responseSerializer;

		public ZAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks ZE.R for the same SAC as the other outer
			// readers.
			responseSerializer = SAC.UE(null);
		}

		public static ZAC UE(string elementName)
		{
			ZAC serializer = ZE.R<ZAC>(elementName);
			if (serializer == null)
			{
				serializer = new ZAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, JNY target)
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
					// The same reader is passed on without ReadSubtree, so SAC's reading moves it
					// forward before this loop checks RE.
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
