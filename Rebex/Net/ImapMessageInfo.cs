namespace Rebex.Net
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Text;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Xml.Serialization;

	using Rebex.Mime;
	using Rebex.Mime.Headers;

    /// <summary>
    /// Miscellaneous information about an IMAP message.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public sealed class ImapMessageInfo
    {
        #region Fields

        private int _number;
        private string _uid;
        private ImapMessageFlags _flags;
        private string[] _keywords;
        private MimeMessage _headers;
        private ImapListFields _fields;
        private long _length;
        private MailDateTime _date;
        private Exception _headersError;
        private Exception _bodyError;
        private byte[] _rawHeaders;
        private byte[] _rawMessage;
        private string _bodyText;
        private string _bodyHtml;
        private bool _hasAttachment;
        private bool _hasResources;
        private bool _signedOrEncrypted;
        private ArrayList _parts = new ArrayList();
        #endregion

        #region Constructors

        internal ImapMessageInfo(int sequenceNumber, ImapListFields fields)
        {
            _number = sequenceNumber;
            _flags = ImapMessageFlags.None;
            _headers = new MimeMessage();
            _fields = fields;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets fields that have valid values in this object - not null values, but really retrieved from the <see cref="ImapClient"/>.
        /// </summary>
        /// <value>
        /// Fields that have valid values in this object - not null values, but really retrieved from the <see cref="ImapClient"/>.
        /// </value>
        public ImapListFields ValidFields
        {
            get { return _fields; }
        }

        /// <summary>
        /// Gets the headers parsing error (if occured).
        /// </summary>
        /// <value>
        /// Exception representing the headers parsing error or <b>null</b> if no error occured.
        /// </value>
        public Exception HeadersParsingError
        {
            get { return _headersError; }
        }

        /// <summary>
        /// Gets the body parsing error (if occured).
        /// </summary>
        /// <value>
        /// Exception representing the body parsing error or <b>null</b> if no error occured.
        /// </value>
        public Exception BodyParsingError
        {
            get { return _bodyError; }
        }

        internal byte[] RawMessage
        {
            get { return _rawMessage; }
        }
        #endregion

        internal byte[] RawHeaders
        {
            get { return _rawHeaders; }
        }

        /// <summary>
        /// Gets the raw headers.
        /// </summary>
        /// <returns>
        /// Copy of raw message headers.
        /// </returns>
        /// <remarks>
        /// Raw headers content depends on <see cref="HeadersParsingError"/>.
        /// </remarks>
        public byte[] GetRawHeaders()
        {
            // A copy is returned so that callers cannot change the stored headers.
            if (_rawHeaders == null)
                return null;
            return (byte[])_rawHeaders.Clone();
        }

        internal void CleanupInvalidFields(ImapListFields need)
        {
            // Fields that were fetched internally but not requested are reset, so that ValidFields
            // and the values reported to the caller agree.
            if ((need & ImapListFields.UniqueId) != ImapListFields.UniqueId)
                _uid = null;

            if ((need & ImapListFields.SequenceNumber) != ImapListFields.SequenceNumber)
                _number = 0;

            // body could have been removed by body parsing error
            if (_bodyText == null && _bodyHtml == null)
                _fields &= ~ImapListFields.BodyPreview;
        }

        internal void SetValue(string name, object value, bool tryResolveBody)
        {
            ImapResponses col = value as ImapResponses;
            byte[] data = value as byte[];

            switch (name)
            {
                case "BODY[]":
                case "BODY.PEEK[]":
                case "RFC822":
                    // The full message is kept only when header parsing was not requested.
                    if (data != null && !tryResolveBody)
                        _rawMessage = data;
                    break;

                case "RFC822.SIZE":
                    // A size that cannot be parsed gives 0.
                    _length = ImapUtil.ParseLong(ImapResponses.Convert(value, EncodingTools.ASCII), 0);
                    break;

                case "UID":
                    _uid = value as string;
                    break;

                case "INTERNALDATE":
                    {
                        string line = ImapResponses.Convert(value, EncodingTools.ASCII);
                        if (line != null)
                            _date = new MimeHeader("Date", line).Value as MailDateTime;
                        break;
                    }

                case "FLAGS":
                    if (col != null)
                    {
                        _flags = ImapUtil.GetFlags(col);
                        _keywords = ImapUtil.GetStringKeywords(col);
                        // The Keywords flag always follows whether any non-standard keywords were
                        // returned.
                        if (_keywords != null)
                            _flags |= ImapMessageFlags.Keywords;
                        else
                            _flags &= ~ImapMessageFlags.Keywords;
                    }
                    break;

                case "RFC822.HEADER":
                case "BODY.PEEK[HEADER]":
                case "BODY[HEADER]":
                    if (data == null)
                        break;

                    _rawHeaders = data;
                    // Raw headers are always kept, but they are only parsed when tryResolveBody is
                    // set.
                    if (tryResolveBody)
                        ParseRawHeaders(data);
                    break;

                case "ENVELOPE":
                    if (col != null)
                        ParseEnvelope(col);

                    break;

                case "BODY":
                    if (col != null)
                        ParseBodyStructure(col, "", ImapMessagePartKind.Text);

                    break;

                case "BODY.PLAIN":
                case "BODY.HTML":
                    SetBody(name, value as Stream);
                    break;
            }
        }

        #region Parsing

        private void SetBody(string name, Stream body)
        {
            MimeMessage mime;
            string content;
            try
            {
                mime = new MimeMessage();
                mime.Options = MimeOptions.IgnoreUnparsableHeaders;
                mime.Load(body);
                content = mime.ContentString;
            }
            catch (MimeException ex)
            {
                // A body that cannot be parsed clears the preview flag and records the error, and
                // neither body string is set.
                _fields &= ~ImapListFields.BodyPreview;
                _bodyError = ex;
                return;
            }
            finally
            {
                // The stream is closed whether parsing succeeds or fails, so callers must not
                // reuse it.
                body.Close();
            }

            switch (name)
            {
                case "BODY.HTML":
                    _bodyHtml = content;
                    break;

                case "BODY.PLAIN":
                    _bodyText = content;
                    break;
            }
        }

        private void ParseRawHeaders(byte[] data)
        {
            try
            {
                MemoryStream stream = new MemoryStream(data, false);
                MimeMessage message = new MimeMessage();
                message.Options = MimeOptions.IgnoreUnparsableHeaders;
                message.Load(stream);
                _headers = message;
            }
            catch (MimeException mimeException)
            {
                // Masking with Fast keeps only the cheap fields, so any header-based field is
                // reported as not retrieved once the headers fail to parse.
                _fields &= ImapListFields.Fast;
                _headersError = mimeException;
                _headers = new MimeMessage();
                _headers.Subject = "Unparsable headers.";
            }
        }

        private void ParseEnvelope(ImapResponses env)
        {
            try
            {
                // An envelope has exactly ten fields in fixed order: date, subject, from, sender,
                // reply-to, to, cc, bcc, in-reply-to and message-id.
                if (env.Count < 10)
                    throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);

                MimeMessage message = new MimeMessage();

                string valueStr = env.ParseString(0);
                if (valueStr != null)
                    _ = message.Headers.Add("Date", valueStr);

                valueStr = env.ParseString(1, true);
                if (valueStr != null)
                    _ = message.Headers.Add("Subject", valueStr);

                _ = message.Headers.Add(new MimeHeader("From", EnvelopeStrToMailAddresses(env.GetValue(2))));
                MailAddressCollection sender = EnvelopeStrToMailAddresses(env.GetValue(3));
                // Only the first sender address is kept, because the Sender header holds a single
                // address.
                if (sender.Count > 0)
                    _ = message.Headers.Add(new MimeHeader("Sender", sender[0]));

                _ = message.Headers.Add(new MimeHeader("Reply-To", EnvelopeStrToMailAddresses(env.GetValue(4))));
                _ = message.Headers.Add(new MimeHeader("To", EnvelopeStrToMailAddresses(env.GetValue(5))));
                _ = message.Headers.Add(new MimeHeader("Cc", EnvelopeStrToMailAddresses(env.GetValue(6))));
                _ = message.Headers.Add(new MimeHeader("Bcc", EnvelopeStrToMailAddresses(env.GetValue(7))));

                valueStr = env.ParseString(8);
                if (valueStr != null)
                    _ = message.Headers.Add("In-Reply-To", valueStr);

                valueStr = env.ParseString(9);
                if (valueStr != null)
                    _ = message.Headers.Add("Message-ID", valueStr);

                _headers = message;
            }
            catch (ImapException ex)
            {
                _fields &= ~ImapListFields.EnvelopeHeaders;
                _headersError = ex;
                _headers = new MimeMessage();
                _headers.Subject = "Unparsable envelope.";
            }
            catch (MimeException mimeException)
            {
                _fields &= ~ImapListFields.EnvelopeHeaders;
                _headersError = mimeException;
                _headers = new MimeMessage();
                _headers.Subject = "Unparsable envelope.";
            }
        }

        private static bool IsPlainTextBody(ImapResponses body)
        {
            // This matches text leaves, and also alternative or related multiparts, because those
            // hold the readable body of a mixed message.
            if (!ParseBodyStructureType(body, out bool multipart, out string type, out string subtype, out int nextIndex))
                return false;

            if (multipart)
            {
                if (string.Compare(subtype, "alternative", true, CultureInfo.InvariantCulture) == 0)
                    return true;

                if (string.Compare(subtype, "related", true, CultureInfo.InvariantCulture) == 0)
                    return true;
            }
            else if (string.Compare(type, "text", true, CultureInfo.InvariantCulture) == 0)
                return true;

            return false;
        }

        private static bool ParseBodyStructureType(ImapResponses body, out bool multipart, out string type, out string subtype, out int nextIndex)
        {
            if (body.Count < 2)
            {
                multipart = false;
                type = null;
                subtype = null;
                nextIndex = 0;
                return false;
            }

            // In a BODYSTRUCTURE reply, a single part starts with its type string, while a
            // multipart starts with nested lists of child parts followed by the subtype string. A
            // null first item therefore marks a multipart.
            type = body.ParseString(0);

            if (type == null)
            {
                type = "multipart";
                multipart = true;
                subtype = null;
                nextIndex = 0;
                // After this loop, nextIndex is one past the last child list, and subtype is the
                // first string after the children.
                for (int i = 0; i < body.Count; i++)
                {
                    if (body.GetValue(i) is ImapResponses)
                    {
                        nextIndex = i + 1;
                        continue;
                    }

                    subtype = body.ParseString(i);
                    break;
                }

                if (subtype == null)
                {
                    subtype = null;
                    return false;
                }
            }
            else
            {
                multipart = false;
                nextIndex = 0;

                // A single part needs at least type, subtype, parameters, id, description and
                // encoding, which are six items, before the later fixed indexes can be read.
                if (body.Count < 6)
                {
                    subtype = null;
                    return false;
                }

                subtype = body.ParseString(1);
            }

            return true;
        }

        private void ParseBodyStructure(ImapResponses body, string section, ImapMessagePartKind prefDisposition)
        {
            if (!ParseBodyStructureType(body, out bool multipart, out string type, out string subtype, out int nextIndex))
                return;

            if (multipart)
            {
                if (string.Compare(subtype, "signed", true, CultureInfo.InvariantCulture) == 0)
                {
                    _signedOrEncrypted = true;

                    // first body is signed part, second is signature.
                    if (body.GetValue(0) is ImapResponses body2)
                        ParseBodyStructure(body2, section + "1.", prefDisposition);
                }
                else if (string.Compare(subtype, "alternative", true, CultureInfo.InvariantCulture) == 0)
                {
                    // For multipart/alternative, every alternative keeps the caller's preferred
                    // kind, so both the plain and the HTML versions can stay Text.
                    for (int i = 0; i < nextIndex; i++)
                    {
                        if (body.GetValue(i) is ImapResponses body2)
                            ParseBodyStructure(body2, section + (i + 1) + ".", prefDisposition);
                    }
                }
                else if (string.Compare(subtype, "mixed", true, CultureInfo.InvariantCulture) == 0)
                {
                    // After the first text-like child of a mixed part is seen, every later sibling
                    // is treated as an attachment. Children that come before it keep the incoming
                    // kind.
                    for (int i = 0; i < nextIndex; i++)
                    {
                        if (body.GetValue(i) is ImapResponses body2)
                        {
                            ParseBodyStructure(body2, section + (i + 1) + ".", prefDisposition);

                            if (IsPlainTextBody(body2))
                                prefDisposition = ImapMessagePartKind.Attachment;
                        }
                    }
                }
                else
                {
                    // The first child of any other multipart is its main content. The remaining
                    // children become linked resources for multipart/related and attachments
                    // otherwise.
                    if (body.GetValue(0) is ImapResponses body2)
                        ParseBodyStructure(body2, section + "1.", prefDisposition);

                    if (string.Compare(subtype, "related", true, CultureInfo.InvariantCulture) == 0)
                        prefDisposition = ImapMessagePartKind.LinkedResource;
                    else
                        prefDisposition = ImapMessagePartKind.Attachment;

                    for (int i = 1; i < nextIndex; i++)
                    {
                        if (body.GetValue(i) is ImapResponses body3)
                        {
                            ParseBodyStructure(body3, section + (i + 1) + ".", prefDisposition);
                        }
                    }
                }

                return;
            }

            if (string.Compare(type, "application", true, CultureInfo.InvariantCulture) == 0 && subtype != null)
            {
                // An S/MIME body cannot be examined without decoding it, so it only sets the flag
                // and adds no part.
                if (string.Compare(subtype, "pkcs7-mime", true, CultureInfo.InvariantCulture) == 0)
                {
                    _signedOrEncrypted = true;
                    return;
                }

                if (string.Compare(subtype, "x-pkcs7-mime", true, CultureInfo.InvariantCulture) == 0)
                {
                    _signedOrEncrypted = true;
                    return;
                }
            }

            if (string.Compare(type, "multipart", true, CultureInfo.InvariantCulture) == 0)
            {
                if (subtype != null && string.Compare(subtype, "signed", true, CultureInfo.InvariantCulture) == 0)
                    _signedOrEncrypted = true;

                return;
            }

            if (prefDisposition == ImapMessagePartKind.Text && (string.Compare(type, "text", true, CultureInfo.InvariantCulture) != 0))
                prefDisposition = ImapMessagePartKind.Attachment;

            if (subtype == null)
                subtype = "unknown";
            else
                subtype = subtype.ToLower(CultureInfo.InvariantCulture);

            string contentId = body.ParseString(3);
            string description = body.ParseString(4);

            string encoding = body.ParseString(5);
            if (encoding == null)
                encoding = "7bit";
            else
                encoding = encoding.ToLower(CultureInfo.InvariantCulture);

            // A missing or unparsable size gives 0.
            uint length = ImapUtil.ParseUInt(body.ParseString(6), 0);

            string charset = null;
            string name = null;

            if (body.GetValue(2) is ImapResponses param)
            {
                // Parameters come as name/value pairs. An odd trailing item is ignored, and for a
                // repeated name the first value wins.
                for (int i = 0; i < param.Count - 1; i += 2)
                {
                    string pname = param.ParseString(i);
                    string pvalue = param.ParseString(i + 1, true);

                    if (string.Compare(pname, "charset", true, CultureInfo.InvariantCulture) == 0)
                    {
                        if (charset == null)
                            charset = pvalue;
                    }
                    else if (string.Compare(pname, "name", true, CultureInfo.InvariantCulture) == 0)
                    {
                        if (name == null)
                            name = pvalue;
                    }
                }
            }

            // some servers doesn't list attachment file name here aside of all encodings/subtypes/descriptions
            if (name == null)
                name = description;

            // Section numbers collect a trailing dot, for example "1.2.", which is trimmed to
            // "1.2" here. A leaf at the top level, with no multipart around it, is addressed as
            // TEXT.
            if (section.Length == 0)
                section = "TEXT";
            else
                section = section.Substring(0, section.Length - 1);

            ImapMessagePart part = new ImapMessagePart(
                type,
                subtype,
                contentId,
                charset,
                encoding,
                name,
                length,
                section,
                prefDisposition);

            _ = _parts.Add(part);
            switch (part.Kind)
            {
                case ImapMessagePartKind.Attachment:
                    _hasAttachment = true;
                    break;
                case ImapMessagePartKind.LinkedResource:
                    _hasResources = true;
                    break;
            }
        }

        private static MailAddressCollection EnvelopeStrToMailAddresses(object source)
        {
            MailAddressCollection story = new MailAddressCollection();

            if (!(source is ImapResponses col))
                return story;

            for (int i = 0; i < col.Count; i++)
            {
                if (!(col.GetValue(i) is ImapResponses current))
                    continue;

                // An address entry is a list of display name, route, mailbox and host. Shorter
                // entries are skipped. The route at index 1 is never read.
                if (current.Count >= 4)
                {
                    string display = current.ParseString(0, true);
                    string user = current.ParseString(2);
                    string domain = current.ParseString(3);

                    if (display != null)
                    {
                        // The display name is passed through a header parse so that encoded words
                        // in it are decoded into plain text.
                        MimeHeader header = new MimeHeader("Subject", display);
                        display = header.Value.ToString();
                    }

                    MailAddress ma;
                    // An entry with no host, which can be a group marker, is stored with only a
                    // display text and no address.
                    if (user != null && user.Length > 0)
                    {
                        if (domain != null && domain.Length > 0)
                            ma = new MailAddress(user + "@" + domain, display);
                        else
                            ma = new MailAddress(null, user);
                    }
                    else
                        ma = new MailAddress(null, display);

                    _ = story.Add(ma);
                }
            }

            return story;
        }
        #endregion

        #region Public properties & methods
        /// <summary>
        /// Gets the sequence number of the message.
        /// </summary>
        /// <value>
        /// Sequence number of the message.
        /// </value>
        public int SequenceNumber => _number;

        /// <summary>
        /// Gets the unique ID of the message.
        /// </summary>
        /// <value>
        /// Unique ID of the message.
        /// </value>
        public string UniqueId => _uid;

        /// <summary>
        /// Gets message flags.
        /// </summary>
        /// <value>
        /// Message flags.
        /// </value>
        public ImapMessageFlags Flags => _flags;

        /// <summary>
        /// Gets keywords (message flags not defined by RFC-3501) (protocol only).
        /// </summary>
        /// <returns>
        /// Copy of keywords.
        /// </returns>
        /// <remarks>
        /// These keywords are unstandardized and server depended.
        /// </remarks>
        public string[] GetKeywords()
        {
            if (_keywords == null)
                return new string[0];

            return (string[])_keywords.Clone();
        }

        /// <summary>
        /// Gets a value indicating whether the message has <b>ANSWERED</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>ANSWERED</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsAnswered => (_flags & ImapMessageFlags.Answered) != 0;

        /// <summary>
        /// Gets a value indicating whether the message has <b>DELETED</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>DELETED</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsDeleted => (_flags & ImapMessageFlags.Deleted) != 0;

        /// <summary>
        /// Gets a value indicating whether the message has <b>DRAFT</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>DRAFT</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsDraft => (_flags & ImapMessageFlags.Draft) != 0;

        /// <summary>
        /// Gets a value indicating whether the message has <b>FLAGGED</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>FLAGGED</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsFlagged => (_flags & ImapMessageFlags.Flagged) != 0;

        /// <summary>
        /// Gets a value indicating whether the message has <b>RECENT</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>RECENT</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsRecent => (_flags & ImapMessageFlags.Recent) != 0;

        /// <summary>
        /// Gets a value indicating whether the message has <b>SEEN</b> flag.
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has <b>SEEN</b> flag, otherwise <b>false</b>.
        /// </value>
        public bool IsSeen => (_flags & ImapMessageFlags.Seen) != 0;

        /// <summary>
        /// Gets size of the message [bytes].
        /// </summary>
        /// <value>
        /// Size of the message [bytes].
        /// </value>
        public long Length => _length;

        /// <summary>
        /// Gets the origination date of the message.
        /// </summary>
        /// <value>
        /// Origination date of the message.
        /// </value>
        public MailDateTime Date => _headers.Date;

        /// <summary>
        /// Gets the received date of the message.
        /// </summary>
        /// <value>
        /// Received date of the message.
        /// </value>
        public MailDateTime ReceivedDate => _date;

        //
        // envelope (rfc2822)
        //

        /// <summary>
        /// Gets message's <b>From</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>From</b> field.
        /// </value>
        public MailAddressCollection From => _headers.From;

        /// <summary>
        /// Gets message's <b>Sender</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>Sender</b> field.
        /// </value>
        public MailAddress Sender
        {
            get
            {
                MailAddress s = _headers.Sender;
                if (s != null)
                    return s;

                // If there is no Sender header, the first From address is used instead, and the
                // result is null when From is empty too.
                if (_headers.From.Count > 0)
                    return _headers.From[0];

                return null;
            }
        }

        /// <summary>
        /// Gets message's <b>ReplyTo</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>ReplyTo</b> field.
        /// </value>
        public MailAddressCollection ReplyTo => _headers.ReplyTo;

        /// <summary>
        /// Gets message's <b>To</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>To</b> field.
        /// </value>
        public MailAddressCollection To => _headers.To;

        /// <summary>
        /// Gets message's <b>CC</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>CC</b> field.
        /// </value>
        public MailAddressCollection CC => _headers.CC;

        /// <summary>
        /// Gets message's <b>Bcc</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>Bcc</b> field.
        /// </value>
        public MailAddressCollection Bcc => _headers.Bcc;

        /// <summary>
        /// Gets message's <b>MessageId</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>MessageId</b> field.
        /// </value>
        public MessageId MessageId => _headers.MessageId;

        /// <summary>
        /// Gets message's <b>InReplyTo</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>InReplyTo</b> field.
        /// </value>
        public MessageIdCollection InReplyTo => _headers.InReplyTo;

        /// <summary>
        /// Gets message's <b>Subject</b> field.
        /// </summary>
        /// <value>
        /// Message's <b>Subject</b> field.
        /// </value>
        public string Subject => _headers.Subject;

        /// <summary>
        /// Gets message headers.
        /// </summary>
        /// <value>
        /// Message headers.
        /// </value>
        public MimeHeaderCollection Headers => _headers.Headers;

        /// <summary>
        /// Gets a value indicating whether the message has HTML part (BODY.PEEK[2]).
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has HTML part, otherwise <b>false</b>.
        /// </value>
        public bool HasBodyHtml => _bodyHtml != null;

        /// <summary>
        /// Gets a value indicating whether the message has plain-text part (BODY.PEEK[1]).
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has plain-text part, otherwise <b>false</b>.
        /// </value>
        public bool HasBodyText => _bodyText != null;

        /// <summary>
        /// Gets HTML part of the message (BODY.PEEK[2]).
        /// </summary>
        /// <value>
        /// HTML part or an empty string when <b>HasBodyHtml</b> is <b>false</b>.
        /// </value>
        public string BodyHtml => _bodyHtml != null ? _bodyHtml : "";

        /// <summary>
        /// Gets plain-text part of the message (BODY.PEEK[1]).
        /// </summary>
        /// <value>
        /// Plain-text part or an empty string when <b>HasBodyText</b> is <b>false</b>.
        /// </value>
        public string BodyText => _bodyText != null ? _bodyText : "";

        /// <summary>
        /// Gets a value indicating whether the message has attachment(s).
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has attachment(s), otherwise <b>false</b>.
        /// </value>
        public bool HasAttachment => _hasAttachment;

        /// <summary>
        /// Gets a value indicating whether the message has linked resource(s).
        /// </summary>
        /// <value>
        /// <b>true</b> if the message has linked resource(s), otherwise <b>false</b>.
        /// </value>
        public bool HasResources => _hasResources;

        /// <summary>
        /// Gets the immediate children of the those message content regions which correspond to MIME subparts.
        /// </summary>
        /// <returns>
        /// Array of child message parts.
        /// </returns>
        public ImapMessagePart[] GetParts()
        {
            ImapMessagePart[] parts = new ImapMessagePart[_parts.Count];
            for (int i = 0; i < _parts.Count; i++)
                parts[i] = (ImapMessagePart)_parts[i];
            return parts;
        }

        /// <summary>
        /// Gets a value indicating whether the mail message forms the signed or encrypted object.
        /// </summary>
        /// <value>
        /// <b>true</b> if the mail message forms the signed or encrypted object, otherwise <b>false</b>.
        /// </value>
        public bool IsSignedOrEncrypted => _signedOrEncrypted;
        #endregion
    }

    /// <summary>
    /// Content part of mail message.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class ImapMessagePart
    {
        #region Fields
        private readonly string _subtype;
        private readonly MessageId _contentId;
        private readonly string _filename;
        private long _length;
        private readonly ContentType _contentType;
        private readonly ContentTransferEncoding _transferEncoding;

        private readonly string _section;
        private readonly ImapMessagePartKind _kind;
        #endregion

        #region Constructors
        private ImapMessagePart(string sectionId)
        {
            if (sectionId == null)
                throw new ArgumentNullException(nameof(sectionId));

            // A part id has the form "section/encoding code", as in "1.2/3". Without the code, the
            // binary encoding, 4, is assumed.
            string[] ids = sectionId.Split('/');
            if (ids.Length < 1 || ids.Length > 2)
                throw new ArgumentException("Specified section ID is invalid.", nameof(sectionId));

            _section = ids[0];

            int code;
            if (ids.Length == 2)
                code = ImapUtil.ParseInt(ids[1], 0);
            else
                code = 4;//binary

            _transferEncoding = new ContentTransferEncoding((TransferEncoding)code);

            // An encoding code that is not known rejects the id, including a code that cannot be
            // parsed and therefore becomes 0.
            if (!_transferEncoding.IsKnown)
                throw new ArgumentException("Specified section ID is invalid.", nameof(sectionId));

            _contentType = new ContentType("application/octet-stream");
        }

        internal ImapMessagePart(string type, string subtype, string contentId, string charset, string encoding, string filename, long rawLength, string section, ImapMessagePartKind kind)
        {
            string contentTypeStr;

            // Text parts without a charset default to us-ascii, the MIME default, so the decoded
            // text has a defined encoding.
            if (kind == ImapMessagePartKind.Text)
            {
                if (charset == null)
                    charset = "us-ascii";
            }

            if (charset != null)
                contentTypeStr = string.Format(CultureInfo.InvariantCulture, "{0}/{1}; charset={2}", type, subtype, charset);
            else
                contentTypeStr = string.Format(CultureInfo.InvariantCulture, "{0}/{1}", type, subtype);

            MimeHeader header = new MimeHeader("Content-Type", contentTypeStr);
            _contentType = header.Value as ContentType;
            // An unparsable content type falls back to application/octet-stream, and an unknown
            // transfer encoding falls back to binary, so the part can always be decoded.
            if (_contentType == null)
                _contentType = new ContentType("application/octet-stream");

            header = new MimeHeader("Content-Transfer-Encoding", encoding);
            _transferEncoding = header.Value as ContentTransferEncoding;
            if (_transferEncoding == null || !_transferEncoding.IsKnown)
                _transferEncoding = new ContentTransferEncoding(TransferEncoding.Binary);

            _subtype = subtype;
            if (contentId != null && contentId.Length > 0)
                _contentId = new MessageId(contentId);
            _filename = filename;
            _length = rawLength;
            _section = section;
            _kind = kind;
        }
        #endregion

        internal string Subtype => _subtype;

        /// <summary>
        /// Gets the content ID.
        /// </summary>
        /// <value>
        /// Content ID.
        /// </value>
        public MessageId ContentId => _contentId;

        /// <summary>
        /// Gets file name of the attachment.
        /// </summary>
        /// <value>
        /// File name of the attachment or <b>null</b>.
        /// </value>
        public string FileName => _filename;

        /// <summary>
        /// Gets length of the attachment [bytes].
        /// </summary>
        /// <value>
        /// Length of the attachment [bytes] or -1 if unknown.
        /// </value>
        public long Length => _length;

        internal string Section => _section;

        /// <summary>
        /// Gets kind of the message part according to its <b>Content-Disposition</b> header.
        /// </summary>
        /// <value>
        /// Kind of the message part.
        /// </value>
        /// <remarks>
        /// This property is equal to <b>ImapMessagePartKind.Text</b> v por part previously infered top-level message text (or <b>Text preferred</b> if it can't been infered).
        /// </remarks>
        public ImapMessagePartKind Kind => _kind;

        /// <summary>
        /// Gets the message part content-type.
        /// </summary>
        /// <value>
        /// Message part content-type.
        /// </value>
        public ContentType ContentType => _contentType;

        internal ContentTransferEncoding ContentTransferEncoding => _transferEncoding;

        /// <summary>
        /// Gets the message part's part id.
        /// </summary>
        /// <value>
        /// Message part's part id.
        /// </value>
        /// <remarks>
        /// A <b>part identifier</b> is a combination of section and content transfer encoding code. 
        /// <p></p>
        /// Example: 1.2.3.4/5
        /// </remarks>
        public string Id => _section + "/" + (int)_transferEncoding.Encoding;

        internal static ImapMessagePart Parse(string sectionId)
        {
            return new ImapMessagePart(sectionId);
        }

        internal MemoryStream GetDecodedPartStream(object data)
        {
            byte[] rawResponse = data as byte[];
            if (rawResponse == null)
                return null;

            // A minimal MIME header built from the part's own type and encoding is placed in front
            // of the raw section bytes, so the result can be loaded as a standalone entity that
            // decodes correctly. A non-byte response gives null.
            StringWriter sw = new StringWriter();
            sw.Write("Content-Type: ");
            _contentType.Encode(sw);
            sw.Write("\r\n");
            sw.Write("Content-Transfer-Encoding: ");
            _transferEncoding.Encode(sw);
            sw.Write("\r\n");
            sw.Write("\r\n");

            MemoryStream ms = new MemoryStream();
            byte[] buffer = EncodingTools.ASCII.GetBytes(sw.ToString());
            ms.Write(buffer, 0, buffer.Length);
            ms.Write(rawResponse, 0, rawResponse.Length);
            ms.Position = 0;
            return ms;
        }
    }
}
