using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Handles no element itself. Every element is passed to MoveCopyFolderRequestReader with the target cast to BaseMoveCopyFolderType, so
	/// CopyFolderType must derive from BaseMoveCopyFolderType.
	/// </summary>
	internal class CopyFolderRequestReader : XmlObjectReader<CopyFolderType>
	{
		// Fields
		private MoveCopyFolderRequestReader baseReader;

		public CopyFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = MoveCopyFolderRequestReader.GetReader(null);
		}

		public new static CopyFolderRequestReader GetReader(String elementName)
		{
			CopyFolderRequestReader instance = XmlReaderCache.Find<CopyFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new CopyFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, CopyFolderType target)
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
	} // (class) CopyFolderRequestReader
} // (ns) Rebex.Exchange
