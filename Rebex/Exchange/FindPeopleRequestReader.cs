using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class FindPeopleRequestReader:XmlObjectReader<FindPeopleType> {
private BaseRequestReader baseReader;
private ResponseShapeReader personaShapeReader;
private IndexedPageViewReader indexedViewReader;
private RestrictionReader restrictionReader;
private FieldOrderReader fieldOrderReader;
private TargetFolderIdReader parentFolderReader;
public FindPeopleRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static FindPeopleRequestReader GetReader(string name) {
FindPeopleRequestReader instance=XmlReaderCache.Find<FindPeopleRequestReader>(name);
if(instance==null) {
instance=new FindPeopleRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Item search: views, restrictions, sort order and the parent folder are parsed from subtrees;
/// QueryString is read as plain text.
/// </summary>
public override void Read(XmlReader reader,FindPeopleType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "PersonaShape":
personaShapeReader=ResponseShapeReader.GetReader("PersonaShape");
target.PersonaShape=personaShapeReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"PersonaShape");
break;
case "IndexedPageItemView":
indexedViewReader=IndexedPageViewReader.GetReader("IndexedPageItemView");
target.IndexedPageItemView=indexedViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"IndexedPageItemView");
break;
case "Restriction":
restrictionReader=RestrictionReader.GetReader("Restriction");
target.Restriction=restrictionReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"Restriction");
break;
case "AggregationRestriction":
// The same restriction parser serves both names, but an aggregation restriction goes to SR instead
// of ER.
restrictionReader=RestrictionReader.GetReader("AggregationRestriction");
target.AggregationRestriction=restrictionReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"AggregationRestriction");
break;
case "SortOrder":
XmlReader sortReader=reader.ReadSubtree();
// Field orders are kept in document order, and that order becomes the sort precedence; an empty
// SortOrder yields an empty array, not null.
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
case "ParentFolderId":
parentFolderReader=TargetFolderIdReader.GetReader("ParentFolderId");
target.ParentFolderId=parentFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ParentFolderId");
break;
case "QueryString":
// A self-closing QueryString leaves QueryString untouched, because there is no text node to read.
if(reader.IsEmptyElement) {
break;
}
// Steps onto the text node; the element's own Value would be empty.
reader.Read();
string queryString=reader.Value;
target.QueryString=queryString;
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
