/*
 * Turns a MIME message, delivered chunk by chunk through ProcessLine, into a tree of MimeEntity
 * objects using a four-state machine: header lines, multipart preamble, body and epilogue. A stack
 * of BoundaryEntry objects holds the boundary of each open multipart, innermost last. A line that
 * starts with two '-' bytes and matches one of these boundaries ends the current section through
 * FinishPart. It then either opens a sibling part or, with a trailing "--", switches to the
 * epilogue. Message parts in 7bit, 8bit or binary encoding are parsed inline as child messages,
 * while quoted-printable or base64 ones are decoded and parsed after their body ends. Close must
 * be called last to finish whatever section is still open.
 */
using System;
using System.Collections.Generic;
using Rebex.Mime.Util;

namespace Rebex.Mime
{
    /// <summary>
    /// Parses the lines of a MIME message into a tree of entities.
    /// </summary>
    internal class MimeParser : Rebex.Mime.Util.LineStream
    {
        /// <summary>
        /// Holds the pending unfolded header text in the Headers state, and the collected text in
        /// the Preamble and Epilogue states. It is emptied with SetLength(0) after each use, and
        /// GetBuffer is only read up to Length.
        /// </summary>
        private System.IO.MemoryStream lineBuffer;
        /// <summary>
        /// Decides which Process method gets each line. It starts at Headers for the root and
        /// changes only on a blank header line or a matched boundary.
        /// </summary>
        private MimeParser.State state;
        private MimeEntity root;
        /// <summary>
        /// The multipart or message entity that new parts, the preamble and the epilogue attach to.
        /// It is set when a multipart's or inline message's headers end, and reset to the matched
        /// entry's entity on each boundary.
        /// </summary>
        private MimeEntity container;
        /// <summary>
        /// The entity whose headers or body are being read. It is null in the Preamble and Epilogue
        /// states, where lines go to lineBuffer instead.
        /// </summary>
        private MimeEntity currentPart;
        /// <summary>
        /// Encoding passed to header and body finishing for the current part. InitPart resets it
        /// for each part, and AddHeader switches it to UTF-8 when a header line starts with a byte
        /// order mark.
        /// </summary>
        private System.Text.Encoding headerEncoding;
        /// <summary>
        /// Set on entering a preamble, body or epilogue so that no CRLF is written before its first
        /// line. As a result, the CRLF before a boundary line never ends up in the stored text.
        /// </summary>
        private bool skipLineBreak;
        /// <summary>
        /// True when the previous chunk did not end its line, so the next chunk continues that
        /// line: no boundary check is made and no CRLF is inserted before it.
        /// </summary>
        private bool inPartialLine;
        /// <summary>
        /// Makes the OleSignature check run on the first chunk only.
        /// </summary>
        private bool atStart;
        private bool finished;
        private bool stopAfterHeaders;
        /// <summary>
        /// Stack of open boundaries, innermost last. An entry with a Value is a multipart's
        /// boundary. An entry with a null Value is never matched; it only captures the raw bytes of
        /// a multipart/signed content part.
        /// </summary>
        private readonly System.Collections.Generic.List<MimeParser.BoundaryEntry> boundaries = new System.Collections.Generic.List<MimeParser.BoundaryEntry>();
        /// <summary>
        /// The root starts as the current part in the Headers state. ResetForParse must come before
        /// InitPart, which reads the root's options and begins the headers.
        /// </summary>
        public MimeParser(MimeEntity root)
        {
            this.state = MimeParser.State.Headers;
            this.lineBuffer = new System.IO.MemoryStream();
            this.root = root;
            this.currentPart = root;
            this.currentPart.ResetForParse();
            this.InitPart();
            this.atStart = true;
        }
        private static readonly byte[] LineBreak = new byte[]
        {
            13,
            10
        };
        /// <summary>
        /// Compared against the first bytes of the first chunk to reject .MSG input; see
        /// ProcessLine.
        /// </summary>
        private static readonly byte[] OleSignature = new byte[]
        {
            208,
            207,
            17,
            224,
            161,
            177,
            26,
            225
        };
        /// <summary>
        /// Read each time a header block ends. If it is set then, IsFinished becomes true and later
        /// chunks are ignored, so the part whose headers just ended gets no body.
        /// </summary>
        public bool StopAfterHeaders
        {
            get
            {
                return this.stopAfterHeaders;
            }
            set
            {
                this.stopAfterHeaders = value;
            }
        }
        /// <summary>
        /// Becomes true only through StopAfterHeaders; Close does not set it.
        /// </summary>
        public bool IsFinished
        {
            get
            {
                return this.finished;
            }
        }
        /// <summary>
        /// Drops the entry at index and every deeper one. Entries that capture raw data get EndRaw
        /// called before they are removed.
        /// </summary>
        private void RemoveBoundaries(int index)
        {
            for(int i = index; i < this.boundaries.Count; i++)
            {
                MimeParser.BoundaryEntry entry = this.boundaries[i];
                if(entry.CapturesRawData)
                {
                    entry.Entity.EndRaw();
                }
            }
            this.boundaries.RemoveRange(index, this.boundaries.Count - index);
        }
        /// <summary>
        /// Returns true, and changes parser state, only when the line starts with two '-' bytes
        /// (ASCII 45) followed by the text of an open boundary. Entries are tried from the
        /// innermost outward, and only a prefix is compared. For boundary "abc", "--abc" and "--abc
        /// " open a new part, while "--abc--" closes the multipart. Lines shorter than 3 bytes
        /// never match.
        /// </summary>
        private bool TryProcessBoundary(byte[] bytes, int index, int count)
        {
            if(count < 3)
            {
                return false;
            }
            if(bytes[index] != 45 || bytes[index + 1] != 45)
            {
                return false;
            }
            for(int i = this.boundaries.Count - 1; i >= 0; i--)
            {
                MimeParser.BoundaryEntry entry = this.boundaries[i];
                if(entry.Value != null)
                {
                    if(count >= entry.Value.Length + 2)
                    {
                        string @string = EncodingTools.Default.GetString(bytes, index + 2, entry.Value.Length);
                        if(@string == entry.Value)
                        {
                            // A boundary met while headers are still being read first ends those
                            // headers as if an empty line had come, so the section has a state for
                            // FinishPart to close.
                            if(this.state == MimeParser.State.Headers)
                            {
                                this.ProcessHeaderLine(bytes, 0, 0);
                            }
                            // Non-tolerant: ends the section the boundary closes, using the state
                            // left by the step above.
                            this.FinishPart(false);
                            this.container = entry.Entity;
                            // For boundary "abc" and line "--abc--" (count 7), the suffix starts 5
                            // bytes in and is 2 bytes long; two '-' bytes there mark the closing
                            // delimiter.
                            int suffixIndex = index + 2 + entry.Value.Length;
                            int suffixCount = count - 2 - entry.Value.Length;
                            if(suffixCount >= 2 && bytes[suffixIndex] == 45 && bytes[suffixIndex + 1] == 45)
                            {
                                // Closing the matched multipart also drops every deeper level
                                // still open. Raw captures at those levels are ended, so the
                                // closing line is then written only to outer captures.
                                this.RemoveBoundaries(i);
                                this.WriteRawLine(bytes, index, count, true);
                                this.currentPart = null;
                                this.state = MimeParser.State.Epilogue;
                                this.skipLineBreak = true;
                            }
                            else
                            {
                                // Deeper levels left open by a missing closing delimiter are
                                // dropped. This also ends the raw capture of a previous signed
                                // content part before the boundary line is written, so that line
                                // is not part of its raw data.
                                if(i + 1 < this.boundaries.Count)
                                {
                                    this.RemoveBoundaries(i + 1);
                                }
                                this.WriteRawLine(bytes, index, count, true);
                                this.currentPart = new MimeEntity();
                                this.currentPart.ResetForParse();
                                if(this.container.IsMultipartSigned)
                                {
                                    // In a multipart/signed container, the first part becomes the
                                    // content message and starts raw capture, and the second
                                    // becomes the signature. Any later part gets neither role nor
                                    // a Parent, only an owner. The capture entry is added after
                                    // the boundary line was written, so that line is not captured.
                                    if(this.container.ContentMessage == null)
                                    {
                                        this.boundaries.Add(new MimeParser.BoundaryEntry(this.currentPart, null, true));
                                        this.currentPart.BeginRaw();
                                        this.container.SetContentMessage(this.currentPart);
                                    }
                                    else
                                    {
                                        if(this.container.Signature == null)
                                        {
                                            this.container.SetSignature(this.currentPart);
                                        }
                                    }
                                }
                                else
                                {
                                    // Parts of other multiparts are linked through Parent; signed
                                    // parts are not. This matters when FinishPart decides whether
                                    // an empty part is removed or throws.
                                    this.currentPart.Parent = this.container;
                                }
                                this.currentPart.SetOwner(this.container);
                                this.InitPart();
                                this.state = MimeParser.State.Headers;
                            }
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Joins lines with CRLF. The break goes before every line except the first of the section
        /// and except a chunk that continues a partial line. Lines "a" and "b" are stored as "a"
        /// CRLF "b", with no trailing break.
        /// </summary>
        private void ProcessPreamble(byte[] bytes, int index, int count, bool partialLine)
        {
            if(this.skipLineBreak)
            {
                this.skipLineBreak = false;
            }
            else
            {
                if(!partialLine)
                {
                    this.lineBuffer.Write(MimeParser.LineBreak, 0, MimeParser.LineBreak.Length);
                }
            }
            this.lineBuffer.Write(bytes, index, count);
        }
        /// <summary>
        /// Same joining rule as the preamble. The text is stored on the container when FinishPart
        /// runs on the next matched outer boundary or on Close.
        /// </summary>
        private void ProcessEpilogue(byte[] bytes, int index, int count, bool partialLine)
        {
            if(this.skipLineBreak)
            {
                this.skipLineBreak = false;
            }
            else
            {
                if(!partialLine)
                {
                    this.lineBuffer.Write(MimeParser.LineBreak, 0, MimeParser.LineBreak.Length);
                }
            }
            this.lineBuffer.Write(bytes, index, count);
        }
        /// <summary>
        /// Same joining rule, but the bytes go straight to the current part through AddBodyBytes.
        /// </summary>
        private void ProcessBody(byte[] bytes, int index, int count, bool partialLine)
        {
            if(this.skipLineBreak)
            {
                this.skipLineBreak = false;
            }
            else
            {
                if(!partialLine)
                {
                    this.currentPart.AddBodyBytes(MimeParser.LineBreak, 0, MimeParser.LineBreak.Length);
                }
            }
            // The body thus ends without the CRLF that precedes the next boundary line.
            this.currentPart.AddBodyBytes(bytes, index, count);
        }
        /// <summary>
        /// Called with count 0 for the blank line that ends a header block, and otherwise for one
        /// header line. A header is held in lineBuffer until a line that is not a continuation
        /// arrives, so folded lines are joined before AddHeader sees them.
        /// </summary>
        private void ProcessHeaderLine(byte[] bytes, int index, int count)
        {
            if(count == 0)
            {
                if(this.lineBuffer.Length > 0L)
                {
                    this.AddHeader(this.lineBuffer.GetBuffer(), 0, (int)this.lineBuffer.Length);
                    this.lineBuffer.SetLength(0L);
                }
                this.FinishHeaders();
                // This only sets the flag. The rest of this line is still processed, and ProcessLine
                // ignores all later chunks.
                if(this.stopAfterHeaders)
                {
                    this.finished = true;
                }
                // A multipart pushes its boundary and reads a preamble next. currentPart stays
                // null until a boundary opens the first part.
                if(this.currentPart.IsMultipart)
                {
                    this.container = this.currentPart;
                    this.boundaries.Add(new MimeParser.BoundaryEntry(this.container, this.currentPart.ContentType.Boundary, false));
                    this.currentPart = null;
                    this.state = MimeParser.State.Preamble;
                    this.skipLineBreak = true;
                }
                else
                {
                    // A message part in 7bit, 8bit or binary encoding has its inner message parsed
                    // inline: the part becomes the container, and a fresh MimeMessage starts in
                    // the Headers state. For other encodings the body is collected, and FinishPart
                    // parses it when it is quoted-printable or base64.
                    if(this.currentPart.IsMessage)
                    {
                        Rebex.Mime.Headers.TransferEncoding encoding = this.currentPart.ContentTransferEncoding.Encoding;
                        switch(encoding)
                        {
                            case Rebex.Mime.Headers.TransferEncoding.SevenBit:
                            case Rebex.Mime.Headers.TransferEncoding.EightBit:
                            case Rebex.Mime.Headers.TransferEncoding.Binary:
                            {
                                this.container = this.currentPart;
                                this.currentPart = new MimeMessage();
                                this.container.SetContentMessage(this.currentPart);
                                this.currentPart.ResetForParse();
                                this.currentPart.SetOwner(this.container);
                                this.InitPart();
                                this.state = MimeParser.State.Headers;
                                break;
                            }
                            default:
                            {
                                this.currentPart.BeginBody();
                                this.state = MimeParser.State.Body;
                                this.skipLineBreak = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.currentPart.BeginBody();
                        this.state = MimeParser.State.Body;
                        this.skipLineBreak = true;
                        // BinaryMode is set here for a binary body and cleared in FinishPart when the body
                        // ends.
                        if(this.currentPart.ContentTransferEncoding.Encoding == Rebex.Mime.Headers.TransferEncoding.Binary)
                        {
                            BinaryMode = true;
                        }
                    }
                }
                return;
            }
            // A line starting with space or tab (ASCII 32 or 9) continues the pending header and
            // is joined to it with a single LF byte. With nothing pending, it is added as a header
            // on its own.
            if(bytes[index] == 32 || bytes[index] == 9)
            {
                if(this.lineBuffer.Length == 0L)
                {
                    this.AddHeader(bytes, index, count);
                    return;
                }
                this.lineBuffer.WriteByte(10);
                this.lineBuffer.Write(bytes, index, count);
                return;
            }
            else
            {
                // Any other line first completes the pending header. The boundary test here
                // repeats the one in ProcessLine with the same bytes, so it can only match a chunk
                // that ProcessLine skipped because it continued a partial line.
                if(this.lineBuffer.Length > 0L)
                {
                    this.AddHeader(this.lineBuffer.GetBuffer(), 0, (int)this.lineBuffer.Length);
                    this.lineBuffer.SetLength(0L);
                }
                if(!this.TryProcessBoundary(bytes, index, count))
                {
                    this.lineBuffer.Write(bytes, index, count);
                }
                return;
            }
        }
        /// <summary>
        /// Gets each chunk from LineStream; lineEnded is false when the chunk stops before a line
        /// end. Boundaries are tested before raw capture, so a matched boundary is handled by
        /// TryProcessBoundary alone. Raw capture runs before the state handler, so capturing
        /// entities receive header and body lines alike.
        /// </summary>
        protected override void ProcessLine(byte[] bytes, int index, int count, bool lineEnded)
        {
            if(this.finished)
            {
                return;
            }
            // Only the first chunk is checked, and only if it has at least as many bytes as
            // OleSignature. The loop stops at the first difference and throws only after every
            // byte matches.
            if(this.atStart)
            {
                this.atStart = false;
                if(count >= MimeParser.OleSignature.Length)
                {
                    for(int i = 0; i < MimeParser.OleSignature.Length; i++)
                    {
                        if(bytes[index + i] != MimeParser.OleSignature[i])
                        {
                            break;
                        }
                        if(i + 1 >= MimeParser.OleSignature.Length)
                        {
                            throw new MimeException("The mail message is not in MIME format, but uses Outlook .MSG format. Use MailMessage object instead.", MimeExceptionStatus.MessageParserError);
                        }
                    }
                }
            }
            if(!this.inPartialLine)
            {
                if(this.TryProcessBoundary(bytes, index, count))
                {
                    return;
                }
            }
            this.WriteRawLine(bytes, index, count, lineEnded);
            switch(this.state)
            {
                case MimeParser.State.Preamble:
                {
                    this.ProcessPreamble(bytes, index, count, this.inPartialLine);
                    break;
                }
                case MimeParser.State.Epilogue:
                {
                    this.ProcessEpilogue(bytes, index, count, this.inPartialLine);
                    break;
                }
                case MimeParser.State.Body:
                {
                    this.ProcessBody(bytes, index, count, this.inPartialLine);
                    break;
                }
                case MimeParser.State.Headers:
                {
                    // An unterminated header line longer than LineBufferSize / 2 always throws. A shorter one
                    // is accepted only with OnlyParseHeaders.
                    if(!lineEnded)
                    {
                        if(count > LineBufferSize / 2)
                        {
                            throw new MimeException("Unable to parse mail message, headers contains a line that is too long.", MimeExceptionStatus.MessageParserError);
                        }
                        if((this.currentPart.Options & MimeOptions.OnlyParseHeaders) == 0)
                        {
                            throw new MimeException("Unable to parse mail message, headers end with an invalid line.", MimeExceptionStatus.MessageParserError);
                        }
                    }
                    this.ProcessHeaderLine(bytes, index, count);
                    break;
                }
            }
            // Read by the next call to decide whether that chunk continues this line.
            this.inPartialLine = !lineEnded;
        }
        /// <summary>
        /// The tolerant FinishPart after base.Close ends whatever section is open. In the Headers
        /// state, a part with no Parent and no buffered header line is then accepted instead of
        /// throwing.
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.FinishPart(true);
        }
        private void FinishPart(bool tolerant)
        {
            switch(this.state)
            {
                case MimeParser.State.Preamble:
                {
                    // SetPreamble is called only if at least one line arrived (skipLineBreak cleared) or
                    // data is buffered. A section with no lines stores nothing.
                    if(this.container != null && (!this.skipLineBreak || this.lineBuffer.Length > 0L))
                    {
                        this.container.SetPreamble(this.lineBuffer.GetBuffer(), 0, (int)this.lineBuffer.Length);
                    }
                    this.lineBuffer.SetLength(0L);
                    return;
                }
                case MimeParser.State.Epilogue:
                {
                    if(this.container != null && (!this.skipLineBreak || this.lineBuffer.Length > 0L))
                    {
                        this.container.SetEpilogue(this.lineBuffer.GetBuffer(), 0, (int)this.lineBuffer.Length);
                    }
                    this.lineBuffer.SetLength(0L);
                    return;
                }
                case MimeParser.State.Body:
                {
                    this.currentPart.EndBody(this.headerEncoding);
                    BinaryMode = false;
                    // A message part in quoted-printable or base64 holds an encoded message, and
                    // its decoded content stream is parsed into a new MimeMessage owned by the
                    // part. If that parse fails with a header or message parser error, the part is
                    // retyped as application/octet-stream, keeping only its name parameter, and
                    // SetContent is not called. Other MimeExceptions propagate.
                    if(this.currentPart.IsMessage)
                    {
                        Rebex.Mime.Headers.TransferEncoding encoding = this.currentPart.ContentTransferEncoding.Encoding;
                        switch(encoding)
                        {
                            case Rebex.Mime.Headers.TransferEncoding.SevenBit:
                            case Rebex.Mime.Headers.TransferEncoding.EightBit:
                            case Rebex.Mime.Headers.TransferEncoding.Binary:
                            {
                                break;
                            }
                            case Rebex.Mime.Headers.TransferEncoding.QuotedPrintable:
                            case Rebex.Mime.Headers.TransferEncoding.Base64:
                            {
                                MimeMessage mimeMessage = new MimeMessage();
                                mimeMessage.ResetForParse();
                                mimeMessage.SetOwner(this.currentPart);
                                try
                                {
                                    using(System.IO.Stream stream = this.currentPart.GetContentStream())
                                    {
                                        mimeMessage.Parse(stream, true);
                                    }
                                }
                                catch(MimeException ex)
                                {
                                    if(ex.Status == MimeExceptionStatus.HeaderParserError || ex.Status == MimeExceptionStatus.MessageParserError)
                                    {
                                        string value = this.currentPart.ContentType.Parameters["name"];
                                        this.currentPart.ContentType = new Rebex.Mime.Headers.ContentType("application/octet-stream");
                                        if(value != null)
                                        {
                                            this.currentPart.ContentType.Parameters.Add("name", value);
                                        }
                                        break;
                                    }
                                    throw;
                                }
                                this.currentPart.SetContent(mimeMessage);
                                return;
                            }
                            default:
                            {
                                return;
                            }
                        }
                    }
                    break;
                }
                case MimeParser.State.Headers:
                {
                    // An empty buffer means no header line is pending. A part with a Parent is
                    // then removed from its parent's Parts; one without a Parent throws unless
                    // tolerant. FinishHeaders runs in every case that does not throw.
                    if(this.lineBuffer.Length == 0L)
                    {
                        MimeEntity parent = this.currentPart.Parent;
                        if(parent == null)
                        {
                            if(!tolerant)
                            {
                                throw new MimeException("Unable to parse mail message, no body was found.", MimeExceptionStatus.MessageParserError);
                            }
                        }
                        else
                        {
                            parent.Parts.Remove(this.currentPart);
                        }
                    }
                    else
                    {
                        this.AddHeader(this.lineBuffer.GetBuffer(), 0, (int)this.lineBuffer.Length);
                    }
                    this.FinishHeaders();
                    break;
                }
            }
        }
        /// <summary>
        /// Must be called after currentPart is set. With DefaultCharsetForInvalidCharset on the
        /// root, every part's headers start with the root's default charset, which also turns off
        /// the byte order mark check in AddHeader; otherwise the encoding starts as null.
        /// </summary>
        private void InitPart()
        {
            if((this.root.Options & MimeOptions.DefaultCharsetForInvalidCharset) != 0)
            {
                this.headerEncoding = this.root.DefaultCharset;
            }
            else
            {
                this.headerEncoding = null;
            }
            this.currentPart.BeginHeaders();
        }
        /// <summary>
        /// Only while no encoding is chosen: a header line beginning with the UTF-8 byte order mark
        /// (239, 187, 191) selects UTF-8 for the rest of this part's headers, and those three bytes
        /// are dropped before the line is stored.
        /// </summary>
        private void AddHeader(byte[] bytes, int index, int count)
        {
            if(this.headerEncoding == null)
            {
                if(count >= 3 && bytes[index] == 239 && bytes[index + 1] == 187 && bytes[index + 2] == 191)
                {
                    this.headerEncoding = System.Text.Encoding.UTF8;
                    index += 3;
                    count -= 3;
                }
            }
            this.currentPart.AddHeaderLine(bytes, index, count, this.headerEncoding);
        }
        private void FinishHeaders()
        {
            this.currentPart.EndHeaders(this.headerEncoding);
        }
        /// <summary>
        /// Copies each chunk to every raw-capturing entry at any depth, adding CRLF after ended
        /// lines. An empty ended line adds just the CRLF.
        /// </summary>
        private void WriteRawLine(byte[] bytes, int index, int count, bool lineEnded)
        {
            for(int i = 0; i < this.boundaries.Count; i++)
            {
                MimeParser.BoundaryEntry entry = this.boundaries[i];
                if(entry.CapturesRawData)
                {
                    MimeEntity mimeEntity = entry.Entity;
                    if(count > 0)
                    {
                        mimeEntity.AddRawBytes(bytes, index, count);
                    }
                    if(lineEnded)
                    {
                        mimeEntity.AddRawBytes(MimeParser.LineBreak, 0, MimeParser.LineBreak.Length);
                    }
                }
            }
        }
        /// <summary>
        /// Immutable pairing of an entity with either its boundary text or, when the text is null,
        /// the raw-capture role; see boundaries.
        /// </summary>
        private class BoundaryEntry
        {
            private readonly MimeEntity entity;
            private readonly string value;
            private readonly bool capturesRawData;
            public BoundaryEntry(MimeEntity entity, string value, bool capturesRawData)
            {
                this.entity = entity;
                this.value = value;
                this.capturesRawData = capturesRawData;
            }
            public MimeEntity Entity
            {
                get
                {
                    return this.entity;
                }
            }
            public string Value
            {
                get
                {
                    return this.value;
                }
            }
            public bool CapturesRawData
            {
                get
                {
                    return this.capturesRawData;
                }
            }
        }
        /// <summary>
        /// Headers reads the header lines of currentPart, Preamble and Epilogue collect text around
        /// a multipart's parts into lineBuffer, and Body feeds currentPart's body.
        /// </summary>
        private enum State
        {
            Headers,
            Preamble,
            Body,
            Epilogue
        }
    }
}
