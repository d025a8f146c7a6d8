using System;
using System.Xml;

namespace Rebex.Exchange
{
    /// <summary>
    /// Writer for an element whose content is always empty. With a null name it writes nothing at
    /// all, so the writers that nest it emit no extra markup for it.
    /// </summary>
    internal class ServiceConfigurationXmlWriter : XmlObjectWriter<ServiceConfiguration>
    {
        public ServiceConfigurationXmlWriter(string name, string ns) : base(name, ns) { }

        /// <summary>
        /// Returns the writer cached under "namespace/name", creating and registering it on first
        /// use. Later calls with the same pair get the same instance. A null name concatenates as
        /// empty, so every unnamed writer in a namespace shares the key "ns/".
        /// </summary>
        public static ServiceConfigurationXmlWriter GetWriter(string name, string ns)
        {
            ServiceConfigurationXmlWriter element = XmlWriterCache.Find<ServiceConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ServiceConfigurationXmlWriter(name, ns);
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
    internal class MailTipsConfigurationXmlWriter : XmlObjectWriter<MailTipsConfiguration>
    {
        private ServiceConfigurationXmlWriter extensionDataField;

        private SmtpDomainXmlWriter internalDomainsField;

        public MailTipsConfigurationXmlWriter(string name, string ns) : base(name, ns)
        {
            // Built with a null name, so the extension-data part adds no wrapper inside this
            // element. It is fetched once per namespace and kept for the life of this cached
            // writer.
            extensionDataField = ServiceConfigurationXmlWriter.GetWriter(null, ns);
        }

        public static MailTipsConfigurationXmlWriter GetWriter(string name, string ns)
        {
            MailTipsConfigurationXmlWriter element = XmlWriterCache.Find<MailTipsConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new MailTipsConfigurationXmlWriter(name, ns);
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
                    internalDomainsField = SmtpDomainXmlWriter.GetWriter("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class SmtpDomainXmlWriter : XmlObjectWriter<SmtpDomain>
    {
        public SmtpDomainXmlWriter(string name, string ns) : base(name, ns) { }

        public static SmtpDomainXmlWriter GetWriter(string name, string ns)
        {
            SmtpDomainXmlWriter element = XmlWriterCache.Find<SmtpDomainXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new SmtpDomainXmlWriter(name, ns);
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
    internal class ProtectionRulesConfigurationXmlWriter : XmlObjectWriter<ProtectionRulesConfiguration>
    {
        private ServiceConfigurationXmlWriter extensionDataField;

        private ProtectionRuleXmlWriter rulesField;

        private SmtpDomainXmlWriter internalDomainsField;

        public ProtectionRulesConfigurationXmlWriter(string name, string ns) : base(name, ns)
        {
            extensionDataField = ServiceConfigurationXmlWriter.GetWriter(null, ns);
        }

        public static ProtectionRulesConfigurationXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRulesConfigurationXmlWriter element = XmlWriterCache.Find<ProtectionRulesConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRulesConfigurationXmlWriter(name, ns);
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
                    rulesField = ProtectionRuleXmlWriter.GetWriter("Rule", "http://schemas.microsoft.com/exchange/services/2006/types");
                    rulesField.Write(xml, item);
                }

                xml.WriteEndElement();
            }

            if (data.InternalDomains != null)
            {
                xml.WriteStartElement("t", "InternalDomains", "http://schemas.microsoft.com/exchange/services/2006/types");
                foreach (SmtpDomain item in data.InternalDomains)
                {
                    internalDomainsField = SmtpDomainXmlWriter.GetWriter("Domain", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class ProtectionRuleXmlWriter : XmlObjectWriter<ProtectionRule>
    {
        private ProtectionRuleConditionXmlWriter conditionField;

        private ProtectionRuleActionXmlWriter actionField;

        public ProtectionRuleXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleXmlWriter element = XmlWriterCache.Find<ProtectionRuleXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleXmlWriter(name, ns);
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
                conditionField = ProtectionRuleConditionXmlWriter.GetWriter("Condition", "http://schemas.microsoft.com/exchange/services/2006/types");
                conditionField.Write(xml, data.Condition);
            }

            if (data.Action != null)
            {
                actionField = ProtectionRuleActionXmlWriter.GetWriter("Action", "http://schemas.microsoft.com/exchange/services/2006/types");
                actionField.Write(xml, data.Action);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }

    /// <summary>
    /// Writes a condition holding a single choice. data.ItemElementName names which element to emit, and data.Item
    /// must hold the matching .NET type.
    /// </summary>
    internal class ProtectionRuleConditionXmlWriter : XmlObjectWriter<ProtectionRuleCondition>
    {
        private ProtectionRuleSenderDepartmentsXmlWriter sendersDepartmentsField;

        private ProtectionRuleAndXmlWriter andField;

        private ProtectionRuleRecipientIsXmlWriter recipientIsField;

        public ProtectionRuleConditionXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleConditionXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleConditionXmlWriter element = XmlWriterCache.Find<ProtectionRuleConditionXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleConditionXmlWriter(name, ns);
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
            if (data.Item != null)
            {
                // A mismatch between the choice name and the value type throws after the start tag
                // has been written, which leaves the XmlWriter with an open element. A choice not
                // listed below writes nothing inside the element.
                switch (data.ItemElementName)
                {
                    case ItemChoiceType.And:
                        // And takes a nested ProtectionRuleAnd list. Its writer recurses through ProtectionRuleAndXmlWriter for deeper
                        // And groups.
                        if (!(data.Item is ProtectionRuleAnd))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        andField = ProtectionRuleAndXmlWriter.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                        andField.Write(xml, (ProtectionRuleAnd)data.Item);
                        break;
                    case ItemChoiceType.AllInternal:
                        // AllInternal and True carry their content as a string, written as a
                        // simple value element.
                        if (!(data.Item is string))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        ValueWriter.Write(xml, (string)data.Item, "AllInternal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                        break;
                    case ItemChoiceType.RecipientIs:
                        if (!(data.Item is ProtectionRuleRecipientIs))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        recipientIsField = ProtectionRuleRecipientIsXmlWriter.GetWriter("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                        recipientIsField.Write(xml, (ProtectionRuleRecipientIs)data.Item);
                        break;
                    case ItemChoiceType.SenderDepartments:
                        if (!(data.Item is ProtectionRuleSenderDepartments))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        sendersDepartmentsField = ProtectionRuleSenderDepartmentsXmlWriter.GetWriter("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                        sendersDepartmentsField.Write(xml, (ProtectionRuleSenderDepartments)data.Item);
                        break;
                    case ItemChoiceType.True:
                        if (!(data.Item is string))
                        {
                            throw new InvalidOperationException("Element name does not match its type.");
                        }
                        ValueWriter.Write(xml, (string)data.Item, "True", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
    /// Writes an And group. data.Items holds the values and data.ItemsElementName holds the element choice for each
    /// one, as parallel arrays matched by index.
    /// </summary>
    internal class ProtectionRuleAndXmlWriter : XmlObjectWriter<ProtectionRuleAnd>
    {
        private ProtectionRuleAndXmlWriter andField;

        private ProtectionRuleRecipientIsXmlWriter recipientIsField;

        private ProtectionRuleSenderDepartmentsXmlWriter sendersDepartmentsField;

        public ProtectionRuleAndXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleAndXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleAndXmlWriter element = XmlWriterCache.Find<ProtectionRuleAndXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleAndXmlWriter(name, ns);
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

            if (data.Items != null)
            {
                // The lengths are checked before any child is written. For example, three values
                // with two choices throw here with the element start already written.
                if (data.Items.Length != data.ItemsElementName.Length)
                {
                    throw new InvalidOperationException("Element and its metadata element have different lengths.");
                }
                for (var index = 0; index < data.Items.Length; index++)
                {
                    // Each index is checked the same way as in the single-choice condition. The
                    // first mismatch throws, and children already written stay in the output.
                    switch (data.ItemsElementName[index])
                    {
                        case ItemsChoiceType3.And:
                            if (!(data.Items[index] is ProtectionRuleAnd))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            // A nested And resolves to the same cached ProtectionRuleAndXmlWriter, so the writer calls
                            // itself recursively and depth follows the data.
                            andField = ProtectionRuleAndXmlWriter.GetWriter("And", "http://schemas.microsoft.com/exchange/services/2006/types");
                            andField.Write(xml, (ProtectionRuleAnd)data.Items[index]);
                            continue;
                        case ItemsChoiceType3.AllInternal:
                            if (!(data.Items[index] is string))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            ValueWriter.Write(xml, (string)data.Items[index], "AllInternal", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
                            continue;
                        case ItemsChoiceType3.RecipientIs:
                            if (!(data.Items[index] is ProtectionRuleRecipientIs))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            recipientIsField = ProtectionRuleRecipientIsXmlWriter.GetWriter("RecipientIs", "http://schemas.microsoft.com/exchange/services/2006/types");
                            recipientIsField.Write(xml, (ProtectionRuleRecipientIs)data.Items[index]);
                            continue;
                        case ItemsChoiceType3.SenderDepartments:
                            if (!(data.Items[index] is ProtectionRuleSenderDepartments))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            sendersDepartmentsField = ProtectionRuleSenderDepartmentsXmlWriter.GetWriter("SenderDepartments", "http://schemas.microsoft.com/exchange/services/2006/types");
                            sendersDepartmentsField.Write(xml, (ProtectionRuleSenderDepartments)data.Items[index]);
                            continue;
                        case ItemsChoiceType3.True:
                            if (!(data.Items[index] is string))
                            {
                                throw new InvalidOperationException("Element name does not match its type.");
                            }
                            ValueWriter.Write(xml, (string)data.Items[index], "True", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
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
    internal class ProtectionRuleRecipientIsXmlWriter : XmlObjectWriter<ProtectionRuleRecipientIs>
    {
        public ProtectionRuleRecipientIsXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleRecipientIsXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleRecipientIsXmlWriter element = XmlWriterCache.Find<ProtectionRuleRecipientIsXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleRecipientIsXmlWriter(name, ns);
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
            if (data.Value != null)
            {
                foreach (string item in data.Value)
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
    internal class ProtectionRuleSenderDepartmentsXmlWriter : XmlObjectWriter<ProtectionRuleSenderDepartments>
    {
        public ProtectionRuleSenderDepartmentsXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleSenderDepartmentsXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleSenderDepartmentsXmlWriter element = XmlWriterCache.Find<ProtectionRuleSenderDepartmentsXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleSenderDepartmentsXmlWriter(name, ns);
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

            if (data.Value != null)
            {
                foreach (string item in data.Value)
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
    internal class ProtectionRuleActionXmlWriter : XmlObjectWriter<ProtectionRuleAction>
    {
        private ProtectionRuleArgumentXmlWriter argumentField;

        public ProtectionRuleActionXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleActionXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleActionXmlWriter element = XmlWriterCache.Find<ProtectionRuleActionXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleActionXmlWriter(name, ns);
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

            if (data.Argument != null)
            {
                foreach (ProtectionRuleArgument item in data.Argument)
                {
                    // The exact-type comparison writes only items whose runtime type is ProtectionRuleArgument
                    // itself. Items of a derived type are skipped rather than written.
                    if (item.GetType() == typeof(ProtectionRuleArgument))
                    {
                        argumentField = ProtectionRuleArgumentXmlWriter.GetWriter("Argument", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class ProtectionRuleArgumentXmlWriter : XmlObjectWriter<ProtectionRuleArgument>
    {
        public ProtectionRuleArgumentXmlWriter(string name, string ns) : base(name, ns) { }

        public static ProtectionRuleArgumentXmlWriter GetWriter(string name, string ns)
        {
            ProtectionRuleArgumentXmlWriter element = XmlWriterCache.Find<ProtectionRuleArgumentXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ProtectionRuleArgumentXmlWriter(name, ns);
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
    internal class UnifiedMessagingConfigurationXmlWriter : XmlObjectWriter<UnifiedMessagingConfiguration>
    {
        private ServiceConfigurationXmlWriter extensionDataField;

        public UnifiedMessagingConfigurationXmlWriter(string name, string ns) : base(name, ns)
        {
            extensionDataField = ServiceConfigurationXmlWriter.GetWriter(null, ns);
        }

        public static UnifiedMessagingConfigurationXmlWriter GetWriter(string name, string ns)
        {
            UnifiedMessagingConfigurationXmlWriter element = XmlWriterCache.Find<UnifiedMessagingConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new UnifiedMessagingConfigurationXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, UnifiedMessagingConfiguration data)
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
    internal class PolicyNudgeRulesConfigurationXmlWriter : XmlObjectWriter<PolicyNudgeRulesConfiguration>
    {
        public PolicyNudgeRulesConfigurationXmlWriter(string name, string ns) : base(name, ns) { }

        public static PolicyNudgeRulesConfigurationXmlWriter GetWriter(string name, string ns)
        {
            PolicyNudgeRulesConfigurationXmlWriter element = XmlWriterCache.Find<PolicyNudgeRulesConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new PolicyNudgeRulesConfigurationXmlWriter(name, ns);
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
    internal class GetServiceConfigurationResponseXmlWriter : XmlObjectWriter<GetServiceConfigurationResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private ServiceConfigurationResponseMessageWriter responseMessagesField;

        public GetServiceConfigurationResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            // The item-ids part is created without a name, so its content lands directly in this
            // element ahead of the list.
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetServiceConfigurationResponseXmlWriter GetWriter(string name, string ns)
        {
            GetServiceConfigurationResponseXmlWriter element = XmlWriterCache.Find<GetServiceConfigurationResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetServiceConfigurationResponseXmlWriter(name, ns);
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
                // while its items come from the messages-namespace ServiceConfigurationResponseMessageWriter writer.
                xml.WriteStartElement("m", "ResponseMessages", "http://schemas.microsoft.com/exchange/services/2006/messages");
                foreach (ServiceConfigurationResponseMessage item in data.ResponseMessages)
                {
                    responseMessagesField = ServiceConfigurationResponseMessageWriter.GetWriter("" , "http://schemas.microsoft.com/exchange/services/2006/messages");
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
    internal class PerformReminderActionResponseXmlWriter : XmlObjectWriter<PerformReminderActionResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private ItemIdXmlWriter itemIdField;

        public PerformReminderActionResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static PerformReminderActionResponseXmlWriter GetWriter(string name, string ns)
        {
            PerformReminderActionResponseXmlWriter element = XmlWriterCache.Find<PerformReminderActionResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new PerformReminderActionResponseXmlWriter(name, ns);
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
    internal class GetRemindersResponseXmlWriter : XmlObjectWriter<GetRemindersResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private ReminderXmlWriter remindersField;

        public GetRemindersResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetRemindersResponseXmlWriter GetWriter(string name, string ns)
        {
            GetRemindersResponseXmlWriter element = XmlWriterCache.Find<GetRemindersResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetRemindersResponseXmlWriter(name, ns);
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
                    remindersField = ReminderXmlWriter.GetWriter("Reminder", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class ReminderXmlWriter : XmlObjectWriter<Reminder>
    {
        private ItemIdXmlWriter itemIdField;

        public ReminderXmlWriter(string name, string ns) : base(name, ns) { }

        public static ReminderXmlWriter GetWriter(string name, string ns)
        {
            ReminderXmlWriter element = XmlWriterCache.Find<ReminderXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new ReminderXmlWriter(name, ns);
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
    internal class GetRoomsResponseXmlWriter : XmlObjectWriter<GetRoomsResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private RoomXmlWriter roomsField;

        public GetRoomsResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetRoomsResponseXmlWriter GetWriter(string name, string ns)
        {
            GetRoomsResponseXmlWriter element = XmlWriterCache.Find<GetRoomsResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetRoomsResponseXmlWriter(name, ns);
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
                foreach (Room item in data.Rooms)
                {
                    roomsField = RoomXmlWriter.GetWriter("Room", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    /// Writes a room id. The Id child appears only when data.Id is not null.
    /// </summary>
    internal class RoomIdXmlWriter : XmlObjectWriter<NRY>
    {
        private EmailAddressXmlWriter idField;

        public RoomIdXmlWriter(string name, string ns) : base(name, ns) { }

        public static RoomIdXmlWriter GetWriter(string name, string ns)
        {
            RoomIdXmlWriter element = XmlWriterCache.Find<RoomIdXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new RoomIdXmlWriter(name, ns);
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
    internal class RoomXmlWriter : XmlObjectWriter<Room>
    {
        private RoomIdXmlWriter roomIdField;

        public RoomXmlWriter(string name, string ns) : base(name, ns)
        {
            roomIdField = RoomIdXmlWriter.GetWriter(null, ns);
        }

        public static RoomXmlWriter GetWriter(string name, string ns)
        {
            RoomXmlWriter element = XmlWriterCache.Find<RoomXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new RoomXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, Room data)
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
    internal class GetRoomListsResponseXmlWriter : XmlObjectWriter<GetRoomListsResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private EmailAddressXmlWriter roomListsField;

        public GetRoomListsResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetRoomListsResponseXmlWriter GetWriter(string name, string ns)
        {
            GetRoomListsResponseXmlWriter element = XmlWriterCache.Find<GetRoomListsResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetRoomListsResponseXmlWriter(name, ns);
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
                foreach (EwsEmailAddress item in data.RoomLists)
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
    internal class UnpinTeamMailboxResponseXmlWriter : XmlObjectWriter<UnpinTeamMailboxResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public UnpinTeamMailboxResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static UnpinTeamMailboxResponseXmlWriter GetWriter(string name, string ns)
        {
            UnpinTeamMailboxResponseXmlWriter element = XmlWriterCache.Find<UnpinTeamMailboxResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new UnpinTeamMailboxResponseXmlWriter(name, ns);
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
    internal class SetTeamMailboxResponseXmlWriter : XmlObjectWriter<SetTeamMailboxResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        public SetTeamMailboxResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static SetTeamMailboxResponseXmlWriter GetWriter(string name, string ns)
        {
            SetTeamMailboxResponseXmlWriter element = XmlWriterCache.Find<SetTeamMailboxResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new SetTeamMailboxResponseXmlWriter(name, ns);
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
    internal class GetUserConfigurationResponseXmlWriter : XmlObjectWriter<GetUserConfigurationResponseMessage>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private UserConfigurationXmlWriter userConfigurationField;

        public GetUserConfigurationResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetUserConfigurationResponseXmlWriter GetWriter(string name, string ns)
        {
            GetUserConfigurationResponseXmlWriter element = XmlWriterCache.Find<GetUserConfigurationResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetUserConfigurationResponseXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, GetUserConfigurationResponseMessage data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            itemIdsField.Write(xml, data);

            if (data.UserConfiguration != null)
            {
                userConfigurationField = UserConfigurationXmlWriter.GetWriter("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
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
    internal class UserConfigurationXmlWriter : XmlObjectWriter<UserConfiguration>
    {
        private UserConfigurationNameWriter userConfigurationNameField;

        private ItemIdXmlWriter itemIdField;

        private UserConfigurationDictionaryEntryXmlWriter dictionaryField;

        public UserConfigurationXmlWriter(string name, string ns) : base(name, ns) { }

        public static UserConfigurationXmlWriter GetWriter(string name, string ns)
        {
            UserConfigurationXmlWriter element = XmlWriterCache.Find<UserConfigurationXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new UserConfigurationXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, UserConfiguration data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.UserConfigurationName != null)
            {
                userConfigurationNameField = UserConfigurationNameWriter.GetWriter("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/types");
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
                foreach (UserConfigurationDictionaryEntry item in data.Dictionary)
                {
                    dictionaryField = UserConfigurationDictionaryEntryXmlWriter.GetWriter("DictionaryEntry", "http://schemas.microsoft.com/exchange/services/2006/types");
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
    internal class UserConfigurationDictionaryEntryXmlWriter : XmlObjectWriter<UserConfigurationDictionaryEntry>
    {
        private UserConfigurationDictionaryObjectXmlWriter dictionaryKeyField;

        public UserConfigurationDictionaryEntryXmlWriter(string name, string ns) : base(name, ns) { }

        public static UserConfigurationDictionaryEntryXmlWriter GetWriter(string name, string ns)
        {
            UserConfigurationDictionaryEntryXmlWriter element = XmlWriterCache.Find<UserConfigurationDictionaryEntryXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new UserConfigurationDictionaryEntryXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, UserConfigurationDictionaryEntry data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            if (data.DictionaryKey != null)
            {
                dictionaryKeyField = UserConfigurationDictionaryObjectXmlWriter.GetWriter("DictionaryKey", "http://schemas.microsoft.com/exchange/services/2006/types");
                dictionaryKeyField.Write(xml, data.DictionaryKey);
            }

            if (data.DictionaryValue != null)
            {
                // DictionaryValue is written only when the value's exact runtime type is UserConfigurationDictionaryObject.
                // Instances of derived types are left out.
                if (data.DictionaryValue.GetType() == typeof(UserConfigurationDictionaryObject))
                {
                    // The key field is reused here, and the lookup by the different name returns
                    // the DictionaryValue writer.
                    dictionaryKeyField = UserConfigurationDictionaryObjectXmlWriter.GetWriter("DictionaryValue", "http://schemas.microsoft.com/exchange/services/2006/types");
                    dictionaryKeyField.Write(xml, data.DictionaryValue);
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
    internal class UserConfigurationDictionaryObjectXmlWriter : XmlObjectWriter<UserConfigurationDictionaryObject>
    {
        public UserConfigurationDictionaryObjectXmlWriter(string name, string ns) : base(name, ns) { }

        public static UserConfigurationDictionaryObjectXmlWriter GetWriter(string name, string ns)
        {
            UserConfigurationDictionaryObjectXmlWriter element = XmlWriterCache.Find<UserConfigurationDictionaryObjectXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new UserConfigurationDictionaryObjectXmlWriter(name, ns);
                XmlWriterCache.Add(element);
            }
            return element;
        }

        public override void Write(XmlWriter xml, UserConfigurationDictionaryObject data)
        {
            if (ElementName != null)
            {
                xml.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
            }

            ValueWriter.Write(xml, data.Type, "Type", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);

            if (data.Value != null)
            {
                foreach (string item in data.Value)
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
    internal class GetSharingFolderResponseXmlWriter : XmlObjectWriter<GetSharingFolderResponse>
    {
        private ResponseMessageXmlWriter itemIdsField;

        private FolderIdXmlWriter sharingFolderIdField;

        public GetSharingFolderResponseXmlWriter(string name, string ns) : base(name, ns)
        {
            itemIdsField = ResponseMessageXmlWriter.GetWriter(null, ns);
        }

        public static GetSharingFolderResponseXmlWriter GetWriter(string name, string ns)
        {
            GetSharingFolderResponseXmlWriter element = XmlWriterCache.Find<GetSharingFolderResponseXmlWriter>(ns + "/" + name);
            if (element == null)
            {
                element = new GetSharingFolderResponseXmlWriter(name, ns);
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
                sharingFolderIdField = FolderIdXmlWriter.GetWriter("SharingFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
                sharingFolderIdField.Write(xml, data.SharingFolderId);
            }

            if (ElementName != null)
            {
                xml.WriteEndElement();
            }
        }
    }
}
