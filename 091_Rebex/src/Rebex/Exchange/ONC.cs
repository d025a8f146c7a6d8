using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class ONC:BE<HBY> {
private FQC baseReader;
private QS occurrenceReader;
private JS itemIdReader;
private RS recurringMasterReader;
private LS recurringRangesReader;
public ONC(string name):base(name) {
baseReader=FQC.UE(null);
}
public static ONC UE(string name) {
ONC instance=ZE.R<ONC>(name);
if(instance==null) {
instance=new ONC(name);
ZE.Q(instance);
}
return instance;
}
/// <summary>
/// Delete request: item ids plus enumerated options, each parsed from the element's text.
/// </summary>
public override void WE(XmlReader reader,HBY target) {
if(OE(reader)) {
AE(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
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
case "ItemId":
itemIdReader=JS.UE("ItemId");
itemIds.Add((XXW)itemIdReader.WE(idsReader.ReadSubtree()));
TE(reader,"ItemId");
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
case "DeleteType":
string deleteType=reader.ReadContentAsString();
// DeleteType has no presence flag, unlike the three options below it.
target.TQ=XZC.D(deleteType);
break;
case "SendMeetingCancellations":
string cancellations=reader.ReadContentAsString();
target.JQ=CalendarItemCreateOrDeleteOperationTypeParser.Parse(cancellations);
target.RQ=true;
break;
case "AffectedTaskOccurrences":
string taskOccurrences=reader.ReadContentAsString();
target.QQ=MHC.D(taskOccurrences);
target.KQ=true;
break;
case "SuppressReadReceipts":
// ReadContentAsBoolean accepts "1", "0", "true" and "false"; UQ records that the value was sent.
target.MW=reader.ReadContentAsBoolean();
target.UQ=true;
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
