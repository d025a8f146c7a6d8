using System;
using System.IO;
using System.Text;
using Rebex.Mime.Util;

namespace Rebex.Mime.Headers
{
    /// <summary>
    /// Represents electronic mail address(es).
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MailAddress : IHeader
    {
        /// <summary>
        /// Never null once a constructor finishes. A group is stored as its name text ending in
        /// ":;" with _group set.
        /// </summary>
        private readonly AddrSpec _address;
        private readonly Phrase _displayName;
        private readonly bool _group;
        /// <summary>
        /// Only the single-string constructors and Clone can set this. It affects Encode only for a
        /// non-group address without a display name.
        /// </summary>
        private readonly bool _omitAddressBrackets = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddress"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <remarks>Valid address forms are <c>(test@example.com)</c>,
        /// <c>(&lt;test@example.com&gt;)</c>
        /// and <c>(test &lt;&lt;test@example.com&gt;test2&gt;)</c>.
        /// When an empty string or <c>null</c> is used there's no exception thrown,
        /// the empty address is used.</remarks>
        public MailAddress(string address)
            : this(address, false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddress"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="omitBrackets"><c>true</c> to enforce encoding without angle brackets <c>&lt;</c>, <c>&gt;</c>.</param>
        public MailAddress(string address, bool omitBrackets)
        {
            _omitAddressBrackets = omitBrackets;

            // Null or empty input gives an address with no display name, so IsEmpty is true.
            if (address == null || address.Length == 0)
            {
                _address = AddrSpec.Empty;
                return;
            }

            Parse(new StringParser(address), out _address, out _displayName, out _group);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MailAddress"/> class.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <param name="displayName">Display name.</param>
        public MailAddress(string address, string displayName)
        {
            if (address == null || address.Length == 0)
            {
                _address = AddrSpec.Empty;
            }
            else if (address.EndsWith(":;") || address.EndsWith(":"))
            {
                // A trailing ':' is completed to ":;", so "Team:" and "Team:;" produce the same
                // group.
                if (address.EndsWith(":")) address += ";";

                _address = new AddrSpec(address, null);
                _group = true;
            }
            else
            {
                _address = AddrSpec.Parse(new StringParser(address));
                // An unparsable address falls back to Empty instead of leaving the field null.
                if (_address == null)
                    _address = AddrSpec.Empty;
            }

            if (displayName != null)
            {
                // An empty display name is treated as none, so ToString and Encode emit no name.
                if (displayName.Length > 0)
                    _displayName = new Phrase(displayName);
            }
        }

        private MailAddress(AddrSpec address, Phrase displayName, bool group, bool omitBrackets)
        {
            _address = address;
            _displayName = displayName;
            _group = group;
            _omitAddressBrackets = omitBrackets;
        }

        internal MailAddress(StringParser parser)
        {
            Parse(parser, out _address, out _displayName, out _group);
        }

        internal bool IsGroup { get { return _group; } }

        internal bool IsEmpty
        {
            // Entries for which this is true are dropped when MailAddressCollection parses a list.
            get { return _displayName == null && _address.IsEmpty; }
        }

        /// <summary>
        /// Performs an implicit conversion from <see cref="System.String"/> to <see cref="MailAddress"/>.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns>
        /// The result of the conversion.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"> Argument must not be null.</exception>
        public static implicit operator MailAddress(string address)
        {
            if (address == null)
                throw new ArgumentNullException("address");
            return new MailAddress(address);
        }

        #region IHeader Members

        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public IHeader Clone()
        {
            // The same AddrSpec and Phrase objects are passed to the new instance rather than
            // copies.
            return new MailAddress(_address, _displayName, _group, _omitAddressBrackets);
        }

        /// <summary>
        /// Gets the display name, an empty <see cref="string"/> if not specified.
        /// </summary>
        public string DisplayName { get { return _displayName == null ? "" : _displayName.ToString(); } }

        /// <summary>
        /// Gets the complete address.
        /// </summary>
        public string Address { get { return _address.ToString(); } }

        /// <summary>
        /// Gets the local part, an empty <see cref="string"/> if not specified.
        /// </summary>
        public string User { get { return _address.LocalPart == null ? "" : _address.LocalPart; } }

        /// <summary>
        /// Gets the domain, an empty <see cref="string"/> if not specified.
        /// </summary>
        public string Host { get { return _address.Domain == null ? "" : _address.Domain; } }

        internal AddrSpec AddrSpec { get { return _address; } }

        private static string EnquoteDisplayName(string s)
        {
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Quoting is triggered only by an ASCII character that is neither a space nor
                // atext. Characters above 127 never force quotes.
                if (c <= 127 && c != ' ' && !MailCharsOctets.IsAtext(c))
                    return MailCharsOctets.Quote(s, '"', '"');
            }

            return s;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // A group prints its stored "name:;" text unchanged, with no display name or brackets.
            if (_group) return _address.ToString();

            if (_displayName == null)
            {
                // "<>" stands for a completely empty address without a display name.
                if (_address.IsEmpty) return "<>";
                return _address.ToString();
            }

            var sb = new StringBuilder();
            sb.Append(EnquoteDisplayName(_displayName.ToString()));
            // With a display name present, the bracketed address is added only when the address is
            // not empty.
            if (!_address.IsEmpty)
            {
                sb.Append(" <");
                sb.Append(_address);
                sb.Append('>');
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the header in its encoded form to the specified writer.
        /// </summary>
        /// <param name="writer">The writer where the encoded header is written to.</param>
        public void Encode(TextWriter writer)
        {
            if (writer == null) throw new ArgumentNullException("writer");

            if (_group)
            {
                _address.Encode(writer, false);
                return;
            }

            if (_displayName == null)
            {
                // Brackets are suppressed only on this path, and only when requested at
                // construction.
                _address.Encode(writer, !_omitAddressBrackets);
            }
            else
            {
                _displayName.EncodeInternal(writer, true);
                if (!_address.IsEmpty)
                {
                    HeaderEncoder.WriteFold(writer);
                    _address.Encode(writer, true);
                }
            }
        }

        #endregion

        // parses display-name and address
        private static void Parse(StringParser parser, out AddrSpec address, out Phrase displayName, out bool group)
        {
            // Collects words into a display name until it meets '<', '@', ';', ',' or the end.
            // Each stop sets address and displayName differently.
            displayName = null;
            group = false;
            var dName = new Phrase();
            // gName is set once a ':' is seen, and the words before it become the group name.
            Phrase gName = null;

            parser.SkipWhite();
            int nameStart = parser.Index;
            int lastNameEnd = 0;
            while (!parser.IsFinished)
            {
                if (parser.Char == '<')
                {
                    address = AddrSpec.Parse(parser);
                    if (address == null)
                        address = AddrSpec.Empty;

                    // "Name <a@b>" returns here. Anything after the closing '>' is left for the
                    // caller.
                    if (dName.Length > 0) displayName = dName;
                    return;
                }

                // An '@' means the text from nameStart is a bare addr-spec. It is re-parsed from
                // that position below.
                if (parser.Char == '@')
                    break;

                if (parser.Char == ';')
                {
                    string s;

                    // name of group
                    if (gName != null)
                    {
                        s = gName.ToString();
                        if (s.Length > 0)
                        {
                            address = new AddrSpec(s + ":;", null);
                            group = true;
                        }
                        else
                        {
                            address = AddrSpec.Empty;
                        }

                        return;
                    }

                    // name without address (malformed)
                    s = dName.ToString();
                    // A ';' without a preceding ':' turns the collected words into the address
                    // text itself.
                    if (s.Length > 0)
                        address = new AddrSpec(s, null);
                    else
                        address = AddrSpec.Empty;

                    return;
                }

                if (parser.Char == ',')
                {
                    // A ',' ends this entry with an empty address, but any collected words still
                    // become the display name.
                    parser.SkipWhite(',');
                    address = AddrSpec.Empty;
                    if (dName.Length > 0) displayName = dName;
                    return;
                }

                if (parser.Char == ':')
                {
                    parser.SkipWhite(':');
                    gName = dName;
                    dName = new Phrase();
                    continue;
                }
                {
                    var itemStart = parser.Index;
                    if (MailCharsOctets.IsWordStart(parser.Char) || (parser.Char >= 128))
                    {
                        // atom, special characters, encoded-words, quoted-strings, dots
                        Word word = parser.ParseWord();
                        // The flag passed to Add is true only when whitespace separated this word
                        // from the previous item.
                        if (lastNameEnd != itemStart)
                            dName.Ownerize(word, true);
                        else
                            dName.Ownerize(word, false);
                    }
                    else
                    {
                        // Characters that cannot start a word are appended as text from
                        // parser.ReadSpecial(). A space is inserted only when whitespace preceded them.
                        if (dName.Length == 0)
                            dName = new Phrase(parser.ReadSpecial().ToString());
                        else if (lastNameEnd != itemStart)
                            dName = new Phrase(dName + " " + parser.ReadSpecial());
                        else
                            dName = new Phrase(dName + parser.ReadSpecial().ToString());
                    }

                    lastNameEnd = parser.Index;
                }

                parser.SkipWhite();
            }

            // no address found
            if (parser.IsFinished)
            {
                // Reaching the end means no address was found. "John Doe" gives display name "John
                // Doe" and an empty address.
                address = null;
            }
            else
            {
                dName = new Phrase();
                // The name collected so far is discarded and parsing restarts at the first
                // non-white character as an addr-spec.
                parser.Index = nameStart;
                address = AddrSpec.Parse(parser);

                // there's a problem with parsing displayname before address ("xyz <k@c.com> "):
                if (!parser.IsFinished)
                {
                    if (parser.Char == '<')
                    {
                        var addr2 = AddrSpec.Parse(parser);
                        if (addr2 != null)
                        {
                            if (address != null)
                            {
                                dName = new Phrase(address.ToString());
                            }

                            address = addr2;
                        }
                    }
                    else if (parser.Char == '(')
                    {
                        // A trailing comment becomes the display name: "a@b (John)" gives "John".
                        // Spaces and parentheses are trimmed from both ends.
                        var comment = parser.GetCommentValue().Trim(' ', '(', ')');
                        dName.Ownerize(MimeAtom.Mimeize(new Atom(comment)), true);
                    }
                }
            }

            // there was no valid address
            if (address == null) address = AddrSpec.Empty;

            // any display name parsed ?
            if (dName.Length > 0)
                displayName = dName;
        }

        internal static IHeader Parse(StringParser parser)
        {
            // Reads a single entry. Callers loop over separators themselves.
            return new MailAddress(parser);
        }
    }
}
