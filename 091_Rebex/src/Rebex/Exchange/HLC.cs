using System.Xml;
namespace Rebex.Exchange {
internal class HLC:BE<RBY> {
private FQC baseReader;
private HRC associationReader;
private ERC masterReader;
public HLC(string name):base(name) {
baseReader=FQC.UE(null);
}
/// <summary>
/// Returns the instance registered under this name, creating and registering one on first use so
/// later calls share it.
/// </summary>
public static HLC UE(string name) {
HLC instance=ZE.R<HLC>(name);
if(instance==null) {
instance=new HLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Fills the target from the current element onward; each recognised child is parsed from its own
/// subtree, and anything else is handed to the shared base reader.
/// </summary>
public override void WE(XmlReader reader,RBY target) {
if(OE(reader)) {
AE(reader);
}
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "Association":
associationReader=HRC.UE("Association");
// ReadSubtree confines the nested reader to this element, so it cannot consume siblings.
target.KR=associationReader.WE(reader.ReadSubtree());
TE(reader,"Association");
break;
case "Master":
masterReader=ERC.UE("Master");
target.UR=masterReader.WE(reader.ReadSubtree());
TE(reader,"Master");
break;
// Unrecognised names still populate the same target through the base reader's fields.
default:
baseReader.WE(reader,target);
break;
}
}
if(YE) {
AE(reader);
}
}
 while(RE(reader));
}
}
}
