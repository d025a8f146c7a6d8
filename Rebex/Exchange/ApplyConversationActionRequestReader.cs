using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class ApplyConversationActionRequestReader:XmlObjectReader<ApplyConversationActionType> {
private BaseRequestReader baseReader;
private ConversationActionReader conversationActionReader;
public ApplyConversationActionRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static ApplyConversationActionRequestReader GetReader(string name) {
ApplyConversationActionRequestReader instance=XmlReaderCache.Find<ApplyConversationActionRequestReader>(name);
if(instance==null) {
instance=new ApplyConversationActionRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Conversation actions: each ConversationAction child becomes one entry in ConversationActions, in document order.
/// </summary>
public override void Read(XmlReader reader,ApplyConversationActionType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ConversationActions":
XmlReader actionsReader=reader.ReadSubtree();
// An empty ConversationActions element still replaces ConversationActions, with a zero-length array.
List<ConversationActionType> actions=new List<ConversationActionType>();
while(HasSubtreeNodes(actionsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(actionsReader.LocalName) {
case "ConversationAction":
conversationActionReader=ConversationActionReader.GetReader("ConversationAction");
actions.Add(conversationActionReader.Read(actionsReader.ReadSubtree()));
SkipToEndElement(reader,"ConversationAction");
break;
}
}
Advance(actionsReader);
}
target.ConversationActions=actions.ToArray();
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
