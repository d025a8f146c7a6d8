namespace Rebex.Exchange {
    
    /// <summary>
    /// Fills one voice-mail call record from its XML element. Text fields are copied as they are,
    /// and date, number and nested metrics fields are converted.
    /// </summary>
    internal class WV : BE<ZMW> {
        
        private YV metricsParser;
        
        public WV(string D) : 
                base(D) {
        }
        
        /// <summary>
        /// ZE.R is asked first, and its result is returned whenever it is not null. A new parser is
        /// built and passed to ZE.Q only when it returns null. Every UE factory in this file
        /// follows this pattern.
        /// </summary>
        public static WV UE(string D) {
            WV parser;
            parser = ZE.R<WV>(D);
            if ((parser == null)) {
                parser = new WV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// The loop body handles the current node before RE is called. When OE holds, AE runs once
        /// first. Names with no case are left alone, and the loop still advances through YE, AE and
        /// RE.
        /// </summary>
        public override void WE(System.Xml.XmlReader D, ZMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "CallStartTime":
                            // A self-closing element has no text node, so the field keeps its
                            // prior value. An element written as an open and close pair with
                            // nothing inside is not empty here. For it, Read lands on the end tag
                            // and Value is the empty string.
                            if (D.IsEmptyElement) {
                                break;
                            }
                            // Read moves from the start tag to its first child, and Value is that
                            // child's text. The code assumes the text is the first child.
                            D.Read();
                            string startTime = D.Value;
                            // Convert.ToDateTime parses with the current thread culture, so how
                            // day and month are ordered depends on that culture. Text that does
                            // not parse throws FormatException, and the rest of the record is not
                            // filled.
                            C.D = System.Convert.ToDateTime(startTime);
                            break;
                        case "CallType":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callType = D.Value;
                            C.C = callType;
                            break;
                        case "CallIdentity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callIdentity = D.Value;
                            C.O = callIdentity;
                            break;
                        case "ParentCallIdentity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string parentCallIdentity = D.Value;
                            C.A = parentCallIdentity;
                            break;
                        case "UMServerName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string serverName = D.Value;
                            C.T = serverName;
                            break;
                        case "DialPlanGuid":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialPlanGuid = D.Value;
                            C.J = dialPlanGuid;
                            break;
                        case "DialPlanName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialPlanName = D.Value;
                            C.R = dialPlanName;
                            break;
                        case "CallDuration":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string duration = D.Value;
                            // Convert.ToInt32 throws FormatException for an empty or non-numeric
                            // value. It throws OverflowException above 2147483647.
                            C.Q = System.Convert.ToInt32(duration);
                            break;
                        case "IPGatewayAddress":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayAddress = D.Value;
                            C.U = gatewayAddress;
                            break;
                        case "IPGatewayName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayName = D.Value;
                            C.L = gatewayName;
                            break;
                        case "GatewayGuid":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayGuid = D.Value;
                            C.N = gatewayGuid;
                            break;
                        case "CalledPhoneNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calledNumber = D.Value;
                            C.V = calledNumber;
                            break;
                        case "CallerPhoneNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerNumber = D.Value;
                            C.Z = callerNumber;
                            break;
                        case "OfferResult":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string offerResult = D.Value;
                            C.I = offerResult;
                            break;
                        case "DropCallReason":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dropReason = D.Value;
                            C.B = dropReason;
                            break;
                        case "ReasonForCall":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callReason = D.Value;
                            C.M = callReason;
                            break;
                        case "TransferredNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string transferredNumber = D.Value;
                            C.DC = transferredNumber;
                            break;
                        case "DialedString":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialedString = D.Value;
                            C.WC = dialedString;
                            break;
                        case "CallerMailboxAlias":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerAlias = D.Value;
                            C.YC = callerAlias;
                            break;
                        case "CalleeMailboxAlias":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calleeAlias = D.Value;
                            C.OC = calleeAlias;
                            break;
                        case "CallerLegacyExchangeDN":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerDn = D.Value;
                            C.AC = callerDn;
                            break;
                        case "CalleeLegacyExchangeDN":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calleeDn = D.Value;
                            C.TC = calleeDn;
                            break;
                        case "AutoAttendantName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string attendantName = D.Value;
                            C.JC = attendantName;
                            break;
                        // Every element name is matched by LocalName alone, so a namespace prefix
                        // on the reply does not change which case is taken. Attributes are matched
                        // the same way.
                        case "AudioQualityMetrics":
                            // YV.UE returns the instance that ZE.R yields for this name when it is
                            // not null. Only otherwise does it build one, so the field is
                            // reassigned on every match.
                            metricsParser = YV.UE("AudioQualityMetrics");
                            // The nested parser gets a subtree reader, so it cannot read past the
                            // end of AudioQualityMetrics. C.RC is replaced by whatever that parser
                            // returns.
                            C.RC = metricsParser.WE(D.ReadSubtree());
                            // TE runs after the subtree is consumed, with the element name, before
                            // the outer loop moves on.
                            this.TE(D, "AudioQualityMetrics");
                            break;
                        case "CreationTime":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string creationTime = D.Value;
                            // CreationTime follows the same culture-dependent date parsing as
                            // CallStartTime.
                            C.QC = System.Convert.ToDateTime(creationTime);
                            break;
                    }
                }
                // YE is checked after every node, whether or not a case matched.
                if (this.YE) {
                    this.AE(D);
                }
                // The loop ends only when RE returns anything other than true.
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills the audio quality figures of one call. All values are floats except AudioCodec.
    /// </summary>
    internal class YV : BE<HMW> {
        
        public YV(string D) : 
                base(D) {
        }
        
        public static YV UE(string D) {
            YV parser;
            parser = ZE.R<YV>(D);
            if ((parser == null)) {
                parser = new YV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, HMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "NMOS":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string nmos = D.Value;
                            // Convert.ToSingle parses with the invariant culture, so the decimal
                            // and group separators do not depend on the thread culture. Empty text
                            // throws FormatException.
                            C.D = System.Convert.ToSingle(nmos, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradation":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string degradation = D.Value;
                            C.C = System.Convert.ToSingle(degradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationPacketLoss":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string packetLossDegradation = D.Value;
                            C.O = System.Convert.ToSingle(packetLossDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationJitter":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string jitterDegradation = D.Value;
                            C.A = System.Convert.ToSingle(jitterDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "Jitter":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string jitter = D.Value;
                            C.T = System.Convert.ToSingle(jitter, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "PacketLoss":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string packetLoss = D.Value;
                            C.J = System.Convert.ToSingle(packetLoss, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "RoundTrip":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string roundTrip = D.Value;
                            C.R = System.Convert.ToSingle(roundTrip, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDensity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string burstDensity = D.Value;
                            C.Q = System.Convert.ToSingle(burstDensity, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDuration":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string burstDuration = D.Value;
                            C.U = System.Convert.ToSingle(burstDuration, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "AudioCodec":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string codec = D.Value;
                            // AudioCodec is the only text field in this record. All the others
                            // become float.
                            C.L = codec;
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class OV : BE<PMW> {
        
        private CS itemParser;
        
        public OV(string D) : 
                base(D) {
            // CS.UE is called with null, so this parser's item handler is shared through the same
            // factory and does not depend on a name.
            this.itemParser = CS.UE(null);
        }
        
        public static OV UE(string D) {
            OV parser;
            parser = ZE.R<OV>(D);
            if ((parser == null)) {
                parser = new OV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, PMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            // This do-while and the for loop with a closing break in the other parsers take the
            // same steps. Each runs the body once before RE is first called.
            do  {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // Every element or attribute is handed to the CS parser. This type adds no
                    // fields of its own.
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
            }
            while ((this.RE(D) == true));
        }
    }

    internal class AV : BE<IMW> {
        
        private CS itemParser;
        
        private TV recognitionResultParser;
        
        public AV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static AV UE(string D) {
            AV parser;
            parser = ZE.R<AV>(D);
            if ((parser == null)) {
                parser = new AV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, IMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // RecognitionResult is the only name handled here. Any other name falls
                        // through to the shared CS parser, which fills the same object.
                        case "RecognitionResult":
                            recognitionResultParser = TV.UE("RecognitionResult");
                            C.WC = recognitionResultParser.WE(D.ReadSubtree());
                            this.TE(D, "RecognitionResult");
                            break;
                        default:
                            this.itemParser.WE(D, C);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class TV : BE<BMW> {
        
        public TV(string D) : 
                base(D) {
        }
        
        public static TV UE(string D) {
            TV parser;
            parser = ZE.R<TV>(D);
            if ((parser == null)) {
                parser = new TV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, BMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    // Result is the only name read. Any other node is passed over.
                    if ((name == "Result")) {
                        // ReadContentAsString reads the text content at the current position and
                        // moves the reader past it.
                        C.D = D.ReadContentAsString();
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class JV : BE<FMW> {
        
        private CS itemParser;
        
        private RV recognitionIdParser;
        
        public JV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static JV UE(string D) {
            JV parser;
            parser = ZE.R<JV>(D);
            if ((parser == null)) {
                parser = new JV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, FMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // RecognitionId gets its own parser. Every other name goes to the shared
                        // CS parser.
                        case "RecognitionId":
                            recognitionIdParser = RV.UE("RecognitionId");
                            C.YC = recognitionIdParser.WE(D.ReadSubtree());
                            this.TE(D, "RecognitionId");
                            break;
                        default:
                            this.itemParser.WE(D, C);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class RV : BE<XMW> {
        
        public RV(string D) : 
                base(D) {
        }
        
        public static RV UE(string D) {
            RV parser;
            parser = ZE.R<RV>(D);
            if ((parser == null)) {
                parser = new RV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, XMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    // RequestId is the only name stored in C.D.
                    if ((name == "RequestId")) {
                        C.D = D.ReadContentAsString();
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Reads the picture change flag and the base64 picture bytes. Everything else goes to the
    /// shared item parser.
    /// </summary>
    internal class QV : BE<MMW> {
        
        private CS itemParser;
        
        public QV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static QV UE(string D) {
            QV parser;
            parser = ZE.R<QV>(D);
            if ((parser == null)) {
                parser = new QV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, MMW C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "HasChanged":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string hasChanged = D.Value;
                            // Convert.ToBoolean accepts only "True" or "False" in any letter case,
                            // with surrounding spaces allowed. "1" and "0" throw FormatException.
                            C.OC = System.Convert.ToBoolean(hasChanged);
                            break;
                        case "PictureData":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string pictureData = D.Value;
                            // PictureData is decoded from base64. Text with invalid characters or
                            // a bad length throws FormatException. A value with no characters
                            // gives an empty byte array.
                            C.AC = System.Convert.FromBase64String(pictureData);
                            break;
                        // Names other than HasChanged and PictureData go to the shared CS parser.
                        // This lets one object take both picture fields and common item fields.
                        default:
                            this.itemParser.WE(D, C);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class KV : BE<DDY> {
        
        private CS itemParser;
        
        private UV retentionTagParser;
        
        public KV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static KV UE(string D) {
            KV parser;
            parser = ZE.R<KV>(D);
            if ((parser == null)) {
                parser = new KV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, DDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "RetentionPolicyTags":
                            // The tags are read through their own subtree reader. C.TC gets an
                            // array even when no RetentionPolicyTag child appears; in that case it
                            // has length 0.
                            System.Xml.XmlReader tagsReader = D.ReadSubtree();
                            System.Collections.Generic.List<CDY> tags = new System.Collections.Generic.List<CDY>();
                            // JE decides when the tag list is done. AE is called on the subtree
                            // reader after each node, whether it matched or not.
                            while (this.JE(tagsReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string tagName = tagsReader.LocalName;
                                    switch (tagName) {
                                        case "RetentionPolicyTag":
                                            retentionTagParser = UV.UE("RetentionPolicyTag");
                                            tags.Add(retentionTagParser.WE(tagsReader.ReadSubtree()));
                                            this.TE(D, "RetentionPolicyTag");
                                            break;
                                    }
                                }
                                this.AE(tagsReader);
                            }
                            // This replaces any array already in C.TC. Tags from an earlier
                            // RetentionPolicyTags element are not kept.
                            C.TC = tags.ToArray();
                            break;
                        default:
                            this.itemParser.WE(D, C);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills one retention policy tag. Text, integer, boolean and mapped enumeration fields each
    /// throw on text they cannot parse.
    /// </summary>
    internal class UV : BE<CDY> {
        
        public UV(string D) : 
                base(D) {
        }
        
        public static UV UE(string D) {
            UV parser;
            parser = ZE.R<UV>(D);
            if ((parser == null)) {
                parser = new UV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, CDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "DisplayName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string displayName = D.Value;
                            C.D = displayName;
                            break;
                        case "RetentionId":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string retentionId = D.Value;
                            C.C = retentionId;
                            break;
                        case "RetentionPeriod":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string period = D.Value;
                            // RetentionPeriod must be a whole number in Int32 range. Otherwise
                            // Convert.ToInt32 throws.
                            C.O = System.Convert.ToInt32(period);
                            break;
                        case "Type":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string type = D.Value;
                            // Type text goes through KEC.D, and RetentionAction text goes through
                            // UEC.D below. How unknown text is treated depends on those methods.
                            C.A = KEC.D(type);
                            break;
                        case "RetentionAction":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string action = D.Value;
                            C.T = UEC.D(action);
                            break;
                        case "Description":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string description = D.Value;
                            C.J = description;
                            break;
                        case "IsVisible":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string isVisible = D.Value;
                            // IsVisible, OptedInto and IsArchive each use Convert.ToBoolean, so
                            // only "true" or "false" in any letter case will parse.
                            C.R = System.Convert.ToBoolean(isVisible);
                            break;
                        case "OptedInto":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string optedInto = D.Value;
                            C.Q = System.Convert.ToBoolean(optedInto);
                            break;
                        case "IsArchive":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string isArchive = D.Value;
                            C.U = System.Convert.ToBoolean(isArchive);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class GV : BE<WDY> {
        
        private CS itemParser;
        
        public GV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static GV UE(string D) {
            GV parser;
            parser = ZE.R<GV>(D);
            if ((parser == null)) {
                parser = new GV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, WDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // GV, LV, NV, EV and SV do no work of their own. Every element or attribute
                    // goes to the shared CS parser.
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class LV : BE<YDY> {
        
        private CS itemParser;
        
        public LV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static LV UE(string D) {
            LV parser;
            parser = ZE.R<LV>(D);
            if ((parser == null)) {
                parser = new LV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, YDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }
    
    internal class NV : BE<ODY> {
        
        private CS itemParser;
        
        public NV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static NV UE(string D) {
            NV parser;
            parser = ZE.R<NV>(D);
            if ((parser == null)) {
                parser = new NV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, ODY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            do  {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
            }
            while ((this.RE(D) == true));
        }
    }

    internal class EV : BE<ADY> {
        
        private CS itemParser;
        
        public EV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static EV UE(string D) {
            EV parser;
            parser = ZE.R<EV>(D);
            if ((parser == null)) {
                parser = new EV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, ADY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class SV : BE<TDY> {
        
        private CS itemParser;
        
        public SV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static SV UE(string D) {
            SV parser;
            parser = ZE.R<SV>(D);
            if ((parser == null)) {
                parser = new SV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, TDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.WE(D, C);
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class VV : BE<JDY> {
        
        private CS itemParser;
        
        private ZV imItemListParser;
        
        public VV(string D) : 
                base(D) {
            this.itemParser = CS.UE(null);
        }
        
        public static VV UE(string D) {
            VV parser;
            parser = ZE.R<VV>(D);
            if ((parser == null)) {
                parser = new VV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, JDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // ImItemList is parsed by ZV on its own subtree. The result replaces C.JC,
                        // and other names go to the shared CS parser.
                        case "ImItemList":
                            imItemListParser = ZV.UE("ImItemList");
                            C.JC = imItemListParser.WE(D.ReadSubtree());
                            this.TE(D, "ImItemList");
                            break;
                        default:
                            this.itemParser.WE(D, C);
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the instant-messaging lists: Groups become an array of QDY and Personas become an
    /// array of ZDY.
    /// </summary>
    internal class ZV : BE<RDY> {
        
        private HV groupParser;
        
        private YZ personaParser;
        
        public ZV(string D) : 
                base(D) {
        }
        
        public static ZV UE(string D) {
            ZV parser;
            parser = ZE.R<ZV>(D);
            if ((parser == null)) {
                parser = new ZV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, RDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "Groups":
                            // Groups and Personas each build a fresh array from their own subtree.
                            // A repeated element replaces the earlier array and does not add to
                            // it.
                            System.Xml.XmlReader groupsReader = D.ReadSubtree();
                            System.Collections.Generic.List<QDY> groups = new System.Collections.Generic.List<QDY>();
                            while (this.JE(groupsReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string groupName = groupsReader.LocalName;
                                    switch (groupName) {
                                        case "ImGroup":
                                            groupParser = HV.UE("ImGroup");
                                            groups.Add(groupParser.WE(groupsReader.ReadSubtree()));
                                            this.TE(D, "ImGroup");
                                            break;
                                    }
                                }
                                this.AE(groupsReader);
                            }
                            C.D = groups.ToArray();
                            break;
                        case "Personas":
                            System.Xml.XmlReader personasReader = D.ReadSubtree();
                            System.Collections.Generic.List<ZDY> personas = new System.Collections.Generic.List<ZDY>();
                            while (this.JE(personasReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string personaName = personasReader.LocalName;
                                    switch (personaName) {
                                        case "Persona":
                                            personaParser = YZ.UE("Persona");
                                            personas.Add(personaParser.WE(personasReader.ReadSubtree()));
                                            this.TE(D, "Persona");
                                            break;
                                    }
                                }
                                this.AE(personasReader);
                            }
                            C.C = personas.ToArray();
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills one instant-messaging group with its text fields, store id, member keys and extended
    /// properties.
    /// </summary>
    internal class HV : BE<QDY> {
        
        private JS itemIdParser;
        
        private PV extendedPropertiesParser;
        
        public HV(string D) : 
                base(D) {
        }
        
        public static HV UE(string D) {
            HV parser;
            parser = ZE.R<HV>(D);
            if ((parser == null)) {
                parser = new HV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, QDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "DisplayName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string displayName = D.Value;
                            C.D = displayName;
                            break;
                        case "GroupType":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string groupType = D.Value;
                            C.C = groupType;
                            break;
                        // ExchangeStoreId and the ItemId entries use the same JS parser type. The
                        // field is reassigned from JS.UE each time.
                        case "ExchangeStoreId":
                            itemIdParser = JS.UE("ExchangeStoreId");
                            C.O = itemIdParser.WE(D.ReadSubtree());
                            this.TE(D, "ExchangeStoreId");
                            break;
                        case "MemberCorrelationKey":
                            // Only ItemId children become keys. Other child names are read past
                            // without being stored.
                            System.Xml.XmlReader keysReader = D.ReadSubtree();
                            System.Collections.Generic.List<MXW> keys = new System.Collections.Generic.List<MXW>();
                            while (this.JE(keysReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string keyName = keysReader.LocalName;
                                    switch (keyName) {
                                        case "ItemId":
                                            itemIdParser = JS.UE("ItemId");
                                            keys.Add(itemIdParser.WE(keysReader.ReadSubtree()));
                                            this.TE(D, "ItemId");
                                            break;
                                    }
                                }
                                this.AE(keysReader);
                            }
                            // An empty MemberCorrelationKey element gives an array of length 0,
                            // not null.
                            C.A = keys.ToArray();
                            break;
                        // The PV parser keeps any properties the group object already has and adds
                        // the new ones to them.
                        case "ExtendedProperties":
                            extendedPropertiesParser = PV.UE("ExtendedProperties");
                            C.T = extendedPropertiesParser.WE(D.ReadSubtree());
                            this.TE(D, "ExtendedProperties");
                            break;
                        case "SmtpAddress":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string smtpAddress = D.Value;
                            C.J = smtpAddress;
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Collects ExtendedProperty children into the array C.D and adds them to any entries that are
    /// already there.
    /// </summary>
    internal class PV : BE<KDY> {
        
        private BV extendedPropertyParser;
        
        public PV(string D) : 
                base(D) {
        }
        
        public static PV UE(string D) {
            PV parser;
            parser = ZE.R<PV>(D);
            if ((parser == null)) {
                parser = new PV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, KDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            // The new properties are added after any the object already holds. If C.D has 2
            // entries and the reply has 3 ExtendedProperty elements, C.D ends with 5.
            System.Collections.Generic.List<UDY> properties;
            if ((C.D == null)) {
                properties = new System.Collections.Generic.List<UDY>();
            }
            else {
                // The list copies the existing array, so the old array is not changed. C.D is
                // replaced as a whole at the end.
                properties = new System.Collections.Generic.List<UDY>(C.D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "ExtendedProperty":
                            extendedPropertyParser = BV.UE("ExtendedProperty");
                            properties.Add(extendedPropertyParser.WE(D.ReadSubtree()));
                            this.TE(D, "ExtendedProperty");
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
            // C.D is only assigned after the loop ends. If BV throws partway through, the object
            // keeps its earlier array.
            C.D = properties.ToArray();
        }
    }
    
    /// <summary>
    /// Fills one extended property with its field URI and either a Values list or a single Value.
    /// </summary>
    internal class BV : BE<UDY> {
        
        private XV fieldUriParser;
        
        private WZ valuesParser;
        
        public BV(string D) : 
                base(D) {
        }
        
        public static BV UE(string D) {
            BV parser;
            parser = ZE.R<BV>(D);
            if ((parser == null)) {
                parser = new BV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        public override void WE(System.Xml.XmlReader D, UDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "ExtendedFieldURI":
                            fieldUriParser = XV.UE("ExtendedFieldURI");
                            C.D = fieldUriParser.WE(D.ReadSubtree());
                            this.TE(D, "ExtendedFieldURI");
                            break;
                        // Values and Value both write C.C. When both appear, the one that comes
                        // later in the reply wins.
                        case "Values":
                            valuesParser = WZ.UE("Values");
                            C.C = valuesParser.WE(D.ReadSubtree());
                            this.TE(D, "Values");
                            break;
                        // A single Value is stored as a plain string in the same slot that Values
                        // fills from the WZ result.
                        case "Value":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string value = D.Value;
                            C.C = value;
                            break;
                    }
                }
                if (this.YE) {
                    this.AE(D);
                }
                if ((this.RE(D) != true)) {
                    break;
                }
            }
        }
    }
    
    internal class FV : HE {
        
        public FV(string D) : 
                base(D) {
        }
        
        public static FV UE(string D) {
            FV parser;
            parser = ZE.R<FV>(D);
            if ((parser == null)) {
                parser = new FV(D);
                ZE.Q(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// No data is read into C. The loop only advances the reader until RE returns something
        /// other than true, so the whole element is passed over.
        /// </summary>
        public void WE(System.Xml.XmlReader D, GDY C) {
            if (this.OE(D)) {
                this.AE(D);
            }
            do  {
                if (this.YE) {
                    this.AE(D);
                }
            }
            while ((this.RE(D) == true));
        }
    }
}
