using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an RNY through the shared SAC reader, which accepts it as an ANY. Only
	/// ResponseMessages is read into it.
	/// </summary>
	internal class HAC : BE<RNY>
	{
		private SAC responseSerializer;

		public HAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so the SAC obtained here is the one found under that
			// same name.
			responseSerializer = SAC.UE(null);
		}

		public static HAC UE(string elementName)
		{
			HAC serializer = ZE.R<HAC>(elementName);
			if (serializer == null)
			{
				serializer = new HAC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, RNY target)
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
					// The reader is handed over directly, not as a subtree, so SAC's loop moves it
					// forward past what it consumes.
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
