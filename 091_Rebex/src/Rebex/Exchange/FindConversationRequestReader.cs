using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class FindConversationRequestReader:XmlObjectReader<GBY> {
private BaseRequestReader baseReader;
private PQC indexedViewReader;
private ZQC seekViewReader;
private FieldOrderReader fieldOrderReader;
private XX parentFolderReader;
private QueryStringReader queryStringReader;
private BQC conversationShapeReader;
public FindConversationRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static FindConversationRequestReader GetReader(string name) {
FindConversationRequestReader instance=XmlReaderCache.Find<FindConversationRequestReader>(name);
if(instance==null) {
instance=new FindConversationRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Conversation search: both page view kinds write to RJ, so when both appear the one later in the
/// document wins.
/// </summary>
public override void Read(XmlReader reader,GBY target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "IndexedPageItemView":
indexedViewReader=PQC.GetReader("IndexedPageItemView");
target.RJ=indexedViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"IndexedPageItemView");
break;
case "SeekToConditionPageItemView":
seekViewReader=ZQC.GetReader("SeekToConditionPageItemView");
target.RJ=seekViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"SeekToConditionPageItemView");
break;
case "SortOrder":
XmlReader sortReader=reader.ReadSubtree();
List<LVY> fieldOrders=new List<LVY>();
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
parentFolderReader=XX.GetReader("ParentFolderId");
target.ParentFolderId=parentFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ParentFolderId");
break;
case "MailboxScope":
// A self-closing MailboxScope leaves both MailboxScope and MailboxScopeSpecified unset.
if(reader.IsEmptyElement) {
break;
}
reader.Read();
string mailboxScope=reader.Value;
target.MailboxScope=OVC.Parse(mailboxScope);
// MailboxScopeSpecified records that a scope was actually given, separately from MailboxScope's default value.
target.MailboxScopeSpecified=true;
break;
case "QueryString":
queryStringReader=QueryStringReader.GetReader("QueryString");
target.QueryString=queryStringReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"QueryString");
break;
case "ConversationShape":
conversationShapeReader=BQC.GetReader("ConversationShape");
target.ConversationShape=conversationShapeReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ConversationShape");
break;
case "Traversal":
string traversal=reader.ReadContentAsString();
target.Traversal=ConversationQueryTraversalTypeParser.Parse(traversal);
// TraversalSpecified and ViewFilterSpecified play the same role for the traversal and view filter values parsed just above.
target.TraversalSpecified=true;
break;
case "ViewFilter":
string viewFilter=reader.ReadContentAsString();
target.ViewFilter=BHC.Parse(viewFilter);
target.ViewFilterSpecified=true;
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
