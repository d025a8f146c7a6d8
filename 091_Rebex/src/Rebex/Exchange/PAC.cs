using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a QNY through the shared SAC reader, which accepts it as an ANY. Nothing beyond
	/// ResponseMessages is read.
	/// </summary>
	internal class PAC : BE<QNY>
	{
		private SAC responseSerializer;

		public PAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so this asks ZE.R for the same SAC as the other outer
			// readers.
			responseSerializer = SAC.UE(null);
		}

		public static PAC UE(string elementName)
		{
			PAC serializer = ZE.R<PAC>(elementName);
			if (serializer == null)
			{
				serializer = new PAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, QNY target)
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
					// The same reader is passed without ReadSubtree, so SAC moves it forward
					// before RE is checked here.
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
