using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class XLC:BE<LBY> {
private FQC baseReader;
private LQC itemShapeReader;
private HQC fractionalViewReader;
private PQC indexedViewReader;
private SQC contactsViewReader;
private VQC calendarViewReader;
private ZQC seekViewReader;
private WQC groupByReader;
private CQC distinguishedGroupByReader;
private BCC restrictionReader;
private XRC fieldOrderReader;
private GZ distinguishedFolderIdReader;
private KZ folderIdReader;
private FRC queryStringReader;
public XLC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static XLC UE(string name) {
XLC instance=ZE.R<XLC>(name);
if(instance==null) {
instance=new XLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Item search: six view elements and two grouping elements share RJ and MR, so the last one in the
/// document decides.
/// </summary>
public override void WE(XmlReader reader,LBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ItemShape":
itemShapeReader=LQC.UE("ItemShape");
target.EW=itemShapeReader.WE(reader.ReadSubtree());
TE(reader,"ItemShape");
break;
case "FractionalPageItemView":
fractionalViewReader=HQC.UE("FractionalPageItemView");
target.RJ=fractionalViewReader.WE(reader.ReadSubtree());
TE(reader,"FractionalPageItemView");
break;
case "IndexedPageItemView":
indexedViewReader=PQC.UE("IndexedPageItemView");
target.RJ=indexedViewReader.WE(reader.ReadSubtree());
TE(reader,"IndexedPageItemView");
break;
case "ContactsView":
contactsViewReader=SQC.UE("ContactsView");
target.RJ=contactsViewReader.WE(reader.ReadSubtree());
TE(reader,"ContactsView");
break;
case "CalendarView":
calendarViewReader=VQC.UE("CalendarView");
target.RJ=calendarViewReader.WE(reader.ReadSubtree());
TE(reader,"CalendarView");
break;
case "SeekToConditionPageItemView":
seekViewReader=ZQC.UE("SeekToConditionPageItemView");
target.RJ=seekViewReader.WE(reader.ReadSubtree());
TE(reader,"SeekToConditionPageItemView");
break;
case "GroupBy":
groupByReader=WQC.UE("GroupBy");
target.MR=groupByReader.WE(reader.ReadSubtree());
TE(reader,"GroupBy");
break;
case "DistinguishedGroupBy":
distinguishedGroupByReader=CQC.UE("DistinguishedGroupBy");
target.MR=distinguishedGroupByReader.WE(reader.ReadSubtree());
TE(reader,"DistinguishedGroupBy");
break;
case "Restriction":
restrictionReader=BCC.UE("Restriction");
target.ER=restrictionReader.WE(reader.ReadSubtree());
TE(reader,"Restriction");
break;
case "SortOrder":
XmlReader sortReader=reader.ReadSubtree();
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
case "ParentFolderIds":
XmlReader foldersReader=reader.ReadSubtree();
// Distinguished and ordinary folder ids are collected into one XDY array in document order; casts
// assume each parser returns an XDY.
List<XDY> folderIds=new List<XDY>();
while(JE(foldersReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(foldersReader.LocalName) {
case "DistinguishedFolderId":
distinguishedFolderIdReader=GZ.UE("DistinguishedFolderId");
folderIds.Add((XDY)distinguishedFolderIdReader.WE(foldersReader.ReadSubtree()));
TE(reader,"DistinguishedFolderId");
break;
case "FolderId":
folderIdReader=KZ.UE("FolderId");
folderIds.Add((XDY)folderIdReader.WE(foldersReader.ReadSubtree()));
TE(reader,"FolderId");
break;
}
}
AE(foldersReader);
}
// An empty ParentFolderIds still replaces BJ, with an empty array.
target.BJ=folderIds.ToArray();
break;
case "QueryString":
queryStringReader=FRC.UE("QueryString");
target.ZR=queryStringReader.WE(reader.ReadSubtree());
TE(reader,"QueryString");
break;
// Unlike the conversation search, there is no flag here recording that Traversal was present.
case "Traversal":
string traversal=reader.ReadContentAsString();
target.IR=ItemQueryTraversalTypeParser.Parse(traversal);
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
