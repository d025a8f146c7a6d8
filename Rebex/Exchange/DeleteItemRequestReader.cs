using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class DeleteItemRequestReader:XmlObjectReader<DeleteItemType> {
private BaseRequestReader baseReader;
private OccurrenceItemIdReader occurrenceReader;
private ItemIdReader itemIdReader;
private RecurringMasterItemIdReader recurringMasterReader;
private RecurringMasterItemIdRangesReader recurringRangesReader;
public DeleteItemRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static DeleteItemRequestReader GetReader(string name) {
DeleteItemRequestReader instance=XmlReaderCache.Find<DeleteItemRequestReader>(name);
if(instance==null) {
instance=new DeleteItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Delete request: item ids plus enumerated options, each parsed from the element's text.
/// </summary>
public override void Read(XmlReader reader,DeleteItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
List<BaseItemId> itemIds=new List<BaseItemId>();
while(HasSubtreeNodes(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
case "OccurrenceItemId":
occurrenceReader=OccurrenceItemIdReader.GetReader("OccurrenceItemId");
itemIds.Add(occurrenceReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"OccurrenceItemId");
break;
case "ItemId":
itemIdReader=ItemIdReader.GetReader("ItemId");
itemIds.Add(itemIdReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"ItemId");
break;
case "RecurringMasterItemId":
recurringMasterReader=RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
itemIds.Add(recurringMasterReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"RecurringMasterItemId");
break;
case "RecurringMasterItemIdRanges":
recurringRangesReader=RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
itemIds.Add(recurringRangesReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"RecurringMasterItemIdRanges");
break;
}
}
Advance(idsReader);
}
target.ItemIds=itemIds.ToArray();
break;
case "DeleteType":
string deleteType=reader.ReadContentAsString();
// DeleteType has no presence flag, unlike the three options below it.
target.DeleteType=DisposalTypeTextParser.Parse(deleteType);
break;
case "SendMeetingCancellations":
string cancellations=reader.ReadContentAsString();
target.SendMeetingCancellations=CalendarItemCreateOrDeleteOperationTypeParser.Parse(cancellations);
target.SendMeetingCancellationsSpecified=true;
break;
case "AffectedTaskOccurrences":
string taskOccurrences=reader.ReadContentAsString();
target.AffectedTaskOccurrences=AffectedTaskOccurrencesTypeTextParser.Parse(taskOccurrences);
target.AffectedTaskOccurrencesSpecified=true;
break;
case "SuppressReadReceipts":
// ReadContentAsBoolean accepts "1", "0", "true" and "false"; SuppressReadReceiptsSpecified records that the value was sent.
target.SuppressReadReceipts=reader.ReadContentAsBoolean();
target.SuppressReadReceiptsSpecified=true;
break;
default:
baseReader.Read(reader,target);
break;
}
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
