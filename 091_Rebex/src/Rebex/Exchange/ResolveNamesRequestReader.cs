using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange {
	/// <summary>
	/// Fills a ResolveNamesRequest with parent folders, the entry to resolve, the search scope and
	/// the contact shape.
	/// </summary>
	internal class ResolveNamesRequestReader : BE<CBY> {
		FQC fallbackReader;
		GZ distinguishedFolderIdReader;
		KZ folderIdReader;
		
		public ResolveNamesRequestReader(string elementName) : base(elementName) {
			this.fallbackReader = FQC.UE(null);
		}
		
		public static ResolveNamesRequestReader UE(string elementName) {
			ResolveNamesRequestReader instance = ZE.R<ResolveNamesRequestReader>(elementName);
			if (instance == null)
			{
				instance = new ResolveNamesRequestReader(elementName);
				ZE.Q(instance);
			}
			return instance;
		}
		
		public override void WE(XmlReader reader, CBY request)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ParentFolderIds":
						{
							// Parent folders may mix DistinguishedFolderId and FolderId children.
							// Both are cast to the shared FolderIdType and kept in document order.
							XmlReader subtree = reader.ReadSubtree();
							List<XDY> parentFolderIds = new List<XDY>();
							while (JE(subtree))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtree.LocalName)
									{
										case "DistinguishedFolderId":
											this.distinguishedFolderIdReader = GZ.UE("DistinguishedFolderId");
											// Each id is parsed from its own nested subtree.
											parentFolderIds.Add((XDY)this.distinguishedFolderIdReader.WE(subtree.ReadSubtree()));
											TE(reader, "DistinguishedFolderId");
											break;
										case "FolderId":
											this.folderIdReader = KZ.UE("FolderId");
											parentFolderIds.Add((XDY)this.folderIdReader.WE(subtree.ReadSubtree()));
											TE(reader, "FolderId");
											break;
									}
								}
								
								AE(subtree);
							}
							// With no recognised children the folder list is an empty array.
							request.BJ = parentFolderIds.ToArray();
							break;
						}
						case "UnresolvedEntry":
						{
							// An empty UnresolvedEntry leaves the property unset.
							if (reader.IsEmptyElement)
							{
								break;
							}
							reader.Read();
							string unresolvedEntry = reader.Value;
							request.FJ = unresolvedEntry;
							break;
						}
						case "ReturnFullContactData":
							// The element content is parsed as xs:boolean ("true", "false", "1",
							// "0"). Other text throws.
							request.XJ = reader.ReadContentAsBoolean();
							break;
						case "SearchScope":
							// The scope text is mapped by SearchScopeTypeConverter.
							string searchScope = reader.ReadContentAsString();
							request.MJ = ResolveNamesSearchScopeTypeParser.Parse(searchScope);
							break;
						case "ContactDataShape":
							string contactDataShape = reader.ReadContentAsString();
							request.DR = DefaultShapeNamesTypeParser.Parse(contactDataShape);
							// The Specified flag marks the shape as present, so an omitted element
							// can be told apart from the enum default.
							request.WR = true;
							break;
						default:
							this.fallbackReader.WE(reader, request);
							break;
					}
				}
				
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}
}
