using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class MoveCopyItemRequestReader:XmlObjectReader<BaseMoveCopyItemType> {
private BaseRequestReader baseReader;
private TargetFolderIdReader toFolderReader;
private OccurrenceItemIdReader occurrenceReader;
private RecurringMasterItemIdReader recurringMasterReader;
private ItemIdReader itemIdReader;
private RecurringMasterItemIdRangesReader recurringRangesReader;
public MoveCopyItemRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static MoveCopyItemRequestReader GetReader(string name) {
MoveCopyItemRequestReader instance=XmlReaderCache.Find<MoveCopyItemRequestReader>(name);
if(instance==null) {
instance=new MoveCopyItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Move/copy request: reads the destination folder, the item ids and the ReturnNewItemIds flag.
/// </summary>
public override void Read(XmlReader reader,BaseMoveCopyItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ToFolderId":
toFolderReader=TargetFolderIdReader.GetReader("ToFolderId");
target.ToFolderId=toFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ToFolderId");
break;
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
case "RecurringMasterItemId":
recurringMasterReader=RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
itemIds.Add(recurringMasterReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"RecurringMasterItemId");
break;
case "ItemId":
itemIdReader=ItemIdReader.GetReader("ItemId");
itemIds.Add(itemIdReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"ItemId");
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
case "ReturnNewItemIds":
// A self-closing ReturnNewItemIds leaves both ReturnNewItemIds and ReturnNewItemIdsSpecified unset.
if(reader.IsEmptyElement) {
break;
}
reader.Read();
string returnNewItemIds=reader.Value;
// Convert.ToBoolean on a string accepts only "true" or "false", ignoring case and surrounding
// spaces, so "1" throws a FormatException, unlike ReadContentAsBoolean.
target.ReturnNewItemIds=System.Convert.ToBoolean(returnNewItemIds);
// ReturnNewItemIdsSpecified marks that the flag was sent, since a default ReturnNewItemIds of false cannot say so.
target.ReturnNewItemIdsSpecified=true;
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
