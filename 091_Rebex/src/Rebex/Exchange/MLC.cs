using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class MLC:BE<NBY> {
private FQC baseReader;
private RS recurringMasterReader;
private LS recurringRangesReader;
private JS itemIdReader;
private QS occurrenceReader;
private XX savedFolderReader;
public MLC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static MLC UE(string name) {
MLC instance=ZE.R<MLC>(name);
if(instance==null) {
instance=new MLC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Update request: the four id kinds are collected into one XXW array, keeping their mixed document
/// order.
/// </summary>
public override void WE(XmlReader reader,NBY target) {
if(OE(reader)) {
AE(reader);
}
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
List<XXW> itemIds=new List<XXW>();
while(JE(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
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
}
}
AE(idsReader);
}
target.YW=itemIds.ToArray();
break;
case "SavedItemFolderId":
savedFolderReader=XX.UE("SavedItemFolderId");
target.DQ=savedFolderReader.WE(reader.ReadSubtree());
TE(reader,"SavedItemFolderId");
break;
case "SaveItemToFolder":
// ReadContentAsBoolean follows XML Schema rules, so both "1" and "true" set CQ, and any other text
// throws.
target.CQ=reader.ReadContentAsBoolean();
break;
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
