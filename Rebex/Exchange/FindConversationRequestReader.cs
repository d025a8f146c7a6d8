using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class FindConversationRequestReader:XmlObjectReader<FindConversationType> {
private BaseRequestReader baseReader;
private IndexedPageViewReader indexedViewReader;
private SeekToConditionPageViewReader seekViewReader;
private FieldOrderReader fieldOrderReader;
private TargetFolderIdReader parentFolderReader;
private QueryStringReader queryStringReader;
private ResponseShapeReader conversationShapeReader;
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
/// Conversation search: both page view kinds write to PageView, so when both appear the one later in the
/// document wins.
/// </summary>
public override void Read(XmlReader reader,FindConversationType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "IndexedPageItemView":
indexedViewReader=IndexedPageViewReader.GetReader("IndexedPageItemView");
target.PageView=indexedViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"IndexedPageItemView");
break;
case "SeekToConditionPageItemView":
seekViewReader=SeekToConditionPageViewReader.GetReader("SeekToConditionPageItemView");
target.PageView=seekViewReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"SeekToConditionPageItemView");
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
case "ParentFolderId":
parentFolderReader=TargetFolderIdReader.GetReader("ParentFolderId");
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
target.MailboxScope=MailboxSearchLocationTypeTextParser.Parse(mailboxScope);
// MailboxScopeSpecified records that a scope was actually given, separately from MailboxScope's default value.
target.MailboxScopeSpecified=true;
break;
case "QueryString":
queryStringReader=QueryStringReader.GetReader("QueryString");
target.QueryString=queryStringReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"QueryString");
break;
case "ConversationShape":
conversationShapeReader=ResponseShapeReader.GetReader("ConversationShape");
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
target.ViewFilter=ViewFilterTypeTextParser.Parse(viewFilter);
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
