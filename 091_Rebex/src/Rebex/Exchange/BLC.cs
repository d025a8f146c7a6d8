using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class BLC:BE<UBY> {
private FQC baseReader;
private IRC conversationActionReader;
public BLC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static BLC UE(string name) {
BLC instance=ZE.R<BLC>(name);
if(instance==null) {
instance=new BLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Conversation actions: each ConversationAction child becomes one entry in HR, in document order.
/// </summary>
public override void WE(XmlReader reader,UBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ConversationActions":
XmlReader actionsReader=reader.ReadSubtree();
// An empty ConversationActions element still replaces HR, with a zero-length array.
List<KVY> actions=new List<KVY>();
while(JE(actionsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(actionsReader.LocalName) {
case "ConversationAction":
conversationActionReader=IRC.UE("ConversationAction");
actions.Add(conversationActionReader.WE(actionsReader.ReadSubtree()));
TE(reader,"ConversationAction");
break;
}
}
AE(actionsReader);
}
target.HR=actions.ToArray();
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
