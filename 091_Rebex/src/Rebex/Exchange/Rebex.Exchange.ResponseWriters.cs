using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writer for an element whose content is always empty. With a null name it writes nothing at
    /// all, so the writers that nest it emit no extra markup for it.
    /// </summary>
    internal class SYW : XmlObjectWriter<ServiceConfiguration>
    {
        public SYW(string name, string ns) : base(name, ns) { }

        /// <summary>
        /// Returns the writer cached under "namespace/name", creating and registering it on first
        /// use. Later calls with the same pair get the same instance. A null name concatenates as
        /// empty, so every unnamed writer in a namespace shares the key "ns/".
        /// </summary>
        public static SYW GetWriter(string name, string ns)
        {
            SYW element = XmlWriterCache.Find<SYW>(ns + "/" + name);
            if (element == null)
            {
                element = new SYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ServiceConfiguration data)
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
    internal class VYW : XmlObjectWriter<MailTipsConfiguration>
    {
        private SYW extensionDataField;

        private ZYW internalDomainsField;

        public VYW(string name, string ns) : base(name, ns)
        {
            // Built with a null name, so the extension-data part adds no wrapper inside this
            // element. It is fetched once per namespace and kept for the life of this cached
            // writer.
            extensionDataField = SYW.GetWriter(null, ns);
        }

        public static VYW GetWriter(string name, string ns)
        {
            VYW element = XmlWriterCache.Find<VYW>(ns + "/" + name);
            if (element == null)
            {
                element = new VYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, MailTipsConfiguration data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            // The extension data must come first, before any named child element.
            extensionDataField.Write(xml, data);

            ValueWriter.Write(xml, data.MailTipsEnabled, "MailTipsEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.MaxRecipientsPerGetMailTipsRequest, "MaxRecipientsPerGetMailTipsRequest", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.MaxMessageSize, "MaxMessageSize", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.LargeAudienceThreshold, "LargeAudienceThreshold", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.ShowExternalRecipientCount, "ShowExternalRecipientCount", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // A null list omits InternalDomains entirely. An empty, non-null list still writes an
            // empty InternalDomains element.
            if (data.InternalDomains != null)
            {
                // The wrapper uses the fixed "t" prefix, while the element's own start tag takes
                // its prefix from XmlNamespacePrefixes.GetPrefix.
                xml.WriteStartElement("t", "InternalDomains", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (SmtpDomain item in data.InternalDomains)
                {
                    // The lookup returns the cached writer after the first call, so repeating it
                    // on every item creates no new writer.
                    internalDomainsField = ZYW.GetWriter("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
                    internalDomainsField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            ValueWriter.Write(xml, data.PolicyTipsEnabled, "PolicyTipsEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.LargeAudienceCap, "LargeAudienceCap", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes one domain entry: its Name, then IncludeSubdomains.
    /// </summary>
    internal class ZYW : XmlObjectWriter<SmtpDomain>
    {
        public ZYW(string name, string ns) : base(name, ns) { }

        public static ZYW GetWriter(string name, string ns)
        {
            ZYW element = XmlWriterCache.Find<ZYW>(ns + "/" + name);
            if (element == null)
            {
                element = new ZYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, SmtpDomain data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // IncludeSubdomains is written only when data.O is set, so a false flag leaves the
            // element out rather than writing a default value.
            if (data.IncludeSubdomainsSpecified)
            {
                ValueWriter.Write(xml, data.IncludeSubdomains, "IncludeSubdomains", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);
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
    internal class HYW : XmlObjectWriter<ProtectionRulesConfiguration>
    {
        private SYW extensionDataField;

        private PYW rulesField;

        private ZYW internalDomainsField;

        public HYW(string name, string ns) : base(name, ns)
        {
            extensionDataField = SYW.GetWriter(null, ns);
        }

        public static HYW GetWriter(string name, string ns)
        {
            HYW element = XmlWriterCache.Find<HYW>(ns + "/" + name);
            if (element == null)
            {
                element = new HYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRulesConfiguration data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            extensionDataField.Write(xml, data);

            ValueWriter.Write(xml, data.RefreshInterval, "RefreshInterval", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            // As with InternalDomains, null omits the Rules wrapper, and an empty list writes it
            // empty.
            if (data.Rules != null)
            {
                xml.WriteStartElement("t", "Rules", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (ProtectionRule item in data.Rules)
                {
                    rulesField = PYW.GetWriter("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
                    rulesField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (data.InternalDomains != null)
            {
                xml.WriteStartElement("t", "InternalDomains", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (SmtpDomain item in data.InternalDomains)
                {
                    internalDomainsField = ZYW.GetWriter("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class PYW : XmlObjectWriter<ProtectionRule>
    {
        private IYW conditionField;

        private MYW actionField;

        public PYW(string name, string ns) : base(name, ns) { }

        public static PYW GetWriter(string name, string ns)
        {
            PYW element = XmlWriterCache.Find<PYW>(ns + "/" + name);
            if (element == null)
            {
                element = new PYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRule data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            ValueWriter.Write(xml, data.UserOverridable, "UserOverridable", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            ValueWriter.Write(xml, data.Priority, "Priority", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (data.Condition != null)
            {
                conditionField = IYW.GetWriter("Condition", "http://schemas.microsoft.com/exchange/services/2006/types");
                conditionField.Write(xml, data.Condition);
            }

            if (data.Action != null)
            {
                actionField = MYW.GetWriter("Action", "http://schemas.microsoft.com/exchange/services/2006/types");
                actionField.Write(xml, data.Action);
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
    internal class IYW : XmlObjectWriter<ProtectionRuleCondition>
    {
        private XYW sendersDepartmentsField;

        private BYW andField;

        private FYW recipientIsField;

        public IYW(string name, string ns) : base(name, ns) { }

        public static IYW GetWriter(string name, string ns)
        {
            IYW element = XmlWriterCache.Find<IYW>(ns + "/" + name);
            if (element == null)
            {
                element = new IYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleCondition data)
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
                        // And takes a nested ProtectionRuleAnd list. Its writer recurses through BYW for deeper
                        // And groups.
                        if (!(data.D is ProtectionRuleAnd))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        andField = BYW.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        andField.Write(xml, (ProtectionRuleAnd)data.D);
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
                        if (!(data.D is ProtectionRuleRecipientIs))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        recipientIsField = FYW.GetWriter("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                        recipientIsField.Write(xml, (ProtectionRuleRecipientIs)data.D);
                        break;
                    case ItemChoiceType.SenderDepartments:
                        if (!(data.D is ProtectionRuleSenderDepartments))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        sendersDepartmentsField = XYW.GetWriter("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                        sendersDepartmentsField.Write(xml, (ProtectionRuleSenderDepartments)data.D);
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
    internal class BYW : XmlObjectWriter<ProtectionRuleAnd>
    {
        private BYW andField;

        private FYW recipientIsField;

        private XYW sendersDepartmentsField;

        public BYW(string name, string ns) : base(name, ns) { }

        public static BYW GetWriter(string name, string ns)
        {
            BYW element = XmlWriterCache.Find<BYW>(ns + "/" + name);
            if (element == null)
            {
                element = new BYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleAnd data)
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
                            if (!(data.D[index] is ProtectionRuleAnd))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            // A nested And resolves to the same cached BYW, so the writer calls
                            // itself recursively and depth follows the data.
                            andField = BYW.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                            andField.Write(xml, (ProtectionRuleAnd)data.D[index]);
                            continue;
                        case ItemsChoiceType3.AllInternal:
                            if (!(data.D[index] is string))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            ValueWriter.Write(xml, (string)data.D[index], "AllInternal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                            continue;
                        case ItemsChoiceType3.RecipientIs:
                            if (!(data.D[index] is ProtectionRuleRecipientIs))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            recipientIsField = FYW.GetWriter("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                            recipientIsField.Write(xml, (ProtectionRuleRecipientIs)data.D[index]);
                            continue;
                        case ItemsChoiceType3.SenderDepartments:
                            if (!(data.D[index] is ProtectionRuleSenderDepartments))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            sendersDepartmentsField = XYW.GetWriter("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                            sendersDepartmentsField.Write(xml, (ProtectionRuleSenderDepartments)data.D[index]);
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
    internal class FYW : XmlObjectWriter<ProtectionRuleRecipientIs>
    {
        public FYW(string name, string ns) : base(name, ns) { }

        public static FYW GetWriter(string name, string ns)
        {
            FYW element = XmlWriterCache.Find<FYW>(ns + "/" + name);
            if (element == null)
            {
                element = new FYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleRecipientIs data)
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
    internal class XYW : XmlObjectWriter<ProtectionRuleSenderDepartments>
    {
        public XYW(string name, string ns) : base(name, ns) { }

        public static XYW GetWriter(string name, string ns)
        {
            XYW element = XmlWriterCache.Find<XYW>(ns + "/" + name);
            if (element == null)
            {
                element = new XYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleSenderDepartments data)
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
    internal class MYW : XmlObjectWriter<ProtectionRuleAction>
    {
        private DOW argumentField;

        public MYW(string name, string ns) : base(name, ns) { }

        public static MYW GetWriter(string name, string ns)
        {
            MYW element = XmlWriterCache.Find<MYW>(ns + "/" + name);
            if (element == null)
            {
                element = new MYW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleAction data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Name, "Name", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

            if (data.D != null)
            {
                foreach (ProtectionRuleArgument item in data.D)
                {
                    // The exact-type comparison writes only items whose runtime type is ProtectionRuleArgument
                    // itself. Items of a derived type are skipped rather than written.
                    if (item.GetType() == typeof(ProtectionRuleArgument))
                    {
                        argumentField = DOW.GetWriter("Argument", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class DOW : XmlObjectWriter<ProtectionRuleArgument>
    {
        public DOW(string name, string ns) : base(name, ns) { }

        public static DOW GetWriter(string name, string ns)
        {
            DOW element = XmlWriterCache.Find<DOW>(ns + "/" + name);
            if (element == null)
            {
                element = new DOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, ProtectionRuleArgument data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Value, "Value", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Attribute);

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
            extensionDataField = SYW.GetWriter(null, ns);
        }

        public static COW GetWriter(string name, string ns)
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

            ValueWriter.Write(xml, data.UmEnabled, "UmEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.PlayOnPhoneDialString, "PlayOnPhoneDialString", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.PlayOnPhoneEnabled, "PlayOnPhoneEnabled", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes an element with no content for PolicyNudgeRulesConfiguration. Only the start and end tags are emitted when a
    /// name is set.
    /// </summary>
    internal class WOW : XmlObjectWriter<PolicyNudgeRulesConfiguration>
    {
        public WOW(string name, string ns) : base(name, ns) { }

        public static WOW GetWriter(string name, string ns)
        {
            WOW element = XmlWriterCache.Find<WOW>(ns + "/" + name);
            if (element == null)
            {
                element = new WOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, PolicyNudgeRulesConfiguration data)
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
    internal class YOW : XmlObjectWriter<GetServiceConfigurationResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private EYW responseMessagesField;

        public YOW(string name, string ns) : base(name, ns)
        {
            // The item-ids part is created without a name, so its content lands directly in this
            // element ahead of the list.
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static YOW GetWriter(string name, string ns)
        {
            YOW element = XmlWriterCache.Find<YOW>(ns + "/" + name);
            if (element == null)
            {
                element = new YOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetServiceConfigurationResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.ResponseMessages != null)
            {
                // The response list lives in the messages namespace with the fixed "m" prefix,
                // while its items come from the messages-namespace EYW writer.
                xml.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ServiceConfigurationResponseMessage item in data.ResponseMessages)
                {
                    responseMessagesField = EYW.GetWriter("" , "http://schemas.microsoft.com/exchange/services/2006/messages");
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
    internal class OOW : XmlObjectWriter<PerformReminderActionResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private ItemIdXmlWriter itemIdField;

        public OOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static OOW GetWriter(string name, string ns)
        {
            OOW element = XmlWriterCache.Find<OOW>(ns + "/" + name);
            if (element == null)
            {
                element = new OOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, PerformReminderActionResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.UpdatedItemIds != null)
            {
                xml.WriteStartElement("m", "UpdatedItemIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ItemId item in data.UpdatedItemIds)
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
    internal class AOW : XmlObjectWriter<GetRemindersResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private TOW remindersField;

        public AOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static AOW GetWriter(string name, string ns)
        {
            AOW element = XmlWriterCache.Find<AOW>(ns + "/" + name);
            if (element == null)
            {
                element = new AOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetRemindersResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.Reminders != null)
            {
                xml.WriteStartElement("m", "Reminders", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (Reminder item in data.Reminders)
                {
                    remindersField = TOW.GetWriter("Reminder", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class TOW : XmlObjectWriter<Reminder>
    {
        private ItemIdXmlWriter itemIdField;

        public TOW(string name, string ns) : base(name, ns) { }

        public static TOW GetWriter(string name, string ns)
        {
            TOW element = XmlWriterCache.Find<TOW>(ns + "/" + name);
            if (element == null)
            {
                element = new TOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, Reminder data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Subject, "Subject", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.Location, "Location", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.ReminderTime, "ReminderTime", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.StartDate, "StartDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.EndDate, "EndDate", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            // ItemId and RecurringMasterItemId share one writer field, but each lookup returns the
            // writer cached for its own element name.
            if (data.ItemId != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.ItemId);
            }

            if (data.RecurringMasterItemId != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("RecurringMasterItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.RecurringMasterItemId);
            }

            // ReminderGroup is written only when data.U is set, so an unset flag omits it instead
            // of writing the enum's default member.
            if (data.ReminderGroupSpecified)
            {
                ValueWriter.Write(xml, data.ReminderGroup, "ReminderGroup", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
            }

            ValueWriter.Write(xml, data.UID, "UID", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a rooms response: the item-ids part, then a Rooms wrapper with one Room per entry.
    /// </summary>
    internal class JOW : XmlObjectWriter<GetRoomsResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private QOW roomsField;

        public JOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static JOW GetWriter(string name, string ns)
        {
            JOW element = XmlWriterCache.Find<JOW>(ns + "/" + name);
            if (element == null)
            {
                element = new JOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetRoomsResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.Rooms != null)
            {
                xml.WriteStartElement("m", "Rooms", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ERY item in data.Rooms)
                {
                    roomsField = QOW.GetWriter("Room", "http://schemas.microsoft.com/exchange/services/2006/types");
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

        public static ROW GetWriter(string name, string ns)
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

            if (data.Id != null)
            {
                idField = EmailAddressXmlWriter.GetWriter("Id", "http://schemas.microsoft.com/exchange/services/2006/types");
                idField.Write(xml, data.Id);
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
            roomIdField = ROW.GetWriter(null, ns);
        }

        public static QOW GetWriter(string name, string ns)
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
    internal class KOW : XmlObjectWriter<GetRoomListsResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private EmailAddressXmlWriter roomListsField;

        public KOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static KOW GetWriter(string name, string ns)
        {
            KOW element = XmlWriterCache.Find<KOW>(ns + "/" + name);
            if (element == null)
            {
                element = new KOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetRoomListsResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.RoomLists != null)
            {
                xml.WriteStartElement("m", "RoomLists", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (BDY item in data.RoomLists)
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
    internal class UOW : XmlObjectWriter<UnpinTeamMailboxResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public UOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static UOW GetWriter(string name, string ns)
        {
            UOW element = XmlWriterCache.Find<UOW>(ns + "/" + name);
            if (element == null)
            {
                element = new UOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, UnpinTeamMailboxResponse data)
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
    internal class GOW : XmlObjectWriter<SetTeamMailboxResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public GOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GOW GetWriter(string name, string ns)
        {
            GOW element = XmlWriterCache.Find<GOW>(ns + "/" + name);
            if (element == null)
            {
                element = new GOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, SetTeamMailboxResponse data)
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

        public static LOW GetWriter(string name, string ns)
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

            if (data.UserConfiguration != null)
            {
                userConfigurationField = NOW.GetWriter("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
                userConfigurationField.Write(xml, data.UserConfiguration);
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

        public static NOW GetWriter(string name, string ns)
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

            if (data.UserConfigurationName != null)
            {
                userConfigurationNameField = JYW.GetWriter("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/types");
                userConfigurationNameField.Write(xml, data.UserConfigurationName);
            }

            if (data.ItemId != null)
            {
                itemIdField = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
                itemIdField.Write(xml, data.ItemId);
            }

            // A null dictionary omits the element, and an empty one writes an empty Dictionary
            // element.
            if (data.Dictionary != null)
            {
                xml.WriteStartElement("t", "Dictionary", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (IRY item in data.Dictionary)
                {
                    dictionaryField = EOW.GetWriter("DictionaryEntry", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dictionaryField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            ValueWriter.Write(xml, data.XmlData, "XmlData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            ValueWriter.Write(xml, data.BinaryData, "BinaryData", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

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

        public static EOW GetWriter(string name, string ns)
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

            if (data.DictionaryKey != null)
            {
                dictionaryKeyField = SOW.GetWriter("DictionaryKey", "http://schemas.microsoft.com/exchange/services/2006/types");
                dictionaryKeyField.Write(xml, data.DictionaryKey);
            }

            if (data.C != null)
            {
                // DictionaryValue is written only when the value's exact runtime type is BRY.
                // Instances of derived types are left out.
                if (data.C.GetType() == typeof(BRY))
                {
                    // The key field is reused here, and the lookup by the different name returns
                    // the DictionaryValue writer.
                    dictionaryKeyField = SOW.GetWriter("DictionaryValue", "http://schemas.microsoft.com/exchange/services/2006/types");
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

        public static SOW GetWriter(string name, string ns)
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

            ValueWriter.Write(xml, data.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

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
    internal class VOW : XmlObjectWriter<GetSharingFolderResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private HBC sharingFolderIdField;

        public VOW(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static VOW GetWriter(string name, string ns)
        {
            VOW element = XmlWriterCache.Find<VOW>(ns + "/" + name);
            if (element == null)
            {
                element = new VOW(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetSharingFolderResponse data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.SharingFolderId != null)
            {
                sharingFolderIdField = HBC.GetWriter("SharingFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                sharingFolderIdField.Write(xml, data.SharingFolderId);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }
}
