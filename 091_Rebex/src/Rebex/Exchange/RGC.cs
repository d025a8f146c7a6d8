using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads SmtpAddress, DataType and SharedFolderId into the request; other names go to the
	/// fallback.
	/// </summary>
	internal class RGC : BE<FPY>
	{
		private FQC baseSerializer;

		public RGC(string elementName)
			: base(elementName)
		{
			this.baseSerializer = FQC.UE(null);
		}

		public static RGC UE(string elementName)
		{
			RGC serializer = ZE.R<RGC>(elementName);
			if (serializer == null)
			{
				serializer = new RGC(elementName);
				ZE.Q(serializer);
			}
			return serializer;
		}

		public override void WE(XmlReader reader, FPY target)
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
					case "SmtpAddress":
						// An empty element has no text node, so its field keeps its earlier value
						// instead of receiving the next node's value.
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string value = reader.Value;
							target.PC = value;
						}
						break;
					case "DataType":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							string text = reader.Value;
							target.AT = ZHC.D(text);
							// TT marks that DataType was present, so a parsed default enum value
							// can be told apart from an absent element.
							target.TT = true;
						}
						break;
					case "SharedFolderId":
						if (!reader.IsEmptyElement)
						{
							reader.Read();
							target.JT = reader.Value;
						}
						break;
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
