using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Like CopyFolderRequestReader, this passes every element to MoveCopyFolderRequestReader with the target cast to BaseMoveCopyFolderType, so MoveFolderType must derive
	/// from BaseMoveCopyFolderType.
	/// </summary>
	internal class MoveFolderRequestReader : XmlObjectReader<MoveFolderType>
	{
		// Fields
		private MoveCopyFolderRequestReader baseReader;

		public MoveFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = MoveCopyFolderRequestReader.GetReader(null);
		}

		public new static MoveFolderRequestReader GetReader(String elementName)
		{
			MoveFolderRequestReader instance = XmlReaderCache.Find<MoveFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new MoveFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, MoveFolderType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					baseReader.Read(reader, target);
				}
				if (NeedsAdvance)
					Advance(reader);
			} while (HasMoreNodes(reader));
		}
	} // (class) MoveFolderRequestReader
} // (ns) Rebex.Exchange
