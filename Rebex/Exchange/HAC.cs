using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads an RNY through the shared BaseResponseMessageReader, which accepts it as a BaseResponseMessage. Only
	/// ResponseMessages is read into it.
	/// </summary>
	internal class HAC : XmlObjectReader<RNY>
	{
		private BaseResponseMessageReader responseSerializer;

		public HAC(string elementName)
			: base(elementName)
		{
			// A null element name is used, so the BaseResponseMessageReader obtained here is the one found under that
			// same name.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static HAC GetReader(string elementName)
		{
			HAC serializer = XmlReaderCache.Find<HAC>(elementName);
			if (serializer == null)
			{
				serializer = new HAC(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, RNY target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					_ = reader.LocalName;
					// The reader is handed over directly, not as a subtree, so BaseResponseMessageReader's loop moves it
					// forward past what it consumes.
					responseSerializer.Read(reader, target);
				}
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			}
			while (HasMoreNodes(reader));
		}
	}
}
