using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    #region Serializers definition

    /// <summary><para>Provides serializing logic for the <see cref="UJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class FX : XmlObjectReader<UJY>
    {
        private XX folderSerializer;
        private JZ addressSerializer;
        private ItemIdReader replySerializer;

        public FX(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static FX GetReader(string @namespace)
        {
            // Serializers are cached per namespace string through XmlReaderCache, so repeated calls with the
            // same namespace reuse one instance. The check-then-add is not locked, so two threads
            // racing here may each build and register an instance.
            FX serializer = XmlReaderCache.Find<FX>(@namespace);
            if (serializer == null)
            {
                serializer = new FX(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, UJY value)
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
                // Attributes are dispatched through the same switch as child elements, so an
                // attribute whose local name matches a case is read the same way as an element of
                // that name.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "AssignCategories":
                        {
                            // The subtree reader confines the loop to the AssignCategories
                            // element, so the list stops at its closing tag. An empty element
                            // yields an empty array, never null.
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                // The node type is tested on the outer reader, but the name is
                                // taken from subReader. Both readers share position while the
                                // subtree is being read.
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "String":
                                            // Read moves from the String start tag to its text
                                            // node. For an empty <String/> element the value taken
                                            // is whatever node follows rather than the text.
                                            subReader.Read();
                                            var arrayItem = subReader.Value;
                                            values.Add(arrayItem);
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Assigning the array replaces any categories collected from an
                            // earlier AssignCategories element, so only the last occurrence
                            // survives.
                            value.AssignCategories = values.ToArray();
                            break;
                        }

                        case "CopyToFolder":
                        {
                            // The folder serializer is fetched by element name on each occurrence,
                            // and the cache in GetReader makes repeated lookups cheap. The field only
                            // holds the latest instance.
                            folderSerializer = XX.GetReader("CopyToFolder");
                            value.CopyToFolder = folderSerializer.Read(reader.ReadSubtree());
                            // SkipToEndElement is called after the nested serializer has consumed the subtree.
                            // It leaves the outer reader at the CopyToFolder end tag so the outer
                            // loop does not re-enter its children.
                            this.SkipToEndElement(reader, "CopyToFolder");
                            break;
                        }

                        case "Delete":
                        {
                            // An empty <Delete/> leaves both O and its presence flag A untouched.
                            // An absent value and an empty element look the same to callers.
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // Convert.ToBoolean accepts only "True"/"False" in any case,
                            // surrounded by optional whitespace. The xsd forms "1" and "0" throw a
                            // FormatException that propagates out of Read.
                            value.Delete = Convert.ToBoolean(str);
                            // A is set only after the parse succeeds. It marks that O came from
                            // the reply, so O false with A false means the element was missing,
                            // not that its value was false.
                            value.DeleteSpecified = true;
                            break;
                        }

                        case "ForwardAsAttachmentToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.GetReader("Address");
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

                            // Each recipient-list case builds a fresh array, so a repeated element
                            // overwrites the previous list instead of appending to it.
                            value.ForwardAsAttachmentToRecipients = values.ToArray();
                            break;
                        }

                        case "ForwardToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.ForwardToRecipients = values.ToArray();
                            break;
                        }

                        case "MarkImportance":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // ISC.D turns the importance text into R. Q records that R was
                            // actually supplied, following the same value-plus-flag pattern as the
                            // boolean actions.
                            value.MarkImportance = ISC.Parse(str);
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
                            value.MarkAsRead = Convert.ToBoolean(str);
                            value.MarkAsReadSpecified = true;
                            break;
                        }

                        case "MoveToFolder":
                        {
                            folderSerializer = XX.GetReader("MoveToFolder");
                            // MoveToFolder and CopyToFolder share the folder serializer type but
                            // are keyed by different namespace names, so each has its own cached
                            // instance.
                            value.MoveToFolder = folderSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "MoveToFolder");
                            break;
                        }

                        case "PermanentDelete":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // PermanentDelete is stored separately from Delete, in V with its flag
                            // Z. Both can be present in one reply.
                            value.PermanentDelete = Convert.ToBoolean(str);
                            value.PermanentDeleteSpecified = true;
                            break;
                        }

                        case "RedirectToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.RedirectToRecipients = values.ToArray();
                            break;
                        }

                        case "SendSMSAlertToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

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
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // DC holds the parsed value and WC the presence flag, so a rule
                            // without StopProcessingRules keeps WC false regardless of DC.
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

    /// <summary><para>Provides serializing logic for the <see cref="GJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class XX : XmlObjectReader<GJY>
    {
        private DistinguishedFolderIdReader distinguishedFolderIdSerializer;
        private UZ addressListIdSerializer;
        private FolderIdReader folderIdSerializer;

        public XX(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static XX GetReader(string @namespace)
        {
            XX serializer = XmlReaderCache.Find<XX>(@namespace);
            if (serializer == null)
            {
                serializer = new XX(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, GJY value)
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
                        case "DistinguishedFolderId":
                        {
                            distinguishedFolderIdSerializer = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
                            // All three folder identifier forms write to the same D field. If
                            // several are present, the last one read wins.
                            value.D = distinguishedFolderIdSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "DistinguishedFolderId");
                            break;
                        }

                        case "AddressListId":
                        {
                            addressListIdSerializer = UZ.GetReader("AddressListId");
                            value.D = addressListIdSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "AddressListId");
                            break;
                        }

                        case "FolderId":
                        {
                            folderIdSerializer = FolderIdReader.GetReader("FolderId");
                            value.D = folderIdSerializer.Read(reader.ReadSubtree());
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

    /// <summary><para>Provides serializing logic for the <see cref="LJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class MX : XmlObjectReader<LJY>
    {
        private XX baseSerializer;

        public MX(string @namespace)
            : base(@namespace)
        {
            // The base serializer is obtained with a null namespace, so every MX shares the same
            // cached XX instance for the inherited folder fields.
            this.baseSerializer = XX.GetReader(null);
        }

        /// <exclude/>
        public static MX GetReader(string @namespace)
        {
            MX serializer = XmlReaderCache.Find<MX>(@namespace);
            if (serializer == null)
            {
                serializer = new MX(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, LJY value)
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
                            // ReadContentAsString reads the text and moves past it. This differs
                            // from the Read-then-Value pattern used elsewhere in this file.
                            value.Name = reader.ReadContentAsString();
                            break;
                        }

                        default:
                        {
                            // Any element other than Name is delegated to the folder serializer
                            // with the same reader and target object. The base Read therefore runs
                            // its own loop starting from the current node.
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

    /// <summary><para>Provides serializing logic for the <see cref="GetMessageTrackingReportResponse"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class GetMessageTrackingReportResponseReader : XmlObjectReader<GetMessageTrackingReportResponse>
    {
        private ResponseMessageReader baseSerializer;
        private CM reportSerializer;
        private OM errorsSerializer;
        private YM propertySerializer;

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
                            reportSerializer = CM.GetReader("MessageTrackingReport");
                            // TW receives a fully parsed report built by CM from the report
                            // subtree.
                            value.MessageTrackingReport = reportSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "MessageTrackingReport");
                            break;
                        }

                        case "Diagnostics":
                        {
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

                            // Diagnostic strings are collected in document order. An empty
                            // Diagnostics element gives an empty array, never null.
                            value.Diagnostics = values.ToArray();
                            break;
                        }

                        case "Errors":
                        {
                            var subReader = reader.ReadSubtree();
                            List<ZJY> values = new List<ZJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = OM.GetReader("ArrayOfTrackingPropertiesType");
                                            // Each ArrayOfTrackingPropertiesType child becomes one
                                            // ZJY, so errors form an array of property arrays.
                                            values.Add(errorsSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.Errors = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.GetReader("TrackingPropertyType");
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
                            // Names not handled here, including unknown ones, go to the base
                            // serializer rather than being skipped.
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

    /// <summary><para>Provides serializing logic for the <see cref="EJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class CM : XmlObjectReader<EJY>
    {
        private JZ addressSerializer;
        private WM eventSerializer;
        private YM propertySerializer;

        public CM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static CM GetReader(string @namespace)
        {
            CM serializer = XmlReaderCache.Find<CM>(@namespace);
            if (serializer == null)
            {
                serializer = new CM(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, EJY value)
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
                            addressSerializer = JZ.GetReader("Sender");
                            // Sender and PurportedSender are parsed by the same address serializer
                            // type under different cache keys and land in D and C respectively.
                            value.Sender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            addressSerializer = JZ.GetReader("PurportedSender");
                            value.PurportedSender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "PurportedSender");
                            break;
                        }

                        case "Subject":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // An empty Subject element leaves O at its previous value, typically
                            // null, rather than setting an empty string.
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
                            // Convert.ToDateTime parses using the current culture and returns a
                            // local or unspecified kind. T flags that A was supplied, since
                            // DateTime cannot be null.
                            value.SubmitTime = Convert.ToDateTime(str);
                            value.SubmitTimeSpecified = true;
                            break;
                        }

                        case "OriginalRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.GetReader("Address");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Address");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.OriginalRecipients = values.ToArray();
                            break;
                        }

                        case "RecipientTrackingEvents":
                        {
                            var subReader = reader.ReadSubtree();
                            List<SJY> values = new List<SJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "RecipientTrackingEvent":
                                            eventSerializer = WM.GetReader("RecipientTrackingEvent");
                                            // Each RecipientTrackingEvent child is parsed into its
                                            // own SJY by WM.
                                            values.Add(eventSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "RecipientTrackingEvent");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.RecipientTrackingEvents = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.GetReader("TrackingPropertyType");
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

    /// <summary><para>Provides serializing logic for the <see cref="SJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class WM : XmlObjectReader<SJY>
    {
        private JZ addressSerializer;
        private YM propertySerializer;

        public WM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static WM GetReader(string @namespace)
        {
            WM serializer = XmlReaderCache.Find<WM>(@namespace);
            if (serializer == null)
            {
                serializer = new WM(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, SJY value)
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

                            reader.Read();
                            var str = reader.Value;
                            // Unlike SubmitTime in CM, Date has no presence flag, so a missing
                            // date leaves D at DateTime's default value.
                            value.Date = Convert.ToDateTime(str);
                            break;
                        }

                        case "Recipient":
                        {
                            addressSerializer = JZ.GetReader("Recipient");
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
                            value.EventDescription = str;
                            break;
                        }

                        case "EventData":
                        {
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
                            // Q holds the parsed Bcc value and U whether it was present. L and N
                            // follow the same pair pattern for HiddenRecipient.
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
                            value.RootAddress = str;
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.GetReader("TrackingPropertyType");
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

    /// <summary><para>Provides serializing logic for the <see cref="VJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class YM : XmlObjectReader<VJY>
    {
        public YM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static YM GetReader(string @namespace)
        {
            YM serializer = XmlReaderCache.Find<YM>(@namespace);
            if (serializer == null)
            {
                serializer = new YM(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, VJY value)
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
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // Name and Value are taken as raw text with no conversion, and an
                            // empty element leaves the field null.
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

    /// <summary><para>Provides serializing logic for the <see cref="ZJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class OM : XmlObjectReader<ZJY>
    {
        private YM propertySerializer;

        public OM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static OM GetReader(string @namespace)
        {
            OM serializer = XmlReaderCache.Find<OM>(@namespace);
            if (serializer == null)
            {
                serializer = new OM(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, ZJY value)
        {
            if (IsAtStart(reader))
            {
                Advance(reader);
            }

            // Existing entries in D are copied first, so parsing into an object that already holds
            // properties appends instead of replacing them.
            var items = value.D == null ? new List<VJY>() : new List<VJY>(value.D);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "TrackingPropertyType":
                        {
                            propertySerializer = YM.GetReader("TrackingPropertyType");
                            // Here the outer reader, not a subtree, is handed to ReadSubtree,
                            // because this serializer's own input is already the
                            // ArrayOfTrackingPropertiesType subtree.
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

            // D is written once after the loop, so a parse exception leaves the earlier array in
            // place.
            value.D = items.ToArray();
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="FindMessageTrackingReportResponse"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class FindMessageTrackingReportResponseReader : XmlObjectReader<FindMessageTrackingReportResponse>
    {
        private ResponseMessageReader baseSerializer;
        private TM resultSerializer;
        private OM errorsSerializer;
        private YM propertySerializer;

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

                            value.Diagnostics = values.ToArray();
                            break;
                        }

                        case "MessageTrackingSearchResults":
                        {
                            var subReader = reader.ReadSubtree();
                            List<PJY> values = new List<PJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "MessageTrackingSearchResult":
                                            resultSerializer = TM.GetReader("MessageTrackingSearchResult");
                                            values.Add(resultSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "MessageTrackingSearchResult");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            // Each search result is parsed into one PJY by TM, in document order.
                            value.MessageTrackingSearchResults = values.ToArray();
                            break;
                        }

                        case "ExecutedSearchScope":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // ExecutedSearchScope is kept as raw text with no validation.
                            value.ExecutedSearchScope = str;
                            break;
                        }

                        case "Errors":
                        {
                            var subReader = reader.ReadSubtree();
                            List<ZJY> values = new List<ZJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = OM.GetReader("ArrayOfTrackingPropertiesType");
                                            values.Add(errorsSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.Errors = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.GetReader("TrackingPropertyType");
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

    /// <summary><para>Provides serializing logic for the <see cref="PJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class TM : XmlObjectReader<PJY>
    {
        private JZ addressSerializer;
        private YM propertySerializer;

        public TM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static TM GetReader(string @namespace)
        {
            TM serializer = XmlReaderCache.Find<TM>(@namespace);
            if (serializer == null)
            {
                serializer = new TM(@namespace);
                XmlReaderCache.Add(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void Read(XmlReader reader, PJY value)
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
                            addressSerializer = JZ.GetReader("Sender");
                            value.Sender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            addressSerializer = JZ.GetReader("PurportedSender");
                            value.PurportedSender = addressSerializer.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "PurportedSender");
                            break;
                        }

                        case "Recipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        // Recipients here are read from Mailbox children, not
                                        // Address as in the rule actions. Other child names are
                                        // ignored.
                                        case "Mailbox":
                                            addressSerializer = JZ.GetReader("Mailbox");
                                            values.Add(addressSerializer.Read(subReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Mailbox");
                                            break;
                                    }
                                }

                                this.Advance(subReader);
                            }

                            value.Recipients = values.ToArray();
                            break;
                        }

                        case "SubmittedTime":
                        {
                            if (reader.IsEmptyElement)
                            {
                                break;
                            }

                            reader.Read();
                            var str = reader.Value;
                            // There is no presence flag for T, so a missing SubmittedTime is
                            // indistinguishable from DateTime's default value.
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
                            value.FirstHopServer = str;
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.HasSubtreeNodes(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.GetReader("TrackingPropertyType");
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
