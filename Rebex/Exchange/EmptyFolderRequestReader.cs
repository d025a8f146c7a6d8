using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder emptying into a EmptyFolderType: folder ids, a delete type and whether subfolders are
	/// included.
	/// </summary>
	internal class EmptyFolderRequestReader : XmlObjectReader<EmptyFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private FolderIdReader folderIdReader;
		private DistinguishedFolderIdReader distinguishedFolderIdReader;

		public EmptyFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static EmptyFolderRequestReader GetReader(String elementName)
		{
			EmptyFolderRequestReader instance = XmlReaderCache.Find<EmptyFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new EmptyFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, EmptyFolderType target)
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
							// Plain and distinguished ids share one array in document order. An
							// empty element gives an empty array.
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
							target.FolderIds = ids.ToArray();
							break;
						}

						case "DeleteType":
						{
							target.DeleteType = DisposalTypeTextParser.Parse(reader.ReadContentAsString());
							break;
						}

						case "DeleteSubFolders":
						{
							// DeleteSubFolders has no presence flag, so an absent element and
							// "false" leave DeleteSubFolders the same.
							target.DeleteSubFolders = reader.ReadContentAsBoolean();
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
	} // (class) EmptyFolderRequestReader
} // (ns) Rebex.Exchange
