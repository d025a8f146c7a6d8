/*
 * Parses XML into objects for rule actions, target folder references, configuration names, and
 * message tracking reports and search responses, with one reader class for each object type. Each
 * Read walks the nodes of one element in a do-while loop and dispatches element or attribute nodes
 * by local name. A matched node is handled in one of three ways: its text is converted to a field,
 * its repeated children are gathered into a list stored as an array, or its subtree is handed to
 * another reader obtained through GetReader. GetReader asks XmlReaderCache for an instance and
 * builds and registers one only when none is found. After a nested reader consumes a subtree,
 * SkipToEndElement moves the outer reader to that element's end tag, and then NeedsAdvance and
 * HasMoreNodes decide how the loop continues. Fields whose elements never appear keep their
 * previous values, and some readers pass unmatched nodes to a base reader that fills the same
 * object.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    #region Serializers definition

    /// <summary><para>Provides serializing logic for the <see cref="RuleActions"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class RuleActionsReader : XmlObjectReader<RuleActions>
    {
        /// <summary>
        /// Reader for the CopyToFolder and MoveToFolder subtrees. It is reassigned from GetReader
        /// each time either element is met, using that element's name as the lookup key, so it only
        /// ever holds the most recently used instance.
        /// </summary>
        private TargetFolderIdReader folderSerializer;
        /// <summary>
        /// Reader for every Address child of the four recipient-list elements. It is fetched under
        /// the key "Address" for each child, whichever list is being read.
        /// </summary>
        private EmailAddressTypeReader addressSerializer;
        /// <summary>
        /// Reader for the ServerReplyWithMessage item reference. It is fetched under that element
        /// name only when the element actually appears.
        /// </summary>
        private ItemIdReader replySerializer;

        /// <summary>
        /// The namespace string is passed unchanged to the base reader. GetReader uses the same
        /// string as the key for XmlReaderCache lookups.
        /// </summary>
        public RuleActionsReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static RuleActionsReader GetReader(string @namespace)
        {
            // Serializers are cached per namespace string through XmlReaderCache, so repeated calls with the
            // same namespace reuse one instance. The check-then-add is not locked, so two threads
            // racing here may each build and register an instance.
            RuleActionsReader serializer = XmlReaderCache.Find<RuleActionsReader>(@namespace);
            if (serializer == null)
            {
                serializer = new RuleActionsReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, RuleActions value)
        {
            // When IsAtStart reports the reader is positioned before the content, Advance advances it once so
            // the loop below starts on the first node of interest.
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            // This is a do-while, so the current node is examined before HasMoreNodes is asked whether more
            // nodes remain. This holds even when the element has no children.
            do
            {
                // Element and attribute nodes are both dispatched by LocalName, so an attribute
                // whose local name matches a case takes the same path as the element would.
                // LocalName ignores any prefix, so the node's namespace is not checked here. Text,
                // whitespace and end-tag nodes skip the switch and go straight to the advance
                // step.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "AssignCategories":
                        {
                            // ReadSubtree wraps the outer reader rather than copying the XML, so
                            // every Read on subReader also moves the outer reader through the
                            // AssignCategories children.
                            var subReader = reader.ReadSubtree();
                            // Categories collect in document order. A wrapper with no String
                            // children still produces an empty array rather than null, while an
                            // absent wrapper leaves AssignCategories unchanged.
                            List<String> values = new List<String>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        // Only children named String contribute a category. Any
                                        // other child element is passed over by the Advance at the
                                        // bottom of the loop.
                                        case "String":
                                            // This Read steps from the String start tag to its
                                            // text node, and Value is that text. For example,
                                            // <String>Red</String> adds "Red". For an empty
                                            // <String/>, the Read lands on the following node, and
                                            // if that node is an element or end tag its Value is
                                            // the empty string, so "" is added.
                                            subReader.Read();
                                            var arrayItem = subReader.Value;
                                            values.Add(arrayItem);
                                            break;
                                    }
                                }

                                // Advance runs after every node, matched or not, so subReader
                                // keeps moving forward even through children the switch ignores.
                                this.Advance(subReader);
                            }

                            // ToArray copies the collected items into a new array, and that array
                            // replaces any earlier AssignCategories value rather than merging with
                            // it.
                            value.AssignCategories = values.ToArray();
                            break;
                        }

                        case "CopyToFolder":
                        {
                            // The folder serializer is fetched by element name on each occurrence,
                            // and the cache in GetReader makes repeated lookups cheap. The field only
                            // holds the latest instance.
                            folderSerializer = TargetFolderIdReader.GetReader("CopyToFolder");
                            // The nested reader's single-argument Read works only on the
                            // CopyToFolder subtree and returns the folder reference stored here.
                            // The subtree is taken while the outer reader is still on the
                            // CopyToFolder start tag.
                            value.CopyToFolder = folderSerializer.Read(reader.ReadSubtree());
                            // SkipToEndElement is called after the nested serializer has consumed the subtree.
                            // It leaves the outer reader at the CopyToFolder end tag so the outer
                            // loop does not re-enter its children.
                            this.SkipToEndElement(reader, "CopyToFolder");
                            break;
                        }

                        case "Delete":
                        {
                            // An empty <Delete/> has no text child to convert, so the case exits
                            // with both Delete and DeleteSpecified left as they were.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            // This Read moves from the start tag to the text child. reader.Value
                            // then holds the literal text, for example "true", which is passed to
                            // the conversion unchanged.
                            reader.Read();
                            var str = reader.Value;
                            // Convert.ToBoolean accepts only "True"/"False" in any case,
                            // surrounded by optional whitespace. The xsd forms "1" and "0" throw a
                            // FormatException that propagates out of Read.
                            value.Delete = Convert.ToBoolean(str);
                            // The flag is set only after Convert.ToBoolean has returned. If the
                            // conversion throws, DeleteSpecified keeps its earlier value and Read
                            // is abandoned.
                            value.DeleteSpecified = true;
                            break;
                        }

                        case "ForwardAsAttachmentToRecipients":
                        {
                            // The subtree reader shares the outer reader's position. Each Address
                            // child is parsed by its own nested reader through a second
                            // ReadSubtree taken from subReader while it sits on that Address start
                            // tag.
                            var subReader = reader.ReadSubtree();
                            // Addresses accumulate in document order. A
                            // ForwardAsAttachmentToRecipients element without Address children
                            // yields an empty array.
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        // Only Address children are read as recipients. Any other
                                        // element name under this wrapper is ignored and stepped
                                        // over.
                                        case "Address":
                                            // All four recipient-list cases look this reader up
                                            // under the same "Address" key. The key does not
                                            // depend on which list is being parsed.
                                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            // SkipToEndElement is passed the outer reader, not subReader. It
                                            // relies on the two readers sharing position after the
                                            // address subtree is consumed.
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The new array replaces any earlier ForwardAsAttachmentToRecipients
                            // value rather than being appended to it. If the element appears
                            // twice, the list from the second occurrence is the one kept.
                            value.ForwardAsAttachmentToRecipients = values.ToArray();
                            break;
                        }

                        case "ForwardToRecipients":
                        {
                            // This case parses exactly like ForwardAsAttachmentToRecipients and
                            // differs only in the target property. The four recipient-list cases
                            // in this switch share the same steps, so a change to one usually has
                            // to be repeated in the others.
                            var subReader = reader.ReadSubtree();
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            // Moving the outer reader to the Address end tag
                                            // before subReader advances means the next Advance
                                            // starts from the node after this address, not from
                                            // inside it.
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Two Address children, for example, produce a ForwardToRecipients
                            // array of length two, in the order they appear.
                            value.ForwardToRecipients = values.ToArray();
                            break;
                        }

                        case "MarkImportance":
                        {
                            // Without text there is nothing to parse, so MarkImportance and
                            // MarkImportanceSpecified both keep their previous values.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            // The text node's Value goes to the importance parser as-is. No
                            // trimming or case change happens in this reader.
                            reader.Read();
                            var str = reader.Value;
                            // ImportanceChoicesTypeTextParser.Parse turns the importance text into R. Q records that R was
                            // actually supplied, following the same value-plus-flag pattern as the
                            // boolean actions.
                            value.MarkImportance = ImportanceChoicesTypeTextParser.Parse(str);
                            // The flag is raised only after Parse has returned, so text the parser
                            // rejects with an exception never marks importance as supplied.
                            value.MarkImportanceSpecified = true;
                            break;
                        }

                        case "MarkAsRead":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // For <MarkAsRead>false</MarkAsRead>, MarkAsRead becomes false and
                            // MarkAsReadSpecified becomes true. This distinguishes an explicit
                            // false from an element that was absent or empty.
                            value.MarkAsRead = Convert.ToBoolean(str);
                            value.MarkAsReadSpecified = true;
                            break;
                        }

                        case "MoveToFolder":
                        {
                            // The key here is "MoveToFolder", while the CopyToFolder case uses
                            // "CopyToFolder". The two destinations are therefore looked up
                            // separately even though both use TargetFolderIdReader.
                            folderSerializer = TargetFolderIdReader.GetReader("MoveToFolder");
                            value.MoveToFolder = folderSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "MoveToFolder");
                            break;
                        }

                        case "PermanentDelete":
                        {
                            // An empty <PermanentDelete/> leaves PermanentDelete and
                            // PermanentDeleteSpecified untouched, the same as the other boolean
                            // actions.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // PermanentDelete is read independently of Delete. If both elements
                            // carry true, both values and both Specified flags end up set, and
                            // this reader does not reconcile them.
                            value.PermanentDelete = Convert.ToBoolean(str);
                            value.PermanentDeleteSpecified = true;
                            break;
                        }

                        case "RedirectToRecipients":
                        {
                            // Redirect recipients follow the same Address-list steps as the two
                            // forwarding lists and land in RedirectToRecipients.
                            var subReader = reader.ReadSubtree();
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The redirect list replaces any earlier RedirectToRecipients array,
                            // and it is empty rather than null when no Address child is present.
                            value.RedirectToRecipients = values.ToArray();
                            break;
                        }

                        case "SendSMSAlertToRecipients":
                        {
                            // Recipients for SMS alerts are still read from Address children
                            // through the email address reader, exactly like the forwarding lists.
                            var subReader = reader.ReadSubtree();
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // One array entry is stored per Address child in
                            // SendSMSAlertToRecipients, in document order.
                            value.SendSMSAlertToRecipients = values.ToArray();
                            break;
                        }

                        case "ServerReplyWithMessage":
                        {
                            replySerializer = ItemIdReader.GetReader("ServerReplyWithMessage");
                            // The reply template is read whole by its own serializer from the
                            // subtree. SkipToEndElement then resynchronizes the outer reader at the element's
                            // end.
                            value.ServerReplyWithMessage = replySerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "ServerReplyWithMessage");
                            break;
                        }

                        case "StopProcessingRules":
                        {
                            // An empty <StopProcessingRules/> leaves the flag pair unchanged, so a
                            // rule object reused across reads keeps its earlier setting.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // For example, the text "TRUE" yields true, because the boolean
                            // conversion ignores case. StopProcessingRulesSpecified is then set on
                            // the next line.
                            value.StopProcessingRules = Convert.ToBoolean(str);
                            value.StopProcessingRulesSpecified = true;
                            break;
                        }
                    }
                }

                // NeedsAdvance controls whether the loop advances the reader itself. Cases that already
                // moved the reader, such as through ReadSubtree and SkipToEndElement, depend on this to avoid
                // skipping a sibling.
                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="TargetFolderId"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class TargetFolderIdReader : XmlObjectReader<TargetFolderId>
    {
        /// <summary>
        /// Reader for the DistinguishedFolderId form of the folder reference. It is fetched under
        /// that element name only when the element appears.
        /// </summary>
        private DistinguishedFolderIdReader distinguishedFolderIdSerializer;
        /// <summary>
        /// Reader for the AddressListId form, fetched under the key "AddressListId".
        /// </summary>
        private AddressListIdReader addressListIdSerializer;
        /// <summary>
        /// Reader for the FolderId form, fetched under the key "FolderId".
        /// </summary>
        private FolderIdReader folderIdSerializer;

        /// <summary>
        /// Besides being created on demand by GetReader, an instance is also requested with a null
        /// namespace by UserConfigurationNameReader for its folder fields.
        /// </summary>
        public TargetFolderIdReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static TargetFolderIdReader GetReader(string @namespace)
        {
            // Callers in this file pass "CopyToFolder", "MoveToFolder" or null, so several
            // TargetFolderIdReader entries can exist in the cache at once, one for each key.
            TargetFolderIdReader serializer = XmlReaderCache.Find<TargetFolderIdReader>(@namespace);
            if (serializer == null)
            {
                serializer = new TargetFolderIdReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, TargetFolderId value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    // Only the three identifier forms are recognised. Any other local name,
                    // including Name, is stepped over without changing value.
                    switch (reader.LocalName)
                    {
                        case "DistinguishedFolderId":
                        {
                            distinguishedFolderIdSerializer = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
                            // All three folder identifier forms write to the same Item field. If
                            // several are present, the last one read wins.
                            value.Item = distinguishedFolderIdSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "DistinguishedFolderId");
                            break;
                        }

                        case "AddressListId":
                        {
                            // Each identifier form has its own reader type, so the object stored
                            // in Item comes from a different reader depending on which element was
                            // read.
                            addressListIdSerializer = AddressListIdReader.GetReader("AddressListId");
                            value.Item = addressListIdSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "AddressListId");
                            break;
                        }

                        case "FolderId":
                        {
                            // For example, if FolderId follows DistinguishedFolderId within one
                            // element, Item finally holds the FolderId result and the
                            // distinguished-folder result is discarded.
                            folderIdSerializer = FolderIdReader.GetReader("FolderId");
                            value.Item = folderIdSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "FolderId");
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="UserConfigurationName"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class UserConfigurationNameReader : XmlObjectReader<UserConfigurationName>
    {
        /// <summary>
        /// Folder-identifier reader for the fields UserConfigurationName receives through
        /// TargetFolderIdReader. It is set once in the constructor and never reassigned.
        /// </summary>
        private TargetFolderIdReader baseSerializer;

        public UserConfigurationNameReader(string @namespace)
            : base(@namespace)
        {
            // The base serializer is obtained with a null namespace, so every UserConfigurationNameReader shares the same
            // cached TargetFolderIdReader instance for the inherited folder fields.
            this.baseSerializer = TargetFolderIdReader.GetReader(null);
        }

        /// <exclude/>
        public static UserConfigurationNameReader GetReader(string @namespace)
        {
            UserConfigurationNameReader serializer = XmlReaderCache.Find<UserConfigurationNameReader>(@namespace);
            if (serializer == null)
            {
                serializer = new UserConfigurationNameReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, UserConfigurationName value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Name":
                        {
                            // ReadContentAsString converts the content at the current node to a
                            // string. When the node is a Name attribute, the result is the
                            // attribute's value.
                            value.Name = reader.ReadContentAsString();
                            break;
                        }

                        default:
                        {
                            // Any element other than Name is delegated to the folder serializer
                            // with the same reader and target object. The base Read therefore runs
                            // its own loop starting from the current node.
                            this.baseSerializer.Read(reader, value);
                            // The delegated Read runs its own do-while over the same XmlReader
                            // before returning, so the outer loop resumes wherever that loop
                            // stopped. TargetFolderIdReader has no Name case, so a Name node
                            // passed during that delegated loop is not assigned.
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="GetMessageTrackingReportResponse"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class GetMessageTrackingReportResponseReader : XmlObjectReader<GetMessageTrackingReportResponse>
    {
        /// <summary>
        /// Shared ResponseMessageReader that fills the fields common to responses. It receives
        /// every node whose name this reader's switch does not list.
        /// </summary>
        private ResponseMessageReader baseSerializer;
        /// <summary>
        /// Reader for the single MessageTrackingReport subtree, fetched under that element name.
        /// </summary>
        private MessageTrackingReportReader reportSerializer;
        /// <summary>
        /// Reader for each ArrayOfTrackingPropertiesType child inside Errors.
        /// </summary>
        private ArrayOfTrackingPropertiesReader errorsSerializer;
        /// <summary>
        /// Reader for each TrackingPropertyType child inside Properties.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public GetMessageTrackingReportResponseReader(string @namespace)
            : base(@namespace)
        {
            // Response-level fields not matched below go to the ResponseMessageReader base serializer, shared across
            // namespaces through the null key.
            this.baseSerializer = ResponseMessageReader.GetReader(null);
        }

        /// <exclude/>
        public static GetMessageTrackingReportResponseReader GetReader(string @namespace)
        {
            GetMessageTrackingReportResponseReader serializer = XmlReaderCache.Find<GetMessageTrackingReportResponseReader>(@namespace);
            if (serializer == null)
            {
                serializer = new GetMessageTrackingReportResponseReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, GetMessageTrackingReportResponse value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "MessageTrackingReport":
                        {
                            reportSerializer = MessageTrackingReportReader.GetReader("MessageTrackingReport");
                            // TW receives a fully parsed report built by MessageTrackingReportReader from the report
                            // subtree.
                            value.MessageTrackingReport = reportSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "MessageTrackingReport");
                            break;
                        }

                        case "Diagnostics":
                        {
                            // Diagnostics is gathered exactly like AssignCategories in
                            // RuleActionsReader: each String child's text in order, with an empty
                            // String element contributing "" when followed by an element or end
                            // tag.
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "String":
                                            subReader.Read();
                                            var arrayItem = subReader.Value;
                                            values.Add(arrayItem);
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // A new array replaces any earlier Diagnostics value, and it is empty
                            // rather than null when the wrapper has no String children.
                            value.Diagnostics = values.ToArray();
                            break;
                        }

                        case "Errors":
                        {
                            // Errors nests two levels deep. The Errors wrapper holds
                            // ArrayOfTrackingPropertiesType elements, and each of those holds
                            // TrackingPropertyType elements that ArrayOfTrackingPropertiesReader
                            // collects.
                            var subReader = reader.ReadSubtree();
                            List<ArrayOfTrackingProperties> values = new List<ArrayOfTrackingProperties>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = ArrayOfTrackingPropertiesReader.GetReader("ArrayOfTrackingPropertiesType");
                                            // Each ArrayOfTrackingPropertiesType child becomes one
                                            // ArrayOfTrackingProperties, so errors form an array of property arrays.
                                            values.Add(errorsSerializer.Read(subReader.ReadSubtree()));
                                            // The outer reader is moved to the end of this
                                            // property array before subReader advances, the same
                                            // synchronisation used for the Address lists in
                                            // RuleActionsReader.
                                            this.SkipToEndElement(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // For example, two ArrayOfTrackingPropertiesType children give an
                            // Errors array of length two, each entry holding that child's own list
                            // of properties.
                            value.Errors = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            // A flat list: each TrackingPropertyType child becomes one
                            // TrackingProperty with the Name and Value text that
                            // TrackingPropertyReader reads.
                            var subReader = reader.ReadSubtree();
                            List<TrackingProperty> values = new List<TrackingProperty>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                                            values.Add(propertySerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The Properties array replaces any earlier one and keeps the children
                            // in document order.
                            value.Properties = values.ToArray();
                            break;
                        }

                        default:
                        {
                            // The same response object is passed to the base reader, so the base
                            // reader writes its fields directly onto value. It starts on the
                            // unmatched node and continues on the shared XmlReader.
                            this.baseSerializer.Read(reader, value);
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="MessageTrackingReport"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class MessageTrackingReportReader : XmlObjectReader<MessageTrackingReport>
    {
        /// <summary>
        /// Email address reader reused for Sender, PurportedSender and each OriginalRecipients
        /// Address. Each use looks it up under the name of the element being read.
        /// </summary>
        private EmailAddressTypeReader addressSerializer;
        /// <summary>
        /// Reader for each RecipientTrackingEvent entry, fetched under that element name.
        /// </summary>
        private RecipientTrackingEventReader eventSerializer;
        /// <summary>
        /// Reader for each TrackingPropertyType child of Properties.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public MessageTrackingReportReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static MessageTrackingReportReader GetReader(string @namespace)
        {
            MessageTrackingReportReader serializer = XmlReaderCache.Find<MessageTrackingReportReader>(@namespace);
            if (serializer == null)
            {
                serializer = new MessageTrackingReportReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, MessageTrackingReport value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Sender":
                        {
                            // Sender and PurportedSender are looked up under different keys and
                            // are each stored as a single address, not as a list.
                            addressSerializer = EmailAddressTypeReader.GetReader("Sender");
                            value.Sender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            // PurportedSender is read independently of Sender. Both can be
                            // present, and neither value affects the other.
                            addressSerializer = EmailAddressTypeReader.GetReader("PurportedSender");
                            value.PurportedSender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "PurportedSender");
                            break;
                        }

                        case "Subject":
                        {
                            // An empty <Subject/> leaves the previous Subject untouched rather
                            // than setting it to an empty string.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The subject is stored as the raw text node value, with no trimming
                            // or decoding beyond what the XML reader itself performs.
                            value.Subject = str;
                            break;
                        }

                        case "SubmitTime":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // Convert.ToDateTime parses with the current thread culture, so the
                            // result for culture-sensitive formats depends on that setting. Text
                            // it cannot parse raises FormatException out of Read.
                            value.SubmitTime = Convert.ToDateTime(str);
                            // SubmitTimeSpecified is raised only after a successful parse, so it
                            // stays false when the element is absent, empty or unparseable.
                            value.SubmitTimeSpecified = true;
                            break;
                        }

                        case "OriginalRecipients":
                        {
                            // Original recipients are read from Address children, one email
                            // address per child, in the same way as the recipient lists of rule
                            // actions.
                            var subReader = reader.ReadSubtree();
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = EmailAddressTypeReader.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The array is empty rather than null when OriginalRecipients has no
                            // Address children, and a later occurrence replaces an earlier one.
                            value.OriginalRecipients = values.ToArray();
                            break;
                        }

                        case "RecipientTrackingEvents":
                        {
                            // Each RecipientTrackingEvent child is passed to its own reader
                            // through a subtree taken from subReader, and the outer reader is then
                            // moved to that child's end tag.
                            var subReader = reader.ReadSubtree();
                            List<RecipientTrackingEvent> values = new List<RecipientTrackingEvent>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "RecipientTrackingEvent":
                                            eventSerializer = RecipientTrackingEventReader.GetReader("RecipientTrackingEvent");
                                            // Each RecipientTrackingEvent child is parsed into its
                                            // own RecipientTrackingEvent by RecipientTrackingEventReader.
                                            values.Add(eventSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "RecipientTrackingEvent");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Events are stored in the order the XML lists them. No sorting by
                            // date or recipient happens here.
                            value.RecipientTrackingEvents = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            // Report-level properties are a flat TrackingPropertyType list,
                            // separate from the per-event properties that
                            // RecipientTrackingEventReader reads.
                            var subReader = reader.ReadSubtree();
                            List<TrackingProperty> values = new List<TrackingProperty>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                                            values.Add(propertySerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The new Properties array replaces any earlier one on the report.
                            value.Properties = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="RecipientTrackingEvent"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class RecipientTrackingEventReader : XmlObjectReader<RecipientTrackingEvent>
    {
        /// <summary>
        /// Email address reader for the event's single Recipient element.
        /// </summary>
        private EmailAddressTypeReader addressSerializer;
        /// <summary>
        /// Reader for each TrackingPropertyType child of the event's Properties.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public RecipientTrackingEventReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static RecipientTrackingEventReader GetReader(string @namespace)
        {
            RecipientTrackingEventReader serializer = XmlReaderCache.Find<RecipientTrackingEventReader>(@namespace);
            if (serializer == null)
            {
                serializer = new RecipientTrackingEventReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, RecipientTrackingEvent value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Date":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            // The date text uses the same culture-dependent Convert.ToDateTime
                            // parsing as SubmitTime, and unparseable text throws out of Read.
                            reader.Read();
                            var str = reader.Value;
                            // Unlike SubmitTime in MessageTrackingReportReader, Date has no presence flag, so a missing
                            // date leaves D at DateTime's default value.
                            value.Date = Convert.ToDateTime(str);
                            break;
                        }

                        case "Recipient":
                        {
                            // Each event carries one recipient address, read under the key
                            // "Recipient" and stored directly rather than in a list.
                            addressSerializer = EmailAddressTypeReader.GetReader("Recipient");
                            value.Recipient = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Recipient");
                            break;
                        }

                        case "DeliveryStatus":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The delivery status is kept as plain text. It is not mapped to an
                            // enumeration, so any status string in the XML is preserved unchanged.
                            value.DeliveryStatus = str;
                            break;
                        }

                        case "EventDescription":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The event description is stored verbatim. An empty element keeps the
                            // previous description.
                            value.EventDescription = str;
                            break;
                        }

                        case "EventData":
                        {
                            // EventData is a list of String children, gathered with the same
                            // text-per-child steps as Diagnostics.
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "String":
                                            subReader.Read();
                                            var arrayItem = subReader.Value;
                                            values.Add(arrayItem);
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The EventData array is empty rather than null when the wrapper has
                            // no String children.
                            value.EventData = values.ToArray();
                            break;
                        }

                        case "Server":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The server name is stored as text, with no parsing into a host or
                            // address structure.
                            value.Server = str;
                            break;
                        }

                        case "InternalId":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // InternalId is stored as an opaque string. An empty element leaves
                            // the previous value.
                            value.InternalId = str;
                            break;
                        }

                        case "BccRecipient":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // BccRecipientSpecified separates an explicit false from an absent
                            // element, so callers need to check it before relying on BccRecipient.
                            value.BccRecipient = Convert.ToBoolean(str);
                            value.BccRecipientSpecified = true;
                            break;
                        }

                        case "HiddenRecipient":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // HiddenRecipient follows the same text-to-boolean path as
                            // BccRecipient and raises HiddenRecipientSpecified only after the
                            // conversion succeeds.
                            value.HiddenRecipient = Convert.ToBoolean(str);
                            value.HiddenRecipientSpecified = true;
                            break;
                        }

                        case "UniquePathId":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // UniquePathId is kept as raw text exactly as it appears in the
                            // element.
                            value.UniquePathId = str;
                            break;
                        }

                        case "RootAddress":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // RootAddress is taken as a text string. Unlike Recipient, it is not
                            // parsed through the email address reader.
                            value.RootAddress = str;
                            break;
                        }

                        case "Properties":
                        {
                            // Per-event properties are collected from TrackingPropertyType
                            // children, as in the report and search-result readers.
                            var subReader = reader.ReadSubtree();
                            List<TrackingProperty> values = new List<TrackingProperty>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                                            values.Add(propertySerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Each event gets its own Properties array, replacing any earlier one
                            // on that event.
                            value.Properties = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="TrackingProperty"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class TrackingPropertyReader : XmlObjectReader<TrackingProperty>
    {
        /// <summary>
        /// This reader needs no nested readers, because both of its fields are plain text.
        /// </summary>
        public TrackingPropertyReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static TrackingPropertyReader GetReader(string @namespace)
        {
            // Every caller in this file requests this reader under the key "TrackingPropertyType",
            // so all property lists look up the same cache entry.
            TrackingPropertyReader serializer = XmlReaderCache.Find<TrackingPropertyReader>(@namespace);
            if (serializer == null)
            {
                serializer = new TrackingPropertyReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, TrackingProperty value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Name":
                        {
                            // A <Name/> with no text keeps the earlier Name instead of clearing
                            // it.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The text node becomes Name verbatim, including any surrounding
                            // whitespace.
                            value.Name = str;
                            break;
                        }

                        case "Value":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // Value stays a string. No type conversion happens here, so numeric or
                            // date properties remain text for the caller to interpret.
                            value.Value = str;
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="ArrayOfTrackingProperties"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class ArrayOfTrackingPropertiesReader : XmlObjectReader<ArrayOfTrackingProperties>
    {
        /// <summary>
        /// Reader for each TrackingPropertyType element inside one property array.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public ArrayOfTrackingPropertiesReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static ArrayOfTrackingPropertiesReader GetReader(string @namespace)
        {
            ArrayOfTrackingPropertiesReader serializer = XmlReaderCache.Find<ArrayOfTrackingPropertiesReader>(@namespace);
            if (serializer == null)
            {
                serializer = new ArrayOfTrackingPropertiesReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, ArrayOfTrackingProperties value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            // Existing entries in TrackingPropertyType are copied first, so parsing into an object that already holds
            // properties appends instead of replacing them.
            var items = value.TrackingPropertyType == null ? new List<TrackingProperty>() : new List<TrackingProperty>(value.TrackingPropertyType);
            // For example, if value already holds 2 properties and the element contains 3
            // TrackingPropertyType children, items grows to 5, and the stored array lists the old
            // 2 first.
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        // The TrackingPropertyType elements are direct children of the element
                        // this reader parses, so they are matched in the main loop instead of
                        // inside a wrapper subtree.
                        case "TrackingPropertyType":
                        {
                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                            // Each parsed property is appended to items straight away, while value
                            // itself stays untouched until the loop has finished.
                            items.Add(propertySerializer.Read(reader.ReadSubtree()));
                            this.SkipToEndElement(reader, "TrackingPropertyType");
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));

            // TrackingPropertyType is written once after the loop, so a parse exception leaves the earlier array in
            // place.
            value.TrackingPropertyType = items.ToArray();
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="FindMessageTrackingReportResponse"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class FindMessageTrackingReportResponseReader : XmlObjectReader<FindMessageTrackingReportResponse>
    {
        /// <summary>
        /// Shared ResponseMessageReader for the response fields this reader's switch does not name.
        /// </summary>
        private ResponseMessageReader baseSerializer;
        /// <summary>
        /// Reader for each MessageTrackingSearchResult child, fetched under that element name.
        /// </summary>
        private MessageTrackingSearchResultReader resultSerializer;
        /// <summary>
        /// Reader for each ArrayOfTrackingPropertiesType child inside Errors.
        /// </summary>
        private ArrayOfTrackingPropertiesReader errorsSerializer;
        /// <summary>
        /// Reader for each TrackingPropertyType child inside Properties.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public FindMessageTrackingReportResponseReader(string @namespace)
            : base(@namespace)
        {
            // Search-response fields not matched below fall through to the shared ResponseMessageReader base
            // serializer.
            this.baseSerializer = ResponseMessageReader.GetReader(null);
        }

        /// <exclude/>
        public static FindMessageTrackingReportResponseReader GetReader(string @namespace)
        {
            FindMessageTrackingReportResponseReader serializer = XmlReaderCache.Find<FindMessageTrackingReportResponseReader>(@namespace);
            if (serializer == null)
            {
                serializer = new FindMessageTrackingReportResponseReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, FindMessageTrackingReportResponse value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Diagnostics":
                        {
                            // Diagnostics for a search response is gathered exactly like the
                            // report response's Diagnostics: the text of each String child, in
                            // order.
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "String":
                                            subReader.Read();
                                            var arrayItem = subReader.Value;
                                            values.Add(arrayItem);
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // A new Diagnostics array replaces any earlier one, and it is empty
                            // rather than null when there are no String children.
                            value.Diagnostics = values.ToArray();
                            break;
                        }

                        case "MessageTrackingSearchResults":
                        {
                            // Search results are read one subtree at a time from the
                            // MessageTrackingSearchResults wrapper, and the wrapper always
                            // produces an array, even when it is empty.
                            var subReader = reader.ReadSubtree();
                            List<MessageTrackingSearchResult> values = new List<MessageTrackingSearchResult>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        // Only MessageTrackingSearchResult children are parsed.
                                        // Other child names inside the wrapper are stepped over
                                        // without producing an entry.
                                        case "MessageTrackingSearchResult":
                                            resultSerializer = MessageTrackingSearchResultReader.GetReader("MessageTrackingSearchResult");
                                            values.Add(resultSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "MessageTrackingSearchResult");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Each search result is parsed into one MessageTrackingSearchResult by MessageTrackingSearchResultReader, in document order.
                            value.MessageTrackingSearchResults = values.ToArray();
                            break;
                        }

                        // An empty ExecutedSearchScope element leaves the previous scope value
                        // untouched.
                        case "ExecutedSearchScope":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The executed scope is kept as the raw text from the response. It is
                            // not parsed into a scope type.
                            value.ExecutedSearchScope = str;
                            break;
                        }

                        case "Errors":
                        {
                            // Uses the same two-level error structure as
                            // GetMessageTrackingReportResponseReader: an array of property arrays,
                            // one per ArrayOfTrackingPropertiesType child.
                            var subReader = reader.ReadSubtree();
                            List<ArrayOfTrackingProperties> values = new List<ArrayOfTrackingProperties>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = ArrayOfTrackingPropertiesReader.GetReader("ArrayOfTrackingPropertiesType");
                                            values.Add(errorsSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // For example, a single ArrayOfTrackingPropertiesType child holding
                            // three properties gives an Errors array of length one whose entry
                            // holds three properties.
                            value.Errors = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            // Response-level properties come from TrackingPropertyType children
                            // and are stored as a flat array.
                            var subReader = reader.ReadSubtree();
                            List<TrackingProperty> values = new List<TrackingProperty>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                                            values.Add(propertySerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.Properties = values.ToArray();
                            break;
                        }

                        default:
                        {
                            // Nodes whose names are not listed above, elements or attributes
                            // alike, go to the base reader together with this same response
                            // object.
                            this.baseSerializer.Read(reader, value);
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="MessageTrackingSearchResult"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class MessageTrackingSearchResultReader : XmlObjectReader<MessageTrackingSearchResult>
    {
        /// <summary>
        /// Email address reader reused for Sender, PurportedSender and each Mailbox child of
        /// Recipients, looked up under the current element's name.
        /// </summary>
        private EmailAddressTypeReader addressSerializer;
        /// <summary>
        /// Reader for each TrackingPropertyType child of the result's Properties.
        /// </summary>
        private TrackingPropertyReader propertySerializer;

        public MessageTrackingSearchResultReader(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static MessageTrackingSearchResultReader GetReader(string @namespace)
        {
            MessageTrackingSearchResultReader serializer = XmlReaderCache.Find<MessageTrackingSearchResultReader>(@namespace);
            if (serializer == null)
            {
                serializer = new MessageTrackingSearchResultReader(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, MessageTrackingSearchResult value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Subject":
                        {
                            // An empty <Subject/> keeps the result's previous Subject.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            value.Subject = str;
                            break;
                        }

                        case "Sender":
                        {
                            // The sender address is read from its own subtree under the key
                            // "Sender", after which the outer reader is moved to the Sender end
                            // tag.
                            addressSerializer = EmailAddressTypeReader.GetReader("Sender");
                            value.Sender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            // PurportedSender is parsed independently of Sender, under its own
                            // key, and stored as a single address.
                            addressSerializer = EmailAddressTypeReader.GetReader("PurportedSender");
                            value.PurportedSender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "PurportedSender");
                            break;
                        }

                        // Recipients lists its entries as Mailbox elements, unlike the Address
                        // children used by OriginalRecipients, so an Address child inside this
                        // wrapper is skipped.
                        case "Recipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<EwsEmailAddress> values = new List<EwsEmailAddress>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Mailbox":
                                            // The key here is "Mailbox", so the lookup differs
                                            // from the Address lists even though the reader type
                                            // is the same.
                                            addressSerializer = EmailAddressTypeReader.GetReader("Mailbox");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Mailbox");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // One address is stored per Mailbox child, and an empty wrapper yields
                            // an empty array.
                            value.Recipients = values.ToArray();
                            break;
                        }

                        // No presence flag is set for SubmittedTime in this reader. A missing or
                        // empty element therefore leaves whatever value was there before.
                        case "SubmittedTime":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The same culture-dependent Convert.ToDateTime parsing is used here
                            // as for SubmitTime, and unparseable text throws FormatException out
                            // of Read.
                            value.SubmittedTime = Convert.ToDateTime(str);
                            break;
                        }

                        case "MessageTrackingReportId":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The report identifier is stored verbatim as text, with no decoding
                            // or validation in this reader.
                            value.MessageTrackingReportId = str;
                            break;
                        }

                        case "PreviousHopServer":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The previous-hop server name is kept as plain text, and an empty
                            // element leaves the earlier value.
                            value.PreviousHopServer = str;
                            break;
                        }

                        case "FirstHopServer":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // The first-hop server name is stored the same way as
                            // PreviousHopServer, as verbatim text.
                            value.FirstHopServer = str;
                            break;
                        }

                        case "Properties":
                        {
                            // Result-level properties are collected from TrackingPropertyType
                            // children, one TrackingProperty each, in document order.
                            var subReader = reader.ReadSubtree();
                            List<TrackingProperty> values = new List<TrackingProperty>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = TrackingPropertyReader.GetReader("TrackingPropertyType");
                                            values.Add(propertySerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // The Properties array replaces any earlier one on the result and is
                            // empty rather than null when no property children are present.
                            value.Properties = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.NeedsAdvance)
                {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }

    #endregion Serializers definition
}
