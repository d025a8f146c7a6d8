using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class DNC:BE<EBY> {
private FQC baseReader;
private XX archiveFolderReader;
private JS itemIdReader;
private QS occurrenceReader;
private RS recurringMasterReader;
private LS recurringRangesReader;
public DNC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static DNC UE(string name) {
DNC instance=ZE.R<DNC>(name);
if(instance==null) {
instance=new DNC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Archive request: reads the source folder and the item ids; everything else goes to the base
/// reader.
/// </summary>
public override void WE(XmlReader reader,EBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ArchiveSourceFolderId":
archiveFolderReader=XX.UE("ArchiveSourceFolderId");
target.WQ=archiveFolderReader.WE(reader.ReadSubtree());
TE(reader,"ArchiveSourceFolderId");
break;
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
// Each id kind has its own parser, but all results must cast to XXW; unknown child names are
// skipped.
List<XXW> itemIds=new List<XXW>();
while(JE(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
case "ItemId":
itemIdReader=JS.UE("ItemId");
itemIds.Add((XXW)itemIdReader.WE(idsReader.ReadSubtree()));
TE(reader,"ItemId");
break;
case "OccurrenceItemId":
occurrenceReader=QS.UE("OccurrenceItemId");
itemIds.Add((XXW)occurrenceReader.WE(idsReader.ReadSubtree()));
TE(reader,"OccurrenceItemId");
break;
case "RecurringMasterItemId":
recurringMasterReader=RS.UE("RecurringMasterItemId");
itemIds.Add((XXW)recurringMasterReader.WE(idsReader.ReadSubtree()));
TE(reader,"RecurringMasterItemId");
break;
case "RecurringMasterItemIdRanges":
recurringRangesReader=LS.UE("RecurringMasterItemIdRanges");
itemIds.Add((XXW)recurringRangesReader.WE(idsReader.ReadSubtree()));
TE(reader,"RecurringMasterItemIdRanges");
break;
}
}
AE(idsReader);
}
target.YW=itemIds.ToArray();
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
