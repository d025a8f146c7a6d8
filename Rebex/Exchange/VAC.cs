using System;
using System.CodeDom.Compiler;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a TNY by handing the whole target to the shared BaseResponseMessageReader. This compiles only because
	/// TNY can be passed where BaseResponseMessageReader expects a BaseResponseMessage.
	/// </summary>
	internal class VAC : XmlObjectReader<TNY>
	{
		private BaseResponseMessageReader responseSerializer;

		public VAC(string elementName)
			: base(elementName)
		{
			// The BaseResponseMessageReader is obtained with a null element name, so every outer reader of this kind
			// asks XmlReaderCache.Find for the same name.
			responseSerializer = BaseResponseMessageReader.GetReader(null);
		}

		public static VAC GetReader(string elementName)
		{
			VAC serializer = XmlReaderCache.Find<VAC>(elementName);
			if (serializer == null)
			{
				serializer = new VAC(elementName);
				XmlReaderCache.Add(serializer);
			}
			return serializer;
		}

		public override void Read(XmlReader reader, TNY target)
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
					// BaseResponseMessageReader reads from this same reader, not from a subtree, so BaseResponseMessageReader's own loop moves
					// this reader forward before this loop continues.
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
