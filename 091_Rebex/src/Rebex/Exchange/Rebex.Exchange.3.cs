using System;
using System.Collections.Generic;
using System.Xml;
using System.Runtime.Versioning;

namespace Rebex.Exchange {
    /// <summary>
    /// Fills an WZY from XML; only the known children are read and any other
    /// element name is passed over with no error.
    /// </summary>
    internal class LQC : BE<WZY> {
        private XV m_extendedCZ;
        private CZ m_fieldUriReader;
        private DZ m_indexedCZ;
        public LQC(string _rootName)
            : base(_rootName) {
        }

        /// <summary>
        /// Readers are shared per root name through XmlReaderCache, so repeated lookups for the
        /// same name reuse one instance instead of building a new one each time.
        /// </summary>
        public static LQC UE(string _rootName) {
            LQC _xsr = (ZE.R<LQC>(_rootName));
            if (_xsr == null) {
                _xsr = new LQC(_rootName);
                // The new instance is stored so the next Get with this root name finds it.
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, WZY item) {
            // When the reader is positioned on this object's start element it is moved one node
            // forward, so the loop below starts on the first child rather than on the root.
            if (OE(reader)) AE(reader);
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
                                item.D = (DefaultShapeNamesTypeParser.Parse(value));
                            }
                            break;
                        case "IncludeMimeContent":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.ToBoolean accepts only "True" or "False" in any case and
                                // throws FormatException on other text, including the XML form "1"
                                // or "0".
                                item.C = (System.Convert.ToBoolean(value));
                                // The Specified flag marks that the value came from the XML, so a
                                // false or zero read stays distinct from one that was never sent.
                                item.O = true;
                            }
                            break;
                        case "BodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.A = (BodyTypeResponseTypeParser.Parse(value));
                                item.T = true;
                            }
                            break;
                        case "UniqueBodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.J = (BodyTypeResponseTypeParser.Parse(value));
                                item.R = true;
                            }
                            break;
                        case "NormalizedBodyType":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.Q = (BodyTypeResponseTypeParser.Parse(value));
                                item.U = true;
                            }
                            break;
                        case "FilterHtmlContent":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.L = (System.Convert.ToBoolean(value));
                                item.N = true;
                            }
                            break;
                        case "ConvertHtmlCodePageToUTF8":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.V = (System.Convert.ToBoolean(value));
                                item.Z = true;
                            }
                            break;
                        case "InlineImageUrlTemplate":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The template is kept as raw text with no parsing or check.
                                item.I = (value);
                            }
                            break;
                        case "BlockExternalImages":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.B = (System.Convert.ToBoolean(value));
                                item.M = true;
                            }
                            break;
                        case "AddBlankTargetToLinks":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.DC = (System.Convert.ToBoolean(value));
                                item.WC = true;
                            }
                            break;
                        case "MaximumBodySize":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.ToInt32 throws FormatException on non-numeric text and
                                // OverflowException above 2147483647 or below -2147483648.
                                item.YC = (System.Convert.ToInt32(value));
                                item.OC = true;
                            }
                            break;
                        case "AdditionalProperties":
                            {
                                // ReadSubtree bounds the inner loop to the AdditionalProperties
                                // element, so a path reader cannot run past its closing tag into
                                // sibling elements of the shape.
                                var innerReader = reader.ReadSubtree();
                                var items = new List<GDY>();
                                while (JE(innerReader)) {
                                    // Nested property paths are read through a subtree reader, so
                                    // each path element is consumed inside the
                                    // AdditionalProperties element, and the collected list becomes
                                    // the array only after the subtree is exhausted.
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "FieldURI":
                                                m_fieldUriReader = CZ.UE("FieldURI");
                                                // Each path reader gets its own subtree, and
                                                // ReadPastEndElement then moves the outer reader
                                                // beyond the FieldURI end tag so the next sibling is
                                                // seen on the following pass.
                                                items.Add(m_fieldUriReader.WE(innerReader.ReadSubtree()));
                                                TE(reader, "FieldURI");
                                                break;
                                            case "IndexedFieldURI":
                                                m_indexedCZ = DZ.UE("IndexedFieldURI");
                                                items.Add(m_indexedCZ.WE(innerReader.ReadSubtree()));
                                                TE(reader, "IndexedFieldURI");
                                                break;
                                            case "ExtendedFieldURI":
                                                m_extendedCZ = XV.UE("ExtendedFieldURI");
                                                items.Add(m_extendedCZ.WE(innerReader.ReadSubtree()));
                                                TE(reader, "ExtendedFieldURI");
                                                break;
                                        }
                                    }
                                    // Advancing the inner reader here moves on to the next
                                    // property path; child names outside the three known path
                                    // kinds are stepped over without being added.
                                    AE(innerReader);
                                }
                                // An AdditionalProperties element with no recognised path children
                                // still produces an empty array rather than leaving the property
                                // null.
                                item.AC = items.ToArray();
                            }
                            break;
                    }
                }
                // When the current node is an end element the reader is advanced past it, so the
                // loop test does not see the same end tag twice.
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Fills a YZY with the folder it targets and the list of updates applied to that
    /// folder.
    /// </summary>
    internal class NQC : BE<YZY> {
        private KZ m_folderIdReader;
        private GZ m_distinguishedKZ;
        private QQC m_deleteFolderFieldReader;
        private RQC m_appendToFolderFieldReader;
        private KQC m_setFolderFieldReader;
        public NQC(string _rootName)
            : base(_rootName) {
        }

        public static NQC UE(string _rootName) {
            NQC _xsr = (ZE.R<NQC>(_rootName));
            if (_xsr == null) {
                _xsr = new NQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, YZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "FolderId":
                            m_folderIdReader = KZ.UE("FolderId");
                            // FolderId and DistinguishedFolderId both write the same Folder
                            // property, so if both appear the one read last wins.
                            item.D = (m_folderIdReader.WE(reader.ReadSubtree()));
                            TE(reader, "FolderId");
                            break;
                        case "DistinguishedFolderId":
                            m_distinguishedKZ = GZ.UE("DistinguishedFolderId");
                            item.D = (m_distinguishedKZ.WE(reader.ReadSubtree()));
                            TE(reader, "DistinguishedFolderId");
                            break;
                        case "Updates":
                            {
                                var innerReader = reader.ReadSubtree();
                                var items = new List<BVY>();
                                // Each update kind is read by its own reader, and the updates keep
                                // the order they have in the XML.
                                while (JE(innerReader)) {
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "DeleteFolderField":
                                                m_deleteFolderFieldReader = QQC.UE("DeleteFolderField");
                                                items.Add(m_deleteFolderFieldReader.WE(innerReader.ReadSubtree()));
                                                TE(reader, "DeleteFolderField");
                                                break;
                                            case "AppendToFolderField":
                                                m_appendToFolderFieldReader = RQC.UE("AppendToFolderField");
                                                items.Add(m_appendToFolderFieldReader.WE(innerReader.ReadSubtree()));
                                                TE(reader, "AppendToFolderField");
                                                break;
                                            case "SetFolderField":
                                                m_setFolderFieldReader = KQC.UE("SetFolderField");
                                                items.Add(m_setFolderFieldReader.WE(innerReader.ReadSubtree()));
                                                TE(reader, "SetFolderField");
                                                break;
                                        }
                                    }
                                    AE(innerReader);
                                }
                                // An Updates element with no recognised children yields an empty
                                // array.
                                item.C = items.ToArray();
                            }
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads only the paging field shared by all view types; it is called by the view readers for
    /// any child they do not know themselves.
    /// </summary>
    internal class BasePagingReader : HE {
        public BasePagingReader(string _rootName)
            : base(_rootName) {
        }

        public static BasePagingReader UE(string _rootName) {
            BasePagingReader _xsr = (ZE.R<BasePagingReader>(_rootName));
            if (_xsr == null) {
                _xsr = new BasePagingReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public void WE(XmlReader reader, OZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "MaxEntriesReturned":
                            // ReadContentAsInt parses the content as an XML integer and throws on
                            // text that is not one or that does not fit in an int.
                            item.D = (reader.ReadContentAsInt());
                            // The Specified flag lets a page size of zero be told apart from a
                            // size that was never given.
                            item.C = true;
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the name range of a contacts view and hands every other child to the shared paging
    /// reader.
    /// </summary>
    internal class SQC : BE<AZY> {
        /// <summary>
        /// The paging reader is fetched once with a null root name and shared across calls, since
        /// it is only handed nodes already inside this element.
        /// </summary>
        private BasePagingReader m_basePagingReader = BasePagingReader.UE(null);
        public SQC(string _rootName)
            : base(_rootName) {
        }

        public static SQC UE(string _rootName) {
            SQC _xsr = (ZE.R<SQC>(_rootName));
            if (_xsr == null) {
                _xsr = new SQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, AZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "InitialName":
                            // ReadContentAsString returns the text of the element and an empty
                            // string when it has none.
                            item.O = (reader.ReadContentAsString());
                            break;
                        case "FinalName":
                            item.A = (reader.ReadContentAsString());
                            break;
                        default:
                            // Names not handled here, such as MaxEntriesReturned, are read into
                            // the same item through its paging base part.
                            m_basePagingReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the date range of a calendar view and hands every other child to the shared paging
    /// reader.
    /// </summary>
    internal class VQC : BE<TZY> {
        private BasePagingReader m_basePagingReader = BasePagingReader.UE(null);
        public VQC(string _rootName)
            : base(_rootName) {
        }

        public static VQC UE(string _rootName) {
            VQC _xsr = (ZE.R<VQC>(_rootName));
            if (_xsr == null) {
                _xsr = new VQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, TZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "StartDate":
                            // ReadContentAsDateTime parses the text as an XML date and throws
                            // FormatException on text that is not one.
                            item.T = (reader.ReadContentAsDateTime());
                            break;
                        case "EndDate":
                            item.J = (reader.ReadContentAsDateTime());
                            break;
                        default:
                            m_basePagingReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads a view that seeks to the first item matching a condition, then pages from the chosen
    /// base point.
    /// </summary>
    internal class ZQC : BE<JZY> {
        private BasePagingReader m_basePagingReader = BasePagingReader.UE(null);
        private BCC m_restrictionReader;
        public ZQC(string _rootName)
            : base(_rootName) {
        }

        public static ZQC UE(string _rootName) {
            ZQC _xsr = (ZE.R<ZQC>(_rootName));
            if (_xsr == null) {
                _xsr = new ZQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, JZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Condition":
                            m_restrictionReader = BCC.UE("Condition");
                            // The condition subtree goes to the restriction reader, and
                            // ReadPastEndElement then steps the outer reader past the closing
                            // Condition tag.
                            item.R = (m_restrictionReader.WE(reader.ReadSubtree()));
                            TE(reader, "Condition");
                            break;
                        case "BasePoint":
                            {
                                var value = reader.ReadContentAsString();
                                // The base point text is mapped to its enum by the converter;
                                // whether unknown text throws depends on the converter.
                                item.Q = (IndexBasePointTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_basePagingReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads a view whose start is given as the fraction Numerator over Denominator of the whole
    /// set, for example 1 over 4 starting a quarter of the way through.
    /// </summary>
    internal class HQC : BE<RZY> {
        private BasePagingReader m_basePagingReader = BasePagingReader.UE(null);
        public HQC(string _rootName)
            : base(_rootName) {
        }

        public static HQC UE(string _rootName) {
            HQC _xsr = (ZE.R<HQC>(_rootName));
            if (_xsr == null) {
                _xsr = new HQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, RZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Numerator":
                            item.U = (reader.ReadContentAsInt());
                            break;
                        case "Denominator":
                            // The denominator is stored as read; a zero value is not rejected
                            // here.
                            item.L = (reader.ReadContentAsInt());
                            break;
                        default:
                            m_basePagingReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads a view that starts a fixed number of items away from the chosen base point, for
    /// example Offset 10 from the start skips the first ten items.
    /// </summary>
    internal class PQC : BE<QZY> {
        private BasePagingReader m_basePagingReader = BasePagingReader.UE(null);
        public PQC(string _rootName)
            : base(_rootName) {
        }

        public static PQC UE(string _rootName) {
            PQC _xsr = (ZE.R<PQC>(_rootName));
            if (_xsr == null) {
                _xsr = new PQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, QZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Offset":
                            item.N = (reader.ReadContentAsInt());
                            break;
                        case "BasePoint":
                            {
                                var value = reader.ReadContentAsString();
                                item.Q = (IndexBasePointTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_basePagingReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Fills an KZY with the target folder, the item to replace, the raw item bytes and
    /// the upload action.
    /// </summary>
    internal class UploadItemReader : BE<KZY> {
        private KZ m_folderIdReader;
        private JS m_itemIdReader;
        public UploadItemReader(string _rootName)
            : base(_rootName) {
        }

        public static UploadItemReader UE(string _rootName) {
            UploadItemReader _xsr = (ZE.R<UploadItemReader>(_rootName));
            if (_xsr == null) {
                _xsr = new UploadItemReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, KZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "ParentFolderId":
                            m_folderIdReader = KZ.UE("ParentFolderId");
                            item.D = (m_folderIdReader.WE(reader.ReadSubtree()));
                            TE(reader, "ParentFolderId");
                            break;
                        case "ItemId":
                            m_itemIdReader = JS.UE("ItemId");
                            item.C = (m_itemIdReader.WE(reader.ReadSubtree()));
                            TE(reader, "ItemId");
                            break;
                        case "Data":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Convert.FromBase64String throws FormatException on text that is
                                // not valid Base64; an empty Data element is skipped and leaves
                                // Data unset.
                                item.O = (Convert.FromBase64String(value));
                            }
                            break;
                        case "CreateAction":
                            {
                                var value = reader.ReadContentAsString();
                                // The create action text is mapped to its enum by the converter.
                                item.A = (CreateActionTypeParser.Parse(value));
                            }
                            break;
                        case "IsAssociated":
                            // ReadContentAsBoolean uses XML rules, so "true", "false", "1" and "0"
                            // are accepted, unlike Convert.ToBoolean used elsewhere.
                            item.T = (reader.ReadContentAsBoolean());
                            item.J = true;
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Fills a UZY with a base shape and any extra property paths, in the same
    /// way as the item shape reader.
    /// </summary>
    internal class BQC : BE<UZY> {
        private DZ m_indexedCZ;
        private XV m_extendedCZ;
        private CZ m_fieldUriReader;
        public BQC(string _rootName)
            : base(_rootName) {
        }

        public static BQC UE(string _rootName) {
            BQC _xsr = (ZE.R<BQC>(_rootName));
            if (_xsr == null) {
                _xsr = new BQC(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, UZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "BaseShape":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.D = (DefaultShapeNamesTypeParser.Parse(value));
                            }
                            break;
                        case "AdditionalProperties":
                            {
                                var innerReader = reader.ReadSubtree();
                                var items = new List<GDY>();
                                // Each recognised property path is added in document order; other
                                // child names are passed over.
                                while (JE(innerReader)) {
                                    if (reader.NodeType == XmlNodeType.Element) {
                                        switch (innerReader.LocalName) {
                                            case "IndexedFieldURI":
                                                m_indexedCZ = DZ.UE("IndexedFieldURI");
                                                items.Add(m_indexedCZ.WE(innerReader.ReadSubtree()));
                                                TE(reader, "IndexedFieldURI");
                                                break;
                                            case "FieldURI":
                                                m_fieldUriReader = CZ.UE("FieldURI");
                                                items.Add(m_fieldUriReader.WE(innerReader.ReadSubtree()));
                                                TE(reader, "FieldURI");
                                                break;
                                            case "ExtendedFieldURI":
                                                m_extendedCZ = XV.UE("ExtendedFieldURI");
                                                items.Add(m_extendedCZ.WE(innerReader.ReadSubtree()));
                                                TE(reader, "ExtendedFieldURI");
                                                break;
                                        }
                                    }
                                    AE(innerReader);
                                }
                                item.C = items.ToArray();
                            }
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    // Readers of the UM and call-record requests, on the built reader base (BE, FQC for the request base part) and
    // data classes: LZY (GetUMSubscriberCallAnsweringData: Timeout), GZY (the field-less Basic/SimpleRequest), SZY/VZY
    // (InitUMMailbox/ResetUMMailbox: PinInfo A read by SS, UserUMMailboxPolicyGuid T; the two have one
    // shape), ZZY (DisableUMMailbox: KeepProperties J), PZY (GetUMCallSummary), IZY
    // (GetUMCallDataRecords), as their writers JNW, KNW, UNW, GNW, NNW, ENW write them; GetClientIntentReader reads NZY
    // (GlobalObjectId C, StateDefinition O as the QSY that PJC reads).
    // Not built (EWS_READERS_3_UNCONVERTED is never defined): BaseRequestReader repeats FQC.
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
    internal class GetUMSubscriberCallAnsweringDataReader : BE<LZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public GetUMSubscriberCallAnsweringDataReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMSubscriberCallAnsweringDataReader UE(string _rootName) {
            GetUMSubscriberCallAnsweringDataReader _xsr = (ZE.R<GetUMSubscriberCallAnsweringDataReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMSubscriberCallAnsweringDataReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, LZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "Timeout":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The timeout is kept as its raw text with no conversion to a
                                // number or duration.
                                item.D = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the object id and state definition used to look up a client intent.
    /// </summary>
    internal class GetClientIntentReader : BE<NZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        private PJC m_stateDefinitionReader;
        public GetClientIntentReader(string _rootName)
            : base(_rootName) {
        }

        public static GetClientIntentReader UE(string _rootName) {
            GetClientIntentReader _xsr = (ZE.R<GetClientIntentReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetClientIntentReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, NZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "GlobalObjectId":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The id is kept as raw text and not decoded here.
                                item.C = (value);
                            }
                            break;
                        case "StateDefinition":
                            m_stateDefinitionReader = PJC.UE("StateDefinition");
                            // The state definition subtree is handed to its own reader, and
                            // ReadPastEndElement then moves past its closing tag.
                            item.O = (m_stateDefinitionReader.WE(reader.ReadSubtree()));
                            TE(reader, "StateDefinition");
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }


    /// <summary>
    /// Adds no fields of its own, so every child element is given to the shared request reader.
    /// </summary>
    internal class BasicRequestReader : BE<GZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public BasicRequestReader(string _rootName)
            : base(_rootName) {
        }

        public static BasicRequestReader UE(string _rootName) {
            BasicRequestReader _xsr = (ZE.R<BasicRequestReader>(_rootName));
            if (_xsr == null) {
                _xsr = new BasicRequestReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, GZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    m_baseRequestReader.WE(reader, item);
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the PIN settings and mailbox policy id used when a voicemail mailbox is set up.
    /// </summary>
    internal class InitUMMailboxReader : BE<SZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        private SS m_pinInfoReader;
        public InitUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static InitUMMailboxReader UE(string _rootName) {
            InitUMMailboxReader _xsr = (ZE.R<InitUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new InitUMMailboxReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, SZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "PinInfo":
                            m_pinInfoReader = SS.UE("PinInfo");
                            // The PIN settings are read from their own subtree so the outer loop
                            // resumes after the closing PinInfo tag.
                            item.A = (m_pinInfoReader.WE(reader.ReadSubtree()));
                            TE(reader, "PinInfo");
                            break;
                        case "UserUMMailboxPolicyGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The policy id is kept as text and not parsed into a Guid, so a
                                // malformed value is not caught here.
                                item.T = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the same two fields as the set-up request, this time for a mailbox reset.
    /// </summary>
    internal class ResetUMMailboxReader : BE<VZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        private SS m_pinInfoReader;
        public ResetUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static ResetUMMailboxReader UE(string _rootName) {
            ResetUMMailboxReader _xsr = (ZE.R<ResetUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new ResetUMMailboxReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, VZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "PinInfo":
                            m_pinInfoReader = SS.UE("PinInfo");
                            item.A = (m_pinInfoReader.WE(reader.ReadSubtree()));
                            TE(reader, "PinInfo");
                            break;
                        case "UserUMMailboxPolicyGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.T = (value);
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads whether mailbox properties are kept when voicemail is turned off.
    /// </summary>
    internal class DisableUMMailboxReader : BE<ZZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public DisableUMMailboxReader(string _rootName)
            : base(_rootName) {
        }

        public static DisableUMMailboxReader UE(string _rootName) {
            DisableUMMailboxReader _xsr = (ZE.R<DisableUMMailboxReader>(_rootName));
            if (_xsr == null) {
                _xsr = new DisableUMMailboxReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, ZZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        case "KeepProperties":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // There is no Specified flag for this value, so an empty or
                                // missing element leaves it at its default of false.
                                item.J = (System.Convert.ToBoolean(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Has no fields of its own; the switch holds only the default branch that passes every child
    /// to the shared request reader.
    /// </summary>
    internal class SimpleRequestReader : BE<GZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public SimpleRequestReader(string _rootName)
            : base(_rootName) {
        }

        public static SimpleRequestReader UE(string _rootName) {
            SimpleRequestReader _xsr = (ZE.R<SimpleRequestReader>(_rootName));
            if (_xsr == null) {
                _xsr = new SimpleRequestReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, GZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the dial plan, gateway and grouping options of a call summary request.
    /// </summary>
    internal class GetUMCallSummaryReader : BE<PZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public GetUMCallSummaryReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMCallSummaryReader UE(string _rootName) {
            GetUMCallSummaryReader _xsr = (ZE.R<GetUMCallSummaryReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMCallSummaryReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, PZY item) {
            if (OE(reader)) AE(reader);
            do {
                if ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Attribute)) {
                    switch (reader.LocalName) {
                        // The element name is matched exactly as spelled, so XML with any other
                        // spelling of this name is passed over.
                        case "DailPlanGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.R = (value);
                            }
                            break;
                        case "GatewayGuid":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.Q = (value);
                            }
                            break;
                        case "GroupRecordsBy":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The grouping text is mapped to its enum by the converter.
                                item.U = (UMCDRGroupByTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reads the date range, paging and filter of a call data record request.
    /// </summary>
    internal class GetUMCallDataRecordsReader : BE<IZY> {
        private FQC m_baseRequestReader = FQC.UE(null);
        public GetUMCallDataRecordsReader(string _rootName)
            : base(_rootName) {
        }

        public static GetUMCallDataRecordsReader UE(string _rootName) {
            GetUMCallDataRecordsReader _xsr = (ZE.R<GetUMCallDataRecordsReader>(_rootName));
            if (_xsr == null) {
                _xsr = new GetUMCallDataRecordsReader(_rootName);
                ZE.Q(_xsr);
            }
            return _xsr;
        }

        public override void WE(XmlReader reader, IZY item) {
            if (OE(reader)) AE(reader);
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
                                item.L = (System.Convert.ToDateTime(value));
                                item.N = true;
                            }
                            break;
                        case "EndDateTime":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.V = (System.Convert.ToDateTime(value));
                                item.Z = true;
                            }
                            break;
                        case "Offset":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // Offset and NumberOfRecords throw on non-numeric text or on
                                // values outside the int range.
                                item.I = (System.Convert.ToInt32(value));
                                item.B = true;
                            }
                            break;
                        case "NumberOfRecords":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                item.M = (System.Convert.ToInt32(value));
                                item.DC = true;
                            }
                            break;
                        case "UserLegacyExchangeDN":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The legacy distinguished name is kept as raw text.
                                item.WC = (value);
                            }
                            break;
                        case "FilterBy":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                var value = reader.Value;
                                // The filter text is mapped to its enum by the converter.
                                item.YC = (UMCDRFilterByTypeParser.Parse(value));
                            }
                            break;
                        default:
                            m_baseRequestReader.WE(reader, item);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }
}
