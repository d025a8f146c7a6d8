using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class FLC:BE<GBY> {
private FQC baseReader;
private PQC indexedViewReader;
private ZQC seekViewReader;
private XRC fieldOrderReader;
private XX parentFolderReader;
private FRC queryStringReader;
private BQC conversationShapeReader;
public FLC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static FLC UE(string name) {
FLC instance=ZE.R<FLC>(name);
if(instance==null) {
instance=new FLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Conversation search: both page view kinds write to RJ, so when both appear the one later in the
/// document wins.
/// </summary>
public override void WE(XmlReader reader,GBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "IndexedPageItemView":
indexedViewReader=PQC.UE("IndexedPageItemView");
target.RJ=indexedViewReader.WE(reader.ReadSubtree());
TE(reader,"IndexedPageItemView");
break;
case "SeekToConditionPageItemView":
seekViewReader=ZQC.UE("SeekToConditionPageItemView");
target.RJ=seekViewReader.WE(reader.ReadSubtree());
TE(reader,"SeekToConditionPageItemView");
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
case "ParentFolderId":
parentFolderReader=XX.UE("ParentFolderId");
target.VR=parentFolderReader.WE(reader.ReadSubtree());
TE(reader,"ParentFolderId");
break;
case "MailboxScope":
// A self-closing MailboxScope leaves both IW and BW unset.
if(reader.IsEmptyElement) {
break;
}
reader.Read();
string mailboxScope=reader.Value;
target.IW=OVC.D(mailboxScope);
// BW records that a scope was actually given, separately from IW's default value.
target.BW=true;
break;
case "QueryString":
queryStringReader=FRC.UE("QueryString");
target.ZR=queryStringReader.WE(reader.ReadSubtree());
TE(reader,"QueryString");
break;
case "ConversationShape":
conversationShapeReader=BQC.UE("ConversationShape");
target.PR=conversationShapeReader.WE(reader.ReadSubtree());
TE(reader,"ConversationShape");
break;
case "Traversal":
string traversal=reader.ReadContentAsString();
target.IR=ConversationQueryTraversalTypeParser.Parse(traversal);
// BR and XR play the same role for the traversal and view filter values parsed just above.
target.BR=true;
break;
case "ViewFilter":
string viewFilter=reader.ReadContentAsString();
target.FR=BHC.D(viewFilter);
target.XR=true;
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
