namespace Rebex.Exchange {
    
    /// <summary>
    /// Fills one voice-mail call record from its XML element. Text fields are copied as they are,
    /// and date, number and nested metrics fields are converted.
    /// </summary>
    internal class CDRDataReader : XmlObjectReader<CDRData> {
        
        private AudioQualityMetricsReader metricsParser;
        
        public CDRDataReader(string D) : 
                base(D) {
        }
        
        /// <summary>
        /// XmlReaderCache.Find is asked first, and its result is returned whenever it is not null. A new parser is
        /// built and passed to XmlReaderCache.Add only when it returns null. Every GetReader factory in this file
        /// follows this pattern.
        /// </summary>
        public static CDRDataReader GetReader(string D) {
            CDRDataReader parser;
            parser = XmlReaderCache.Find<CDRDataReader>(D);
            if ((parser == null)) {
                parser = new CDRDataReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// The loop body handles the current node before HasMoreNodes is called. When IsAtStart holds, Advance runs once
        /// first. Names with no case are left alone, and the loop still advances through NeedsAdvance, Advance and
        /// HasMoreNodes.
        /// </summary>
        public override void Read(System.Xml.XmlReader D, CDRData C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            C.CallStartTime = System.Convert.ToDateTime(startTime);
                            break;
                        case "CallType":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callType = D.Value;
                            C.CallType = callType;
                            break;
                        case "CallIdentity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callIdentity = D.Value;
                            C.CallIdentity = callIdentity;
                            break;
                        case "ParentCallIdentity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string parentCallIdentity = D.Value;
                            C.ParentCallIdentity = parentCallIdentity;
                            break;
                        case "UMServerName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string serverName = D.Value;
                            C.UMServerName = serverName;
                            break;
                        case "DialPlanGuid":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialPlanGuid = D.Value;
                            C.DialPlanGuid = dialPlanGuid;
                            break;
                        case "DialPlanName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialPlanName = D.Value;
                            C.DialPlanName = dialPlanName;
                            break;
                        case "CallDuration":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string duration = D.Value;
                            // Convert.ToInt32 throws FormatException for an empty or non-numeric
                            // value. It throws OverflowException above 2147483647.
                            C.CallDuration = System.Convert.ToInt32(duration);
                            break;
                        case "IPGatewayAddress":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayAddress = D.Value;
                            C.IPGatewayAddress = gatewayAddress;
                            break;
                        case "IPGatewayName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayName = D.Value;
                            C.IPGatewayName = gatewayName;
                            break;
                        case "GatewayGuid":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string gatewayGuid = D.Value;
                            C.GatewayGuid = gatewayGuid;
                            break;
                        case "CalledPhoneNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calledNumber = D.Value;
                            C.CalledPhoneNumber = calledNumber;
                            break;
                        case "CallerPhoneNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerNumber = D.Value;
                            C.CallerPhoneNumber = callerNumber;
                            break;
                        case "OfferResult":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string offerResult = D.Value;
                            C.OfferResult = offerResult;
                            break;
                        case "DropCallReason":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dropReason = D.Value;
                            C.DropCallReason = dropReason;
                            break;
                        case "ReasonForCall":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callReason = D.Value;
                            C.ReasonForCall = callReason;
                            break;
                        case "TransferredNumber":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string transferredNumber = D.Value;
                            C.TransferredNumber = transferredNumber;
                            break;
                        case "DialedString":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string dialedString = D.Value;
                            C.DialedString = dialedString;
                            break;
                        case "CallerMailboxAlias":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerAlias = D.Value;
                            C.CallerMailboxAlias = callerAlias;
                            break;
                        case "CalleeMailboxAlias":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calleeAlias = D.Value;
                            C.CalleeMailboxAlias = calleeAlias;
                            break;
                        case "CallerLegacyExchangeDN":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string callerDn = D.Value;
                            C.CallerLegacyExchangeDN = callerDn;
                            break;
                        case "CalleeLegacyExchangeDN":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string calleeDn = D.Value;
                            C.CalleeLegacyExchangeDN = calleeDn;
                            break;
                        case "AutoAttendantName":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string attendantName = D.Value;
                            C.AutoAttendantName = attendantName;
                            break;
                        // Every element name is matched by LocalName alone, so a namespace prefix
                        // on the reply does not change which case is taken. Attributes are matched
                        // the same way.
                        case "AudioQualityMetrics":
                            // AudioQualityMetricsReader.GetReader returns the instance that XmlReaderCache.Find yields for this name when it is
                            // not null. Only otherwise does it build one, so the field is
                            // reassigned on every match.
                            metricsParser = AudioQualityMetricsReader.GetReader("AudioQualityMetrics");
                            // The nested parser gets a subtree reader, so it cannot read past the
                            // end of AudioQualityMetrics. C.RC is replaced by whatever that parser
                            // returns.
                            C.AudioQualityMetrics = metricsParser.Read(D.ReadSubtree());
                            // SkipToEndElement runs after the subtree is consumed, with the element name, before
                            // the outer loop moves on.
                            this.SkipToEndElement(D, "AudioQualityMetrics");
                            break;
                        case "CreationTime":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string creationTime = D.Value;
                            // CreationTime follows the same culture-dependent date parsing as
                            // CallStartTime.
                            C.CreationTime = System.Convert.ToDateTime(creationTime);
                            break;
                    }
                }
                // NeedsAdvance is checked after every node, whether or not a case matched.
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                // The loop ends only when HasMoreNodes returns anything other than true.
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills the audio quality figures of one call. All values are floats except AudioCodec.
    /// </summary>
    internal class AudioQualityMetricsReader : XmlObjectReader<AudioQuality> {
        
        public AudioQualityMetricsReader(string D) : 
                base(D) {
        }
        
        public static AudioQualityMetricsReader GetReader(string D) {
            AudioQualityMetricsReader parser;
            parser = XmlReaderCache.Find<AudioQualityMetricsReader>(D);
            if ((parser == null)) {
                parser = new AudioQualityMetricsReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, AudioQuality C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            C.NMOS = System.Convert.ToSingle(nmos, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradation":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string degradation = D.Value;
                            C.NMOSDegradation = System.Convert.ToSingle(degradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationPacketLoss":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string packetLossDegradation = D.Value;
                            C.NMOSDegradationPacketLoss = System.Convert.ToSingle(packetLossDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationJitter":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string jitterDegradation = D.Value;
                            C.NMOSDegradationJitter = System.Convert.ToSingle(jitterDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "Jitter":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string jitter = D.Value;
                            C.Jitter = System.Convert.ToSingle(jitter, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "PacketLoss":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string packetLoss = D.Value;
                            C.PacketLoss = System.Convert.ToSingle(packetLoss, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "RoundTrip":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string roundTrip = D.Value;
                            C.RoundTrip = System.Convert.ToSingle(roundTrip, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDensity":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string burstDensity = D.Value;
                            C.BurstDensity = System.Convert.ToSingle(burstDensity, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDuration":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string burstDuration = D.Value;
                            C.BurstDuration = System.Convert.ToSingle(burstDuration, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "AudioCodec":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string codec = D.Value;
                            // AudioCodec is the only text field in this record. All the others
                            // become float.
                            C.AudioCodec = codec;
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class OV : XmlObjectReader<PMW> {
        
        private ResponseMessageReader itemParser;
        
        public OV(string D) : 
                base(D) {
            // ResponseMessageReader.GetReader is called with null, so this parser's item handler is shared through the same
            // factory and does not depend on a name.
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static OV GetReader(string D) {
            OV parser;
            parser = XmlReaderCache.Find<OV>(D);
            if ((parser == null)) {
                parser = new OV(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, PMW C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            // This do-while and the for loop with a closing break in the other parsers take the
            // same steps. Each runs the body once before HasMoreNodes is first called.
            do  {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // Every element or attribute is handed to the ResponseMessageReader. This type adds no
                    // fields of its own.
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
            }
            while ((this.HasMoreNodes(D) == true));
        }
    }

    internal class RecognitionResultResponseReader : XmlObjectReader<CompleteFindInGALSpeechRecognitionResponse> {
        
        private ResponseMessageReader itemParser;
        
        private RecognitionResultReader recognitionResultParser;
        
        public RecognitionResultResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RecognitionResultResponseReader GetReader(string D) {
            RecognitionResultResponseReader parser;
            parser = XmlReaderCache.Find<RecognitionResultResponseReader>(D);
            if ((parser == null)) {
                parser = new RecognitionResultResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, CompleteFindInGALSpeechRecognitionResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // RecognitionResult is the only name handled here. Any other name falls
                        // through to the shared ResponseMessageReader, which fills the same object.
                        case "RecognitionResult":
                            recognitionResultParser = RecognitionResultReader.GetReader("RecognitionResult");
                            C.RecognitionResult = recognitionResultParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "RecognitionResult");
                            break;
                        default:
                            this.itemParser.Read(D, C);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class RecognitionResultReader : XmlObjectReader<RecognitionResult> {
        
        public RecognitionResultReader(string D) : 
                base(D) {
        }
        
        public static RecognitionResultReader GetReader(string D) {
            RecognitionResultReader parser;
            parser = XmlReaderCache.Find<RecognitionResultReader>(D);
            if ((parser == null)) {
                parser = new RecognitionResultReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RecognitionResult C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    // Result is the only name read. Any other node is passed over.
                    if ((name == "Result")) {
                        // ReadContentAsString reads the text content at the current position and
                        // moves the reader past it.
                        C.Result = D.ReadContentAsString();
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class RecognitionIdResponseReader : XmlObjectReader<StartFindInGALSpeechRecognitionResponse> {
        
        private ResponseMessageReader itemParser;
        
        private RecognitionIdReader recognitionIdParser;
        
        public RecognitionIdResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RecognitionIdResponseReader GetReader(string D) {
            RecognitionIdResponseReader parser;
            parser = XmlReaderCache.Find<RecognitionIdResponseReader>(D);
            if ((parser == null)) {
                parser = new RecognitionIdResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, StartFindInGALSpeechRecognitionResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // RecognitionId gets its own parser. Every other name goes to the shared
                        // ResponseMessageReader.
                        case "RecognitionId":
                            recognitionIdParser = RecognitionIdReader.GetReader("RecognitionId");
                            C.RecognitionId = recognitionIdParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "RecognitionId");
                            break;
                        default:
                            this.itemParser.Read(D, C);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class RecognitionIdReader : XmlObjectReader<RecognitionId> {
        
        public RecognitionIdReader(string D) : 
                base(D) {
        }
        
        public static RecognitionIdReader GetReader(string D) {
            RecognitionIdReader parser;
            parser = XmlReaderCache.Find<RecognitionIdReader>(D);
            if ((parser == null)) {
                parser = new RecognitionIdReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RecognitionId C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    // RequestId is the only name stored in C.D.
                    if ((name == "RequestId")) {
                        C.RequestId = D.ReadContentAsString();
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Reads the picture change flag and the base64 picture bytes. Everything else goes to the
    /// shared item parser.
    /// </summary>
    internal class GetUserPhotoResponseReader : XmlObjectReader<GetUserPhotoResponse> {
        
        private ResponseMessageReader itemParser;
        
        public GetUserPhotoResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetUserPhotoResponseReader GetReader(string D) {
            GetUserPhotoResponseReader parser;
            parser = XmlReaderCache.Find<GetUserPhotoResponseReader>(D);
            if ((parser == null)) {
                parser = new GetUserPhotoResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, GetUserPhotoResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            C.HasChanged = System.Convert.ToBoolean(hasChanged);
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
                            C.PictureData = System.Convert.FromBase64String(pictureData);
                            break;
                        // Names other than HasChanged and PictureData go to the shared ResponseMessageReader.
                        // This lets one object take both picture fields and common item fields.
                        default:
                            this.itemParser.Read(D, C);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class GetUserRetentionPolicyTagsResponseReader : XmlObjectReader<GetUserRetentionPolicyTagsResponse> {
        
        private ResponseMessageReader itemParser;
        
        private RetentionPolicyTagReader retentionTagParser;
        
        public GetUserRetentionPolicyTagsResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetUserRetentionPolicyTagsResponseReader GetReader(string D) {
            GetUserRetentionPolicyTagsResponseReader parser;
            parser = XmlReaderCache.Find<GetUserRetentionPolicyTagsResponseReader>(D);
            if ((parser == null)) {
                parser = new GetUserRetentionPolicyTagsResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, GetUserRetentionPolicyTagsResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            System.Collections.Generic.List<RetentionPolicyTag> tags = new System.Collections.Generic.List<RetentionPolicyTag>();
                            // HasSubtreeNodes decides when the tag list is done. Advance is called on the subtree
                            // reader after each node, whether it matched or not.
                            while (this.HasSubtreeNodes(tagsReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string tagName = tagsReader.LocalName;
                                    switch (tagName) {
                                        case "RetentionPolicyTag":
                                            retentionTagParser = RetentionPolicyTagReader.GetReader("RetentionPolicyTag");
                                            tags.Add(retentionTagParser.Read(tagsReader.ReadSubtree()));
                                            this.SkipToEndElement(D, "RetentionPolicyTag");
                                            break;
                                    }
                                }
                                this.Advance(tagsReader);
                            }
                            // This replaces any array already in C.TC. Tags from an earlier
                            // RetentionPolicyTags element are not kept.
                            C.RetentionPolicyTags = tags.ToArray();
                            break;
                        default:
                            this.itemParser.Read(D, C);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills one retention policy tag. Text, integer, boolean and mapped enumeration fields each
    /// throw on text they cannot parse.
    /// </summary>
    internal class RetentionPolicyTagReader : XmlObjectReader<RetentionPolicyTag> {
        
        public RetentionPolicyTagReader(string D) : 
                base(D) {
        }
        
        public static RetentionPolicyTagReader GetReader(string D) {
            RetentionPolicyTagReader parser;
            parser = XmlReaderCache.Find<RetentionPolicyTagReader>(D);
            if ((parser == null)) {
                parser = new RetentionPolicyTagReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RetentionPolicyTag C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            C.DisplayName = displayName;
                            break;
                        case "RetentionId":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string retentionId = D.Value;
                            C.RetentionId = retentionId;
                            break;
                        case "RetentionPeriod":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string period = D.Value;
                            // RetentionPeriod must be a whole number in Int32 range. Otherwise
                            // Convert.ToInt32 throws.
                            C.RetentionPeriod = System.Convert.ToInt32(period);
                            break;
                        case "Type":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string type = D.Value;
                            // Type text goes through ElcFolderTypeTextParser.Parse, and RetentionAction text goes through
                            // RetentionActionTypeTextParser.Parse below. How unknown text is treated depends on those methods.
                            C.Type = ElcFolderTypeTextParser.Parse(type);
                            break;
                        case "RetentionAction":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string action = D.Value;
                            C.RetentionAction = RetentionActionTypeTextParser.Parse(action);
                            break;
                        case "Description":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string description = D.Value;
                            C.Description = description;
                            break;
                        case "IsVisible":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string isVisible = D.Value;
                            // IsVisible, OptedInto and IsArchive each use Convert.ToBoolean, so
                            // only "true" or "false" in any letter case will parse.
                            C.IsVisible = System.Convert.ToBoolean(isVisible);
                            break;
                        case "OptedInto":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string optedInto = D.Value;
                            C.OptedInto = System.Convert.ToBoolean(optedInto);
                            break;
                        case "IsArchive":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string isArchive = D.Value;
                            C.IsArchive = System.Convert.ToBoolean(isArchive);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class SetImListMigrationCompletedResponseReader : XmlObjectReader<SetImListMigrationCompletedResponse> {
        
        private ResponseMessageReader itemParser;
        
        public SetImListMigrationCompletedResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static SetImListMigrationCompletedResponseReader GetReader(string D) {
            SetImListMigrationCompletedResponseReader parser;
            parser = XmlReaderCache.Find<SetImListMigrationCompletedResponseReader>(D);
            if ((parser == null)) {
                parser = new SetImListMigrationCompletedResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, SetImListMigrationCompletedResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // SetImListMigrationCompletedResponseReader, SetImGroupResponseReader, RemoveImGroupResponseReader, RemoveDistributionGroupFromImListResponseReader and RemoveContactFromImListResponseReader do no work of their own. Every element or attribute
                    // goes to the shared ResponseMessageReader.
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class SetImGroupResponseReader : XmlObjectReader<SetImGroupResponse> {
        
        private ResponseMessageReader itemParser;
        
        public SetImGroupResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static SetImGroupResponseReader GetReader(string D) {
            SetImGroupResponseReader parser;
            parser = XmlReaderCache.Find<SetImGroupResponseReader>(D);
            if ((parser == null)) {
                parser = new SetImGroupResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, SetImGroupResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }
    
    internal class RemoveImGroupResponseReader : XmlObjectReader<RemoveImGroupResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveImGroupResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveImGroupResponseReader GetReader(string D) {
            RemoveImGroupResponseReader parser;
            parser = XmlReaderCache.Find<RemoveImGroupResponseReader>(D);
            if ((parser == null)) {
                parser = new RemoveImGroupResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RemoveImGroupResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            do  {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
            }
            while ((this.HasMoreNodes(D) == true));
        }
    }

    internal class RemoveDistributionGroupFromImListResponseReader : XmlObjectReader<RemoveDistributionGroupFromImListResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveDistributionGroupFromImListResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveDistributionGroupFromImListResponseReader GetReader(string D) {
            RemoveDistributionGroupFromImListResponseReader parser;
            parser = XmlReaderCache.Find<RemoveDistributionGroupFromImListResponseReader>(D);
            if ((parser == null)) {
                parser = new RemoveDistributionGroupFromImListResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RemoveDistributionGroupFromImListResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class RemoveContactFromImListResponseReader : XmlObjectReader<RemoveContactFromImListResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveContactFromImListResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveContactFromImListResponseReader GetReader(string D) {
            RemoveContactFromImListResponseReader parser;
            parser = XmlReaderCache.Find<RemoveContactFromImListResponseReader>(D);
            if ((parser == null)) {
                parser = new RemoveContactFromImListResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, RemoveContactFromImListResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(D, C);
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    internal class GetImItemsResponseReader : XmlObjectReader<GetImItemsResponse> {
        
        private ResponseMessageReader itemParser;
        
        private ImItemListReader imItemListParser;
        
        public GetImItemsResponseReader(string D) : 
                base(D) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetImItemsResponseReader GetReader(string D) {
            GetImItemsResponseReader parser;
            parser = XmlReaderCache.Find<GetImItemsResponseReader>(D);
            if ((parser == null)) {
                parser = new GetImItemsResponseReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, GetImItemsResponse C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        // ImItemList is parsed by ImItemListReader on its own subtree. The result replaces C.JC,
                        // and other names go to the shared ResponseMessageReader.
                        case "ImItemList":
                            imItemListParser = ImItemListReader.GetReader("ImItemList");
                            C.ImItemList = imItemListParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "ImItemList");
                            break;
                        default:
                            this.itemParser.Read(D, C);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills the instant-messaging lists: Groups become an array of ImGroup and Personas become an
    /// array of Persona.
    /// </summary>
    internal class ImItemListReader : XmlObjectReader<ImItemList> {
        
        private ImGroupReader groupParser;
        
        private PersonaReader personaParser;
        
        public ImItemListReader(string D) : 
                base(D) {
        }
        
        public static ImItemListReader GetReader(string D) {
            ImItemListReader parser;
            parser = XmlReaderCache.Find<ImItemListReader>(D);
            if ((parser == null)) {
                parser = new ImItemListReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, ImItemList C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            System.Collections.Generic.List<ImGroup> groups = new System.Collections.Generic.List<ImGroup>();
                            while (this.HasSubtreeNodes(groupsReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string groupName = groupsReader.LocalName;
                                    switch (groupName) {
                                        case "ImGroup":
                                            groupParser = ImGroupReader.GetReader("ImGroup");
                                            groups.Add(groupParser.Read(groupsReader.ReadSubtree()));
                                            this.SkipToEndElement(D, "ImGroup");
                                            break;
                                    }
                                }
                                this.Advance(groupsReader);
                            }
                            C.Groups = groups.ToArray();
                            break;
                        case "Personas":
                            System.Xml.XmlReader personasReader = D.ReadSubtree();
                            System.Collections.Generic.List<Persona> personas = new System.Collections.Generic.List<Persona>();
                            while (this.HasSubtreeNodes(personasReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string personaName = personasReader.LocalName;
                                    switch (personaName) {
                                        case "Persona":
                                            personaParser = PersonaReader.GetReader("Persona");
                                            personas.Add(personaParser.Read(personasReader.ReadSubtree()));
                                            this.SkipToEndElement(D, "Persona");
                                            break;
                                    }
                                }
                                this.Advance(personasReader);
                            }
                            C.Personas = personas.ToArray();
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Fills one instant-messaging group with its text fields, store id, member keys and extended
    /// properties.
    /// </summary>
    internal class ImGroupReader : XmlObjectReader<ImGroup> {
        
        private ItemIdReader itemIdParser;
        
        private NonEmptyArrayOfExtendedPropertyReader extendedPropertiesParser;
        
        public ImGroupReader(string D) : 
                base(D) {
        }
        
        public static ImGroupReader GetReader(string D) {
            ImGroupReader parser;
            parser = XmlReaderCache.Find<ImGroupReader>(D);
            if ((parser == null)) {
                parser = new ImGroupReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, ImGroup C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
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
                            C.DisplayName = displayName;
                            break;
                        case "GroupType":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string groupType = D.Value;
                            C.GroupType = groupType;
                            break;
                        // ExchangeStoreId and the ItemId entries use the same ItemIdReader type. The
                        // field is reassigned from ItemIdReader.GetReader each time.
                        case "ExchangeStoreId":
                            itemIdParser = ItemIdReader.GetReader("ExchangeStoreId");
                            C.ExchangeStoreId = itemIdParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "ExchangeStoreId");
                            break;
                        case "MemberCorrelationKey":
                            // Only ItemId children become keys. Other child names are read past
                            // without being stored.
                            System.Xml.XmlReader keysReader = D.ReadSubtree();
                            System.Collections.Generic.List<ItemId> keys = new System.Collections.Generic.List<ItemId>();
                            while (this.HasSubtreeNodes(keysReader)) {
                                if ((D.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string keyName = keysReader.LocalName;
                                    switch (keyName) {
                                        case "ItemId":
                                            itemIdParser = ItemIdReader.GetReader("ItemId");
                                            keys.Add(itemIdParser.Read(keysReader.ReadSubtree()));
                                            this.SkipToEndElement(D, "ItemId");
                                            break;
                                    }
                                }
                                this.Advance(keysReader);
                            }
                            // An empty MemberCorrelationKey element gives an array of length 0,
                            // not null.
                            C.MemberCorrelationKey = keys.ToArray();
                            break;
                        // The NonEmptyArrayOfExtendedPropertyReader parser keeps any properties the group object already has and adds
                        // the new ones to them.
                        case "ExtendedProperties":
                            extendedPropertiesParser = NonEmptyArrayOfExtendedPropertyReader.GetReader("ExtendedProperties");
                            C.ExtendedProperties = extendedPropertiesParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "ExtendedProperties");
                            break;
                        case "SmtpAddress":
                            if (D.IsEmptyElement) {
                                break;
                            }
                            D.Read();
                            string smtpAddress = D.Value;
                            C.SmtpAddress = smtpAddress;
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Collects ExtendedProperty children into the array C.D and adds them to any entries that are
    /// already there.
    /// </summary>
    internal class NonEmptyArrayOfExtendedPropertyReader : XmlObjectReader<NonEmptyArrayOfExtendedProperty> {
        
        private ExtendedPropertyReader extendedPropertyParser;
        
        public NonEmptyArrayOfExtendedPropertyReader(string D) : 
                base(D) {
        }
        
        public static NonEmptyArrayOfExtendedPropertyReader GetReader(string D) {
            NonEmptyArrayOfExtendedPropertyReader parser;
            parser = XmlReaderCache.Find<NonEmptyArrayOfExtendedPropertyReader>(D);
            if ((parser == null)) {
                parser = new NonEmptyArrayOfExtendedPropertyReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, NonEmptyArrayOfExtendedProperty C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            // The new properties are added after any the object already holds. If C.D has 2
            // entries and the reply has 3 ExtendedProperty elements, C.D ends with 5.
            System.Collections.Generic.List<ExtendedProperty> properties;
            if ((C.D == null)) {
                properties = new System.Collections.Generic.List<ExtendedProperty>();
            }
            else {
                // The list copies the existing array, so the old array is not changed. C.D is
                // replaced as a whole at the end.
                properties = new System.Collections.Generic.List<ExtendedProperty>(C.D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "ExtendedProperty":
                            extendedPropertyParser = ExtendedPropertyReader.GetReader("ExtendedProperty");
                            properties.Add(extendedPropertyParser.Read(D.ReadSubtree()));
                            this.SkipToEndElement(D, "ExtendedProperty");
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
            // C.D is only assigned after the loop ends. If ExtendedPropertyReader throws partway through, the object
            // keeps its earlier array.
            C.D = properties.ToArray();
        }
    }
    
    /// <summary>
    /// Fills one extended property with its field URI and either a Values list or a single Value.
    /// </summary>
    internal class ExtendedPropertyReader : XmlObjectReader<ExtendedProperty> {
        
        private PathToExtendedFieldReader fieldUriParser;
        
        private ExtendedPropertyValuesReader valuesParser;
        
        public ExtendedPropertyReader(string D) : 
                base(D) {
        }
        
        public static ExtendedPropertyReader GetReader(string D) {
            ExtendedPropertyReader parser;
            parser = XmlReaderCache.Find<ExtendedPropertyReader>(D);
            if ((parser == null)) {
                parser = new ExtendedPropertyReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader D, ExtendedProperty C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            for (; ; ) {
                if (((D.NodeType == System.Xml.XmlNodeType.Element) 
                            || (D.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = D.LocalName;
                    switch (name) {
                        case "ExtendedFieldURI":
                            fieldUriParser = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
                            C.ExtendedFieldURI = fieldUriParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "ExtendedFieldURI");
                            break;
                        // Values and Value both write C.C. When both appear, the one that comes
                        // later in the reply wins.
                        case "Values":
                            valuesParser = ExtendedPropertyValuesReader.GetReader("Values");
                            C.C = valuesParser.Read(D.ReadSubtree());
                            this.SkipToEndElement(D, "Values");
                            break;
                        // A single Value is stored as a plain string in the same slot that Values
                        // fills from the ExtendedPropertyValuesReader result.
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
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
                if ((this.HasMoreNodes(D) != true)) {
                    break;
                }
            }
        }
    }
    
    internal class BasePathToElementReader : XmlObjectReader {
        
        public BasePathToElementReader(string D) : 
                base(D) {
        }
        
        public static BasePathToElementReader GetReader(string D) {
            BasePathToElementReader parser;
            parser = XmlReaderCache.Find<BasePathToElementReader>(D);
            if ((parser == null)) {
                parser = new BasePathToElementReader(D);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// No data is read into C. The loop only advances the reader until HasMoreNodes returns something
        /// other than true, so the whole element is passed over.
        /// </summary>
        public void Read(System.Xml.XmlReader D, BasePathToElement C) {
            if (this.IsAtStart(D)) {
                this.Advance(D);
            }
            do  {
                if (this.NeedsAdvance) {
                    this.Advance(D);
                }
            }
            while ((this.HasMoreNodes(D) == true));
        }
    }
}
