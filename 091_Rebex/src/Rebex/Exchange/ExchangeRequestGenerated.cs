namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

    #region The ExchangeReaders

    /// <summary>
    /// Reader for a BZY reply. Only CDRData is handled here. Every other element or attribute goes
    /// to the shared commonReader, so the names it handles need no case of their own.
    /// </summary>
    internal class CdrDataReader : BE<BZY>
    {
        FQC commonReader;
        WV cdrDataReader;

        /// <summary>
        /// commonReader is fetched with a null name, so every reader in this file that does this
        /// uses whatever instance FQC.UE returns for null.
        /// </summary>
        public CdrDataReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        /// <summary>
        /// Looks up an instance under name through ZE.R. Only when that yields null is a new reader
        /// built and handed to ZE.Q, so later calls with the same name can get that same object
        /// back. Because of that, the field readers below may be reassigned by whichever caller is
        /// currently using the instance.
        /// </summary>
        public static CdrDataReader UE(string name) { var instance = ZE.R<CdrDataReader>(name); if (instance == null) { instance = new CdrDataReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, BZY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                // Names are matched by LocalName, so a namespace prefix is ignored, and an element
                // and an attribute with the same local name land in the same case.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "CDRData":
                            // The nested reader is fetched each time it is needed rather than once
                            // in the constructor.
                            cdrDataReader = WV.UE("CDRData");
                            // ReadSubtree bounds the nested parse to this element. Once the
                            // subtree reader is closed, the outer XmlReader sits on this element's
                            // end tag, so the outer loop cannot run into the child content.
                            obj.OC = cdrDataReader.WE(reader.ReadSubtree());
                            TE(reader, "CDRData");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an FZY reply: a recognition id, optional audio bytes, and everything else through
    /// commonReader.
    /// </summary>
    internal class SpeechRecognitionReader : BE<FZY>
    {
        FQC commonReader;
        RV recognitionIdReader;

        public SpeechRecognitionReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static SpeechRecognitionReader UE(string name) { var instance = ZE.R<SpeechRecognitionReader>(name); if (instance == null) { instance = new SpeechRecognitionReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, FZY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "RecognitionId":
                            recognitionIdReader = RV.UE("RecognitionId");
                            obj.AC = recognitionIdReader.WE(reader.ReadSubtree());
                            TE(reader, "RecognitionId");
                            break;
                        case "AudioData":
                            // For a self-closing <AudioData/>, Read would move on to the next
                            // sibling, and its text would be decoded as audio. Skipping leaves TC
                            // at whatever value it had before.
                            if (!reader.IsEmptyElement)
                            {
                                // The value is taken from the first child node only. If anything
                                // other than a single text node comes first, Value is not the
                                // element's text.
                                reader.Read();
                                // Convert.FromBase64String ignores whitespace but throws
                                // FormatException for text that is not valid base64 or whose
                                // length is not a multiple of four. That exception is not caught
                                // here and ends the whole parse.
                                obj.TC = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an XZY user context. All four fields are kept as the raw strings from the reply;
    /// culture, time zone and GUID text are not parsed or checked here.
    /// </summary>
    internal class RecognitionContextReader : BE<XZY>
    {
        FQC commonReader;

        public RecognitionContextReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static RecognitionContextReader UE(string name) { var instance = ZE.R<RecognitionContextReader>(name); if (instance == null) { instance = new RecognitionContextReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, XZY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Culture":
                            // An empty element leaves the field untouched, so the caller cannot
                            // tell an empty value from a missing element.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.JC = reader.Value;
                            }
                            break;
                        case "TimeZone":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.RC = reader.Value;
                            }
                            break;
                        case "UserObjectGuid":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.QC = reader.Value;
                            }
                            break;
                        case "TenantGuid":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.KC = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an MZY mailbox size entry. The e-mail text is stored as is, and SizeRequested is
    /// passed to UserPhotoSizeTypeParser.Parse.
    /// </summary>
    internal class MailboxSizeReader : BE<MZY>
    {
        FQC commonReader;

        public MailboxSizeReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static MailboxSizeReader UE(string name) { var instance = ZE.R<MailboxSizeReader>(name); if (instance == null) { instance = new MailboxSizeReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, MZY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Email":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.UC = reader.Value;
                            }
                            break;
                        case "SizeRequested":
                            // This guard is what keeps an empty <SizeRequested/> from reaching
                            // UserPhotoSizeTypeParser.Parse with the next sibling's value.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.GC = UserPhotoSizeTypeParser.Parse(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a DHY reply that has no fields of its own: every element and attribute goes to
    /// commonReader.
    /// </summary>
    internal class DefaultResponseReader : BE<DHY>
    {
        FQC commonReader;

        public DefaultResponseReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static DefaultResponseReader UE(string name) { var instance = ZE.R<DefaultResponseReader>(name); if (instance == null) { instance = new DefaultResponseReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, DHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    this.commonReader.WE(reader, obj);
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a CHY reply carrying the ImListMigrationCompleted flag.
    /// </summary>
    internal class ImListMigrationReader : BE<CHY>
    {
        FQC commonReader;

        public ImListMigrationReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImListMigrationReader UE(string name) { var instance = ZE.R<ImListMigrationReader>(name); if (instance == null) { instance = new ImListMigrationReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, CHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ImListMigrationCompleted":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Convert.ToBoolean accepts only "true" or "false", ignoring case
                                // and surrounding whitespace. Any other text, such as "1", throws
                                // FormatException.
                                obj.LC = Convert.ToBoolean(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a WHY reply: the group id is parsed by the JS reader registered as "GroupId", and
    /// the new display name is kept as plain text.
    /// </summary>
    internal class ImGroupRenameReader : BE<WHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImGroupRenameReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImGroupRenameReader UE(string name) { var instance = ZE.R<ImGroupRenameReader>(name); if (instance == null) { instance = new ImGroupRenameReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, WHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            // The field is named itemIdReader, but here it is fetched under the
                            // "GroupId" name, so the element name decides which registered
                            // instance is used.
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        case "NewDisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.EC = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a YHY reply holding only a group id.
    /// </summary>
    internal class ImGroupIdReader : BE<YHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImGroupIdReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImGroupIdReader UE(string name) { var instance = ZE.R<ImGroupIdReader>(name); if (instance == null) { instance = new ImGroupIdReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, YHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an OHY reply holding only a group id. The structure matches ImGroupIdReader, but
    /// the target type differs.
    /// </summary>
    internal class ImGroupResponseReader : BE<OHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImGroupResponseReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImGroupResponseReader UE(string name) { var instance = ZE.R<ImGroupResponseReader>(name); if (instance == null) { instance = new ImGroupResponseReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, OHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an AHY reply holding only a contact id.
    /// </summary>
    internal class ImContactIdReader : BE<AHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImContactIdReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImContactIdReader UE(string name) { var instance = ZE.R<ImContactIdReader>(name); if (instance == null) { instance = new ImContactIdReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, AHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            itemIdReader = JS.UE("ContactId");
                            obj.SC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "ContactId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a THY reply that collects contact ids, group ids and extended properties into
    /// arrays.
    /// </summary>
    internal class ImItemsReader : BE<THY>
    {
        FQC commonReader;
        RS recurringMasterItemIdReader;
        LS recurringMasterItemIdRangesReader;
        JS itemIdReader;
        QS occurrenceItemIdReader;
        XV extendedPropertyReader;

        public ImItemsReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImItemsReader UE(string name) { var instance = ZE.R<ImItemsReader>(name); if (instance == null) { instance = new ImItemsReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, THY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactIds":
                            // The subtree reader walks the ContactIds children. Each child id is
                            // parsed from its own nested subtree, so a malformed id cannot consume
                            // its siblings.
                            var contactIdsSubtree = reader.ReadSubtree();
                            // The list starts empty, so a ContactIds element with no recognised
                            // children produces an empty array, not null. If ContactIds is absent,
                            // VC keeps its previous value.
                            var contactIds = new List<XXW>();
                            while (JE(contactIdsSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // Four id element names are accepted. Children with any other
                                    // name are stepped over and left out of the array.
                                    switch (contactIdsSubtree.LocalName)
                                    {
                                        case "RecurringMasterItemId":
                                            recurringMasterItemIdReader = RS.UE("RecurringMasterItemId");
                                            // The cast throws InvalidCastException if the nested
                                            // reader returns something that is not an XXW.
                                            contactIds.Add((XXW)recurringMasterItemIdReader.WE(contactIdsSubtree.ReadSubtree()));
                                            TE(reader, "RecurringMasterItemId");
                                            break;
                                        case "RecurringMasterItemIdRanges":
                                            this.recurringMasterItemIdRangesReader = LS.UE("RecurringMasterItemIdRanges");
                                            contactIds.Add((XXW)this.recurringMasterItemIdRangesReader.WE(contactIdsSubtree.ReadSubtree()));
                                            TE(reader, "RecurringMasterItemIdRanges");
                                            break;
                                        case "ItemId":
                                            itemIdReader = JS.UE("ItemId");
                                            contactIds.Add((XXW)itemIdReader.WE(contactIdsSubtree.ReadSubtree()));
                                            TE(reader, "ItemId");
                                            break;
                                        case "OccurrenceItemId":
                                            this.occurrenceItemIdReader = QS.UE("OccurrenceItemId");
                                            contactIds.Add((XXW)this.occurrenceItemIdReader.WE(contactIdsSubtree.ReadSubtree()));
                                            TE(reader, "OccurrenceItemId");
                                            break;
                                    }
                                }
                                AE(contactIdsSubtree);
                            }
                            // The array keeps the order in which the ids appear in the XML,
                            // including duplicates.
                            obj.VC = contactIds.ToArray();
                            break;
                        case "GroupIds":
                            // GroupIds accepts the same four id kinds as ContactIds. The different
                            // case order has no effect on the result.
                            var groupIdsSubtree = reader.ReadSubtree();
                            var groupIds = new List<XXW>();
                            while (JE(groupIdsSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (groupIdsSubtree.LocalName)
                                    {
                                        case "RecurringMasterItemIdRanges":
                                            this.recurringMasterItemIdRangesReader = LS.UE("RecurringMasterItemIdRanges");
                                            groupIds.Add((XXW)this.recurringMasterItemIdRangesReader.WE(groupIdsSubtree.ReadSubtree()));
                                            TE(reader, "RecurringMasterItemIdRanges");
                                            break;
                                        case "OccurrenceItemId":
                                            this.occurrenceItemIdReader = QS.UE("OccurrenceItemId");
                                            groupIds.Add((XXW)this.occurrenceItemIdReader.WE(groupIdsSubtree.ReadSubtree()));
                                            TE(reader, "OccurrenceItemId");
                                            break;
                                        case "RecurringMasterItemId":
                                            recurringMasterItemIdReader = RS.UE("RecurringMasterItemId");
                                            groupIds.Add((XXW)recurringMasterItemIdReader.WE(groupIdsSubtree.ReadSubtree()));
                                            TE(reader, "RecurringMasterItemId");
                                            break;
                                        case "ItemId":
                                            itemIdReader = JS.UE("ItemId");
                                            groupIds.Add((XXW)itemIdReader.WE(groupIdsSubtree.ReadSubtree()));
                                            TE(reader, "ItemId");
                                            break;
                                    }
                                }
                                AE(groupIdsSubtree);
                            }
                            // As with VC, an empty GroupIds element gives an empty array.
                            obj.ZC = groupIds.ToArray();
                            break;
                        case "ExtendedProperties":
                            // Only children named ExtendedProperty are collected. Any other child
                            // is skipped without error.
                            var propertiesSubtree = reader.ReadSubtree();
                            var properties = new List<PathToExtendedField>();
                            while (JE(propertiesSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (propertiesSubtree.LocalName == "ExtendedProperty")
                                    {
                                        extendedPropertyReader = XV.UE("ExtendedProperty");
                                        // Each property is parsed from its own subtree, so a
                                        // property's child elements are never mistaken for
                                        // siblings.
                                        properties.Add(extendedPropertyReader.WE(propertiesSubtree.ReadSubtree()));
                                        TE(reader, "ExtendedProperty");
                                    }
                                }
                                AE(propertiesSubtree);
                            }
                            // The properties keep their document order. An empty container yields
                            // an empty array.
                            obj.HC = properties.ToArray();
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a JHY reply whose only field of its own is the ExtendedProperties array. Items
    /// are parsed the same way as in ImItemsReader.
    /// </summary>
    internal class ExtendedPropertiesReader : BE<JHY>
    {
        FQC commonReader;
        XV extendedPropertyReader;

        public ExtendedPropertiesReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ExtendedPropertiesReader UE(string name) { var instance = ZE.R<ExtendedPropertiesReader>(name); if (instance == null) { instance = new ExtendedPropertiesReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, JHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ExtendedProperties":
                            var propertiesSubtree = reader.ReadSubtree();
                            var properties = new List<PathToExtendedField>();
                            while (JE(propertiesSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    if (propertiesSubtree.LocalName == "ExtendedProperty")
                                    {
                                        extendedPropertyReader = XV.UE("ExtendedProperty");
                                        properties.Add(extendedPropertyReader.WE(propertiesSubtree.ReadSubtree()));
                                        TE(reader, "ExtendedProperty");
                                    }
                                }
                                AE(propertiesSubtree);
                            }
                            obj.HC = properties.ToArray();
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an RHY distribution group. The SMTP address and display name are stored as text,
    /// with no address format check.
    /// </summary>
    internal class DistributionGroupReader : BE<RHY>
    {
        FQC commonReader;

        public DistributionGroupReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static DistributionGroupReader UE(string name) { var instance = ZE.R<DistributionGroupReader>(name); if (instance == null) { instance = new DistributionGroupReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, RHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "SmtpAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.PC = reader.Value;
                            }
                            break;
                        case "DisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.IC = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a QHY reply holding only a display name.
    /// </summary>
    internal class DisplayNameReader : BE<QHY>
    {
        FQC commonReader;

        public DisplayNameReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static DisplayNameReader UE(string name) { var instance = ZE.R<DisplayNameReader>(name); if (instance == null) { instance = new DisplayNameReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, QHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "DisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.IC = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a KHY reply carrying both a contact id and a group id.
    /// </summary>
    internal class ImContactGroupReader : BE<KHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImContactGroupReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImContactGroupReader UE(string name) { var instance = ZE.R<ImContactGroupReader>(name); if (instance == null) { instance = new ImContactGroupReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, KHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            // The same itemIdReader field is reused for both ids. Each case
                            // fetches the instance for its own element name before parsing, so the
                            // order of the two elements does not matter.
                            itemIdReader = JS.UE("ContactId");
                            obj.SC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "ContactId");
                            break;
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a UHY reply. Its parsing is identical to ImContactGroupReader, but the target
    /// type differs.
    /// </summary>
    internal class ImContactMembershipReader : BE<UHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImContactMembershipReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImContactMembershipReader UE(string name) { var instance = ZE.R<ImContactMembershipReader>(name); if (instance == null) { instance = new ImContactMembershipReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, UHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            itemIdReader = JS.UE("ContactId");
                            obj.SC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "ContactId");
                            break;
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for a GHY contact: tel URI, SIP URI, telephone number and an optional group id. The
    /// strings are stored as they appear, with no URI validation.
    /// </summary>
    internal class TelUriContactReader : BE<GHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public TelUriContactReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static TelUriContactReader UE(string name) { var instance = ZE.R<TelUriContactReader>(name); if (instance == null) { instance = new TelUriContactReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, GHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "TelUriAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.BC = reader.Value;
                            }
                            break;
                        case "ImContactSipUriAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.FC = reader.Value;
                            }
                            break;
                        case "ImTelephoneNumber":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.XC = reader.Value;
                            }
                            break;
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an LHY contact: IM address, display name and an optional group id.
    /// </summary>
    internal class ImContactReader : BE<LHY>
    {
        FQC commonReader;
        JS itemIdReader;

        public ImContactReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static ImContactReader UE(string name) { var instance = ZE.R<ImContactReader>(name); if (instance == null) { instance = new ImContactReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, LHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ImAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.MC = reader.Value;
                            }
                            break;
                        case "DisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.IC = reader.Value;
                            }
                            break;
                        case "GroupId":
                            itemIdReader = JS.UE("GroupId");
                            obj.NC = itemIdReader.WE(reader.ReadSubtree());
                            TE(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an NHY disabled add-in entry: the ID text is kept as is, and the reason is passed
    /// to DisableReasonTypeParser.Parse.
    /// </summary>
    internal class DisabledAppReader : BE<NHY>
    {
        FQC commonReader;

        public DisabledAppReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static DisabledAppReader UE(string name) { var instance = ZE.R<DisabledAppReader>(name); if (instance == null) { instance = new DisabledAppReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, NHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ID":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.DW = reader.Value;
                            }
                            break;
                        case "DisableReason":
                            // An empty <DisableReason/> skips DisableReasonTypeParser.Parse entirely and leaves CW at its
                            // previous value.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.CW = DisableReasonTypeParser.Parse(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an EHY reply holding only the add-in ID as text.
    /// </summary>
    internal class AppIdReader : BE<EHY>
    {
        FQC commonReader;

        public AppIdReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static AppIdReader UE(string name) { var instance = ZE.R<AppIdReader>(name); if (instance == null) { instance = new AppIdReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, EHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ID":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.DW = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }

    /// <summary>
    /// Reader for an SHY reply. The manifest arrives base64-encoded and is stored as decoded bytes.
    /// </summary>
    internal class AppManifestReader : BE<SHY>
    {
        FQC commonReader;

        public AppManifestReader(string name) : base(name) { this.commonReader = FQC.UE(null); }

        public static AppManifestReader UE(string name) { var instance = ZE.R<AppManifestReader>(name); if (instance == null) { instance = new AppManifestReader(name); ZE.Q(instance); } return instance; }

        public override void WE(XmlReader reader, SHY obj)
        {
            if (OE(reader)) AE(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Manifest":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Invalid base64 throws FormatException here and aborts the read.
                                // An empty <Manifest/> never reaches the decoder because of the
                                // guard above.
                                obj.WW = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.WE(reader, obj);
                            break;
                    }
                }
                if (YE) AE(reader);
            } while (RE(reader));
        }
    }
    #endregion
}
