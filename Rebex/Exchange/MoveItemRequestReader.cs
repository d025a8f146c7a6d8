using System.Xml;
namespace Rebex.Exchange {
internal class MoveItemRequestReader:XmlObjectReader<MoveItemType> {
private MoveCopyItemRequestReader baseReader;
public MoveItemRequestReader(string name):base(name) {
baseReader=MoveCopyItemRequestReader.GetReader(null);
}
public static MoveItemRequestReader GetReader(string name) {
MoveItemRequestReader instance=XmlReaderCache.Find<MoveItemRequestReader>(name);
if(instance==null) {
instance=new MoveItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Adds no elements of its own; every element goes to the shared move/copy reader, which fills this
/// target.
/// </summary>
public override void Read(XmlReader reader,MoveItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
baseReader.Read(reader,target);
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
