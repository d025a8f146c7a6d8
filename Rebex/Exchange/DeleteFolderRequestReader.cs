using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-deletion element into an DeleteFolderType: the folder ids and a delete type.
	/// </summary>
	internal class DeleteFolderRequestReader : XmlObjectReader<DeleteFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private DistinguishedFolderIdReader distinguishedFolderIdReader;
		private FolderIdReader folderIdReader;

		public DeleteFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static DeleteFolderRequestReader GetReader(String elementName)
		{
			DeleteFolderRequestReader instance = XmlReaderCache.Find<DeleteFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new DeleteFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, DeleteFolderType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// The id kinds are mixed in one BaseFolderId array in document order. Unknown
							// children are skipped.
							List<BaseFolderId> ids = new List<BaseFolderId>();
							while (HasSubtreeNodes(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											ids.Add(distinguishedFolderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "DistinguishedFolderId");
											break;
										}

										case "FolderId":
										{
											folderIdReader = FolderIdReader.GetReader("FolderId");
											ids.Add(folderIdReader.Read(idsReader.ReadSubtree()));
											SkipToEndElement(reader, "FolderId");
											break;
										}
									}
								}
								Advance(idsReader);
							}
							target.FolderIds = ids.ToArray();
							break;
						}

						case "DeleteType":
						{
							// DeleteType is only set when DeleteType is present. No flag records whether
							// it was read.
							target.DeleteType = DisposalTypeTextParser.Parse(reader.ReadContentAsString());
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
	} // (class) DeleteFolderRequestReader
} // (ns) Rebex.Exchange
