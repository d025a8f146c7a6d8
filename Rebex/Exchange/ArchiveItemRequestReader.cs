using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class ArchiveItemRequestReader:XmlObjectReader<ArchiveItemType> {
private BaseRequestReader baseReader;
private TargetFolderIdReader archiveFolderReader;
private ItemIdReader itemIdReader;
private OccurrenceItemIdReader occurrenceReader;
private RecurringMasterItemIdReader recurringMasterReader;
private RecurringMasterItemIdRangesReader recurringRangesReader;
public ArchiveItemRequestReader(string name):base(name) {
baseReader=BaseRequestReader.GetReader(null);
}
public static ArchiveItemRequestReader GetReader(string name) {
ArchiveItemRequestReader instance=XmlReaderCache.Find<ArchiveItemRequestReader>(name);
if(instance==null) {
instance=new ArchiveItemRequestReader(name);
XmlReaderCache.Add(instance);
}
return instance;
}
/// <summary>
/// Archive request: reads the source folder and the item ids; everything else goes to the base
/// reader.
/// </summary>
public override void Read(XmlReader reader,ArchiveItemType target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ArchiveSourceFolderId":
archiveFolderReader=TargetFolderIdReader.GetReader("ArchiveSourceFolderId");
target.ArchiveSourceFolderId=archiveFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ArchiveSourceFolderId");
break;
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
// Each id kind has its own parser, but all results must cast to BaseItemId; unknown child names are
// skipped.
List<BaseItemId> itemIds=new List<BaseItemId>();
while(HasSubtreeNodes(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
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
