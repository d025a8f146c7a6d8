using System.Xml;
namespace Rebex.Exchange {
internal class GetPersonaRequestReader:XmlObjectReader<GetPersonaType> {
private BaseRequestReader baseReader;
private ItemIdReader personaIdReader;
private EmailAddressTypeReader emailAddressReader;
public GetPersonaRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
/// <summary>
/// Returns the reader cached under this name, registering a new one only when none exists yet.
/// </summary>
public static GetPersonaRequestReader GetReader(string name) {
GetPersonaRequestReader instance=XmlReaderCache.Find<GetPersonaRequestReader>(name);
if(instance==null) {
instance=new GetPersonaRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Persona lookup: the id and email address are parsed from separate subtrees, and other elements
/// fall through to the base reader.
/// </summary>
public override void Read(XmlReader reader,GetPersonaType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "PersonaId":
personaIdReader=ItemIdReader.GetReader("PersonaId");
target.PersonaId=personaIdReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"PersonaId");
break;
case "EmailAddress":
emailAddressReader=EmailAddressTypeReader.GetReader("EmailAddress");
target.EmailAddress=emailAddressReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"EmailAddress");
break;
default:
baseReader.Read(reader,target);
break;
}
}
if(NeedsAdvance) {
Advance(reader);
}
// The result is captured before the loop test so every iteration advances the reader exactly once.
more=HasMoreNodes(reader);
}
while(more);
}
}
}
