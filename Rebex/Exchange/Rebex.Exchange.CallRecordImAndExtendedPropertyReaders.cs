/*
 * Turns reply XML into objects: call detail records and their audio quality metrics,
 * speech-recognition ids and results, user photos, retention policy tags, instant-messaging group
 * and list replies, and extended properties. Each reader derives from XmlObjectReader and walks
 * nodes the same way: one Advance when IsAtStart holds, then a loop that matches element and
 * attribute nodes by LocalName, stores or converts each value into the target, calls Advance when
 * NeedsAdvance is set, and stops once HasMoreNodes is not true. A child that is itself an object
 * goes to another reader taken from that reader's static GetReader, which looks in XmlReaderCache
 * by element name. That reader gets a ReadSubtree view, and SkipToEndElement is then called on the
 * outer reader. Response readers pass names they do not handle to a ResponseMessageReader fetched
 * with a null name, which writes into the same target, and repeated children are gathered in a
 * List and stored with ToArray.
 */
namespace Rebex.Exchange {
    
    /// <summary>
    /// Reads a call detail record into CDRData. Most children are copied as raw text; CallStartTime
    /// and CreationTime are parsed to DateTime, CallDuration to Int32, and AudioQualityMetrics is
    /// passed to AudioQualityMetricsReader on a subtree. Each case assigns without checking what
    /// the field already holds, so a child that appears twice leaves the value from its last
    /// appearance.
    /// </summary>
    internal class CDRDataReader : XmlObjectReader<CDRData> {
        
        /// <summary>
        /// Assigned only inside Read, from AudioQualityMetricsReader.GetReader, and stays null
        /// until the first AudioQualityMetrics element is met.
        /// </summary>
        private AudioQualityMetricsReader metricsParser;
        
        /// <summary>
        /// Only passes the element name to the base constructor; the nested metrics reader is not
        /// fetched here but inside Read, each time its element is met.
        /// </summary>
        public CDRDataReader(string elementName) : 
                base(elementName) {
        }
        
