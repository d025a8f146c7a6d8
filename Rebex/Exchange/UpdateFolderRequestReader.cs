using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-update element into an UpdateFolderType. Only FolderChanges is handled here; the rest goes
	/// to BaseRequestReader.
	/// </summary>
	internal class UpdateFolderRequestReader : XmlObjectReader<UpdateFolderType>
	{
		// Fields
		private BaseRequestReader baseReader;
		private FolderChangeReader folderChangeReader;

		public UpdateFolderRequestReader(String elementName) : base(elementName)
		{
			this.baseReader = BaseRequestReader.GetReader(null);
		}

		public new static UpdateFolderRequestReader GetReader(String elementName)
		{
			UpdateFolderRequestReader instance = XmlReaderCache.Find<UpdateFolderRequestReader>(elementName);
			if (instance == null)
			{
				instance = new UpdateFolderRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(XmlReader reader, UpdateFolderType target)
		{
			if (IsAtStart(reader))
				Advance(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderChanges":
						{
							XmlReader changesReader = reader.ReadSubtree();
							// Only FolderChange children count, kept in document order. An empty
							// list gives an empty array.
							List<FolderChangeType> changes = new List<FolderChangeType>();
							while (HasSubtreeNodes(changesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(changesReader.LocalName)
									{
										case "FolderChange":
										{
											folderChangeReader = FolderChangeReader.GetReader("FolderChange");
											changes.Add(folderChangeReader.Read(changesReader.ReadSubtree()));
											SkipToEndElement(reader, "FolderChange");
											break;
										}
									}
								}
								Advance(changesReader);
							}
							target.FolderChanges = changes.ToArray();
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
	} // (class) UpdateFolderRequestReader
} // (ns) Rebex.Exchange
