using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Versioning;

namespace Rebex.Exchange {
    /// <summary>
    /// Fills an ItemShape from XML; only the known children are read and any other
    /// element name is passed over with no error.
    /// </summary>
    internal class ItemShapeReader : XmlObjectReader<ItemShape> {
        private PathToExtendedFieldReader m_extendedCZ;
        private PathToUnindexedFieldReader m_fieldUriReader;
        private PathToIndexedFieldReader m_indexedCZ;
        public ItemShapeReader(string _rootName)
            : base(_rootName) {
        }

        /// <summary>
        /// Readers are shared per root name through XmlReaderCache, so repeated lookups for the
        /// same name reuse one instance instead of building a new one each time.
        /// </summary>
        public static ItemShapeReader GetReader(string _rootName) {
            ItemShapeReader _xsr = (XmlReaderCache.Find<ItemShapeReader>(_rootName));
            if (_xsr == null) {
                _xsr = new ItemShapeReader(_rootName);
                // The new instance is stored so the next Get with this root name finds it.
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, ItemShape item) {
            // When the reader is positioned on this object's start element it is moved one node
            // forward, so the loop below starts on the first child rather than on the root.
            if (IsAtStart(reader)) Advance(reader);
            // The body runs at least once, so a reader already placed on the first child is
            // examined before any further advance.
            do {
                // Attributes are matched by the same local names as elements, so a value may
                // arrive either way and land in the same property.
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "BaseShape":
                            // An empty element such as <BaseShape/> has no text node, so it is
                            // skipped and the property keeps its prior value.
                            if (!reader.IsEmptyElement) {
                                // Read moves onto the text node, whose Value holds the element
                                // content; the end tag is left for the loop to step past.
                                reader.Read();
                                var value = reader.Value;
                                item.BaseShape = (DefaultShapeNamesTypeParser.Parse(value));
                            }
                            break;
                        case "IncludeMimeContent":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.ToBoolean accepts only "True" or "False" in any case and
                                // throws FormatException on other text, including the XML form "1"
                                // or "0".
                                item.IncludeMimeContent = (System.Convert.ToBoolean(value));
                                // The Specified flag marks that the value came from the XML, so a
                                // false or zero read stays distinct from one that was never sent.
                                item.IncludeMimeContentSpecified = true;
                            }
                            break;
                        case "BodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.BodyType = (BodyTypeResponseTypeParser.Parse(value));
                                item.BodyTypeSpecified = true;
                            }
                            break;
                        case "UniqueBodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.UniqueBodyType = (BodyTypeResponseTypeParser.Parse(value));
                                item.UniqueBodyTypeSpecified = true;
                            }
                            break;
                        case "NormalizedBodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.NormalizedBodyType = (BodyTypeResponseTypeParser.Parse(value));
                                item.NormalizedBodyTypeSpecified = true;
                            }
                            break;
                        case "FilterHtmlContent":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.FilterHtmlContent = (System.Convert.ToBoolean(value));
                                item.FilterHtmlContentSpecified = true;
                            }
                            break;
                        case "ConvertHtmlCodePageToUTF8":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.ConvertHtmlCodePageToUTF8 = (System.Convert.ToBoolean(value));
                                item.ConvertHtmlCodePageToUTF8Specified = true;
                            }
                            break;
                        case "InlineImageUrlTemplate":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The template is kept as raw text with no parsing or check.
                                item.InlineImageUrlTemplate = (value);
                            }
                            break;
                        case "BlockExternalImages":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.BlockExternalImages = (System.Convert.ToBoolean(value));
                                item.BlockExternalImagesSpecified = true;
                            }
                            break;
                        case "AddBlankTargetToLinks":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.AddBlankTargetToLinks = (System.Convert.ToBoolean(value));
                                item.AddBlankTargetToLinksSpecified = true;
                            }
                            break;
                        case "MaximumBodySize":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.ToInt32 throws FormatException on non-numeric text and
                                // OverflowException above 2147483647 or below -2147483648.
                                item.MaximumBodySize = (System.Convert.ToInt32(value));
                                item.MaximumBodySizeSpecified = true;
                            }
                            break;
                        case "AdditionalProperties":
                            {
                                // ReadSubtree bounds the inner loop to the AdditionalProperties
                                // element, so a path reader cannot run past its closing tag into
                                // sibling elements of the shape.
                                var innerReader = reader.ReadSubtree();
                                var items = new List<BasePathToElement>();
                                while (HasSubtreeNodes(innerReader)) {
                                    // Nested property paths are read through a subtree reader, so
                                    // each path element is consumed inside the
                                    // AdditionalProperties element, and the collected list becomes
                                    // the array only after the subtree is exhausted.
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "FieldURI":
                                                m_fieldUriReader = PathToUnindexedFieldReader.GetReader("FieldURI");
                                                // Each path reader gets its own subtree, and
                                                // ReadPastEndElement then moves the outer reader
                                                // beyond the FieldURI end tag so the next sibling is
                                                // seen on the following pass.
                                                items.Add(m_fieldUriReader.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "FieldURI");
                                                break;
                                            case "IndexedFieldURI":
                                                m_indexedCZ = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
                                                items.Add(m_indexedCZ.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "IndexedFieldURI");
                                                break;
                                            case "ExtendedFieldURI":
                                                m_extendedCZ = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
                                                items.Add(m_extendedCZ.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "ExtendedFieldURI");
                                                break;
                                        }
                                    }
                                    // Advancing the inner reader here moves on to the next
                                    // property path; child names outside the three known path
                                    // kinds are stepped over without being added.
                                    Advance(innerReader);
                                }
                                // An AdditionalProperties element with no recognised path children
                                // still produces an empty array rather than leaving the property
                                // null.
                                item.AdditionalProperties = items.ToArray();
                            }
                            break;
                    }
                }
                // When the current node is an end element the reader is advanced past it, so the
                // loop test does not see the same end tag twice.
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a FolderChangeType with the folder it targets and the list of updates applied to that
    /// folder.
    /// </summary>
    internal class FolderChangeReader : XmlObjectReader<FolderChangeType> {
        private FolderIdReader m_folderIdReader;
        private DistinguishedFolderIdReader m_distinguishedKZ;
        private DeleteFolderFieldReader m_deleteFolderFieldReader;
        private AppendToFolderFieldReader m_appendToFolderFieldReader;
        private SetFolderFieldReader m_setFolderFieldReader;
        public FolderChangeReader(string _rootName)
            : base(_rootName) {
        }

        public static FolderChangeReader GetReader(string _rootName) {
            FolderChangeReader _xsr = (XmlReaderCache.Find<FolderChangeReader>(_rootName));
            if (_xsr == null) {
                _xsr = new FolderChangeReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, FolderChangeType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "FolderId":
                            m_folderIdReader = FolderIdReader.GetReader("FolderId");
                            // FolderId and DistinguishedFolderId both write the same Folder
                            // property, so if both appear the one read last wins.
                            item.FolderId = (m_folderIdReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "FolderId");
                            break;
                        case "DistinguishedFolderId":
                            m_distinguishedKZ = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
                            item.FolderId = (m_distinguishedKZ.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "DistinguishedFolderId");
                            break;
                        case "Updates":
                            {
                                var innerReader = reader.ReadSubtree();
                                var items = new List<FolderChangeDescriptionType>();
                                // Each update kind is read by its own reader, and the updates keep
                                // the order they have in the XML.
                                while (HasSubtreeNodes(innerReader)) {
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "DeleteFolderField":
                                                m_deleteFolderFieldReader = DeleteFolderFieldReader.GetReader("DeleteFolderField");
                                                items.Add(m_deleteFolderFieldReader.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "DeleteFolderField");
                                                break;
                                            case "AppendToFolderField":
                                                m_appendToFolderFieldReader = AppendToFolderFieldReader.GetReader("AppendToFolderField");
                                                items.Add(m_appendToFolderFieldReader.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "AppendToFolderField");
                                                break;
                                            case "SetFolderField":
                                                m_setFolderFieldReader = SetFolderFieldReader.GetReader("SetFolderField");
                                                items.Add(m_setFolderFieldReader.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "SetFolderField");
                                                break;
                                        }
                                    }
                                    Advance(innerReader);
                                }
                                // An Updates element with no recognised children yields an empty
                                // array.
                                item.Updates = items.ToArray();
                            }
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads only the paging field shared by all view types; it is called by the view readers for
    /// any child they do not know themselves.
    /// </summary>
    internal class BasePagingReader : XmlObjectReader {
        public BasePagingReader(string _rootName)
            : base(_rootName) {
        }

        public static BasePagingReader GetReader(string _rootName) {
            BasePagingReader _xsr = (XmlReaderCache.Find<BasePagingReader>(_rootName));
            if (_xsr == null) {
                _xsr = new BasePagingReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public void Read(XmlReader reader, BasePaging item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "MaxEntriesReturned":
                            // ReadContentAsInt parses the content as an XML integer and throws on
                            // text that is not one or that does not fit in an int.
                            item.MaxEntriesReturned = (reader.ReadContentAsInt());
                            // The Specified flag lets a page size of zero be told apart from a
                            // size that was never given.
                            item.MaxEntriesReturnedSpecified = true;
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the name range of a contacts view and hands every other child to the shared paging
    /// reader.
    /// </summary>
    internal class ContactsViewReader : XmlObjectReader<ContactsView> {
        /// <summary>
        /// The paging reader is fetched once with a null root name and shared across calls, since
        /// it is only handed nodes already inside this element.
        /// </summary>
        private BasePagingReader m_basePagingReader = BasePagingReader.GetReader(null);
        public ContactsViewReader(string _rootName)
            : base(_rootName) {
        }

        public static ContactsViewReader GetReader(string _rootName) {
            ContactsViewReader _xsr = (XmlReaderCache.Find<ContactsViewReader>(_rootName));
            if (_xsr == null) {
                _xsr = new ContactsViewReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, ContactsView item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "InitialName":
                            // ReadContentAsString returns the text of the element and an empty
                            // string when it has none.
                            item.InitialName = (reader.ReadContentAsString());
                            break;
                        case "FinalName":
                            item.FinalName = (reader.ReadContentAsString());
                            break;
                        default:
                            // Names not handled here, such as MaxEntriesReturned, are read into
                            // the same item through its paging base part.
                            m_basePagingReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the date range of a calendar view and hands every other child to the shared paging
    /// reader.
    /// </summary>
    internal class CalendarViewReader : XmlObjectReader<CalendarView> {
        private BasePagingReader m_basePagingReader = BasePagingReader.GetReader(null);
        public CalendarViewReader(string _rootName)
            : base(_rootName) {
        }

        public static CalendarViewReader GetReader(string _rootName) {
            CalendarViewReader _xsr = (XmlReaderCache.Find<CalendarViewReader>(_rootName));
            if (_xsr == null) {
                _xsr = new CalendarViewReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, CalendarView item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "StartDate":
                            // ReadContentAsDateTime parses the text as an XML date and throws
                            // FormatException on text that is not one.
                            item.StartDate = (reader.ReadContentAsDateTime());
                            break;
                        case "EndDate":
                            item.EndDate = (reader.ReadContentAsDateTime());
                            break;
                        default:
                            m_basePagingReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads a view that seeks to the first item matching a condition, then pages from the chosen
    /// base point.
    /// </summary>
    internal class SeekToConditionPageViewReader : XmlObjectReader<SeekToConditionPageItemView> {
        private BasePagingReader m_basePagingReader = BasePagingReader.GetReader(null);
        private RestrictionReader m_restrictionReader;
        public SeekToConditionPageViewReader(string _rootName)
            : base(_rootName) {
        }

        public static SeekToConditionPageViewReader GetReader(string _rootName) {
            SeekToConditionPageViewReader _xsr = (XmlReaderCache.Find<SeekToConditionPageViewReader>(_rootName));
            if (_xsr == null) {
                _xsr = new SeekToConditionPageViewReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, SeekToConditionPageItemView item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Condition":
                            m_restrictionReader = RestrictionReader.GetReader("Condition");
                            // The condition subtree goes to the restriction reader, and
                            // ReadPastEndElement then steps the outer reader past the closing
                            // Condition tag.
                            item.Condition = (m_restrictionReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Condition");
                            break;
                        case "BasePoint":
                            {
                                var value = reader.ReadContentAsString();
                                // The base point text is mapped to its enum by the converter;
                                // whether unknown text throws depends on the converter.
                                item.BasePoint = (IndexBasePointTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_basePagingReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads a view whose start is given as the fraction Numerator over Denominator of the whole
    /// set, for example 1 over 4 starting a quarter of the way through.
    /// </summary>
    internal class FractionalPageViewReader : XmlObjectReader<FractionalPageViewType> {
        private BasePagingReader m_basePagingReader = BasePagingReader.GetReader(null);
        public FractionalPageViewReader(string _rootName)
            : base(_rootName) {
        }

        public static FractionalPageViewReader GetReader(string _rootName) {
            FractionalPageViewReader _xsr = (XmlReaderCache.Find<FractionalPageViewReader>(_rootName));
            if (_xsr == null) {
                _xsr = new FractionalPageViewReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, FractionalPageViewType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Numerator":
                            item.Numerator = (reader.ReadContentAsInt());
                            break;
                        case "Denominator":
                            // The denominator is stored as read; a zero value is not rejected
                            // here.
                            item.Denominator = (reader.ReadContentAsInt());
                            break;
                        default:
                            m_basePagingReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads a view that starts a fixed number of items away from the chosen base point, for
    /// example Offset 10 from the start skips the first ten items.
    /// </summary>
    internal class IndexedPageViewReader : XmlObjectReader<IndexedPageViewType> {
        private BasePagingReader m_basePagingReader = BasePagingReader.GetReader(null);
        public IndexedPageViewReader(string _rootName)
            : base(_rootName) {
        }

        public static IndexedPageViewReader GetReader(string _rootName) {
            IndexedPageViewReader _xsr = (XmlReaderCache.Find<IndexedPageViewReader>(_rootName));
            if (_xsr == null) {
                _xsr = new IndexedPageViewReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, IndexedPageViewType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Offset":
                            item.Offset = (reader.ReadContentAsInt());
                            break;
                        case "BasePoint":
                            {
                                var value = reader.ReadContentAsString();
                                item.BasePoint = (IndexBasePointTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_basePagingReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills an UploadItemType with the target folder, the item to replace, the raw item bytes and
    /// the upload action.
    /// </summary>
    internal class UploadItemReader : XmlObjectReader<UploadItemType> {
        private FolderIdReader m_folderIdReader;
        private ItemIdReader m_itemIdReader;
        public UploadItemReader(string _rootName)
            : base(_rootName) {
        }

        public static UploadItemReader GetReader(string _rootName) {
            UploadItemReader _xsr = (XmlReaderCache.Find<UploadItemReader>(_rootName));
            if (_xsr == null) {
                _xsr = new UploadItemReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, UploadItemType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "ParentFolderId":
                            m_folderIdReader = FolderIdReader.GetReader("ParentFolderId");
                            item.ParentFolderId = (m_folderIdReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "ParentFolderId");
                            break;
                        case "ItemId":
                            m_itemIdReader = ItemIdReader.GetReader("ItemId");
                            item.ItemId = (m_itemIdReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "ItemId");
                            break;
                        case "Data":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.FromBase64String throws FormatException on text that is
                                // not valid Base64; an empty Data element is skipped and leaves
                                // Data unset.
                                item.Data = (Convert.FromBase64String(value));
                            }
                            break;
                        case "CreateAction":
                            {
                                var value = reader.ReadContentAsString();
                                // The create action text is mapped to its enum by the converter.
                                item.CreateAction = (CreateActionTypeParser.Parse(value));
                            }
                            break;
                        case "IsAssociated":
                            // ReadContentAsBoolean uses XML rules, so "true", "false", "1" and "0"
                            // are accepted, unlike Convert.ToBoolean used elsewhere.
                            item.IsAssociated = (reader.ReadContentAsBoolean());
                            item.IsAssociatedSpecified = true;
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Fills a ResponseShape with a base shape and any extra property paths, in the same
    /// way as the item shape reader.
    /// </summary>
    internal class ResponseShapeReader : XmlObjectReader<ResponseShape> {
        private PathToIndexedFieldReader m_indexedCZ;
        private PathToExtendedFieldReader m_extendedCZ;
        private PathToUnindexedFieldReader m_fieldUriReader;
        public ResponseShapeReader(string _rootName)
            : base(_rootName) {
        }

        public static ResponseShapeReader GetReader(string _rootName) {
            ResponseShapeReader _xsr = (XmlReaderCache.Find<ResponseShapeReader>(_rootName));
            if (_xsr == null) {
                _xsr = new ResponseShapeReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, ResponseShape item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "BaseShape":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.BaseShape = (DefaultShapeNamesTypeParser.Parse(value));
                            }
                            break;
                        case "AdditionalProperties":
                            {
                                var innerReader = reader.ReadSubtree();
                                var items = new List<BasePathToElement>();
                                // Each recognised property path is added in document order; other
                                // child names are passed over.
                                while (HasSubtreeNodes(innerReader)) {
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "IndexedFieldURI":
                                                m_indexedCZ = PathToIndexedFieldReader.GetReader("IndexedFieldURI");
                                                items.Add(m_indexedCZ.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "IndexedFieldURI");
                                                break;
                                            case "FieldURI":
                                                m_fieldUriReader = PathToUnindexedFieldReader.GetReader("FieldURI");
                                                items.Add(m_fieldUriReader.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "FieldURI");
                                                break;
                                            case "ExtendedFieldURI":
                                                m_extendedCZ = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
                                                items.Add(m_extendedCZ.Read(innerReader.ReadSubtree()));
                                                SkipToEndElement(reader, "ExtendedFieldURI");
                                                break;
                                        }
                                    }
                                    Advance(innerReader);
                                }
                                item.AdditionalProperties = items.ToArray();
                            }
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    // Readers of the UM and call-record requests, on the built reader base (XmlObjectReader, BaseRequestReader for the request base part) and
    // data classes: GetUMSubscriberCallAnsweringDataType (GetUMSubscriberCallAnsweringData: Timeout), GZY (the field-less Basic/SimpleRequest), InitUMMailboxType/ResetUMMailboxType
    // (InitUMMailbox/ResetUMMailbox: PinInfo A read by PinInfoReader, UserUMMailboxPolicyGuid T; the two have one
    // shape), DisableUMMailboxType (DisableUMMailbox: KeepProperties J), GetUMCallSummaryType (GetUMCallSummary), GetUMCallDataRecordsType
    // (GetUMCallDataRecords), as their writers GetUMSubscriberCallAnsweringDataRequestSerializer, InitUMMailboxRequestSerializer, ResetUMMailboxRequestSerializer, DisableUMMailboxRequestSerializer, GetUMCallSummaryRequestSerializer, GetUMCallDataRecordsRequestSerializer write them; GetClientIntentReader reads GetClientIntentType
    // (GlobalObjectId C, StateDefinition O as the StateDefinitionType that StateDefinitionReader reads).
    // Not built (EWS_READERS_3_UNCONVERTED is never defined): BaseRequestReader repeats the built BaseRequestReader of EwsCommonSerializers.cs.
#if EWS_READERS_3_UNCONVERTED
    /// <summary>
    /// Holds the fields shared by all requests; none are read here, so calling it only steps the
    /// reader over the current node and its end tag.
    /// </summary>
    internal class BaseRequestReader : XmlObjectReader {
        public BaseRequestReader(string _rootName)
            : base(_rootName) {
        }

        public static BaseRequestReader Get(string _rootName) {
            BaseRequestReader _xsr = (XmlReaderCache.Get<BaseRequestReader>(_rootName));
            if (_xsr == null) {
                _xsr = new BaseRequestReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public void ReadXml(XmlReader reader, BaseRequestType item) {
            if (ReadInitOnStartElement(reader)) ReadNext(reader);
            // No element is matched, so this loop only advances until the helpers report that this
            // element is done.
            do {
                if (IsEndElementSafe) ReadNext(reader);
            } while (ReadNextSafe(reader));
        }
    }

#endif

    /// <summary>
    /// Reads the timeout of a call answering data request and hands other children to the shared
    /// request reader.
    /// </summary>
    internal class GetUMSubscriberCallAnsweringDataReader : XmlObjectReader<GetUMSubscriberCallAnsweringDataType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public GetUMSubscriberCallAnsweringDataReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMSubscriberCallAnsweringDataReader GetReader(string _rootName) {
            GetUMSubscriberCallAnsweringDataReader _xsr = (XmlReaderCache.Find<GetUMSubscriberCallAnsweringDataReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMSubscriberCallAnsweringDataReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GetUMSubscriberCallAnsweringDataType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Timeout":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The timeout is kept as its raw text with no conversion to a
                                // number or duration.
                                item.Timeout = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the object id and state definition used to look up a client intent.
    /// </summary>
    internal class GetClientIntentReader : XmlObjectReader<GetClientIntentType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        private StateDefinitionReader m_stateDefinitionReader;
        public GetClientIntentReader(string _rootName)
            : base(_rootName) {
        }

        public static GetClientIntentReader GetReader(string _rootName) {
            GetClientIntentReader _xsr = (XmlReaderCache.Find<GetClientIntentReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetClientIntentReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GetClientIntentType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "GlobalObjectId":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The id is kept as raw text and not decoded here.
                                item.GlobalObjectId = (value);
                            }
                            break;
                        case "StateDefinition":
                            m_stateDefinitionReader = StateDefinitionReader.GetReader("StateDefinition");
                            // The state definition subtree is handed to its own reader, and
                            // ReadPastEndElement then moves past its closing tag.
                            item.StateDefinition = (m_stateDefinitionReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "StateDefinition");
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }


    /// <summary>
    /// Adds no fields of its own, so every child element is given to the shared request reader.
    /// </summary>
    internal class BasicRequestReader : XmlObjectReader<GZY> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public BasicRequestReader(string _rootName)
            : base(_rootName) {
        }

        public static BasicRequestReader GetReader(string _rootName) {
            BasicRequestReader _xsr = (XmlReaderCache.Find<BasicRequestReader>(_rootName));
            if (_xsr == null) {
                _xsr = new BasicRequestReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GZY item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    m_baseRequestReader.Read(reader, item);
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the PIN settings and mailbox policy id used when a voicemail mailbox is set up.
    /// </summary>
    internal class InitUMMailboxReader : XmlObjectReader<InitUMMailboxType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        private PinInfoReader m_pinInfoReader;
        public InitUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static InitUMMailboxReader GetReader(string _rootName) {
            InitUMMailboxReader _xsr = (XmlReaderCache.Find<InitUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new InitUMMailboxReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, InitUMMailboxType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "PinInfo":
                            m_pinInfoReader = PinInfoReader.GetReader("PinInfo");
                            // The PIN settings are read from their own subtree so the outer loop
                            // resumes after the closing PinInfo tag.
                            item.PinInfo = (m_pinInfoReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "PinInfo");
                            break;
                        case "UserUMMailboxPolicyGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The policy id is kept as text and not parsed into a Guid, so a
                                // malformed value is not caught here.
                                item.UserUMMailboxPolicyGuid = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the same two fields as the set-up request, this time for a mailbox reset.
    /// </summary>
    internal class ResetUMMailboxReader : XmlObjectReader<ResetUMMailboxType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        private PinInfoReader m_pinInfoReader;
        public ResetUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static ResetUMMailboxReader GetReader(string _rootName) {
            ResetUMMailboxReader _xsr = (XmlReaderCache.Find<ResetUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new ResetUMMailboxReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, ResetUMMailboxType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "PinInfo":
                            m_pinInfoReader = PinInfoReader.GetReader("PinInfo");
                            item.PinInfo = (m_pinInfoReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "PinInfo");
                            break;
                        case "UserUMMailboxPolicyGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.UserUMMailboxPolicyGuid = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads whether mailbox properties are kept when voicemail is turned off.
    /// </summary>
    internal class DisableUMMailboxReader : XmlObjectReader<DisableUMMailboxType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public DisableUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static DisableUMMailboxReader GetReader(string _rootName) {
            DisableUMMailboxReader _xsr = (XmlReaderCache.Find<DisableUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new DisableUMMailboxReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, DisableUMMailboxType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "KeepProperties":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // There is no Specified flag for this value, so an empty or
                                // missing element leaves it at its default of false.
                                item.KeepProperties = (System.Convert.ToBoolean(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Has no fields of its own; the switch holds only the default branch that passes every child
    /// to the shared request reader.
    /// </summary>
    internal class SimpleRequestReader : XmlObjectReader<GZY> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public SimpleRequestReader(string _rootName)
            : base(_rootName) {
        }

        public static SimpleRequestReader GetReader(string _rootName) {
            SimpleRequestReader _xsr = (XmlReaderCache.Find<SimpleRequestReader>(_rootName));
            if (_xsr == null) {
                _xsr = new SimpleRequestReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GZY item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the dial plan, gateway and grouping options of a call summary request.
    /// </summary>
    internal class GetUMCallSummaryReader : XmlObjectReader<GetUMCallSummaryType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public GetUMCallSummaryReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMCallSummaryReader GetReader(string _rootName) {
            GetUMCallSummaryReader _xsr = (XmlReaderCache.Find<GetUMCallSummaryReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMCallSummaryReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GetUMCallSummaryType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        // The element name is matched exactly as spelled, so XML with any other
                        // spelling of this name is passed over.
                        case "DailPlanGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.DailPlanGuid = (value);
                            }
                            break;
                        case "GatewayGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.GatewayGuid = (value);
                            }
                            break;
                        case "GroupRecordsBy":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The grouping text is mapped to its enum by the converter.
                                item.GroupRecordsBy = (UMCDRGroupByTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reads the date range, paging and filter of a call data record request.
    /// </summary>
    internal class GetUMCallDataRecordsReader : XmlObjectReader<GetUMCallDataRecordsType> {
        private BaseRequestReader m_baseRequestReader = BaseRequestReader.GetReader(null);
        public GetUMCallDataRecordsReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMCallDataRecordsReader GetReader(string _rootName) {
            GetUMCallDataRecordsReader _xsr = (XmlReaderCache.Find<GetUMCallDataRecordsReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMCallDataRecordsReader(_rootName);
                XmlReaderCache.Add(_xsr);
            }
            return _xsr;
        }

        public override void Read(XmlReader reader, GetUMCallDataRecordsType item) {
            if (IsAtStart(reader)) Advance(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "StartDateTime":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.ToDateTime parses with the current culture, so the
                                // result for a given string can differ between machines, and text
                                // it cannot parse throws FormatException.
                                item.StartDateTime = (System.Convert.ToDateTime(value));
                                item.StartDateTimeSpecified = true;
                            }
                            break;
                        case "EndDateTime":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.EndDateTime = (System.Convert.ToDateTime(value));
                                item.EndDateTimeSpecified = true;
                            }
                            break;
                        case "Offset":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Offset and NumberOfRecords throw on non-numeric text or on
                                // values outside the int range.
                                item.Offset = (System.Convert.ToInt32(value));
                                item.OffsetSpecified = true;
                            }
                            break;
                        case "NumberOfRecords":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.NumberOfRecords = (System.Convert.ToInt32(value));
                                item.NumberOfRecordsSpecified = true;
                            }
                            break;
                        case "UserLegacyExchangeDN":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The legacy distinguished name is kept as raw text.
                                item.UserLegacyExchangeDN = (value);
                            }
                            break;
                        case "FilterBy":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The filter text is mapped to its enum by the converter.
                                item.FilterBy = (UMCDRFilterByTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.Read(reader, item);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }
}