        /// <summary>
        /// XmlReaderCache.Find is asked first, and its result is returned whenever it is not null. A new parser is
        /// built and passed to XmlReaderCache.Add only when it returns null. Every GetReader factory in this file
        /// follows this pattern.
        /// </summary>
        public static CDRDataReader GetReader(string elementName) {
            CDRDataReader parser;
            parser = XmlReaderCache.Find<CDRDataReader>(elementName);
            if ((parser == null)) {
                parser = new CDRDataReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// The loop body handles the current node before HasMoreNodes is called. When IsAtStart holds, Advance runs once
        /// first. Names with no case are left alone, and the loop still advances through NeedsAdvance, Advance and
        /// HasMoreNodes.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, CDRData target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                // Only element and attribute nodes reach the switch. Text, whitespace, comments
                // and end tags skip it and go straight to the NeedsAdvance and HasMoreNodes
                // checks, so they are passed over without touching target.
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // LocalName drops any prefix and the namespace is never compared, so
                    // a:CallType and CallType from any namespace land in the same case. The match
                    // is case-sensitive: callType matches no case.
                    string name = reader.LocalName;
                    switch (name) {
                        case "CallStartTime":
                            // A self-closed element such as <CallType/> has no text child, so the
                            // field keeps its earlier value instead of becoming null or empty.
                            // <CallType></CallType> is different: IsEmptyElement is false, Read
                            // then lands on the end tag, whose Value is an empty string, and that
                            // empty string is stored. Every text field in this file works this way
                            // except Result and RequestId.
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            // Read steps from the start tag to its first child. For
                            // <CallType>abc</CallType> that child is a text node and Value is
                            // "abc". The reader is left on that text node; the NeedsAdvance and
                            // Advance calls at the bottom of the loop move it on from there.
                            reader.Read();
                            string startTime = reader.Value;
                            // Convert.ToDateTime parses with the current thread culture. Text with
                            // a Z suffix or an offset such as +02:00 is converted to local time
                            // with Kind Local, and text without one gets Kind Unspecified. Text
                            // that is not a date, including the empty string from
                            // <CallStartTime></CallStartTime>, throws FormatException, which
                            // leaves Read with the fields set so far already written to target.
                            target.CallStartTime = System.Convert.ToDateTime(startTime);
                            break;
                        case "CallType":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callType = reader.Value;
                            // Kept as raw text; it is not compared with any list of call types.
                            target.CallType = callType;
                            break;
                        case "CallIdentity":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callIdentity = reader.Value;
                            target.CallIdentity = callIdentity;
                            break;
                        case "ParentCallIdentity":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string parentCallIdentity = reader.Value;
                            // Stored exactly as received; nothing here links it to CallIdentity or
                            // checks that such a call exists.
                            target.ParentCallIdentity = parentCallIdentity;
                            break;
                        case "UMServerName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string serverName = reader.Value;
                            target.UMServerName = serverName;
                            break;
                        case "DialPlanGuid":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string dialPlanGuid = reader.Value;
                            // DialPlanGuid and GatewayGuid stay strings and are not parsed into
                            // Guid, so malformed text is accepted and kept as is.
                            target.DialPlanGuid = dialPlanGuid;
                            break;
                        case "DialPlanName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string dialPlanName = reader.Value;
                            target.DialPlanName = dialPlanName;
                            break;
                        case "CallDuration":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string duration = reader.Value;
                            // Convert.ToInt32 parses with the current thread culture and allows a
                            // sign and surrounding whitespace: "125" gives 125 and " -3 " gives
                            // -3. "12.5" or empty text throws FormatException, and a value above
                            // 2147483647 throws OverflowException.
                            target.CallDuration = System.Convert.ToInt32(duration);
                            break;
                        case "IPGatewayAddress":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string gatewayAddress = reader.Value;
                            target.IPGatewayAddress = gatewayAddress;
                            break;
                        case "IPGatewayName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string gatewayName = reader.Value;
                            target.IPGatewayName = gatewayName;
                            break;
                        case "GatewayGuid":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string gatewayGuid = reader.Value;
                            target.GatewayGuid = gatewayGuid;
                            break;
                        case "CalledPhoneNumber":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string calledNumber = reader.Value;
                            // Phone numbers are kept as text, so a leading plus sign or leading
                            // zeros, as in +0012, survive unchanged.
                            target.CalledPhoneNumber = calledNumber;
                            break;
                        case "CallerPhoneNumber":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callerNumber = reader.Value;
                            target.CallerPhoneNumber = callerNumber;
                            break;
                        case "OfferResult":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string offerResult = reader.Value;
                            // OfferResult and DropCallReason are stored as text, not mapped to
                            // enums, so any value the server sends is kept.
                            target.OfferResult = offerResult;
                            break;
                        case "DropCallReason":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string dropReason = reader.Value;
                            target.DropCallReason = dropReason;
                            break;
                        case "ReasonForCall":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callReason = reader.Value;
                            target.ReasonForCall = callReason;
                            break;
                        case "TransferredNumber":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string transferredNumber = reader.Value;
                            target.TransferredNumber = transferredNumber;
                            break;
                        case "DialedString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string dialedString = reader.Value;
                            target.DialedString = dialedString;
                            break;
                        case "CallerMailboxAlias":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callerAlias = reader.Value;
                            target.CallerMailboxAlias = callerAlias;
                            break;
                        case "CalleeMailboxAlias":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string calleeAlias = reader.Value;
                            target.CalleeMailboxAlias = calleeAlias;
                            break;
                        case "CallerLegacyExchangeDN":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string callerDn = reader.Value;
                            target.CallerLegacyExchangeDN = callerDn;
                            break;
                        case "CalleeLegacyExchangeDN":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string calleeDn = reader.Value;
                            target.CalleeLegacyExchangeDN = calleeDn;
                            break;
                        case "AutoAttendantName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string attendantName = reader.Value;
                            target.AutoAttendantName = attendantName;
                            break;
                        case "AudioQualityMetrics":
                            // AudioQualityMetricsReader.GetReader returns the instance that XmlReaderCache.Find yields for this name when it is
                            // not null. Only otherwise does it build one, so the field is
                            // reassigned on every match.
                            metricsParser = AudioQualityMetricsReader.GetReader("AudioQualityMetrics");
                            // The nested parser gets a subtree reader, so it cannot read past the
                            // end of AudioQualityMetrics. target.AudioQualityMetrics is replaced by whatever that parser
                            // returns.
                            target.AudioQualityMetrics = metricsParser.Read(reader.ReadSubtree());
                            // SkipToEndElement runs after the subtree is consumed, with the element name, before
                            // the outer loop moves on.
                            this.SkipToEndElement(reader, "AudioQualityMetrics");
                            break;
                        case "CreationTime":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string creationTime = reader.Value;
                            // Parsed the same way as CallStartTime, so the same culture, time-zone
                            // and FormatException rules apply.
                            target.CreationTime = System.Convert.ToDateTime(creationTime);
                            break;
                    }
                }
                // NeedsAdvance is checked after every node, whether or not a case matched.
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                // The loop ends only when HasMoreNodes returns anything other than true.
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads audio quality figures into AudioQuality: nine numeric children become float values,
    /// and AudioCodec is kept as text. This class has no nested readers, so every case reads its
    /// value directly from the node after the start tag.
    /// </summary>
    internal class AudioQualityMetricsReader : XmlObjectReader<AudioQuality> {
        
        public AudioQualityMetricsReader(string elementName) : 
                base(elementName) {
        }
        
        /// <summary>
        /// Called from CDRDataReader.Read with "AudioQualityMetrics" each time that element
        /// appears, so this lookup runs once per metrics block.
        /// </summary>
        public static AudioQualityMetricsReader GetReader(string elementName) {
            AudioQualityMetricsReader parser;
            parser = XmlReaderCache.Find<AudioQualityMetricsReader>(elementName);
            if ((parser == null)) {
                parser = new AudioQualityMetricsReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, AudioQuality target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "NMOS":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string nmos = reader.Value;
                            // Convert.ToSingle parses with the invariant culture, so the decimal
                            // and group separators do not depend on the thread culture. Empty text
                            // throws FormatException.
                            target.NMOS = System.Convert.ToSingle(nmos, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradation":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string degradation = reader.Value;
                            // The value is stored as float, so about seven significant digits are
                            // kept: 0.123456789 is held as roughly 0.1234568.
                            target.NMOSDegradation = System.Convert.ToSingle(degradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationPacketLoss":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string packetLossDegradation = reader.Value;
                            target.NMOSDegradationPacketLoss = System.Convert.ToSingle(packetLossDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "NMOSDegradationJitter":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string jitterDegradation = reader.Value;
                            target.NMOSDegradationJitter = System.Convert.ToSingle(jitterDegradation, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "Jitter":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string jitter = reader.Value;
                            // Only the number is stored; no unit is attached or converted, so the
                            // figure is carried over in whatever unit the reply uses.
                            target.Jitter = System.Convert.ToSingle(jitter, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "PacketLoss":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string packetLoss = reader.Value;
                            // No range check is made, so a negative value or one above 100 is
                            // stored as parsed.
                            target.PacketLoss = System.Convert.ToSingle(packetLoss, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "RoundTrip":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string roundTrip = reader.Value;
                            target.RoundTrip = System.Convert.ToSingle(roundTrip, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDensity":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string burstDensity = reader.Value;
                            target.BurstDensity = System.Convert.ToSingle(burstDensity, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "BurstDuration":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string burstDuration = reader.Value;
                            target.BurstDuration = System.Convert.ToSingle(burstDuration, System.Globalization.CultureInfo.InvariantCulture);
                            break;
                        case "AudioCodec":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string codec = reader.Value;
                            // AudioCodec is the only text field here. For
                            // <AudioCodec></AudioCodec> it stores an empty string, while the
                            // numeric cases throw FormatException on the same input.
                            target.AudioCodec = codec;
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads a PMW object. OV sets no PMW field itself, so a field that ResponseMessageReader does
    /// not write keeps the value it had before Read.
    /// </summary>
    internal class OV : XmlObjectReader<PMW> {
        
        /// <summary>
        /// Fetched once in the constructor and used for every node, unlike the nested readers in
        /// other classes, which are fetched again inside Read for each matching element.
        /// </summary>
        private ResponseMessageReader itemParser;
        
        public OV(string elementName) : 
                base(elementName) {
            // ResponseMessageReader.GetReader is called with null, so this parser's item handler is shared through the same
            // factory and does not depend on a name.
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        /// <summary>
        /// The constructor, and with it the ResponseMessageReader lookup, runs only when
        /// XmlReaderCache.Find returns null for this name.
        /// </summary>
        public static OV GetReader(string elementName) {
            OV parser;
            parser = XmlReaderCache.Find<OV>(elementName);
            if ((parser == null)) {
                parser = new OV(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, PMW target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            // This do-while and the for loop with a closing break in the other parsers take the
            // same steps. Each runs the body once before HasMoreNodes is first called.
            do  {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // Every element or attribute is handed to the ResponseMessageReader. This type adds no
                    // fields of its own.
                    this.itemParser.Read(reader, target);
                }
                // This runs after the item reader has had the node, so NeedsAdvance and Advance
                // carry on from wherever ResponseMessageReader.Read left the reader.
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
            }
            while ((this.HasMoreNodes(reader) == true));
        }
    }

    /// <summary>
    /// Two readers feed this response: itemParser, set once in the constructor, and
    /// recognitionResultParser, fetched from the cache each time a RecognitionResult element is
    /// met.
    /// </summary>
    internal class RecognitionResultResponseReader : XmlObjectReader<CompleteFindInGALSpeechRecognitionResponse> {
        
        private ResponseMessageReader itemParser;
        
        /// <summary>
        /// Null until the first RecognitionResult element, then reassigned from
        /// RecognitionResultReader.GetReader on every match.
        /// </summary>
        private RecognitionResultReader recognitionResultParser;
        
        public RecognitionResultResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RecognitionResultResponseReader GetReader(string elementName) {
            RecognitionResultResponseReader parser;
            parser = XmlReaderCache.Find<RecognitionResultResponseReader>(elementName);
            if ((parser == null)) {
                parser = new RecognitionResultResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, CompleteFindInGALSpeechRecognitionResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        // RecognitionResult is the only name handled here. Any other name falls
                        // through to the shared ResponseMessageReader, which fills the same object.
                        case "RecognitionResult":
                            recognitionResultParser = RecognitionResultReader.GetReader("RecognitionResult");
                            // A second RecognitionResult element replaces the object read from the
                            // first; the two results are not merged.
                            target.RecognitionResult = recognitionResultParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "RecognitionResult");
                            break;
                        default:
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads RecognitionResult and keeps only the Result child, as a string; every other node is
    /// passed over.
    /// </summary>
    internal class RecognitionResultReader : XmlObjectReader<RecognitionResult> {
        
        public RecognitionResultReader(string elementName) : 
                base(elementName) {
        }
        
        public static RecognitionResultReader GetReader(string elementName) {
            RecognitionResultReader parser;
            parser = XmlReaderCache.Find<RecognitionResultReader>(elementName);
            if ((parser == null)) {
                parser = new RecognitionResultReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RecognitionResult target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    if ((name == "Result")) {
                        // Result is read with ReadContentAsString at the current position instead
                        // of the IsEmptyElement, Read and Value steps used for text fields
                        // elsewhere, so no empty-element check guards it.
                        target.Result = reader.ReadContentAsString();
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Built like RecognitionResultReader's parent reader: RecognitionId is the one child given its
    /// own reader, and StartFindInGALSpeechRecognitionResponse is the target that
    /// ResponseMessageReader also fills.
    /// </summary>
    internal class RecognitionIdResponseReader : XmlObjectReader<StartFindInGALSpeechRecognitionResponse> {
        
        private ResponseMessageReader itemParser;
        
        /// <summary>
        /// Null before the first RecognitionId element, then reassigned from
        /// RecognitionIdReader.GetReader on each one.
        /// </summary>
        private RecognitionIdReader recognitionIdParser;
        
        public RecognitionIdResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RecognitionIdResponseReader GetReader(string elementName) {
            RecognitionIdResponseReader parser;
            parser = XmlReaderCache.Find<RecognitionIdResponseReader>(elementName);
            if ((parser == null)) {
                parser = new RecognitionIdResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, StartFindInGALSpeechRecognitionResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        // RecognitionId gets its own parser. Every other name goes to the shared
                        // ResponseMessageReader.
                        case "RecognitionId":
                            recognitionIdParser = RecognitionIdReader.GetReader("RecognitionId");
                            // A later RecognitionId element replaces the object read from an
                            // earlier one.
                            target.RecognitionId = recognitionIdParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "RecognitionId");
                            break;
                        default:
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Keeps only RequestId, read with ReadContentAsString as Result is in RecognitionResultReader;
    /// every other node is passed over.
    /// </summary>
    internal class RecognitionIdReader : XmlObjectReader<RecognitionId> {
        
        public RecognitionIdReader(string elementName) : 
                base(elementName) {
        }
        
        public static RecognitionIdReader GetReader(string elementName) {
            RecognitionIdReader parser;
            parser = XmlReaderCache.Find<RecognitionIdReader>(elementName);
            if ((parser == null)) {
                parser = new RecognitionIdReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RecognitionId target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    // RequestId is the only name stored in target.RequestId.
                    if ((name == "RequestId")) {
                        target.RequestId = reader.ReadContentAsString();
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Decodes HasChanged to a bool and PictureData to bytes. Both conversions throw on malformed
    /// text, and Read has no catch, so after such an exception target holds the fields set before
    /// the bad one and not those after it.
    /// </summary>
    internal class GetUserPhotoResponseReader : XmlObjectReader<GetUserPhotoResponse> {
        
        private ResponseMessageReader itemParser;
        
        public GetUserPhotoResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetUserPhotoResponseReader GetReader(string elementName) {
            GetUserPhotoResponseReader parser;
            parser = XmlReaderCache.Find<GetUserPhotoResponseReader>(elementName);
            if ((parser == null)) {
                parser = new GetUserPhotoResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, GetUserPhotoResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "HasChanged":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string hasChanged = reader.Value;
                            // Convert.ToBoolean accepts true or false in any letter case with
                            // surrounding whitespace, so "True" and " false " both work. "1", "0"
                            // and the empty text of <HasChanged></HasChanged> throw
                            // FormatException.
                            target.HasChanged = System.Convert.ToBoolean(hasChanged);
                            break;
                        case "PictureData":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string pictureData = reader.Value;
                            // FromBase64String ignores whitespace inside the text and turns "AQID"
                            // into the three bytes 1, 2 and 3. Empty text gives an empty array.
                            // Text with characters outside the base64 set or a bad length throws
                            // FormatException. For a moment the picture is held twice, once as the
                            // string and once as the array.
                            target.PictureData = System.Convert.FromBase64String(pictureData);
                            break;
                        // Names other than HasChanged and PictureData go to the shared ResponseMessageReader.
                        // This lets one object take both picture fields and common item fields.
                        default:
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads GetUserRetentionPolicyTagsResponse. The RetentionPolicyTags list is gathered here by
    /// an inner loop over its own subtree reader, and each RetentionPolicyTag is handed to
    /// RetentionPolicyTagReader.
    /// </summary>
    internal class GetUserRetentionPolicyTagsResponseReader : XmlObjectReader<GetUserRetentionPolicyTagsResponse> {
        
        private ResponseMessageReader itemParser;
        
        /// <summary>
        /// Reassigned from RetentionPolicyTagReader.GetReader for each tag, so one cache lookup
        /// runs per tag, not once per list.
        /// </summary>
        private RetentionPolicyTagReader retentionTagParser;
        
        public GetUserRetentionPolicyTagsResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetUserRetentionPolicyTagsResponseReader GetReader(string elementName) {
            GetUserRetentionPolicyTagsResponseReader parser;
            parser = XmlReaderCache.Find<GetUserRetentionPolicyTagsResponseReader>(elementName);
            if ((parser == null)) {
                parser = new GetUserRetentionPolicyTagsResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, GetUserRetentionPolicyTagsResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "RetentionPolicyTags":
                            // The tags are read through their own subtree reader. target.RetentionPolicyTags gets an
                            // array even when no RetentionPolicyTag child appears; in that case it
                            // has length 0.
                            System.Xml.XmlReader tagsReader = reader.ReadSubtree();
                            // A fresh list is made for each RetentionPolicyTags element. It
                            // becomes an array only after the inner loop ends.
                            System.Collections.Generic.List<RetentionPolicyTag> tags = new System.Collections.Generic.List<RetentionPolicyTag>();
                            // HasSubtreeNodes decides when the tag list is done. Advance is called on the subtree
                            // reader after each node, whether it matched or not.
                            while (this.HasSubtreeNodes(tagsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string tagName = tagsReader.LocalName;
                                    switch (tagName) {
                                        case "RetentionPolicyTag":
                                            retentionTagParser = RetentionPolicyTagReader.GetReader("RetentionPolicyTag");
                                            // Tags are appended in document order: a list with
                                            // three RetentionPolicyTag children gives an array of
                                            // length 3, with the first child at index 0.
                                            tags.Add(retentionTagParser.Read(tagsReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "RetentionPolicyTag");
                                            break;
                                    }
                                }
                                this.Advance(tagsReader);
                            }
                            // This replaces any array already in target.RetentionPolicyTags. Tags from an earlier
                            // RetentionPolicyTags element are not kept.
                            target.RetentionPolicyTags = tags.ToArray();
                            break;
                        default:
                            // Names other than RetentionPolicyTags at this level go to
                            // ResponseMessageReader, which writes into the same response object.
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Fills one RetentionPolicyTag: three text fields, RetentionPeriod as an Int32, Type and
    /// RetentionAction through their text parsers, and three booleans. A field whose element is
    /// absent or self-closed keeps its earlier value.
    /// </summary>
    internal class RetentionPolicyTagReader : XmlObjectReader<RetentionPolicyTag> {
        
        public RetentionPolicyTagReader(string elementName) : 
                base(elementName) {
        }
        
        public static RetentionPolicyTagReader GetReader(string elementName) {
            RetentionPolicyTagReader parser;
            parser = XmlReaderCache.Find<RetentionPolicyTagReader>(elementName);
            if ((parser == null)) {
                parser = new RetentionPolicyTagReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RetentionPolicyTag target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "DisplayName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string displayName = reader.Value;
                            target.DisplayName = displayName;
                            break;
                        case "RetentionId":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string retentionId = reader.Value;
                            // RetentionId stays a string and is not parsed into a Guid, so its
                            // form is not checked here.
                            target.RetentionId = retentionId;
                            break;
                        case "RetentionPeriod":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string period = reader.Value;
                            // Convert.ToInt32 uses the current culture: "30" gives 30, while "30
                            // days", a decimal such as "7.5", or empty text throws
                            // FormatException.
                            target.RetentionPeriod = System.Convert.ToInt32(period);
                            break;
                        case "Type":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string type = reader.Value;
                            // Type text goes through ElcFolderTypeTextParser.Parse, and RetentionAction text goes through
                            // RetentionActionTypeTextParser.Parse below. How unknown text is treated depends on those methods.
                            target.Type = ElcFolderTypeTextParser.Parse(type);
                            break;
                        case "RetentionAction":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string action = reader.Value;
                            target.RetentionAction = RetentionActionTypeTextParser.Parse(action);
                            break;
                        case "Description":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string description = reader.Value;
                            target.Description = description;
                            break;
                        case "IsVisible":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string isVisible = reader.Value;
                            // IsVisible, OptedInto and IsArchive follow the same rules as
                            // HasChanged in GetUserPhotoResponseReader: true or false in any
                            // letter case is accepted, and 1 or 0 throws FormatException.
                            target.IsVisible = System.Convert.ToBoolean(isVisible);
                            break;
                        case "OptedInto":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string optedInto = reader.Value;
                            target.OptedInto = System.Convert.ToBoolean(optedInto);
                            break;
                        case "IsArchive":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string isArchive = reader.Value;
                            target.IsArchive = System.Convert.ToBoolean(isArchive);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Eleven readers in this file hold an itemParser from ResponseMessageReader.GetReader(null),
    /// this one among them, so a change to that shared reader changes what each of them stores.
    /// </summary>
    internal class SetImListMigrationCompletedResponseReader : XmlObjectReader<SetImListMigrationCompletedResponse> {
        
        /// <summary>
        /// Set once in the constructor and never replaced by Read.
        /// </summary>
        private ResponseMessageReader itemParser;
        
        public SetImListMigrationCompletedResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static SetImListMigrationCompletedResponseReader GetReader(string elementName) {
            SetImListMigrationCompletedResponseReader parser;
            parser = XmlReaderCache.Find<SetImListMigrationCompletedResponseReader>(elementName);
            if ((parser == null)) {
                parser = new SetImListMigrationCompletedResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, SetImListMigrationCompletedResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    // SetImListMigrationCompletedResponseReader, SetImGroupResponseReader, RemoveImGroupResponseReader, RemoveDistributionGroupFromImListResponseReader and RemoveContactFromImListResponseReader do no work of their own. Every element or attribute
                    // goes to the shared ResponseMessageReader.
                    this.itemParser.Read(reader, target);
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Routes every node like SetImListMigrationCompletedResponseReader, with SetImGroupResponse as
    /// the object that ResponseMessageReader fills.
    /// </summary>
    internal class SetImGroupResponseReader : XmlObjectReader<SetImGroupResponse> {
        
        private ResponseMessageReader itemParser;
        
        public SetImGroupResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static SetImGroupResponseReader GetReader(string elementName) {
            SetImGroupResponseReader parser;
            parser = XmlReaderCache.Find<SetImGroupResponseReader>(elementName);
            if ((parser == null)) {
                parser = new SetImGroupResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, SetImGroupResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(reader, target);
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Routes every node to ResponseMessageReader but loops with do-while, as OV does. The shared
    /// reader therefore sees the first node even when HasMoreNodes would already return false for
    /// it.
    /// </summary>
    internal class RemoveImGroupResponseReader : XmlObjectReader<RemoveImGroupResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveImGroupResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveImGroupResponseReader GetReader(string elementName) {
            RemoveImGroupResponseReader parser;
            parser = XmlReaderCache.Find<RemoveImGroupResponseReader>(elementName);
            if ((parser == null)) {
                parser = new RemoveImGroupResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RemoveImGroupResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            do  {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(reader, target);
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
            }
            while ((this.HasMoreNodes(reader) == true));
        }
    }

    internal class RemoveDistributionGroupFromImListResponseReader : XmlObjectReader<RemoveDistributionGroupFromImListResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveDistributionGroupFromImListResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveDistributionGroupFromImListResponseReader GetReader(string elementName) {
            RemoveDistributionGroupFromImListResponseReader parser;
            parser = XmlReaderCache.Find<RemoveDistributionGroupFromImListResponseReader>(elementName);
            if ((parser == null)) {
                parser = new RemoveDistributionGroupFromImListResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RemoveDistributionGroupFromImListResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(reader, target);
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    internal class RemoveContactFromImListResponseReader : XmlObjectReader<RemoveContactFromImListResponse> {
        
        private ResponseMessageReader itemParser;
        
        public RemoveContactFromImListResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static RemoveContactFromImListResponseReader GetReader(string elementName) {
            RemoveContactFromImListResponseReader parser;
            parser = XmlReaderCache.Find<RemoveContactFromImListResponseReader>(elementName);
            if ((parser == null)) {
                parser = new RemoveContactFromImListResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, RemoveContactFromImListResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    this.itemParser.Read(reader, target);
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads GetImItemsResponse. Its ImItemList child goes to ImItemListReader, which in turn uses
    /// ImGroupReader and PersonaReader, so one reply is walked through several levels of nested
    /// readers.
    /// </summary>
    internal class GetImItemsResponseReader : XmlObjectReader<GetImItemsResponse> {
        
        private ResponseMessageReader itemParser;
        
        /// <summary>
        /// Null until the first ImItemList element, then reassigned on each one.
        /// </summary>
        private ImItemListReader imItemListParser;
        
        public GetImItemsResponseReader(string elementName) : 
                base(elementName) {
            this.itemParser = ResponseMessageReader.GetReader(null);
        }
        
        public static GetImItemsResponseReader GetReader(string elementName) {
            GetImItemsResponseReader parser;
            parser = XmlReaderCache.Find<GetImItemsResponseReader>(elementName);
            if ((parser == null)) {
                parser = new GetImItemsResponseReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, GetImItemsResponse target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        // ImItemList is parsed by ImItemListReader on its own subtree. The result replaces target.ImItemList,
                        // and other names go to the shared ResponseMessageReader.
                        case "ImItemList":
                            imItemListParser = ImItemListReader.GetReader("ImItemList");
                            target.ImItemList = imItemListParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "ImItemList");
                            break;
                        default:
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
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
        
        /// <summary>
        /// Reassigned from ImGroupReader.GetReader for each ImGroup child.
        /// </summary>
        private ImGroupReader groupParser;
        
        /// <summary>
        /// Reassigned from PersonaReader.GetReader for each Persona child.
        /// </summary>
        private PersonaReader personaParser;
        
        public ImItemListReader(string elementName) : 
                base(elementName) {
        }
        
        public static ImItemListReader GetReader(string elementName) {
            ImItemListReader parser;
            parser = XmlReaderCache.Find<ImItemListReader>(elementName);
            if ((parser == null)) {
                parser = new ImItemListReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, ImItemList target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "Groups":
                            // Groups is walked with its own subtree reader. Only ImGroup children
                            // are collected; any other child of Groups is passed over by the inner
                            // loop's Advance.
                            System.Xml.XmlReader groupsReader = reader.ReadSubtree();
                            System.Collections.Generic.List<ImGroup> groups = new System.Collections.Generic.List<ImGroup>();
                            while (this.HasSubtreeNodes(groupsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string groupName = groupsReader.LocalName;
                                    switch (groupName) {
                                        case "ImGroup":
                                            groupParser = ImGroupReader.GetReader("ImGroup");
                                            // Groups are kept in document order, so two ImGroup
                                            // children give an array of length 2.
                                            groups.Add(groupParser.Read(groupsReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "ImGroup");
                                            break;
                                    }
                                }
                                this.Advance(groupsReader);
                            }
                            // Replaces any earlier Groups array. It is assigned even when no
                            // ImGroup was added, which leaves an empty array instead of null.
                            target.Groups = groups.ToArray();
                            break;
                        case "Personas":
                            // Personas uses the same inner-loop pattern as Groups, with Persona
                            // children read by PersonaReader.
                            System.Xml.XmlReader personasReader = reader.ReadSubtree();
                            System.Collections.Generic.List<Persona> personas = new System.Collections.Generic.List<Persona>();
                            while (this.HasSubtreeNodes(personasReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string personaName = personasReader.LocalName;
                                    switch (personaName) {
                                        case "Persona":
                                            personaParser = PersonaReader.GetReader("Persona");
                                            personas.Add(personaParser.Read(personasReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "Persona");
                                            break;
                                    }
                                }
                                this.Advance(personasReader);
                            }
                            // As with Groups, a later Personas element replaces the earlier array,
                            // and one with no Persona children gives length 0.
                            target.Personas = personas.ToArray();
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Reads one ImGroup: DisplayName, GroupType and SmtpAddress as text, ExchangeStoreId as one
    /// ItemId, MemberCorrelationKey as an array of ItemId, and ExtendedProperties through
    /// NonEmptyArrayOfExtendedPropertyReader.
    /// </summary>
    internal class ImGroupReader : XmlObjectReader<ImGroup> {
        
        private ItemIdReader itemIdParser;
        
        /// <summary>
        /// Null until an ExtendedProperties child is met, then reassigned each time one appears.
        /// </summary>
        private NonEmptyArrayOfExtendedPropertyReader extendedPropertiesParser;
        
        public ImGroupReader(string elementName) : 
                base(elementName) {
        }
        
        public static ImGroupReader GetReader(string elementName) {
            ImGroupReader parser;
            parser = XmlReaderCache.Find<ImGroupReader>(elementName);
            if ((parser == null)) {
                parser = new ImGroupReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, ImGroup target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "DisplayName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string displayName = reader.Value;
                            target.DisplayName = displayName;
                            break;
                        case "GroupType":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string groupType = reader.Value;
                            // GroupType is kept as text and not turned into an enum, so an
                            // unexpected value is stored as received.
                            target.GroupType = groupType;
                            break;
                        // ExchangeStoreId and the ItemId entries use the same ItemIdReader type. The
                        // field is reassigned from ItemIdReader.GetReader each time.
                        case "ExchangeStoreId":
                            itemIdParser = ItemIdReader.GetReader("ExchangeStoreId");
                            // A later ExchangeStoreId replaces the earlier one.
                            target.ExchangeStoreId = itemIdParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "ExchangeStoreId");
                            break;
                        case "MemberCorrelationKey":
                            // MemberCorrelationKey holds ItemId children. They are read through a
                            // subtree reader and collected in document order.
                            System.Xml.XmlReader keysReader = reader.ReadSubtree();
                            System.Collections.Generic.List<ItemId> keys = new System.Collections.Generic.List<ItemId>();
                            while (this.HasSubtreeNodes(keysReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    string keyName = keysReader.LocalName;
                                    switch (keyName) {
                                        case "ItemId":
                                            itemIdParser = ItemIdReader.GetReader("ItemId");
                                            keys.Add(itemIdParser.Read(keysReader.ReadSubtree()));
                                            this.SkipToEndElement(reader, "ItemId");
                                            break;
                                    }
                                }
                                this.Advance(keysReader);
                            }
                            // Replaces any earlier array; a MemberCorrelationKey element with no
                            // ItemId children gives an empty array.
                            target.MemberCorrelationKey = keys.ToArray();
                            break;
                        // The NonEmptyArrayOfExtendedPropertyReader parser keeps any properties the group object already has and adds
                        // the new ones to them.
                        case "ExtendedProperties":
                            extendedPropertiesParser = NonEmptyArrayOfExtendedPropertyReader.GetReader("ExtendedProperties");
                            // target.ExtendedProperties is set to the object that the one-argument
                            // Read returns.
                            target.ExtendedProperties = extendedPropertiesParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "ExtendedProperties");
                            break;
                        case "SmtpAddress":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string smtpAddress = reader.Value;
                            // Stored as received; the address is not checked for form.
                            target.SmtpAddress = smtpAddress;
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Collects ExtendedProperty children into the array target.ExtendedProperties and adds them to any entries that are
    /// already there.
    /// </summary>
    internal class NonEmptyArrayOfExtendedPropertyReader : XmlObjectReader<NonEmptyArrayOfExtendedProperty> {
        
        /// <summary>
        /// Reassigned from ExtendedPropertyReader.GetReader for every ExtendedProperty child.
        /// </summary>
        private ExtendedPropertyReader extendedPropertyParser;
        
        public NonEmptyArrayOfExtendedPropertyReader(string elementName) : 
                base(elementName) {
        }
        
        public static NonEmptyArrayOfExtendedPropertyReader GetReader(string elementName) {
            NonEmptyArrayOfExtendedPropertyReader parser;
            parser = XmlReaderCache.Find<NonEmptyArrayOfExtendedPropertyReader>(elementName);
            if ((parser == null)) {
                parser = new NonEmptyArrayOfExtendedPropertyReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, NonEmptyArrayOfExtendedProperty target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            // The new properties are added after any the object already holds. If target.ExtendedProperties has 2
            // entries and the reply has 3 ExtendedProperty elements, target.ExtendedProperties ends with 5.
            System.Collections.Generic.List<ExtendedProperty> properties;
            // A null array starts the list empty. Only a non-null array is copied, and an empty
            // one copies to an empty list.
            if ((target.ExtendedProperties == null)) {
                properties = new System.Collections.Generic.List<ExtendedProperty>();
            }
            else {
                // The list copies the existing array, so the old array is not changed. target.ExtendedProperties is
                // replaced as a whole at the end.
                properties = new System.Collections.Generic.List<ExtendedProperty>(target.ExtendedProperties);
            }
            // Even when no ExtendedProperty child is met, target.ExtendedProperties is reassigned
            // after this loop, either to a copy of what it held or to an empty array when it was
            // null.
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "ExtendedProperty":
                            extendedPropertyParser = ExtendedPropertyReader.GetReader("ExtendedProperty");
                            // Each ExtendedProperty is read on its own subtree and appended after
                            // what the list already holds, so the existing entries come first and
                            // the new ones follow in document order.
                            properties.Add(extendedPropertyParser.Read(reader.ReadSubtree()));
                            this.SkipToEndElement(reader, "ExtendedProperty");
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
            // target.ExtendedProperties is only assigned after the loop ends. If ExtendedPropertyReader throws partway through, the object
            // keeps its earlier array.
            target.ExtendedProperties = properties.ToArray();
        }
    }
    
    /// <summary>
    /// Reads one ExtendedProperty: ExtendedFieldURI through PathToExtendedFieldReader, and either a
    /// Values list or a single Value into C.
    /// </summary>
    internal class ExtendedPropertyReader : XmlObjectReader<ExtendedProperty> {
        
        /// <summary>
        /// Reassigned from PathToExtendedFieldReader.GetReader each time ExtendedFieldURI is met;
        /// null before that.
        /// </summary>
        private PathToExtendedFieldReader fieldUriParser;
        
        /// <summary>
        /// Reassigned from ExtendedPropertyValuesReader.GetReader each time Values is met; null
        /// before that.
        /// </summary>
        private ExtendedPropertyValuesReader valuesParser;
        
        public ExtendedPropertyReader(string elementName) : 
                base(elementName) {
        }
        
        public static ExtendedPropertyReader GetReader(string elementName) {
            ExtendedPropertyReader parser;
            parser = XmlReaderCache.Find<ExtendedPropertyReader>(elementName);
            if ((parser == null)) {
                parser = new ExtendedPropertyReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        public override void Read(System.Xml.XmlReader reader, ExtendedProperty target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            for (; ; ) {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    string name = reader.LocalName;
                    switch (name) {
                        case "ExtendedFieldURI":
                            fieldUriParser = PathToExtendedFieldReader.GetReader("ExtendedFieldURI");
                            // A second ExtendedFieldURI replaces the first.
                            target.ExtendedFieldURI = fieldUriParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "ExtendedFieldURI");
                            break;
                        // Values and Value both write target.C. When both appear, the one that comes
                        // later in the reply wins.
                        case "Values":
                            valuesParser = ExtendedPropertyValuesReader.GetReader("Values");
                            // The Values result replaces C, including a string stored there
                            // earlier from Value.
                            target.C = valuesParser.Read(reader.ReadSubtree());
                            this.SkipToEndElement(reader, "Values");
                            break;
                        // A single Value is stored as a plain string in the same slot that Values
                        // fills from the ExtendedPropertyValuesReader result.
                        case "Value":
                            // A self-closed <Value/> leaves C untouched, so a result stored
                            // earlier from Values survives it.
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string value = reader.Value;
                            // C holds a string after this case but the
                            // ExtendedPropertyValuesReader result after the Values case, so code
                            // that reads C may find either.
                            target.C = value;
                            break;
                    }
                }
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
                if ((this.HasMoreNodes(reader) != true)) {
                    break;
                }
            }
        }
    }
    
    /// <summary>
    /// Derives from the non-generic XmlObjectReader. Its Read is a plain public method, not an
    /// override, and takes a BasePathToElement target.
    /// </summary>
    internal class BasePathToElementReader : XmlObjectReader {
        
        public BasePathToElementReader(string elementName) : 
                base(elementName) {
        }
        
        public static BasePathToElementReader GetReader(string elementName) {
            BasePathToElementReader parser;
            parser = XmlReaderCache.Find<BasePathToElementReader>(elementName);
            if ((parser == null)) {
                parser = new BasePathToElementReader(elementName);
                XmlReaderCache.Add(parser);
            }
            return parser;
        }
        
        /// <summary>
        /// No data is read into C. The loop only advances the reader until HasMoreNodes returns something
        /// other than true, so the whole element is passed over.
        /// </summary>
        public void Read(System.Xml.XmlReader reader, BasePathToElement target) {
            if (this.IsAtStart(reader)) {
                this.Advance(reader);
            }
            do  {
                if (this.NeedsAdvance) {
                    this.Advance(reader);
                }
            }
            while ((this.HasMoreNodes(reader) == true));
        }
    }
}
