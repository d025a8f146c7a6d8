using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class FindItemRequestReader:XmlObjectReader<FindItemType> {
private BaseRequestReader baseReader;
private ItemShapeReader itemShapeReader;
private FractionalPageViewReader fractionalViewReader;
private IndexedPageViewReader indexedViewReader;
private ContactsViewReader contactsViewReader;
private CalendarViewReader calendarViewReader;
private SeekToConditionPageViewReader seekViewReader;
private GroupByReader groupByReader;
private DistinguishedGroupByReader distinguishedGroupByReader;
private RestrictionReader restrictionReader;
private FieldOrderReader fieldOrderReader;
private DistinguishedFolderIdReader distinguishedFolderIdReader;
private FolderIdReader folderIdReader;
private QueryStringReader queryStringReader;
public FindItemRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static FindItemRequestReader GetReader(string name) {
FindItemRequestReader instance=XmlReaderCache.Find<FindItemRequestReader>(name);
if(instance==null) {
instance=new FindItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Item search: six view elements and two grouping elements share PageView and Grouping, so the last one in the
/// document decides.
/// </summary>
public override void Read(XmlReader reader,FindItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ItemShape":
itemShapeReader=ItemShapeReader.GetReader("ItemShape");
target.ItemShape=itemShapeReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ItemShape");
break;
case "FractionalPageItemView":
fractionalViewReader=FractionalPageViewReader.GetReader("FractionalPageItemView");
target.PageView=fractionalViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"FractionalPageItemView");
break;
case "IndexedPageItemView":
indexedViewReader=IndexedPageViewReader.GetReader("IndexedPageItemView");
target.PageView=indexedViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"IndexedPageItemView");
break;
case "ContactsView":
contactsViewReader=ContactsViewReader.GetReader("ContactsView");
target.PageView=contactsViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ContactsView");
break;
case "CalendarView":
calendarViewReader=CalendarViewReader.GetReader("CalendarView");
target.PageView=calendarViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"CalendarView");
break;
case "SeekToConditionPageItemView":
seekViewReader=SeekToConditionPageViewReader.GetReader("SeekToConditionPageItemView");
target.PageView=seekViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"SeekToConditionPageItemView");
break;
case "GroupBy":
groupByReader=GroupByReader.GetReader("GroupBy");
target.Grouping=groupByReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"GroupBy");
break;
case "DistinguishedGroupBy":
distinguishedGroupByReader=DistinguishedGroupByReader.GetReader("DistinguishedGroupBy");
target.Grouping=distinguishedGroupByReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"DistinguishedGroupBy");
break;
case "Restriction":
restrictionReader=RestrictionReader.GetReader("Restriction");
target.Restriction=restrictionReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"Restriction");
break;
case "SortOrder":
XmlReader sortReader=reader.ReadSubtree();
List<FieldOrderType> fieldOrders=new List<FieldOrderType>();
while(HasSubtreeNodes(sortReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(sortReader.LocalName) {
case "FieldOrder":
fieldOrderReader=FieldOrderReader.GetReader("FieldOrder");
fieldOrders.Add(fieldOrderReader.Read(sortReader.ReadSubtree()));
SkipToEndElement(reader,"FieldOrder");
break;
}
}
Advance(sortReader);
}
target.SortOrder=fieldOrders.ToArray();
break;
case "ParentFolderIds":
XmlReader foldersReader=reader.ReadSubtree();
// Distinguished and ordinary folder ids are collected into one BaseFolderId array in document order; casts
// assume each parser returns an BaseFolderId.
List<BaseFolderId> folderIds=new List<BaseFolderId>();
while(HasSubtreeNodes(foldersReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(foldersReader.LocalName) {
case "DistinguishedFolderId":
distinguishedFolderIdReader=DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
folderIds.Add(distinguishedFolderIdReader.Read(foldersReader.ReadSubtree()));
SkipToEndElement(reader,"DistinguishedFolderId");
break;
case "FolderId":
folderIdReader=FolderIdReader.GetReader("FolderId");
folderIds.Add(folderIdReader.Read(foldersReader.ReadSubtree()));
SkipToEndElement(reader,"FolderId");
break;
}
}
Advance(foldersReader);
}
// An empty ParentFolderIds still replaces ParentFolderIds, with an empty array.
target.ParentFolderIds=folderIds.ToArray();
break;
case "QueryString":
queryStringReader=QueryStringReader.GetReader("QueryString");
target.QueryString=queryStringReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"QueryString");
break;
// Unlike the conversation search, there is no flag here recording that Traversal was present.
case "Traversal":
string traversal=reader.ReadContentAsString();
target.Traversal=ItemQueryTraversalTypeParser.Parse(traversal);
break;
default:
baseReader.Read(reader,target);
break;
}
}
if(NeedsAdvance) {
Advance(reader);
}
more=HasMoreNodes(reader);
}
while(more);
}
}
}
