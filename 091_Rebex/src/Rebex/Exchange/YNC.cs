using System.Xml;
namespace Rebex.Exchange {
internal class YNC:BE<ZBY> {
private CNC baseReader;
public YNC(string name):base(name) {
baseReader=CNC.UE(null);
}
public static YNC UE(string name) {
YNC instance=ZE.R<YNC>(name);
if(instance==null) {
instance=new YNC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Adds no elements of its own; every element goes to the shared move/copy reader, which fills this
/// target.
/// </summary>
public override void WE(XmlReader reader,ZBY target) {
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
