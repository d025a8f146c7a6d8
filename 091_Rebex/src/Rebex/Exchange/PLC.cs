using System.Xml;
namespace Rebex.Exchange {
internal class PLC:BE<QBY> {
private FQC baseReader;
private JS personaIdReader;
private JZ emailAddressReader;
public PLC(string name):base(name) {
baseReader=FQC.UE(null);
}
/// <summary>
/// Returns the reader cached under this name, registering a new one only when none exists yet.
/// </summary>
public static PLC UE(string name) {
PLC instance=ZE.R<PLC>(name);
if(instance==null) {
instance=new PLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Persona lookup: the id and email address are parsed from separate subtrees, and other elements
/// fall through to the base reader.
/// </summary>
public override void WE(XmlReader reader,QBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "PersonaId":
personaIdReader=JS.UE("PersonaId");
target.GR=personaIdReader.WE(reader.ReadSubtree());
TE(reader,"PersonaId");
break;
case "EmailAddress":
emailAddressReader=JZ.UE("EmailAddress");
target.MA=emailAddressReader.WE(reader.ReadSubtree());
TE(reader,"EmailAddress");
break;
default:
baseReader.WE(reader,target);
break;
}
}
if(YE) {
AE(reader);
}
// The result is captured before the loop test so every iteration advances the reader exactly once.
more=RE(reader);
}
while(more);
}
}
}
