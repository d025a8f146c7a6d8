using System.Xml;
namespace Rebex.Exchange {
internal class WNC:BE<VBY> {
private CNC baseReader;
public WNC(string name):base(name) {
baseReader=CNC.UE(null);
}
public static WNC UE(string name) {
WNC instance=ZE.R<WNC>(name);
if(instance==null) {
instance=new WNC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Adds no elements of its own; every element goes to the shared move/copy reader, which fills this
/// target.
/// </summary>
public override void WE(XmlReader reader,VBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
baseReader.WE(reader,target);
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
