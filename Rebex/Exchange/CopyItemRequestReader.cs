using System.Xml;
namespace Rebex.Exchange {
internal class CopyItemRequestReader:XmlObjectReader<CopyItemType> {
private MoveCopyItemRequestReader baseReader;
public CopyItemRequestReader(string name):base(name) {
baseReader=MoveCopyItemRequestReader.GetReader(null);
}
public static CopyItemRequestReader GetReader(string name) {
CopyItemRequestReader instance=XmlReaderCache.Find<CopyItemRequestReader>(name);
if(instance==null) {
instance=new CopyItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Adds no elements of its own; every element goes to the shared move/copy reader, which fills this
/// target.
/// </summary>
public override void Read(XmlReader reader,CopyItemType target) {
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
