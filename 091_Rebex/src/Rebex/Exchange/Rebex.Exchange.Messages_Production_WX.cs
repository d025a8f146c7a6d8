using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    #region WX
    
    ///<summary>
    ///<para>Reads a mailbox search result: queries, counts, keyword statistics, preview items, failed mailboxes, refiners and mailbox statistics.</para>
    ///</summary>
    class WX : BE< STY>
    {
		#region Fields
		
		private YX mailboxQueryReader;
		private TX keywordStatReader;
		private JX previewItemReader;
		private VF failedMailboxReader;
		private QX refinerReader;
		private KX mailboxStatReader;
		#endregion
        #region Constructor
    public WX(string n) : base(n) {}
    /// <summary>
    /// Returns the reader registered under name n, creating and registering it on first use. Later
    /// calls with the same n return that same shared instance, so the instance must not keep state
    /// between reads.
    /// </summary>
    public static WX UE(string n)
			{
				// A hit here skips construction, so this constructor runs at most once for each
				// registered name.
				WX r = ZE.R<WX>(n);
				if(r == null)
				{
					r = new WX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one search-result element into t. Each child element found at this level fills one
        /// field of t. A child that does not appear leaves its field at the value t already had.
        /// </summary>
        public override void WE(XmlReader l, STY t)
        {
            // Both elements and attributes reach the name switch below, so an attribute whose
            // local name matches a case is read the same way as a child element.
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "SearchQueries": 
                        // ReadSubtree gives a reader bounded by the SearchQueries element. The
                        // child loop cannot run past its end tag into the next sibling of l.
                        XmlReader queriesReader = l.ReadSubtree();
                        List< VTY> queries = new List< VTY>();
                        // Each MailboxQuery child becomes one entry, in document order. Other
                        // child names are passed over.
                        while (JE(queriesReader))
                        {
                            string queryName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                queryName = queriesReader.LocalName;
                                if (queryName != null)
                                switch (queryName)
                                {

                                case "MailboxQuery": 
                                    // The YX reader is shared through the registry, so this field
                                    // only holds the last instance fetched.
                                    mailboxQueryReader = YX.UE("MailboxQuery");
                                    // The nested reader gets its own subtree, so a MailboxQuery
                                    // with unknown children cannot move l past the query's end.
                                    queries.Add(mailboxQueryReader.WE(queriesReader.ReadSubtree()));
                                    // TE is told which element was just consumed through the
                                    // subtree, so l's position can be settled before the loop
                                    // continues.
                                    TE(l, "MailboxQuery" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(queriesReader);
                        }
                        // An empty SearchQueries element gives a zero-length array, not null. If
                        // the element is absent, t.D keeps its earlier value.
                        t.D = queries.ToArray();
                        break;
                     
                case "ResultType": 
                    // An empty element such as <ResultType/> has no text node. Calling Read would
                    // move onto the next sibling, so the field is left unset instead.
                    if (l.IsEmptyElement) { break; }
                    // Moves onto the text child, whose Value is the element's content. For
                    // <ResultType></ResultType> this lands on the end tag, whose Value is an empty
                    // string.
                    l.Read();
                    string resultTypeText;
                    resultTypeText = l.Value;
                    // AVC.D maps the text to the result-type value stored in t.C.
                    t.C = AVC.D(resultTypeText);
                    break;
                     
                case "ItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemCountText;
                    itemCountText = l.Value;
                    // Convert.ToInt64 throws FormatException on empty or non-numeric text and
                    // OverflowException beyond the long range. A bad count stops the whole read.
                    t.O = Convert.ToInt64(itemCountText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // Parsed as long because total sizes in bytes can pass the int limit of
                    // 2147483647.
                    t.A = Convert.ToInt64(sizeText);
                    break;
                     
                case "PageItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string pageItemCountText;
                    pageItemCountText = l.Value;
                    // Unlike the other counts, this one is an int. Text above 2147483647 throws
                    // OverflowException.
                    t.T = Convert.ToInt32(pageItemCountText);
                    break;
                     
                case "PageItemSize": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string pageItemSizeText;
                    pageItemSizeText = l.Value;
                    // Parsed as long, like Size. Empty text throws FormatException.
                    t.J = Convert.ToInt64(pageItemSizeText);
                    break;
                     
                case "KeywordStats": 
                        // Same subtree pattern as SearchQueries. One TX-read entry is added per
                        // KeywordStat child.
                        XmlReader statsReader = l.ReadSubtree();
                        List< PTY> keywordStats = new List< PTY>();
                        while (JE(statsReader))
                        {
                            string statName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                statName = statsReader.LocalName;
                                if (statName != null)
                                switch (statName)
                                {

                                case "KeywordStat": 
                                    // TX is also registered under the name
                                    // KeywordStatisticsSearchResult in LX. The two names give
                                    // separate registry entries of the same reader type.
                                    keywordStatReader = TX.UE("KeywordStat");
                                    keywordStats.Add(keywordStatReader.WE(statsReader.ReadSubtree()));
                                    TE(l, "KeywordStat" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(statsReader);
                        }
                        // Zero KeywordStat children give an empty array. If the container is
                        // absent, t.R keeps its earlier value.
                        t.R = keywordStats.ToArray();
                        break;
                     
                case "Items": 
                        // Collects SearchPreviewItem children in order. Other names inside Items
                        // are skipped.
                        XmlReader itemsReader = l.ReadSubtree();
                        List< ITY> items = new List< ITY>();
                        while (JE(itemsReader))
                        {
                            string itemName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                itemName = itemsReader.LocalName;
                                if (itemName != null)
                                switch (itemName)
                                {

                                case "SearchPreviewItem": 
                                    previewItemReader = JX.UE("SearchPreviewItem");
                                    items.Add(previewItemReader.WE(itemsReader.ReadSubtree()));
                                    TE(l, "SearchPreviewItem" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(itemsReader);
                        }
                        // Order of t.Q follows document order of the preview items.
                        t.Q = items.ToArray();
                        break;
                     
                case "FailedMailboxes": 
                        // Uses the same VF reader and the same FailedMailbox element name as UX,
                        // so both share one registry entry.
                        XmlReader failedReader = l.ReadSubtree();
                        List< FailedMailbox> failedMailboxes = new List< FailedMailbox>();
                        while (JE(failedReader))
                        {
                            string failedName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                failedName = failedReader.LocalName;
                                if (failedName != null)
                                switch (failedName)
                                {

                                case "FailedMailbox": 
                                    failedMailboxReader = VF.UE("FailedMailbox");
                                    failedMailboxes.Add(failedMailboxReader.WE(failedReader.ReadSubtree()));
                                    TE(l, "FailedMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(failedReader);
                        }
                        // An empty FailedMailboxes element gives a zero-length array, not null.
                        t.U = failedMailboxes.ToArray();
                        break;
                     
                case "Refiners": 
                        // One QX-read entry is added per Refiner child, in document order.
                        XmlReader refinersReader = l.ReadSubtree();
                        List< FTY> refiners = new List< FTY>();
                        while (JE(refinersReader))
                        {
                            string refinerName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                refinerName = refinersReader.LocalName;
                                if (refinerName != null)
                                switch (refinerName)
                                {

                                case "Refiner": 
                                    refinerReader = QX.UE("Refiner");
                                    refiners.Add(refinerReader.WE(refinersReader.ReadSubtree()));
                                    TE(l, "Refiner" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(refinersReader);
                        }
                        t.L = refiners.ToArray();
                        break;
                     
                case "MailboxStats": 
                        // One KX-read entry is added per MailboxStat child, in document order.
                        XmlReader mailboxStatsReader = l.ReadSubtree();
                        List< XTY> mailboxStats = new List< XTY>();
                        while (JE(mailboxStatsReader))
                        {
                            string mailboxStatName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                mailboxStatName = mailboxStatsReader.LocalName;
                                if (mailboxStatName != null)
                                switch (mailboxStatName)
                                {

                                case "MailboxStat": 
                                    mailboxStatReader = KX.UE("MailboxStat");
                                    mailboxStats.Add(mailboxStatReader.WE(mailboxStatsReader.ReadSubtree()));
                                    TE(l, "MailboxStat" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(mailboxStatsReader);
                        }
                        t.N = mailboxStats.ToArray();
                        break;
                        }
            } // Unexpected element
            // Runs once per node visited. The loop then continues while RE reports more nodes
            // inside this element.
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxQuery.</para>
    ///</summary>
    class YX : BE< VTY>
    {
		#region Fields
		
		private OX searchScopeReader;
		#endregion
        #region Constructor
    public YX(string n) : base(n) {}
    public static YX UE(string n)
			{
				YX r = ZE.R<YX>(n);
				if(r == null)
				{
					r = new YX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one MailboxQuery: the query text and the list of search scopes it applies to.
        /// </summary>
        public override void WE(XmlReader l, VTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Query": 
                    // <Query/> leaves t.D unset rather than setting it to an empty string.
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string queryText;
                    queryText = l.Value;
                    t.D = queryText;
                    break;
                     
                case "MailboxSearchScopes": 
                        // Each MailboxSearchScope child becomes one entry, read by OX. Other names
                        // are skipped.
                        XmlReader scopesReader = l.ReadSubtree();
                        List< ZTY> scopes = new List< ZTY>();
                        while (JE(scopesReader))
                        {
                            string scopeName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                scopeName = scopesReader.LocalName;
                                if (scopeName != null)
                                switch (scopeName)
                                {

                                case "MailboxSearchScope": 
                                    searchScopeReader = OX.UE("MailboxSearchScope");
                                    scopes.Add(searchScopeReader.WE(scopesReader.ReadSubtree()));
                                    TE(l, "MailboxSearchScope" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(scopesReader);
                        }
                        // No scope children give an empty array. An absent container leaves t.C as
                        // it was.
                        t.C = scopes.ToArray();
                        break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxSearchScope.</para>
    ///</summary>
    class OX : BE< ZTY>
    {
		#region Fields
		
		private AX extendedAttributeReader;
		#endregion
        #region Constructor
    public OX(string n) : base(n) {}
    public static OX UE(string n)
			{
				OX r = ZE.R<OX>(n);
				if(r == null)
				{
					r = new OX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one search scope: the mailbox, its scope kind, and any extended attributes.
        /// </summary>
        public override void WE(XmlReader l, ZTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Mailbox": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string mailboxText;
                    mailboxText = l.Value;
                    t.D = mailboxText;
                    break;
                     
                case "SearchScope": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string scopeText;
                    scopeText = l.Value;
                    // OVC.D turns the scope text into the value kept in t.C.
                    t.C = OVC.D(scopeText);
                    break;
                     
                case "ExtendedAttributes": 
                        // Each ExtendedAttribute child becomes one name/value pair, read by AX.
                        XmlReader attributesReader = l.ReadSubtree();
                        List< HTY> attributes = new List< HTY>();
                        while (JE(attributesReader))
                        {
                            string attributeName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                attributeName = attributesReader.LocalName;
                                if (attributeName != null)
                                switch (attributeName)
                                {

                                case "ExtendedAttribute": 
                                    extendedAttributeReader = AX.UE("ExtendedAttribute");
                                    attributes.Add(extendedAttributeReader.WE(attributesReader.ReadSubtree()));
                                    TE(l, "ExtendedAttribute" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(attributesReader);
                        }
                        // An empty ExtendedAttributes element gives an empty array, not null.
                        t.O = attributes.ToArray();
                        break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads an ExtendedAttribute.</para>
    ///</summary>
    class AX : BE< HTY>
    {
        #region Constructor
    public AX(string n) : base(n) {}
    public static AX UE(string n)
			{
				AX r = ZE.R<AX>(n);
				if(r == null)
				{
					r = new AX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a name/value pair. Both fields are kept as raw text with no conversion.
        /// </summary>
        public override void WE(XmlReader l, HTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Name": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string nameText;
                    nameText = l.Value;
                    t.D = nameText;
                    break;
                     
                case "Value": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string valueText;
                    valueText = l.Value;
                    t.C = valueText;
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a KeywordStat.</para>
    ///</summary>
    class TX : BE< PTY>
    {
        #region Constructor
    public TX(string n) : base(n) {}
    public static TX UE(string n)
			{
				TX r = ZE.R<TX>(n);
				if(r == null)
				{
					r = new TX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one keyword statistic. LX also uses it for KeywordStatisticsSearchResult, so both
        /// element names must keep the same child layout.
        /// </summary>
        public override void WE(XmlReader l, PTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Keyword": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string keywordText;
                    keywordText = l.Value;
                    t.D = keywordText;
                    break;
                     
                case "ItemHits": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemHitsText;
                    itemHitsText = l.Value;
                    // Item hits are an int. Text above 2147483647 or empty text throws and stops
                    // the read.
                    t.C = Convert.ToInt32(itemHitsText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // Size is parsed as long. Empty text between tags throws FormatException.
                    t.O = Convert.ToInt64(sizeText);
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a SearchPreviewItem.</para>
    ///</summary>
    class JX : BE< ITY>
    {
		#region Fields
		
		private JS itemIdReader;
		private RX mailboxReader;
		private PV extendedPropertiesReader;
		#endregion
        #region Constructor
    public JX(string n) : base(n) {}
    public static JX UE(string n)
			{
				JX r = ZE.R<JX>(n);
				if(r == null)
				{
					r = new JX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one preview item. Typed fields such as times, size, importance and the two flags
        /// each set a companion bool, so callers can tell "absent" from a default value.
        /// </summary>
        public override void WE(XmlReader l, ITY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Id": 
                    // Id and ParentId both use JS, registered under two different names. The
                    // itemIdReader field just holds whichever was fetched last.
                    itemIdReader = JS.UE("Id");
                    // The Id subtree is handed to JS whole, and TE then settles l on the consumed
                    // element.
                    t.D = itemIdReader.WE(l.ReadSubtree());
                    TE(l, "Id" );
                    break;
                     
                case "Mailbox": 
                    mailboxReader = RX.UE("Mailbox");
                    t.C = mailboxReader.WE(l.ReadSubtree());
                    TE(l, "Mailbox" );
                    break;
                     
                case "ParentId": 
                    // Gets a separate registry entry named ParentId, even though the reader type
                    // is the same as for Id.
                    itemIdReader = JS.UE("ParentId");
                    t.O = itemIdReader.WE(l.ReadSubtree());
                    TE(l, "ParentId" );
                    break;
                     
                case "ItemClass": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemClassText;
                    itemClassText = l.Value;
                    t.A = itemClassText;
                    break;
                     
                case "UniqueHash": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string uniqueHashText;
                    uniqueHashText = l.Value;
                    t.T = uniqueHashText;
                    break;
                     
                case "SortValue": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sortValueText;
                    sortValueText = l.Value;
                    t.J = sortValueText;
                    break;
                     
                case "OwaLink": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string owaLinkText;
                    owaLinkText = l.Value;
                    t.R = owaLinkText;
                    break;
                     
                case "Sender": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string senderText;
                    senderText = l.Value;
                    t.Q = senderText;
                    break;
                     
                case "ToRecipients": 
                        // Each SmtpAddress child adds one string, in document order.
                        XmlReader toReader = l.ReadSubtree();
                        List< string> toRecipients = new List< string>();
                        while (JE(toReader))
                        {
                            string toName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                toName = toReader.LocalName;
                                if (toName != null)
                                switch (toName)
                                {

                                case "SmtpAddress": 
                                    // Moves from the SmtpAddress start tag onto its text. There is
                                    // no empty-element check here, so <SmtpAddress/> adds the
                                    // Value of whatever node follows, which may be an empty
                                    // string.
                                    toReader.Read();
                                    string toAddress = toReader.Value;
                                    toRecipients.Add(toAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            AE(toReader);
                        }
                        // No SmtpAddress children give an empty array. If ToRecipients is absent,
                        // t.U keeps its earlier value.
                        t.U = toRecipients.ToArray();
                        break;
                     
                case "CcRecipients": 
                        XmlReader ccReader = l.ReadSubtree();
                        List< string> ccRecipients = new List< string>();
                        while (JE(ccReader))
                        {
                            string ccName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                ccName = ccReader.LocalName;
                                if (ccName != null)
                                switch (ccName)
                                {

                                case "SmtpAddress": 
                                    // Same text step as ToRecipients. An empty element is not
                                    // skipped here either.
                                    ccReader.Read();
                                    string ccAddress = ccReader.Value;
                                    ccRecipients.Add(ccAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            AE(ccReader);
                        }
                        t.L = ccRecipients.ToArray();
                        break;
                     
                case "BccRecipients": 
                        XmlReader bccReader = l.ReadSubtree();
                        List< string> bccRecipients = new List< string>();
                        while (JE(bccReader))
                        {
                            string bccName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                bccName = bccReader.LocalName;
                                if (bccName != null)
                                switch (bccName)
                                {

                                case "SmtpAddress": 
                                    // Same text step as ToRecipients. An empty element is not
                                    // skipped here either.
                                    bccReader.Read();
                                    string bccAddress = bccReader.Value;
                                    bccRecipients.Add(bccAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            AE(bccReader);
                        }
                        t.N = bccRecipients.ToArray();
                        break;
                     
                case "CreatedTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string createdTimeText;
                    createdTimeText = l.Value;
                    // Convert.ToDateTime parses with the current culture. Text it cannot parse
                    // throws FormatException before the flag is set.
                    t.V = Convert.ToDateTime(createdTimeText);
                    // Set only after a successful parse, so t.Z true means t.V holds a parsed
                    // time.
                    t.Z = true;
                    break;
                     
                case "ReceivedTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string receivedTimeText;
                    receivedTimeText = l.Value;
                    // t.B is set only when this parse succeeds.
                    t.I = Convert.ToDateTime(receivedTimeText);
                    t.B = true;
                    break;
                     
                case "SentTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sentTimeText;
                    sentTimeText = l.Value;
                    // t.DC is set only when this parse succeeds.
                    t.M = Convert.ToDateTime(sentTimeText);
                    t.DC = true;
                    break;
                     
                case "Subject": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string subjectText;
                    subjectText = l.Value;
                    t.WC = subjectText;
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // t.OC marks that t.YC came from the response rather than the default of 0.
                    t.YC = Convert.ToInt64(sizeText);
                    t.OC = true;
                    break;
                     
                case "Preview": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string previewText;
                    previewText = l.Value;
                    t.AC = previewText;
                    break;
                     
                case "Importance": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string importanceText;
                    importanceText = l.Value;
                    // ISC.D maps the text to the importance value. t.JC records that it was
                    // present.
                    t.TC = ISC.D(importanceText);
                    t.JC = true;
                    break;
                     
                case "Read": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string readText;
                    readText = l.Value;
                    // Convert.ToBoolean accepts only "true" or "false", ignoring case and
                    // surrounding spaces. Text such as "1" throws FormatException.
                    t.RC = Convert.ToBoolean(readText);
                    // t.QC is set only after the read flag parsed.
                    t.QC = true;
                    break;
                     
                case "HasAttachment": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string hasAttachmentText;
                    hasAttachmentText = l.Value;
                    // Same parsing rule as Read. t.UC marks that the value was present.
                    t.KC = Convert.ToBoolean(hasAttachmentText);
                    t.UC = true;
                    break;
                     
                case "ExtendedProperties": 
                    // The whole ExtendedProperties element is handed to PV. TE then settles l
                    // after it.
                    extendedPropertiesReader = PV.UE("ExtendedProperties");
                    t.GC = extendedPropertiesReader.WE(l.ReadSubtree());
                    TE(l, "ExtendedProperties" );
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads the Mailbox of a preview item.</para>
    ///</summary>
    class RX : BE< BTY>
    {
        #region Constructor
    public RX(string n) : base(n) {}
    public static RX UE(string n)
			{
				RX r = ZE.R<RX>(n);
				if(r == null)
				{
					r = new RX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads the mailbox of a preview item: its id and primary SMTP address, both kept as raw
        /// text.
        /// </summary>
        public override void WE(XmlReader l, BTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "MailboxId": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string mailboxIdText;
                    mailboxIdText = l.Value;
                    t.D = mailboxIdText;
                    break;
                     
                case "PrimarySmtpAddress": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string addressText;
                    addressText = l.Value;
                    t.C = addressText;
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a Refiner.</para>
    ///</summary>
    class QX : BE< FTY>
    {
        #region Constructor
    public QX(string n) : base(n) {}
    public static QX UE(string n)
			{
				QX r = ZE.R<QX>(n);
				if(r == null)
				{
					r = new QX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one refiner. Name, value and token stay as text, and the count is parsed as long.
        /// </summary>
        public override void WE(XmlReader l, FTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Name": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string nameText;
                    nameText = l.Value;
                    t.D = nameText;
                    break;
                     
                case "Value": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string valueText;
                    valueText = l.Value;
                    t.C = valueText;
                    break;
                     
                case "Count": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string countText;
                    countText = l.Value;
                    // Empty or non-numeric count text throws FormatException.
                    t.O = Convert.ToInt64(countText);
                    break;
                     
                case "Token": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string tokenText;
                    tokenText = l.Value;
                    t.A = tokenText;
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxStat.</para>
    ///</summary>
    class KX : BE< XTY>
    {
        #region Constructor
    public KX(string n) : base(n) {}
    public static KX UE(string n)
			{
				KX r = ZE.R<KX>(n);
				if(r == null)
				{
					r = new KX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads one mailbox statistic. ItemCount and Size are parsed as long, so empty text
        /// between tags throws.
        /// </summary>
        public override void WE(XmlReader l, XTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "MailboxId": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string mailboxIdText;
                    mailboxIdText = l.Value;
                    t.D = mailboxIdText;
                    break;
                     
                case "DisplayName": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string displayNameText;
                    displayNameText = l.Value;
                    t.C = displayNameText;
                    break;
                     
                case "ItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemCountText;
                    itemCountText = l.Value;
                    t.O = Convert.ToInt64(itemCountText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    t.A = Convert.ToInt64(sizeText);
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message with searchable and failed mailboxes.</para>
    ///</summary>
    class UX : BE< MTY>
    {
		#region Fields
		
		private CS baseReader;
		private DX searchableMailboxReader;
		private VF failedMailboxReader;
		#endregion
        #region Constructor
    /// <summary>
    /// CS is fetched with a null name and kept for the lifetime of this shared reader. It handles
    /// every element this class has no case for.
    /// </summary>
    public UX(string n) : base(n)
    {
        this.baseReader = CS.UE(null);
    }

    public static UX UE(string n)
			{
				UX r = ZE.R<UX>(n);
				if(r == null)
				{
					r = new UX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a response message. The two mailbox lists are read here, and all other elements go
        /// to the CS reader, which fills the shared part of t.
        /// </summary>
        public override void WE(XmlReader l, MTY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                // Each SearchableMailbox child becomes one DX-read entry, in document order.
                case "SearchableMailboxes": 
                        XmlReader searchableReader = l.ReadSubtree();
                        List< SearchableMailbox> searchableMailboxes = new List< SearchableMailbox>();
                        while (JE(searchableReader))
                        {
                            string searchableName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                searchableName = searchableReader.LocalName;
                                if (searchableName != null)
                                switch (searchableName)
                                {

                                case "SearchableMailbox": 
                                    searchableMailboxReader = DX.UE("SearchableMailbox");
                                    searchableMailboxes.Add(searchableMailboxReader.WE(searchableReader.ReadSubtree()));
                                    TE(l, "SearchableMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(searchableReader);
                        }
                        // An empty SearchableMailboxes element gives an empty array, not null.
                        t.MC = searchableMailboxes.ToArray();
                        break;
                     
                // Same handling as the FailedMailboxes case in WX, but the result is stored in
                // t.DW.
                case "FailedMailboxes": 
                        XmlReader failedReader = l.ReadSubtree();
                        List< FailedMailbox> failedMailboxes = new List< FailedMailbox>();
                        while (JE(failedReader))
                        {
                            string failedName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                failedName = failedReader.LocalName;
                                if (failedName != null)
                                switch (failedName)
                                {

                                case "FailedMailbox": 
                                    failedMailboxReader = VF.UE("FailedMailbox");
                                    failedMailboxes.Add(failedMailboxReader.WE(failedReader.ReadSubtree()));
                                    TE(l, "FailedMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(failedReader);
                        }
                        t.DW = failedMailboxes.ToArray();
                        break;
                     
                // Every name not listed above, including the shared response fields, is handed to
                // the CS reader at l's current position.
                default:
                    this.baseReader.WE(l, t);
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message holding a MailboxStatisticsSearchResult.</para>
    ///</summary>
    class GX : BE< DJY>
    {
		#region Fields
		
		private CS baseReader;
		private LX statisticsResultReader;
		#endregion
        #region Constructor
    public GX(string n) : base(n)
    {
        this.baseReader = CS.UE(null);
    }

    public static GX UE(string n)
			{
				GX r = ZE.R<GX>(n);
				if(r == null)
				{
					r = new GX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a response message that holds one MailboxStatisticsSearchResult. All other
        /// elements go to the CS reader.
        /// </summary>
        public override void WE(XmlReader l, DJY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {

                // XmlReader.LocalName is never null, so the null check used elsewhere is not
                // needed for this switch.
                switch (l.LocalName)
                {

                case "MailboxStatisticsSearchResult": 
                    statisticsResultReader = LX.UE("MailboxStatisticsSearchResult");
                    // Only one result is kept. A second MailboxStatisticsSearchResult element
                    // overwrites t.CW.
                    t.CW = statisticsResultReader.WE(l.ReadSubtree());
                    TE(l, "MailboxStatisticsSearchResult" );
                    break;
                     
                default:
                    // Shared response fields are read into the same t by CS.
                    this.baseReader.WE(l, t);
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxStatisticsSearchResult.</para>
    ///</summary>
    class LX : BE< CJY>
    {
		#region Fields
		
		private NX userMailboxReader;
		private TX keywordStatReader;
		#endregion
        #region Constructor
    public LX(string n) : base(n) {}
    public static LX UE(string n)
			{
				LX r = ZE.R<LX>(n);
				if(r == null)
				{
					r = new LX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a statistics result: one user mailbox and one keyword statistic. A repeated
        /// element overwrites the earlier one.
        /// </summary>
        public override void WE(XmlReader l, CJY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "UserMailbox": 
                    userMailboxReader = NX.UE("UserMailbox");
                    t.D = userMailboxReader.WE(l.ReadSubtree());
                    TE(l, "UserMailbox" );
                    break;
                     
                case "KeywordStatisticsSearchResult": 
                    // Reuses TX, so this element must have the same Keyword, ItemHits and Size
                    // children as KeywordStat.
                    keywordStatReader = TX.UE("KeywordStatisticsSearchResult");
                    t.C = keywordStatReader.WE(l.ReadSubtree());
                    TE(l, "KeywordStatisticsSearchResult" );
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a UserMailbox.</para>
    ///</summary>
    class NX : BE< WJY>
    {
        #region Constructor
    public NX(string n) : base(n) {}
    public static NX UE(string n)
			{
				NX r = ZE.R<NX>(n);
				if(r == null)
				{
					r = new NX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a user mailbox from its Id and IsArchive values, using the typed ReadContentAs
        /// methods directly on l.
        /// </summary>
        public override void WE(XmlReader l, WJY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Id": 
                    t.D = l.ReadContentAsString();
                    break;
                     
                case "IsArchive": 
                    // ReadContentAsBoolean follows xs:boolean rules, so "1" and "0" are accepted
                    // here, unlike the Convert.ToBoolean fields elsewhere.
                    t.C = l.ReadContentAsBoolean();
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message with rule operation errors.</para>
    ///</summary>
    class EX : BE< YJY>
    {
		#region Fields
		
		private CS baseReader;
		private SX ruleErrorReader;
		#endregion
        #region Constructor
    /// <summary>
    /// CS is fetched with a null name and kept. It handles every element except
    /// RuleOperationErrors.
    /// </summary>
    public EX(string n) : base(n)
    {
        this.baseReader = CS.UE(null);
    }

    public static EX UE(string n)
			{
				EX r = ZE.R<EX>(n);
				if(r == null)
				{
					r = new EX(n);
					ZE.Q(r);
				}
				return r;
			}
        #endregion
        #region WE
        /// <summary>
        /// Reads a response message with rule operation errors. All other elements are delegated to
        /// the CS reader.
        /// </summary>
        public override void WE(XmlReader l, YJY t)
        {
            if (OE(l)) { AE(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "RuleOperationErrors": 
                        // Each RuleOperationError child becomes one SX-read entry, in document
                        // order.
                        XmlReader errorsReader = l.ReadSubtree();
                        List< OJY> errors = new List< OJY>();
                        while (JE(errorsReader))
                        {
                            string errorName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                errorName = errorsReader.LocalName;
                                if (errorName != null)
                                switch (errorName)
                                {

                                case "RuleOperationError": 
                                    ruleErrorReader = SX.UE("RuleOperationError");
                                    errors.Add(ruleErrorReader.WE(errorsReader.ReadSubtree()));
                                    TE(l, "RuleOperationError" );
                                    break;
                                    }
                            } // Unexpected node.
                            AE(errorsReader);
                        }
                        // An empty RuleOperationErrors element gives an empty array. If the
                        // element is absent, t.WW keeps its earlier value.
                        t.WW = errors.ToArray();
                        break;
                     
                // Common response fields go to CS, which writes them into the same t.
                default:
                    this.baseReader.WE(l, t);
                    break;
                        }
            } // Unexpected element
            if (YE) {AE(l);} // Finished read of element.
            }
            while(RE(l));
        }
        #endregion
    }
    #endregion
}
