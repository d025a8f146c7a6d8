using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a TNY by handing the whole target to the shared SAC reader. This compiles only because
	/// TNY can be passed where SAC expects an ANY.
	/// </summary>
	internal class VAC : BE<TNY>
	{
		private SAC responseSerializer;

		public VAC(string elementName)
			: base(elementName)
		{
			// The SAC is obtained with a null element name, so every outer reader of this kind
			// asks ZE.R for the same name.
			responseSerializer = SAC.UE(null);
		}

		public static VAC UE(string elementName)
		{
			VAC serializer = ZE.R<VAC>(elementName);
			if (serializer == null)
			{
				serializer = new VAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, TNY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					_ = reader.LocalName;
					// SAC reads from this same reader, not from a subtree, so SAC's own loop moves
					// this reader forward before this loop continues.
					responseSerializer.WE(reader, target);
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}
}
