using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class ILC:BE<KBY> {
private FQC baseReader;
private BQC personaShapeReader;
private PQC indexedViewReader;
private BCC restrictionReader;
private XRC fieldOrderReader;
private XX parentFolderReader;
public ILC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static ILC UE(string name) {
ILC instance=ZE.R<ILC>(name);
if(instance==null) {
instance=new ILC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Item search: views, restrictions, sort order and the parent folder are parsed from subtrees;
/// QueryString is read as plain text.
/// </summary>
public override void WE(XmlReader reader,KBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "PersonaShape":
personaShapeReader=BQC.UE("PersonaShape");
target.LR=personaShapeReader.WE(reader.ReadSubtree());
TE(reader,"PersonaShape");
break;
case "IndexedPageItemView":
indexedViewReader=PQC.UE("IndexedPageItemView");
target.NR=indexedViewReader.WE(reader.ReadSubtree());
TE(reader,"IndexedPageItemView");
break;
case "Restriction":
restrictionReader=BCC.UE("Restriction");
target.ER=restrictionReader.WE(reader.ReadSubtree());
TE(reader,"Restriction");
break;
case "AggregationRestriction":
// The same restriction parser serves both names, but an aggregation restriction goes to SR instead
// of ER.
restrictionReader=BCC.UE("AggregationRestriction");
target.SR=restrictionReader.WE(reader.ReadSubtree());
TE(reader,"AggregationRestriction");
break;
case "SortOrder":
XmlReader sortReader=reader.ReadSubtree();
// Field orders are kept in document order, and that order becomes the sort precedence; an empty
// SortOrder yields an empty array, not null.
List<LVY> fieldOrders=new List<LVY>();
while(JE(sortReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(sortReader.LocalName) {
case "FieldOrder":
fieldOrderReader=XRC.UE("FieldOrder");
fieldOrders.Add(fieldOrderReader.WE(sortReader.ReadSubtree()));
TE(reader,"FieldOrder");
break;
}
}
AE(sortReader);
}
target.HW=fieldOrders.ToArray();
break;
case "ParentFolderId":
parentFolderReader=XX.UE("ParentFolderId");
target.VR=parentFolderReader.WE(reader.ReadSubtree());
TE(reader,"ParentFolderId");
break;
case "QueryString":
// A self-closing QueryString leaves ZR untouched, because there is no text node to read.
if(reader.IsEmptyElement) {
break;
}
// Steps onto the text node; the element's own Value would be empty.
reader.Read();
string queryString=reader.Value;
target.ZR=queryString;
break;
default:
baseReader.WE(reader,target);
break;
}
}
if(YE) {
AE(reader);
}
more=RE(reader);
}
while(more);
}
}
}
