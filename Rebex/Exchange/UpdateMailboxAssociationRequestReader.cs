/*
 * Fills an RBY object from XML. Association and Master elements are each parsed from their own
 * subtree by a reader looked up by element name, and any other element or attribute goes to the
 * base request reader. Instances are reused per name through XmlReaderCache.
 */
using System.Xml;
namespace Rebex.Exchange {
internal class UpdateMailboxAssociationRequestReader:XmlObjectReader<RBY> {
private BaseRequestReader baseReader;
private MailboxAssociationReader associationReader;
private MasterMailboxReader masterReader;
public UpdateMailboxAssociationRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static UpdateMailboxAssociationRequestReader GetReader(string name) {
// Returns the cached instance for this name if there is one; otherwise it creates one and
// registers it, so later calls with the same name share it.
UpdateMailboxAssociationRequestReader instance=XmlReaderCache.Find<UpdateMailboxAssociationRequestReader>(name);
if(instance==null) {
instance=new UpdateMailboxAssociationRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
public override void Read(XmlReader reader,RBY target) {
if(IsAtStart(reader)) {
Advance(reader);
}
do {
// Only element and attribute nodes are dispatched; other node kinds just advance the loop.
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "Association":
associationReader=MailboxAssociationReader.GetReader("Association");
target.Association=associationReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"Association");
break;
case "Master":
masterReader=MasterMailboxReader.GetReader("Master");
target.Master=masterReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"Master");
break;
default:
baseReader.Read(reader,target);
break;
}
}
if(NeedsAdvance) {
Advance(reader);
}
}
 while(HasMoreNodes(reader));
}
}
}
