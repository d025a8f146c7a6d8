using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    #region Serializers definition

    /// <summary><para>Provides serializing logic for the <see cref="UJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class FX : BE<UJY>
    {
        private XX folderSerializer;
        private JZ addressSerializer;
        private JS replySerializer;

        public FX(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static FX UE(string @namespace)
        {
            // Serializers are cached per namespace string through ZE, so repeated calls with the
            // same namespace reuse one instance. The check-then-add is not locked, so two threads
            // racing here may each build and register an instance.
            FX serializer = ZE.R<FX>(@namespace);
            if (serializer == null)
            {
                serializer = new FX(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, UJY value)
        {
            // When OE reports the reader is positioned before the content, AE advances it once so
            // the loop below starts on the first node of interest.
            if (OE(reader))
            {
                AE(reader);
            }

            // This is a do-while, so the current node is examined before RE is asked whether more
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
                            while (this.JE(subReader))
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

                                this.AE(subReader);
                            }

                            // Assigning the array replaces any categories collected from an
                            // earlier AssignCategories element, so only the last occurrence
                            // survives.
                            value.D = values.ToArray();
                            break;
                        }

                        case "CopyToFolder":
                        {
                            // The folder serializer is fetched by element name on each occurrence,
                            // and the cache in UE makes repeated lookups cheap. The field only
                            // holds the latest instance.
                            folderSerializer = XX.UE("CopyToFolder");
                            value.C = folderSerializer.WE(reader.ReadSubtree());
                            // TE is called after the nested serializer has consumed the subtree.
                            // It leaves the outer reader at the CopyToFolder end tag so the outer
                            // loop does not re-enter its children.
                            this.TE(reader, "CopyToFolder");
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
                            // FormatException that propagates out of WE.
                            value.O = Convert.ToBoolean(str);
                            // A is set only after the parse succeeds. It marks that O came from
                            // the reply, so O false with A false means the element was missing,
                            // not that its value was false.
                            value.A = true;
                            break;
                        }

                        case "ForwardAsAttachmentToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.UE("Address");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            // TE is passed the outer reader, not subReader. It
                                            // relies on the two readers sharing position after the
                                            // address subtree is consumed.
                                            this.TE(reader, "Address");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            // Each recipient-list case builds a fresh array, so a repeated element
                            // overwrites the previous list instead of appending to it.
                            value.T = values.ToArray();
                            break;
                        }

                        case "ForwardToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.UE("Address");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "Address");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.J = values.ToArray();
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
                            value.R = ISC.D(str);
                            value.Q = true;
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
                            value.U = Convert.ToBoolean(str);
                            value.L = true;
                            break;
                        }

                        case "MoveToFolder":
                        {
                            folderSerializer = XX.UE("MoveToFolder");
                            // MoveToFolder and CopyToFolder share the folder serializer type but
                            // are keyed by different namespace names, so each has its own cached
                            // instance.
                            value.N = folderSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "MoveToFolder");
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
                            value.V = Convert.ToBoolean(str);
                            value.Z = true;
                            break;
                        }

                        case "RedirectToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.UE("Address");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "Address");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.I = values.ToArray();
                            break;
                        }

                        case "SendSMSAlertToRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.UE("Address");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "Address");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.B = values.ToArray();
                            break;
                        }

                        case "ServerReplyWithMessage":
                        {
                            replySerializer = JS.UE("ServerReplyWithMessage");
                            // The reply template is read whole by its own serializer from the
                            // subtree. TE then resynchronizes the outer reader at the element's
                            // end.
                            value.M = replySerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "ServerReplyWithMessage");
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
                            value.DC = Convert.ToBoolean(str);
                            value.WC = true;
                            break;
                        }
                    }
                }

                // YE controls whether the loop advances the reader itself. Cases that already
                // moved the reader, such as through ReadSubtree and TE, depend on this to avoid
                // skipping a sibling.
                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="GJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class XX : BE<GJY>
    {
        private GZ distinguishedFolderIdSerializer;
        private UZ addressListIdSerializer;
        private KZ folderIdSerializer;

        public XX(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static XX UE(string @namespace)
        {
            XX serializer = ZE.R<XX>(@namespace);
            if (serializer == null)
            {
                serializer = new XX(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, GJY value)
        {
            if (OE(reader))
            {
                AE(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "DistinguishedFolderId":
                        {
                            distinguishedFolderIdSerializer = GZ.UE("DistinguishedFolderId");
                            // All three folder identifier forms write to the same D field. If
                            // several are present, the last one read wins.
                            value.D = distinguishedFolderIdSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "DistinguishedFolderId");
                            break;
                        }

                        case "AddressListId":
                        {
                            addressListIdSerializer = UZ.UE("AddressListId");
                            value.D = addressListIdSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "AddressListId");
                            break;
                        }

                        case "FolderId":
                        {
                            folderIdSerializer = KZ.UE("FolderId");
                            value.D = folderIdSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "FolderId");
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="LJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class MX : BE<LJY>
    {
        private XX baseSerializer;

        public MX(string @namespace)
            : base(@namespace)
        {
            // The base serializer is obtained with a null namespace, so every MX shares the same
            // cached XX instance for the inherited folder fields.
            this.baseSerializer = XX.UE(null);
        }

        /// <exclude/>
        public static MX UE(string @namespace)
        {
            MX serializer = ZE.R<MX>(@namespace);
            if (serializer == null)
            {
                serializer = new MX(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, LJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            value.C = reader.ReadContentAsString();
                            break;
                        }

                        default:
                        {
                            // Any element other than Name is delegated to the folder serializer
                            // with the same reader and target object. The base WE therefore runs
                            // its own loop starting from the current node.
                            this.baseSerializer.WE(reader, value);
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="NJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class DM : BE<NJY>
    {
        private CS baseSerializer;
        private CM reportSerializer;
        private OM errorsSerializer;
        private YM propertySerializer;

        public DM(string @namespace)
            : base(@namespace)
        {
            // Response-level fields not matched below go to the CS base serializer, shared across
            // namespaces through the null key.
            this.baseSerializer = CS.UE(null);
        }

        /// <exclude/>
        public static DM UE(string @namespace)
        {
            DM serializer = ZE.R<DM>(@namespace);
            if (serializer == null)
            {
                serializer = new DM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, NJY value)
        {
            if (OE(reader))
            {
                AE(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "MessageTrackingReport":
                        {
                            reportSerializer = CM.UE("MessageTrackingReport");
                            // TW receives a fully parsed report built by CM from the report
                            // subtree.
                            value.TW = reportSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "MessageTrackingReport");
                            break;
                        }

                        case "Diagnostics":
                        {
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.JE(subReader))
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

                                this.AE(subReader);
                            }

                            // Diagnostic strings are collected in document order. An empty
                            // Diagnostics element gives an empty array, never null.
                            value.JW = values.ToArray();
                            break;
                        }

                        case "Errors":
                        {
                            var subReader = reader.ReadSubtree();
                            List<ZJY> values = new List<ZJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = OM.UE("ArrayOfTrackingPropertiesType");
                                            // Each ArrayOfTrackingPropertiesType child becomes one
                                            // ZJY, so errors form an array of property arrays.
                                            values.Add(errorsSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.RW = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.UE("TrackingPropertyType");
                                            values.Add(propertySerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.QW = values.ToArray();
                            break;
                        }

                        default:
                        {
                            // Names not handled here, including unknown ones, go to the base
                            // serializer rather than being skipped.
                            this.baseSerializer.WE(reader, value);
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="EJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class CM : BE<EJY>
    {
        private JZ addressSerializer;
        private WM eventSerializer;
        private YM propertySerializer;

        public CM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static CM UE(string @namespace)
        {
            CM serializer = ZE.R<CM>(@namespace);
            if (serializer == null)
            {
                serializer = new CM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, EJY value)
        {
            if (OE(reader))
            {
                AE(reader);
            }

            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Sender":
                        {
                            addressSerializer = JZ.UE("Sender");
                            // Sender and PurportedSender are parsed by the same address serializer
                            // type under different cache keys and land in D and C respectively.
                            value.D = addressSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            addressSerializer = JZ.UE("PurportedSender");
                            value.C = addressSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "PurportedSender");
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
                            value.O = str;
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
                            value.A = Convert.ToDateTime(str);
                            value.T = true;
                            break;
                        }

                        case "OriginalRecipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "Address":
                                            addressSerializer = JZ.UE("Address");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "Address");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.J = values.ToArray();
                            break;
                        }

                        case "RecipientTrackingEvents":
                        {
                            var subReader = reader.ReadSubtree();
                            List<SJY> values = new List<SJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "RecipientTrackingEvent":
                                            eventSerializer = WM.UE("RecipientTrackingEvent");
                                            // Each RecipientTrackingEvent child is parsed into its
                                            // own SJY by WM.
                                            values.Add(eventSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "RecipientTrackingEvent");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.R = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.UE("TrackingPropertyType");
                                            values.Add(propertySerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.Q = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="SJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class WM : BE<SJY>
    {
        private JZ addressSerializer;
        private YM propertySerializer;

        public WM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static WM UE(string @namespace)
        {
            WM serializer = ZE.R<WM>(@namespace);
            if (serializer == null)
            {
                serializer = new WM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, SJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            value.D = Convert.ToDateTime(str);
                            break;
                        }

                        case "Recipient":
                        {
                            addressSerializer = JZ.UE("Recipient");
                            value.C = addressSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "Recipient");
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
                            value.O = str;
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
                            value.A = str;
                            break;
                        }

                        case "EventData":
                        {
                            var subReader = reader.ReadSubtree();
                            List<String> values = new List<String>();
                            while (this.JE(subReader))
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

                                this.AE(subReader);
                            }

                            value.T = values.ToArray();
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
                            value.J = str;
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
                            value.R = str;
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
                            value.Q = Convert.ToBoolean(str);
                            value.U = true;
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
                            value.L = Convert.ToBoolean(str);
                            value.N = true;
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
                            value.V = str;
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
                            value.Z = str;
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.UE("TrackingPropertyType");
                                            values.Add(propertySerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.I = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="VJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class YM : BE<VJY>
    {
        public YM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static YM UE(string @namespace)
        {
            YM serializer = ZE.R<YM>(@namespace);
            if (serializer == null)
            {
                serializer = new YM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, VJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            value.D = str;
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
                            value.C = str;
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="ZJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class OM : BE<ZJY>
    {
        private YM propertySerializer;

        public OM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static OM UE(string @namespace)
        {
            OM serializer = ZE.R<OM>(@namespace);
            if (serializer == null)
            {
                serializer = new OM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, ZJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            propertySerializer = YM.UE("TrackingPropertyType");
                            // Here the outer reader, not a subtree, is handed to ReadSubtree,
                            // because this serializer's own input is already the
                            // ArrayOfTrackingPropertiesType subtree.
                            items.Add(propertySerializer.WE(reader.ReadSubtree()));
                            this.TE(reader, "TrackingPropertyType");
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));

            // D is written once after the loop, so a parse exception leaves the earlier array in
            // place.
            value.D = items.ToArray();
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="HJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class AM : BE<HJY>
    {
        private CS baseSerializer;
        private TM resultSerializer;
        private OM errorsSerializer;
        private YM propertySerializer;

        public AM(string @namespace)
            : base(@namespace)
        {
            // Search-response fields not matched below fall through to the shared CS base
            // serializer.
            this.baseSerializer = CS.UE(null);
        }

        /// <exclude/>
        public static AM UE(string @namespace)
        {
            AM serializer = ZE.R<AM>(@namespace);
            if (serializer == null)
            {
                serializer = new AM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, HJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            while (this.JE(subReader))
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

                                this.AE(subReader);
                            }

                            value.JW = values.ToArray();
                            break;
                        }

                        case "MessageTrackingSearchResults":
                        {
                            var subReader = reader.ReadSubtree();
                            List<PJY> values = new List<PJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "MessageTrackingSearchResult":
                                            resultSerializer = TM.UE("MessageTrackingSearchResult");
                                            values.Add(resultSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "MessageTrackingSearchResult");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            // Each search result is parsed into one PJY by TM, in document order.
                            value.KW = values.ToArray();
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
                            value.UW = str;
                            break;
                        }

                        case "Errors":
                        {
                            var subReader = reader.ReadSubtree();
                            List<ZJY> values = new List<ZJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "ArrayOfTrackingPropertiesType":
                                            errorsSerializer = OM.UE("ArrayOfTrackingPropertiesType");
                                            values.Add(errorsSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "ArrayOfTrackingPropertiesType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.RW = values.ToArray();
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.UE("TrackingPropertyType");
                                            values.Add(propertySerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.QW = values.ToArray();
                            break;
                        }

                        default:
                        {
                            this.baseSerializer.WE(reader, value);
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    /// <summary><para>Provides serializing logic for the <see cref="PJY"/> structure.</para></summary>
    /// <threadsafety static="true" instance="false"/>
    internal class TM : BE<PJY>
    {
        private JZ addressSerializer;
        private YM propertySerializer;

        public TM(string @namespace)
            : base(@namespace)
        {
        }

        /// <exclude/>
        public static TM UE(string @namespace)
        {
            TM serializer = ZE.R<TM>(@namespace);
            if (serializer == null)
            {
                serializer = new TM(@namespace);
                ZE.Q(serializer);
            }

            return serializer;
        }

        /// <exclude/>
        public override void WE(XmlReader reader, PJY value)
        {
            if (OE(reader))
            {
                AE(reader);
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
                            value.D = str;
                            break;
                        }

                        case "Sender":
                        {
                            addressSerializer = JZ.UE("Sender");
                            value.C = addressSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "Sender");
                            break;
                        }

                        case "PurportedSender":
                        {
                            addressSerializer = JZ.UE("PurportedSender");
                            value.O = addressSerializer.WE(reader.ReadSubtree());
                            this.TE(reader, "PurportedSender");
                            break;
                        }

                        case "Recipients":
                        {
                            var subReader = reader.ReadSubtree();
                            List<BDY> values = new List<BDY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        // Recipients here are read from Mailbox children, not
                                        // Address as in the rule actions. Other child names are
                                        // ignored.
                                        case "Mailbox":
                                            addressSerializer = JZ.UE("Mailbox");
                                            values.Add(addressSerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "Mailbox");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.A = values.ToArray();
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
                            value.T = Convert.ToDateTime(str);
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
                            value.J = str;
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
                            value.R = str;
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
                            value.Q = str;
                            break;
                        }

                        case "Properties":
                        {
                            var subReader = reader.ReadSubtree();
                            List<VJY> values = new List<VJY>();
                            while (this.JE(subReader))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (subReader.LocalName)
                                    {
                                        case "TrackingPropertyType":
                                            propertySerializer = YM.UE("TrackingPropertyType");
                                            values.Add(propertySerializer.WE(subReader.ReadSubtree()));
                                            this.TE(reader, "TrackingPropertyType");
                                            break;
                                    }
                                }

                                this.AE(subReader);
                            }

                            value.U = values.ToArray();
                            break;
                        }
                    }
                }

                if (this.YE)
                {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }

    #endregion Serializers definition
}
