using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class SendItemRequestReader:XmlObjectReader<SendItemType> {
private BaseRequestReader baseReader;
private RecurringMasterItemIdReader recurringMasterReader;
private RecurringMasterItemIdRangesReader recurringRangesReader;
private ItemIdReader itemIdReader;
private OccurrenceItemIdReader occurrenceReader;
private TargetFolderIdReader savedFolderReader;
public SendItemRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static SendItemRequestReader GetReader(string name) {
SendItemRequestReader instance=XmlReaderCache.Find<SendItemRequestReader>(name);
if(instance==null) {
instance=new SendItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Send request: the four id kinds are collected into one BaseItemId array, keeping their mixed document
/// order.
/// </summary>
public override void Read(XmlReader reader,SendItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
List<BaseItemId> itemIds=new List<BaseItemId>();
while(HasSubtreeNodes(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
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
case "ItemId":
itemIdReader=ItemIdReader.GetReader("ItemId");
itemIds.Add(itemIdReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"ItemId");
break;
case "OccurrenceItemId":
occurrenceReader=OccurrenceItemIdReader.GetReader("OccurrenceItemId");
itemIds.Add(occurrenceReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"OccurrenceItemId");
break;
}
}
Advance(idsReader);
}
target.ItemIds=itemIds.ToArray();
break;
case "SavedItemFolderId":
savedFolderReader=TargetFolderIdReader.GetReader("SavedItemFolderId");
target.SavedItemFolderId=savedFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"SavedItemFolderId");
break;
case "SaveItemToFolder":
// ReadContentAsBoolean follows XML Schema rules, so both "1" and "true" set CQ, and any other text
// throws.
target.SaveItemToFolder=reader.ReadContentAsBoolean();
break;
default:
baseReader.Read(reader,target);
break;
}
}
if(NeedsAdvance) {
Advance(reader);
}
}
while(HasMoreNodes(reader));
}
}
}
