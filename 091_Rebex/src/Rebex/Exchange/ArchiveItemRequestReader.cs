using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange {
internal class ArchiveItemRequestReader:XmlObjectReader<EBY> {
private BaseRequestReader baseReader;
private XX archiveFolderReader;
private ItemIdReader itemIdReader;
private QS occurrenceReader;
private RS recurringMasterReader;
private LS recurringRangesReader;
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
public override void Read(XmlReader reader,EBY target) {
if(IsAtStart(reader)) {
Advance(reader);
}
bool more;
do {
if(reader.NodeType==XmlNodeType.Element||reader.NodeType==XmlNodeType.Attribute) {
switch(reader.LocalName) {
case "ArchiveSourceFolderId":
archiveFolderReader=XX.GetReader("ArchiveSourceFolderId");
target.ArchiveSourceFolderId=archiveFolderReader.Read(reader.ReadSubtree());
SkipToEndElement(reader,"ArchiveSourceFolderId");
break;
case "ItemIds":
XmlReader idsReader=reader.ReadSubtree();
// Each id kind has its own parser, but all results must cast to XXW; unknown child names are
// skipped.
List<XXW> itemIds=new List<XXW>();
while(HasSubtreeNodes(idsReader)) {
if(reader.NodeType==XmlNodeType.Element) {
switch(idsReader.LocalName) {
case "ItemId":
itemIdReader=ItemIdReader.GetReader("ItemId");
itemIds.Add(itemIdReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"ItemId");
break;
case "OccurrenceItemId":
occurrenceReader=QS.GetReader("OccurrenceItemId");
itemIds.Add(occurrenceReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"OccurrenceItemId");
break;
case "RecurringMasterItemId":
recurringMasterReader=RS.GetReader("RecurringMasterItemId");
itemIds.Add(recurringMasterReader.Read(idsReader.ReadSubtree()));
SkipToEndElement(reader,"RecurringMasterItemId");
break;
case "RecurringMasterItemIdRanges":
recurringRangesReader=LS.GetReader("RecurringMasterItemIdRanges");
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
