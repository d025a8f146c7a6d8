using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writer for an element whose content is always empty. With a null name it writes nothing at
    /// all, so the writers that nest it emit no extra markup for it.
    /// </summary>
    internal class SYW : XmlObjectWriter<BJY>
    {
        public SYW(string name, string ns) : base(name, ns) { }

        /// <summary>
        /// Returns the writer cached under "namespace/name", creating and registering it on first
        /// use. Later calls with the same pair get the same instance. A null name concatenates as
        /// empty, so every unnamed writer in a namespace shares the key "ns/".
        /// </summary>
        public static SYW YE(string name, string ns)
        {
            SYW element = XmlWriterCache.Find<SYW>(ns + "/" + name);
            if (element == null)
            {
                element = new SYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, BJY data)
        {
            // A null ElementName means this writer adds no wrapper of its own. Its output goes
            // straight into the parent element, which is how the shared extension-data and
            // item-ids parts are written.
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes mail-tips configuration. Child elements go out in the fixed order of the calls below,
    /// and that order is the order the schema sequence expects. Reordering the calls changes the
    /// XML.
    /// </summary>
    internal class VYW : XmlObjectWriter<FJY>
    {
        private SYW extensionDataField;

        private ZYW internalDomainsField;

        public VYW(string name, string ns) : base(name, ns)
        {
            // Built with a null name, so the extension-data part adds no wrapper inside this
            // element. It is fetched once per namespace and kept for the life of this cached
            // writer.
            extensionDataField = SYW.YE(null, ns);
        }

        public static VYW YE(string name, string ns)
        {
            VYW element = XmlWriterCache.Find<VYW>(ns + "/" + name);
            if (element == null)
            {
                element = new VYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, FJY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            // The extension data must come first, before any named child element.
            extensionDataField.Write(xml, data);

            ValueWriter.Write(xml, data.D, "MailTipsEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.C, "MaxRecipientsPerGetMailTipsRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.O, "MaxMessageSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.A, "LargeAudienceThreshold", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.T, "ShowExternalRecipientCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // A null list omits InternalDomains entirely. An empty, non-null list still writes an
            // empty InternalDomains element.
            if (data.J != null)
            {
                // The wrapper uses the fixed "t" prefix, while the element's own start tag takes
                // its prefix from XmlNamespacePrefixes.GetPrefix.
                xml.WriteStartElement("t", "InternalDomains", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (XJY item in data.J)
                {
                    // The lookup returns the cached writer after the first call, so repeating it
                    // on every item creates no new writer.
                    internalDomainsField = ZYW.YE("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
                    internalDomainsField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            ValueWriter.Write(xml, data.R, "PolicyTipsEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.Q, "LargeAudienceCap", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one domain entry: its Name, then IncludeSubdomains.
    /// </summary>
    internal class ZYW : XmlObjectWriter<XJY>
    {
        public ZYW(string name, string ns) : base(name, ns) { }

        public static ZYW YE(string name, string ns)
        {
            ZYW element = XmlWriterCache.Find<ZYW>(ns + "/" + name);
            if (element == null)
            {
                element = new ZYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, XJY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.D, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // IncludeSubdomains is written only when data.O is set, so a false flag leaves the
            // element out rather than writing a default value.
            if (data.O)
            {
                ValueWriter.Write(xml, data.C, "IncludeSubdomains", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes policy-tip style configuration: extension data, RefreshInterval, the Rules list and
    /// InternalDomains, in that order.
    /// </summary>
    internal class HYW : XmlObjectWriter<MJY>
    {
        private SYW extensionDataField;

        private PYW rulesField;

        private ZYW internalDomainsField;

        public HYW(string name, string ns) : base(name, ns)
        {
            extensionDataField = SYW.YE(null, ns);
        }

        public static HYW YE(string name, string ns)
        {
            HYW element = XmlWriterCache.Find<HYW>(ns + "/" + name);
            if (element == null)
            {
                element = new HYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, MJY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            extensionDataField.Write(xml, data);

            ValueWriter.Write(xml, data.L, "RefreshInterval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // As with InternalDomains, null omits the Rules wrapper, and an empty list writes it
            // empty.
            if (data.U != null)
            {
                xml.WriteStartElement("t", "Rules", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (DRY item in data.U)
                {
                    rulesField = PYW.YE("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
                    rulesField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (data.J != null)
            {
                xml.WriteStartElement("t", "InternalDomains", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (XJY item in data.J)
                {
                    internalDomainsField = ZYW.YE("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
                    internalDomainsField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one rule. Name, UserOverridable and Priority are always passed to the value writer.
    /// Condition and Action appear only when they are not null.
    /// </summary>
    internal class PYW : XmlObjectWriter<DRY>
    {
        private IYW conditionField;

        private MYW actionField;

        public PYW(string name, string ns) : base(name, ns) { }

        public static PYW YE(string name, string ns)
        {
            PYW element = XmlWriterCache.Find<PYW>(ns + "/" + name);
            if (element == null)
            {
                element = new PYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, DRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.O, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            ValueWriter.Write(xml, data.A, "UserOverridable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            ValueWriter.Write(xml, data.T, "Priority", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (data.D != null)
            {
                conditionField = IYW.YE("Condition", "http://schemas.microsoft.com/exchange/services/2006/types");
                conditionField.Write(xml, data.D);
            }

            if (data.C != null)
            {
                actionField = MYW.YE("Action", "http://schemas.microsoft.com/exchange/services/2006/types");
                actionField.Write(xml, data.C);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a condition holding a single choice. data.C names which element to emit, and data.D
    /// must hold the matching .NET type.
    /// </summary>
    internal class IYW : XmlObjectWriter<CRY>
    {
        private XYW sendersDepartmentsField;

        private BYW andField;

        private FYW recipientIsField;

        public IYW(string name, string ns) : base(name, ns) { }

        public static IYW YE(string name, string ns)
        {
            IYW element = XmlWriterCache.Find<IYW>(ns + "/" + name);
            if (element == null)
            {
                element = new IYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, CRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            // A null value writes an empty Condition element with no child.
            if (data.D != null)
            {
                // A mismatch between the choice name and the value type throws after the start tag
                // has been written, which leaves the XmlWriter with an open element. A choice not
                // listed below writes nothing inside the element.
                switch (data.C)
                {
                    case ItemChoiceType.And:
                        // And takes a nested WRY list. Its writer recurses through BYW for deeper
                        // And groups.
                        if (!(data.D is WRY))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        andField = BYW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        andField.Write(xml, (WRY)data.D);
                        break;
                    case ItemChoiceType.AllInternal:
                        // AllInternal and True carry their content as a string, written as a
                        // simple value element.
                        if (!(data.D is string))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        ValueWriter.Write(xml, (string)data.D, "AllInternal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                        break;
                    case ItemChoiceType.RecipientIs:
                        if (!(data.D is YRY))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        recipientIsField = FYW.YE("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                        recipientIsField.Write(xml, (YRY)data.D);
                        break;
                    case ItemChoiceType.SenderDepartments:
                        if (!(data.D is ORY))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        sendersDepartmentsField = XYW.YE("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                        sendersDepartmentsField.Write(xml, (ORY)data.D);
                        break;
                    case ItemChoiceType.True:
                        if (!(data.D is string))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        ValueWriter.Write(xml, (string)data.D, "True", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                        break;
                    default:
                        break;
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes an And group. data.D holds the values and data.C holds the element choice for each
    /// one, as parallel arrays matched by index.
    /// </summary>
    internal class BYW : XmlObjectWriter<WRY>
    {
        private BYW andField;

        private FYW recipientIsField;

        private XYW sendersDepartmentsField;

        public BYW(string name, string ns) : base(name, ns) { }

        public static BYW YE(string name, string ns)
        {
            BYW element = XmlWriterCache.Find<BYW>(ns + "/" + name);
            if (element == null)
            {
                element = new BYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, WRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.D != null)
            {
                // The lengths are checked before any child is written. For example, three values
                // with two choices throw here with the element start already written.
                if (data.D.Length != data.C.Length)
                {
                    throw new InvalidOperationException("Element and its metadata element have different lengths.");
                }
                for (var index = 0; index < data.D.Length; index++)
                {
                    // Each index is checked the same way as in the single-choice condition. The
                    // first mismatch throws, and children already written stay in the output.
                    switch (data.C[index])
                    {
                        case ItemsChoiceType3.And:
                            if (!(data.D[index] is WRY))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            // A nested And resolves to the same cached BYW, so the writer calls
                            // itself recursively and depth follows the data.
                            andField = BYW.YE("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                            andField.Write(xml, (WRY)data.D[index]);
                            continue;
                        case ItemsChoiceType3.AllInternal:
                            if (!(data.D[index] is string))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            ValueWriter.Write(xml, (string)data.D[index], "AllInternal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                            continue;
                        case ItemsChoiceType3.RecipientIs:
                            if (!(data.D[index] is YRY))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            recipientIsField = FYW.YE("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                            recipientIsField.Write(xml, (YRY)data.D[index]);
                            continue;
                        case ItemsChoiceType3.SenderDepartments:
                            if (!(data.D[index] is ORY))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            sendersDepartmentsField = XYW.YE("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                            sendersDepartmentsField.Write(xml, (ORY)data.D[index]);
                            continue;
                        case ItemsChoiceType3.True:
                            if (!(data.D[index] is string))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            ValueWriter.Write(xml, (string)data.D[index], "True", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                            continue;
                        // Unknown choices are skipped, and the remaining indexes are still
                        // written.
                        default:
                            continue;
                    }
                }
            }
            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes RecipientIs as one Value element per string, in list order.
    /// </summary>
    internal class FYW : XmlObjectWriter<YRY>
    {
        public FYW(string name, string ns) : base(name, ns) { }

        public static FYW YE(string name, string ns)
        {
            FYW element = XmlWriterCache.Find<FYW>(ns + "/" + name);
            if (element == null)
            {
                element = new FYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, YRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            // A null list writes an empty element. Only items whose exact runtime type is string
            // are written.
            if (data.D != null)
            {
                foreach (string item in data.D)
                {
                    if (item.GetType() == typeof(string))
                    {
                        ValueWriter.Write(xml, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                    }
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes SenderDepartments with the same Value-per-string layout as RecipientIs.
    /// </summary>
    internal class XYW : XmlObjectWriter<ORY>
    {
        public XYW(string name, string ns) : base(name, ns) { }

        public static XYW YE(string name, string ns)
        {
            XYW element = XmlWriterCache.Find<XYW>(ns + "/" + name);
            if (element == null)
            {
                element = new XYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ORY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.D != null)
            {
                foreach (string item in data.D)
                {
                    if (item.GetType() == typeof(string))
                    {
                        ValueWriter.Write(xml, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                    }
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a rule action: its Name from the enum, then one Argument per entry.
    /// </summary>
    internal class MYW : XmlObjectWriter<ARY>
    {
        private DOW argumentField;

        public MYW(string name, string ns) : base(name, ns) { }

        public static MYW YE(string name, string ns)
        {
            MYW element = XmlWriterCache.Find<MYW>(ns + "/" + name);
            if (element == null)
            {
                element = new MYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ARY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, (Enum)data.C, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (data.D != null)
            {
                foreach (TRY item in data.D)
                {
                    // The exact-type comparison writes only items whose runtime type is TRY
                    // itself. Items of a derived type are skipped rather than written.
                    if (item.GetType() == typeof(TRY))
                    {
                        argumentField = DOW.YE("Argument", "http://schemas.microsoft.com/exchange/services/2006/types");
                        argumentField.Write(xml, item);
                    }
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one action argument as a single Value element.
    /// </summary>
    internal class DOW : XmlObjectWriter<TRY>
    {
        public DOW(string name, string ns) : base(name, ns) { }

        public static DOW YE(string name, string ns)
        {
            DOW element = XmlWriterCache.Find<DOW>(ns + "/" + name);
            if (element == null)
            {
                element = new DOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, TRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.D, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes unified-messaging settings: extension data, then UmEnabled, PlayOnPhoneDialString and
    /// PlayOnPhoneEnabled, in that order.
    /// </summary>
    internal class COW : XmlObjectWriter<JRY>
    {
        private SYW extensionDataField;

        public COW(string name, string ns) : base(name, ns)
        {
            extensionDataField = SYW.YE(null, ns);
        }

        public static COW YE(string name, string ns)
        {
            COW element = XmlWriterCache.Find<COW>(ns + "/" + name);
            if (element == null)
            {
                element = new COW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, JRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            extensionDataField.Write(xml, data);

            ValueWriter.Write(xml, data.N, "UmEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.V, "PlayOnPhoneDialString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.Z, "PlayOnPhoneEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes an element with no content for RRY. Only the start and end tags are emitted when a
    /// name is set.
    /// </summary>
    internal class WOW : XmlObjectWriter<RRY>
    {
        public WOW(string name, string ns) : base(name, ns) { }

        public static WOW YE(string name, string ns)
        {
            WOW element = XmlWriterCache.Find<WOW>(ns + "/" + name);
            if (element == null)
            {
                element = new WOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, RRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a response holding the shared item-ids part followed by a ResponseMessages list.
    /// </summary>
    internal class YOW : XmlObjectWriter<QRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private EYW responseMessagesField;

        public YOW(string name, string ns) : base(name, ns)
        {
            // The item-ids part is created without a name, so its content lands directly in this
            // element ahead of the list.
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static YOW YE(string name, string ns)
        {
            YOW element = XmlWriterCache.Find<YOW>(ns + "/" + name);
            if (element == null)
            {
                element = new YOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, QRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.SW != null)
            {
                // The response list lives in the messages namespace with the fixed "m" prefix,
                // while its items come from the messages-namespace EYW writer.
                xml.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (IJY item in data.SW)
                {
                    responseMessagesField = EYW.YE("" , "http://schemas.microsoft.com/exchange/services/2006/messages");
                    responseMessagesField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a response with the shared item-ids part and then UpdatedItemIds. The wrapper is in
    /// the messages namespace, and each ItemId is in the types namespace.
    /// </summary>
    internal class OOW : XmlObjectWriter<KRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private ItemIdXmlWriter itemIdField;

        public OOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static OOW YE(string name, string ns)
        {
            OOW element = XmlWriterCache.Find<OOW>(ns + "/" + name);
            if (element == null)
            {
                element = new OOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, KRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.VW != null)
            {
                xml.WriteStartElement("m", "UpdatedItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (MXW item in data.VW)
                {
                    itemIdField = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                    itemIdField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a reminders response: the item-ids part, then a Reminders wrapper of Reminder
    /// elements.
    /// </summary>
    internal class AOW : XmlObjectWriter<URY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private TOW remindersField;

        public AOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static AOW YE(string name, string ns)
        {
            AOW element = XmlWriterCache.Find<AOW>(ns + "/" + name);
            if (element == null)
            {
                element = new AOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, URY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.ZW != null)
            {
                xml.WriteStartElement("m", "Reminders", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (GRY item in data.ZW)
                {
                    remindersField = TOW.YE("Reminder", "http://schemas.microsoft.com/exchange/services/2006/types");
                    remindersField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one reminder. Subject, Location, ReminderTime, StartDate and EndDate come first, then
    /// the item ids, ReminderGroup and UID, in that order.
    /// </summary>
    internal class TOW : XmlObjectWriter<GRY>
    {
        private ItemIdXmlWriter itemIdField;

        public TOW(string name, string ns) : base(name, ns) { }

        public static TOW YE(string name, string ns)
        {
            TOW element = XmlWriterCache.Find<TOW>(ns + "/" + name);
            if (element == null)
            {
                element = new TOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.D, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.C, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.O, "ReminderTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.A, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.T, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // ItemId and RecurringMasterItemId share one writer field, but each lookup returns the
            // writer cached for its own element name.
            if (data.J != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.J);
            }

            if (data.R != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.R);
            }

            // ReminderGroup is written only when data.U is set, so an unset flag omits it instead
            // of writing the enum's default member.
            if (data.U)
            {
                ValueWriter.Write(xml, (Enum)data.Q, "ReminderGroup", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }

            ValueWriter.Write(xml, data.L, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a rooms response: the item-ids part, then a Rooms wrapper with one Room per entry.
    /// </summary>
    internal class JOW : XmlObjectWriter<LRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private QOW roomsField;

        public JOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static JOW YE(string name, string ns)
        {
            JOW element = XmlWriterCache.Find<JOW>(ns + "/" + name);
            if (element == null)
            {
                element = new JOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, LRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.HW != null)
            {
                xml.WriteStartElement("m", "Rooms", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ERY item in data.HW)
                {
                    roomsField = QOW.YE("Room", "http://schemas.microsoft.com/exchange/services/2006/types");
                    roomsField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a room id. The Id child appears only when data.D is not null.
    /// </summary>
    internal class ROW : XmlObjectWriter<NRY>
    {
        private EmailAddressXmlWriter idField;

        public ROW(string name, string ns) : base(name, ns) { }

        public static ROW YE(string name, string ns)
        {
            ROW element = XmlWriterCache.Find<ROW>(ns + "/" + name);
            if (element == null)
            {
                element = new ROW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, NRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.D != null)
            {
                idField = EmailAddressXmlWriter.GetWriter("Id", "http://schemas.microsoft.com/exchange/services/2006/types");
                idField.Write(xml, data.D);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one Room element. Its id part is unnamed, so the Id child sits directly inside Room.
    /// </summary>
    internal class QOW : XmlObjectWriter<ERY>
    {
        private ROW roomIdField;

        public QOW(string name, string ns) : base(name, ns)
        {
            roomIdField = ROW.YE(null, ns);
        }

        public static QOW YE(string name, string ns)
        {
            QOW element = XmlWriterCache.Find<QOW>(ns + "/" + name);
            if (element == null)
            {
                element = new QOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ERY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            roomIdField.Write(xml, data);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a room-lists response. Each list entry is written as an Address element in the types
    /// namespace.
    /// </summary>
    internal class KOW : XmlObjectWriter<SRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private EmailAddressXmlWriter roomListsField;

        public KOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static KOW YE(string name, string ns)
        {
            KOW element = XmlWriterCache.Find<KOW>(ns + "/" + name);
            if (element == null)
            {
                element = new KOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, SRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.PW != null)
            {
                xml.WriteStartElement("m", "RoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (BDY item in data.PW)
                {
                    roomListsField = EmailAddressXmlWriter.GetWriter("Address", "http://schemas.microsoft.com/exchange/services/2006/types");
                    roomListsField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a response that carries only the shared item-ids part inside its own element.
    /// </summary>
    internal class UOW : XmlObjectWriter<VRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public UOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static UOW YE(string name, string ns)
        {
            UOW element = XmlWriterCache.Find<UOW>(ns + "/" + name);
            if (element == null)
            {
                element = new UOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, VRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a response that carries only the shared item-ids part inside its own element.
    /// </summary>
    internal class GOW : XmlObjectWriter<ZRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public GOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GOW YE(string name, string ns)
        {
            GOW element = XmlWriterCache.Find<GOW>(ns + "/" + name);
            if (element == null)
            {
                element = new GOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ZRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a user-configuration response: the item-ids part, then UserConfiguration when
    /// present.
    /// </summary>
    internal class LOW : XmlObjectWriter<HRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private NOW userConfigurationField;

        public LOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static LOW YE(string name, string ns)
        {
            LOW element = XmlWriterCache.Find<LOW>(ns + "/" + name);
            if (element == null)
            {
                element = new LOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, HRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.IW != null)
            {
                userConfigurationField = NOW.YE("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
                userConfigurationField.Write(xml, data.IW);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a user configuration in this order: UserConfigurationName, ItemId, Dictionary,
    /// XmlData, BinaryData.
    /// </summary>
    internal class NOW : XmlObjectWriter<PRY>
    {
        private JYW userConfigurationNameField;

        private ItemIdXmlWriter itemIdField;

        private EOW dictionaryField;

        public NOW(string name, string ns) : base(name, ns) { }

        public static NOW YE(string name, string ns)
        {
            NOW element = XmlWriterCache.Find<NOW>(ns + "/" + name);
            if (element == null)
            {
                element = new NOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, PRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.D != null)
            {
                userConfigurationNameField = JYW.YE("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/types");
                userConfigurationNameField.Write(xml, data.D);
            }

            if (data.C != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.C);
            }

            // A null dictionary omits the element, and an empty one writes an empty Dictionary
            // element.
            if (data.O != null)
            {
                xml.WriteStartElement("t", "Dictionary", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (IRY item in data.O)
                {
                    dictionaryField = EOW.YE("DictionaryEntry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dictionaryField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            ValueWriter.Write(xml, data.A, "XmlData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.T, "BinaryData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one dictionary entry: DictionaryKey, then DictionaryValue.
    /// </summary>
    internal class EOW : XmlObjectWriter<IRY>
    {
        private SOW dictionaryKeyField;

        public EOW(string name, string ns) : base(name, ns) { }

        public static EOW YE(string name, string ns)
        {
            EOW element = XmlWriterCache.Find<EOW>(ns + "/" + name);
            if (element == null)
            {
                element = new EOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, IRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.D != null)
            {
                dictionaryKeyField = SOW.YE("DictionaryKey", "http://schemas.microsoft.com/exchange/services/2006/types");
                dictionaryKeyField.Write(xml, data.D);
            }

            if (data.C != null)
            {
                // DictionaryValue is written only when the value's exact runtime type is BRY.
                // Instances of derived types are left out.
                if (data.C.GetType() == typeof(BRY))
                {
                    // The key field is reused here, and the lookup by the different name returns
                    // the DictionaryValue writer.
                    dictionaryKeyField = SOW.YE("DictionaryValue", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dictionaryKeyField.Write(xml, data.C);
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a dictionary key or value: its Type enum, then one Value element per string.
    /// </summary>
    internal class SOW : XmlObjectWriter<BRY>
    {
        public SOW(string name, string ns) : base(name, ns) { }

        public static SOW YE(string name, string ns)
        {
            SOW element = XmlWriterCache.Find<SOW>(ns + "/" + name);
            if (element == null)
            {
                element = new SOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, BRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, (Enum)data.D, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (data.C != null)
            {
                foreach (string item in data.C)
                {
                    if (item.GetType() == typeof(string))
                    {
                        ValueWriter.Write(xml, item, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                    }
                }
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a sharing response: the item-ids part, then SharingFolderId in the messages namespace
    /// when it is not null.
    /// </summary>
    internal class VOW : XmlObjectWriter<FRY>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private HBC sharingFolderIdField;

        public VOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static VOW YE(string name, string ns)
        {
            VOW element = XmlWriterCache.Find<VOW>(ns + "/" + name);
            if (element == null)
            {
                element = new VOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, FRY data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.BW != null)
            {
                sharingFolderIdField = HBC.YE("SharingFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                sharingFolderIdField.Write(xml, data.BW);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }
}
