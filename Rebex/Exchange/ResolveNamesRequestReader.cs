/*
 * Fills a ResolveNamesType from one XML element. ParentFolderIds is walked through a subtree
 * reader, where DistinguishedFolderId and FolderId children are parsed by their own cached readers
 * into one BaseFolderId list. UnresolvedEntry is copied as text and ReturnFullContactData is read
 * as a boolean. SearchScope and ContactDataShape are read as strings and mapped by their parsers.
 * Every other element or attribute is handed to a BaseRequestReader.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	internal class ResolveNamesRequestReader : XmlObjectReader<ResolveNamesType> {
		BaseRequestReader fallbackReader;
		DistinguishedFolderIdReader distinguishedFolderIdReader;
		FolderIdReader folderIdReader;
		
		public ResolveNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = BaseRequestReader.GetReader(null);
		}
		
		public static ResolveNamesRequestReader GetReader(string elementName) {
			ResolveNamesRequestReader instance = XmlReaderCache.Find<ResolveNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new ResolveNamesRequestReader(elementName);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}
		
		public override void Read(XmlReader reader, ResolveNamesType request)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ParentFolderIds":
						{
							XmlReader subtree = reader.ReadSubtree();
							// Both id kinds share one list in document order. A
							// DistinguishedFolderId followed by a FolderId gives a two-element
							// array with the distinguished id first, and unknown child names are
							// skipped.
							List<BaseFolderId> parentFolderIds = new List<BaseFolderId>();
							while (HasSubtreeNodes(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "DistinguishedFolderId":
											this.distinguishedFolderIdReader = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											parentFolderIds.Add(this.distinguishedFolderIdReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "DistinguishedFolderId");
											break;
										case "FolderId":
											this.folderIdReader = FolderIdReader.GetReader("FolderId");
											parentFolderIds.Add(this.folderIdReader.Read(subtree.ReadSubtree()));
											SkipToEndElement(reader, "FolderId");
											break;
									}
								}
								
								Advance(subtree);
							}
							request.ParentFolderIds = parentFolderIds.ToArray();
							break;
						}
						case "UnresolvedEntry":
						{
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string unresolvedEntry = reader.Value;
							request.UnresolvedEntry = unresolvedEntry;
							break;
						}
						case "ReturnFullContactData":
							// ReadContentAsBoolean accepts "true", "false", "1" or "0"; no
							// Specified flag is set in this case.
							request.ReturnFullContactData = reader.ReadContentAsBoolean();
							break;
						case "SearchScope":
							// The raw string goes to ResolveNamesSearchScopeTypeParser.Parse,
							// which decides how its value is mapped.
							string searchScope = reader.ReadContentAsString();
							request.SearchScope = ResolveNamesSearchScopeTypeParser.Parse(searchScope);
							break;
						case "ContactDataShape":
							// Only this case sets ContactDataShapeSpecified, so the flag stays
							// unset when ContactDataShape is absent.
							string contactDataShape = reader.ReadContentAsString();
							request.ContactDataShape = DefaultShapeNamesTypeParser.Parse(contactDataShape);
							request.ContactDataShapeSpecified = true;
							break;
						default:
							this.fallbackReader.Read(reader, request);
							break;
					}
				}
				
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}
}
