using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder move or copy into a BaseMoveCopyFolderType: a destination folder and the folders it applies to.
	/// It is also the base reader for CopyFolderRequestReader and MoveFolderRequestReader.
	/// </summary>
	internal class MoveCopyFolderRequestReader : XmlObjectReader<BaseMoveCopyFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private TargetFolderIdReader toFolderReader;
		private FolderIdReader folderIdReader;
		private DistinguishedFolderIdReader distinguishedFolderIdReader;

		public MoveCopyFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static MoveCopyFolderRequestReader GetReader(String elementName)
		{
			MoveCopyFolderRequestReader instance = XmlReaderCache.Find<MoveCopyFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new MoveCopyFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, BaseMoveCopyFolderType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ToFolderId":
						{
							toFolderReader = TargetFolderIdReader.GetReader("ToFolderId");
							target.ToFolderId = toFolderReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ToFolderId");
							break;
						}

						case "FolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// Plain and distinguished folder ids are cast to BaseFolderId and mixed in one
							// array in document order.
							List<BaseFolderId> ids = new List<BaseFolderId>();
							while (HasSubtreeNodes(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "FolderId":
										{
											folderIdReader = FolderIdReader.GetReader("FolderId");
											ids.Add(folderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "FolderId");
											break;
										}

										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											ids.Add(distinguishedFolderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "DistinguishedFolderId");
											break;
										}
									}
								}
								Advance(idsReader);
							}
							// Without a FolderIds element, FolderIds keeps whatever value it had before.
							target.FolderIds = ids.ToArray();
							break;
						}

						default:
						{
							baseReader.Read(reader, target);
							break;
						}
					}
				}
				if (NeedsAdvance)
					Advance(reader);
			} while (HasMoreNodes(reader));
		}
	} // (class) MoveCopyFolderRequestReader
} // (ns) Rebex.Exchange
