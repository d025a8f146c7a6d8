using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class CNC:BE<SBY> {
private FQC baseReader;
private XX toFolderReader;
private QS occurrenceReader;
private RS recurringMasterReader;
private JS itemIdReader;
private LS recurringRangesReader;
public CNC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static CNC UE(string name) {
CNC instance=ZE.R<CNC>(name);
if(instance==null) {
instance=new CNC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Move/copy request: reads the destination folder, the item ids and the ReturnNewItemIds flag.
/// </summary>
public override void WE(XmlReader reader,SBY target) {
if(OE(reader)) {
AE(reader);
}
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ToFolderId":
toFolderReader=XX.UE("ToFolderId");
target.YQ=toFolderReader.WE(reader.ReadSubtree());
TE(reader,"ToFolderId");
break;
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
List<XXW> itemIds=new List<XXW>();
while(JE(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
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
case "ItemId":
itemIdReader=JS.UE("ItemId");
itemIds.Add((XXW)itemIdReader.WE(idsReader.ReadSubtree()));
TE(reader,"ItemId");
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
case "ReturnNewItemIds":
// A self-closing ReturnNewItemIds leaves both OQ and AQ unset.
if(reader.IsEmptyElement) {
break;
}
reader.Read();
string returnNewItemIds=reader.Value;
// Convert.ToBoolean on a string accepts only "true" or "false", ignoring case and surrounding
// spaces, so "1" throws a FormatException, unlike ReadContentAsBoolean.
target.OQ=System.Convert.ToBoolean(returnNewItemIds);
// AQ marks that the flag was sent, since a default OQ of false cannot say so.
target.AQ=true;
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
