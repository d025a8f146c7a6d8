/*
 * Describes one IMAP mailbox, filled from three sources: a LIST reply line (Parse), a STATUS reply
 * (ParseStatus), or untagged data received while the folder is selected (UpdateFlags and
 * UpdateStatus called on an existing instance). Raw counters are kept as parsed, and the public
 * properties derive clamped or estimated values from them at read time. LIST attributes become a
 * private flag set and a lower-cased special-use key, which Purpose and SpecialUse translate into
 * names. Flag properties are only usable on an instance created with isCurrent set, and Delimiter
 * only on one built by Parse.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
    [ComVisible(false)]
    public class ImapFolder
    {
        /// <summary>
        /// Bits for the LIST attributes the class recognises, combined with OR as attributes are
        /// read.
        /// </summary>
        [Flags]
        private enum SpecialUsePropertyFlags
        {
            None = 0,
            NoInferiors = 1,
            NoSelect = 2,
            Marked = 4,
            Unmarked = 8,
            HasChildren = 0x10,
            HasNoChildren = 0x20
        }

        private string _name;

        private bool _isReadOnly = true;

        /// <summary>
        /// Starting value for a folder whose server never sends PERMANENTFLAGS; UpdateFlags
        /// replaces it when one arrives.
        /// </summary>
        private ImapMessageFlags _permanentFlags = ImapMessageFlags.Seen | ImapMessageFlags.Answered | ImapMessageFlags.Flagged | ImapMessageFlags.Deleted | ImapMessageFlags.Draft | ImapMessageFlags.Recent;

        private SpecialUsePropertyFlags _specialUseProperties;

        private int _existingCount;

        private int _recentCount;

        private uint _uidNext;

        private uint _uidValidity;

        private int _firstUnseen;

        private int _notSeenCount;

        private bool _isCurrent;

        private ImapMessageFlags _supportedFlags;

        private string _delimiter;

        /// <summary>
        /// The attribute text as received, minus its first character, keeping the server's letter
        /// case; Purpose returns it as is.
        /// </summary>
        private string _imapPurpose;

        /// <summary>
        /// Lower-cased attribute key, or "inbox" for a folder named INBOX in any case; SpecialUse
        /// and Purpose switch on it.
        /// </summary>
        private string _specialType;

        public ImapMessageFlags PermanentFlags
        {
            get
            {
                // Only the constructor sets _isCurrent, and Parse and ParseStatus always pass
                // false, so instances built from LIST or STATUS replies throw here.
                if (!_isCurrent)
                {
                    throw new InvalidOperationException("SupportedFlags and PermanentFlags properties are only available in ImapFolder object returned by Imap.CurrentFolder property.");
                }
                return _permanentFlags;
            }
        }

        public ImapMessageFlags SupportedFlags
        {
            get
            {
                if (!_isCurrent)
                {
                    throw new InvalidOperationException("SupportedFlags and PermanentFlags properties are only available in ImapFolder object returned by Imap.CurrentFolder property.");
                }
                return _supportedFlags;
            }
        }

        public bool ReadOnly
        {
            get
            {
                return _isReadOnly;
            }
        }

        public bool IsInteresting
        {
            get
            {
                // A folder counts as interesting if it has recent messages or the server marked
                // it; a positive recent count wins even without the Marked attribute.
                if (_recentCount <= 0)
                {
                    return (_specialUseProperties & SpecialUsePropertyFlags.Marked) != 0;
                }
                return true;
            }
        }

        public bool IsSelectable
        {
            get
            {
                return (_specialUseProperties & SpecialUsePropertyFlags.NoSelect) == 0;
            }
        }

        public bool CanContainInferiors
        {
            get
            {
                return (_specialUseProperties & SpecialUsePropertyFlags.NoInferiors) == 0;
            }
        }

        public int TotalMessageCount
        {
            get
            {
                return _existingCount;
            }
        }

        public int RecentMessageCount
        {
            get
            {
                // Clamped so a recent count never exceeds the total, e.g. RECENT 8 with 5 existing
                // reports 5.
                return Math.Min(_recentCount, _existingCount);
            }
        }

        public int FirstUnseenMessageNumber
        {
            get
            {
                // Zero or negative means no first-unseen number was received; otherwise it is
                // capped at the total, e.g. 7 with 5 existing gives 5.
                if (_firstUnseen > 0)
                {
                    return Math.Min(_existingCount, _firstUnseen);
                }
                return 0;
            }
        }

        public int NotSeenMessageCount
        {
            get
            {
                // A count from a STATUS UNSEEN reply is preferred when positive.
                if (_notSeenCount > 0)
                {
                    return _notSeenCount;
                }
                if (_firstUnseen > 0)
                {
                    // Otherwise estimated as every message from the first unseen one to the end,
                    // e.g. 10 existing with first unseen 4 gives 10 - 4 + 1 = 7; the Max keeps the
                    // result at zero or above if the number lies past the end.
                    return Math.Max(0, _existingCount - _firstUnseen + 1);
                }
                return 0;
            }
        }

        public string NextUniqueId
        {
            get
            {
                // Both UIDNEXT and UIDVALIDITY are needed to build the identifier, and zero means
                // that value was not received.
                if (_uidNext == 0)
                {
                    return null;
                }
                if (_uidValidity == 0)
                {
                    return null;
                }
                return ImapMessageSet.BuildUniqueId(_uidValidity, _uidNext);
            }
        }

        public long ValidityId
        {
            get
            {
                // The unsigned UIDVALIDITY widened to long, so values above int.MaxValue stay
                // positive.
                return _uidValidity;
            }
        }

        public string Name
        {
            get
            {
                return _name;
            }
        }

        public string Delimiter
        {
            get
            {
                if (_delimiter == null)
                {
                    throw new InvalidOperationException("Delimiter is only available in ImapFolder objects returned by a call to Imap.GetFolderList.");
                }
                return _delimiter;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public string Purpose
        {
            get
            {
                // A preserved attribute spelling takes precedence; otherwise only four keys map to
                // names, and any other special type gives null.
                if (_imapPurpose != null)
                {
                    return _imapPurpose;
                }
                string specialType;
                if ((specialType = _specialType) != null)
                {
                    switch (specialType)
                    {
                        case "inbox":
                            return "Inbox";
                        case "all":
                            return "AllMail";
                        case "flagged":
                            return "Starred";
                        case "junk":
                            return "Spam";
                    }
                }
                return null;
            }
        }

        public ImapFolderSpecialUse SpecialUse
        {
            get
            {
                // Alternative spellings collapse to one value, e.g. "spam" and "junk" both give
                // Junk; a null or unknown key gives None.
                switch (_specialType)
                {
                    case "inbox":
                        return ImapFolderSpecialUse.Inbox;
                    case "drafts":
                        return ImapFolderSpecialUse.Drafts;
                    case "sent":
                        return ImapFolderSpecialUse.Sent;
                    case "trash":
                        return ImapFolderSpecialUse.Trash;
                    case "archive":
                        return ImapFolderSpecialUse.Archive;
                    case "important":
                        return ImapFolderSpecialUse.Important;
                    case "all":
                    case "allmail":
                        return ImapFolderSpecialUse.All;
                    case "flagged":
                    case "starred":
                        return ImapFolderSpecialUse.Flagged;
                    case "junk":
                    case "spam":
                        return ImapFolderSpecialUse.Junk;
                }
                return ImapFolderSpecialUse.None;
            }
        }

        internal ImapFolder(string name, bool isReadOnly, bool isCurrent)
        {
            _name = name;
            _isReadOnly = isReadOnly;
            _isCurrent = isCurrent;
        }

        /// <summary>
        /// Reads one LIST-style reply whose items are the attribute list at index 0, the delimiter
        /// at 1 and the name at 2, so fewer than three items is a parse error.
        /// </summary>
        internal static ImapFolder Parse(ImapResponses responseList, string defaultDelimiter)
        {
            if (responseList.Count < 3)
            {
                throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
            }
            string text = responseList.ParseString(1);
            string text2 = responseList.ParseString(2);
            if (text == null)
            {
                // A missing delimiter becomes "/" so the Delimiter property of a parsed folder
                // never throws.
                text = "/";
            }
            if (text2 == null)
            {
                throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
            }
            text2 = ImapProtocol.UnquoteString(text2);
            ImapFolder imapFolder = new ImapFolder(text2, isReadOnly: false, isCurrent: false);
            imapFolder._delimiter = text;
            // INBOX is matched in any case and its name normalised to "Inbox"; an attribute read
            // later can still replace the special type.
            if (string.Compare(text2, "inbox", ignoreCase: true, CultureInfo.InvariantCulture) == 0)
            {
                imapFolder._name = "Inbox";
                imapFolder._specialType = "inbox";
            }
            ImapResponses imapResponseList = responseList.GetValue(0) as ImapResponses;
            // A missing or non-list attribute item is accepted and leaves a folder with no
            // attributes.
            if (imapResponseList == null)
            {
                return imapFolder;
            }
            for (int i = 0; i < imapResponseList.Count; i++)
            {
                string @string = imapResponseList.ParseString(i);
                // Entries shorter than two characters are skipped because the first character is
                // dropped before matching, e.g. "\Sent" is matched as "sent".
                if (@string == null || @string.Length < 2)
                {
                    continue;
                }
                string text3 = @string.Substring(1);
                string key = text3.ToLower(CultureInfo.InvariantCulture);
                switch (key)
                {
                    case "hasnochildren":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.HasNoChildren;
                        break;
                    case "haschildren":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.HasChildren;
                        break;
                    case "noinferiors":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.NoInferiors;
                        break;
                    case "noselect":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.NoSelect;
                        break;
                    case "marked":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.Marked;
                        break;
                    case "unmarked":
                        imapFolder._specialUseProperties |= SpecialUsePropertyFlags.Unmarked;
                        break;
                    case "drafts":
                    case "sent":
                    case "trash":
                    case "archive":
                    case "important":
                    case "inbox":
                    case "allmail":
                    case "starred":
                    case "spam":
                        // For these keys the original spelling is kept, so Purpose echoes the
                        // server's text.
                        imapFolder._imapPurpose = text3;
                        imapFolder._specialType = key;
                        break;
                    case "all":
                    case "flagged":
                    case "junk":
                        // These keys clear any preserved spelling so Purpose falls back to its
                        // mapped names; when several attributes appear, the last recognised one
                        // sets the type.
                        imapFolder._imapPurpose = null;
                        imapFolder._specialType = key;
                        break;
                }
            }
            return imapFolder;
        }

        /// <summary>
        /// Reads a STATUS reply whose item at index 1 is a flat list of alternating keys and
        /// values, e.g. (MESSAGES 12 UNSEEN 3).
        /// </summary>
        internal static ImapFolder ParseStatus(string name, ImapResponses status)
        {
            if (status.Count < 2)
            {
                throw new ImapException("Unable to parse server response.", ImapExceptionStatus.ParsingError);
            }
            ImapFolder imapFolder = new ImapFolder(name, isReadOnly: false, isCurrent: false);
            ImapResponses imapResponseList = status.GetValue(1) as ImapResponses;
            if (imapResponseList != null)
            {
                // Steps two at a time and stops before an unpaired trailing key; a pair with a
                // null key or value is skipped.
                for (int i = 0; i < imapResponseList.Count - 1; i += 2)
                {
                    string @string = imapResponseList.ParseString(i);
                    string string2 = imapResponseList.ParseString(i + 1);
                    if (@string != null && string2 != null)
                    {
                        // Passing "STATUS" makes UpdateStatus store UNSEEN as a count of unseen
                        // messages rather than as a message number.
                        imapFolder.UpdateStatus(@string, string2, "STATUS");
                    }
                }
            }
            return imapFolder;
        }

        /// <summary>
        /// FLAGS replaces the supported set; PERMANENTFLAGS replaces the permanent set. Any other
        /// type, or null, changes nothing.
        /// </summary>
        internal void UpdateFlags(string type, ImapMessageFlags flags)
        {
            string text;
            if ((text = type) != null)
            {
                if (!(text == "FLAGS"))
                {
                    if (!(text == "PERMANENTFLAGS"))
                    {
                        return;
                    }
                }
                else
                {
                    _supportedFlags = flags;
                    return;
                }
                _permanentFlags = flags;
                // A permanent Keywords flag is also added to the supported set, even if FLAGS did
                // not list it.
                if ((flags & ImapMessageFlags.Keywords) != 0)
                {
                    _supportedFlags |= ImapMessageFlags.Keywords;
                }
            }
        }

        internal void UpdateStatus(string key, string value, string cmd)
        {
            // Keys are compared case-insensitively; unknown keys are ignored. MESSAGES and EXISTS
            // both set the total.
            switch (key.ToUpper(CultureInfo.InvariantCulture))
            {
                case "MESSAGES":
                case "EXISTS":
                    _existingCount = ImapProtocol.ParseInt(value, 0);
                    break;
                case "UNSEEN":
                    // UNSEEN means a count in a STATUS reply but the first unseen message number
                    // in any other context, so the caller's command decides which field is set.
                    if (cmd == "STATUS")
                    {
                        _notSeenCount = ImapProtocol.ParseInt(value, 0);
                    }
                    else
                    {
                        _firstUnseen = ImapProtocol.ParseInt(value, 0);
                    }
                    break;
                case "RECENT":
                    _recentCount = ImapProtocol.ParseInt(value, 0);
                    break;
                case "UIDNEXT":
                    _uidNext = ImapProtocol.ParseUInt(value, 0u);
                    break;
                case "UIDVALIDITY":
                    _uidValidity = ImapProtocol.ParseUInt(value, 0u);
                    break;
                case "EXPUNGE":
                {
                    // An unparsable number becomes int.MaxValue, so nothing is subtracted; only
                    // numbers up to the current count lower it.
                    int num = ImapProtocol.ParseInt(value, int.MaxValue);
                    if (num <= _existingCount)
                    {
                        _existingCount--;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Runs a STATUS reply through a temporary folder and copies its unseen count; if the reply
        /// has no UNSEEN item the stored count becomes 0.
        /// </summary>
        internal void UpdateNotSeenCount(ImapResponses status)
        {
            ImapFolder imapFolder = ParseStatus(_name, status);
            _notSeenCount = imapFolder.NotSeenMessageCount;
        }
    }
}
