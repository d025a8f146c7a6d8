/*
 * Turns the XML of mailbox search results, mailbox statistics searches, searchable-mailbox lists
 * and inbox-rule update responses into their result objects, with one reader class per element
 * type. Every reader is obtained through its static GetReader, which returns the instance already
 * held in XmlReaderCache for that type and name, or creates and registers one. Each Read walks the
 * nodes of one element in a do/while loop, switches on the local name, and copies text into the
 * target through Convert, a text parser or a nested reader. Wrapper elements that hold repeated
 * children are read through an XmlReader.ReadSubtree reader, with the results collected in a List
 * and then stored as an array. The three response readers handle only their own elements and pass
 * every other name to a ResponseMessageReader fetched once in their constructor, which writes into
 * the same target object.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
    #region SearchMailboxesResultReader
    
    ///<summary>
    ///<para>Reads a mailbox search result: queries, counts, keyword statistics, preview items, failed mailboxes, refiners and mailbox statistics.</para>
    ///</summary>
    class SearchMailboxesResultReader : XmlObjectReader< SearchMailboxesResult>
    {
		#region Fields
		
		/// <summary>
		/// Child readers used by Read. Every case assigns its field from GetReader just before
		/// using it, so a value left from an earlier call is not read again.
		/// </summary>
		private MailboxQueryReader mailboxQueryReader;
		private KeywordStatReader keywordStatReader;
		private SearchPreviewItemReader previewItemReader;
		private FailedMailboxReader failedMailboxReader;
		private RefinerReader refinerReader;
		private MailboxStatReader mailboxStatReader;
		#endregion
        #region Constructor
    /// <summary>
    /// The name n goes to the base reader. Only GetReader adds the new instance to XmlReaderCache;
    /// calling this constructor directly leaves it unregistered.
    /// </summary>
    public SearchMailboxesResultReader(string n) : base(n) {}
    /// <summary>
    /// Lookup-or-create: Find is keyed by the reader type and the name n, so a second call with the
    /// same n returns the first instance, while a different name gives a separate instance of the
    /// same class.
    /// </summary>
    public static SearchMailboxesResultReader GetReader(string n)
			{
				SearchMailboxesResultReader r = XmlReaderCache.Find<SearchMailboxesResultReader>(n);
				if(r == null)
				{
					r = new SearchMailboxesResultReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills t from the element at l. Scalar children are converted in place, and the six list
        /// elements are each gathered through a subtree reader and a child reader. A child that
        /// appears twice overwrites the earlier value, and a child that is missing leaves its
        /// property as it was in t.
        /// </summary>
        public override void Read(XmlReader l, SearchMailboxesResult t)
        {
            // When l is still at the start, it is moved onto the first node before the loop
            // dispatches on node names.
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                // Only element and attribute nodes are matched by name. Text, whitespace and
                // end-element nodes go straight to the advance step at the bottom of the loop, as
                // do names with no case.
                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "SearchQueries": 
                        // ReadSubtree gives a reader limited to SearchQueries and its descendants,
                        // so the inner loop cannot run past this element's end.
                        XmlReader queriesReader = l.ReadSubtree();
                        // Collects the queries in document order. A new list is made on each
                        // visit, so a second SearchQueries element replaces the first one instead
                        // of adding to it.
                        List< MailboxQuery> queries = new List< MailboxQuery>();
                        while (HasSubtreeNodes(queriesReader))
                        {
                            string queryName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                queryName = queriesReader.LocalName;
                                if (queryName != null)
                                switch (queryName)
                                {

                                case "MailboxQuery": 
                                    // The MailboxQueryReader reader is shared through the registry, so this field
                                    // only holds the last instance fetched.
                                    mailboxQueryReader = MailboxQueryReader.GetReader("MailboxQuery");
                                    // The one-argument Read of the child reader is given its own
                                    // subtree reader for this MailboxQuery and returns the
                                    // finished object, which is appended to the list.
                                    queries.Add(mailboxQueryReader.Read(queriesReader.ReadSubtree()));
                                    // SkipToEndElement is told which element was just consumed through the
                                    // subtree, so l's position can be settled before the loop
                                    // continues.
                                    SkipToEndElement(l, "MailboxQuery" );
                                    break;
                                    }
                            } // Unexpected node.
                            // Moves the subtree reader on after every node, matched or not, so the
                            // while loop keeps making progress.
                            Advance(queriesReader);
                        }
                        // An element with no MailboxQuery children gives an empty array rather
                        // than null.
                        t.SearchQueries = queries.ToArray();
                        break;
                     
                case "ResultType": 
                    // An empty element such as <ResultType/> has no text child to read, so the
                    // case leaves t.ResultType unchanged.
                    if (l.IsEmptyElement) { break; }
                    // Read steps from the start tag onto its text node, and Value then holds the
                    // element's text.
                    l.Read();
                    string resultTypeText;
                    resultTypeText = l.Value;
                    // SearchResultTypeTextParser.Parse maps the text to the result-type value stored in t.C.
                    t.ResultType = SearchResultTypeTextParser.Parse(resultTypeText);
                    break;
                     
                case "ItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemCountText;
                    itemCountText = l.Value;
                    // Example: <ItemCount>42</ItemCount> gives the text "42" and 42L. Text that is
                    // not an integer makes Convert.ToInt64 throw FormatException, which ends the
                    // whole read.
                    t.ItemCount = Convert.ToInt64(itemCountText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // Stored as a 64-bit count, so values above 2147483647 are kept as they are.
                    t.Size = Convert.ToInt64(sizeText);
                    break;
                     
                case "PageItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string pageItemCountText;
                    pageItemCountText = l.Value;
                    // Parsed as a 32-bit integer: "2147483647" is the largest text accepted, and
                    // "2147483648" throws OverflowException.
                    t.PageItemCount = Convert.ToInt32(pageItemCountText);
                    break;
                     
                case "PageItemSize": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string pageItemSizeText;
                    pageItemSizeText = l.Value;
                    // PageItemSize is parsed as Int64, like Size.
                    t.PageItemSize = Convert.ToInt64(pageItemSizeText);
                    break;
                     
                case "KeywordStats": 
                        // Same subtree pattern as SearchQueries. One KeywordStatReader-read entry is added per
                        // KeywordStat child.
                        XmlReader statsReader = l.ReadSubtree();
                        List< KeywordStat> keywordStats = new List< KeywordStat>();
                        while (HasSubtreeNodes(statsReader))
                        {
                            string statName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                statName = statsReader.LocalName;
                                if (statName != null)
                                switch (statName)
                                {

                                case "KeywordStat": 
                                    // KeywordStatReader is also registered under the name
                                    // KeywordStatisticsSearchResult in MailboxStatisticsSearchResultReader. The two names give
                                    // separate registry entries of the same reader type.
                                    keywordStatReader = KeywordStatReader.GetReader("KeywordStat");
                                    keywordStats.Add(keywordStatReader.Read(statsReader.ReadSubtree()));
                                    SkipToEndElement(l, "KeywordStat" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(statsReader);
                        }
                        // One entry per KeywordStat child. With no such child the property becomes
                        // an empty array.
                        t.KeywordStats = keywordStats.ToArray();
                        break;
                     
                case "Items": 
                        XmlReader itemsReader = l.ReadSubtree();
                        List< SearchPreviewItem> items = new List< SearchPreviewItem>();
                        while (HasSubtreeNodes(itemsReader))
                        {
                            string itemName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                itemName = itemsReader.LocalName;
                                if (itemName != null)
                                switch (itemName)
                                {

                                case "SearchPreviewItem": 
                                    previewItemReader = SearchPreviewItemReader.GetReader("SearchPreviewItem");
                                    // Each SearchPreviewItem subtree is handed to
                                    // SearchPreviewItemReader, which fills in about twenty
                                    // properties, including nested ids and recipient lists.
                                    items.Add(previewItemReader.Read(itemsReader.ReadSubtree()));
                                    SkipToEndElement(l, "SearchPreviewItem" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(itemsReader);
                        }
                        // Items keeps the document order of the preview items. With none, it
                        // becomes an empty array.
                        t.Items = items.ToArray();
                        break;
                     
                case "FailedMailboxes": 
                        // Uses the same FailedMailboxReader reader and the same FailedMailbox element name as GetSearchableMailboxesResponseReader,
                        // so both share one registry entry.
                        XmlReader failedReader = l.ReadSubtree();
                        List< FailedMailbox> failedMailboxes = new List< FailedMailbox>();
                        while (HasSubtreeNodes(failedReader))
                        {
                            string failedName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                failedName = failedReader.LocalName;
                                if (failedName != null)
                                switch (failedName)
                                {

                                case "FailedMailbox": 
                                    failedMailboxReader = FailedMailboxReader.GetReader("FailedMailbox");
                                    // FailedMailboxReader is given only the subtree of one
                                    // FailedMailbox and returns the finished entry.
                                    failedMailboxes.Add(failedMailboxReader.Read(failedReader.ReadSubtree()));
                                    SkipToEndElement(l, "FailedMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(failedReader);
                        }
                        // Replaces any earlier FailedMailboxes value with the entries read in this
                        // pass, which may be none.
                        t.FailedMailboxes = failedMailboxes.ToArray();
                        break;
                     
                case "Refiners": 
                        // One RefinerReader-read entry is added per Refiner child, in document order.
                        XmlReader refinersReader = l.ReadSubtree();
                        List< Refiner> refiners = new List< Refiner>();
                        while (HasSubtreeNodes(refinersReader))
                        {
                            string refinerName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                refinerName = refinersReader.LocalName;
                                if (refinerName != null)
                                switch (refinerName)
                                {

                                case "Refiner": 
                                    refinerReader = RefinerReader.GetReader("Refiner");
                                    // RefinerReader reads Name, Value, Count and Token from this
                                    // one Refiner subtree.
                                    refiners.Add(refinerReader.Read(refinersReader.ReadSubtree()));
                                    SkipToEndElement(l, "Refiner" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(refinersReader);
                        }
                        // Refiners keeps document order. An element with no Refiner children
                        // stores an empty array.
                        t.Refiners = refiners.ToArray();
                        break;
                     
                case "MailboxStats": 
                        // One MailboxStatReader-read entry is added per MailboxStat child, in document order.
                        XmlReader mailboxStatsReader = l.ReadSubtree();
                        List< MailboxStat> mailboxStats = new List< MailboxStat>();
                        while (HasSubtreeNodes(mailboxStatsReader))
                        {
                            string mailboxStatName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                mailboxStatName = mailboxStatsReader.LocalName;
                                if (mailboxStatName != null)
                                switch (mailboxStatName)
                                {

                                case "MailboxStat": 
                                    mailboxStatReader = MailboxStatReader.GetReader("MailboxStat");
                                    // MailboxStatReader converts the MailboxId, DisplayName,
                                    // ItemCount and Size children of this one entry.
                                    mailboxStats.Add(mailboxStatReader.Read(mailboxStatsReader.ReadSubtree()));
                                    SkipToEndElement(l, "MailboxStat" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(mailboxStatsReader);
                        }
                        // One array entry per MailboxStat child, in document order.
                        t.MailboxStats = mailboxStats.ToArray();
                        break;
                        }
            } // Unexpected element
            // Runs once per node visited. The loop then continues while HasMoreNodes reports more nodes
            // inside this element.
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxQuery.</para>
    ///</summary>
    class MailboxQueryReader : XmlObjectReader< MailboxQuery>
    {
		#region Fields
		
		/// <summary>
		/// Set from GetReader inside the MailboxSearchScopes case immediately before each use.
		/// </summary>
		private MailboxSearchScopeReader searchScopeReader;
		#endregion
        #region Constructor
    /// <summary>
    /// Only the name is stored. Registration happens in GetReader.
    /// </summary>
    public MailboxQueryReader(string n) : base(n) {}
    /// <summary>
    /// Returns the cached MailboxQueryReader for n, creating and registering it on first use.
    /// </summary>
    public static MailboxQueryReader GetReader(string n)
			{
				MailboxQueryReader r = XmlReaderCache.Find<MailboxQueryReader>(n);
				if(r == null)
				{
					r = new MailboxQueryReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills a MailboxQuery from the Query text and the list of search scopes. Names not listed
        /// in the switch are passed over without being read.
        /// </summary>
        public override void Read(XmlReader l, MailboxQuery t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Query": 
                    // An empty <Query/> leaves t.Query as it was, so it is not set to an empty
                    // string.
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string queryText;
                    queryText = l.Value;
                    // The query text is stored exactly as read, with no trimming or parsing.
                    t.Query = queryText;
                    break;
                     
                case "MailboxSearchScopes": 
                        // Each MailboxSearchScope child becomes one entry, read by MailboxSearchScopeReader. Other names
                        // are skipped.
                        XmlReader scopesReader = l.ReadSubtree();
                        List< MailboxSearchScope> scopes = new List< MailboxSearchScope>();
                        while (HasSubtreeNodes(scopesReader))
                        {
                            string scopeName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                scopeName = scopesReader.LocalName;
                                if (scopeName != null)
                                switch (scopeName)
                                {

                                case "MailboxSearchScope": 
                                    searchScopeReader = MailboxSearchScopeReader.GetReader("MailboxSearchScope");
                                    scopes.Add(searchScopeReader.Read(scopesReader.ReadSubtree()));
                                    SkipToEndElement(l, "MailboxSearchScope" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(scopesReader);
                        }
                        // The scopes array follows document order. A MailboxSearchScopes element
                        // with no matching child gives an empty array.
                        t.MailboxSearchScopes = scopes.ToArray();
                        break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxSearchScope.</para>
    ///</summary>
    class MailboxSearchScopeReader : XmlObjectReader< MailboxSearchScope>
    {
		#region Fields
		
		/// <summary>
		/// Reassigned from GetReader for each ExtendedAttribute child.
		/// </summary>
		private ExtendedAttributeReader extendedAttributeReader;
		#endregion
        #region Constructor
    /// <summary>
    /// Stores the name only. GetReader is the way to get a registered instance.
    /// </summary>
    public MailboxSearchScopeReader(string n) : base(n) {}
    /// <summary>
    /// Finds or creates the MailboxSearchScopeReader held under n in XmlReaderCache.
    /// </summary>
    public static MailboxSearchScopeReader GetReader(string n)
			{
				MailboxSearchScopeReader r = XmlReaderCache.Find<MailboxSearchScopeReader>(n);
				if(r == null)
				{
					r = new MailboxSearchScopeReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills one search scope: the mailbox text, the parsed scope value and any extended
        /// attributes.
        /// </summary>
        public override void Read(XmlReader l, MailboxSearchScope t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    // The mailbox text is stored exactly as read. An empty <Mailbox/> leaves the
                    // property unchanged.
                    t.Mailbox = mailboxText;
                    break;
                     
                case "SearchScope": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string scopeText;
                    scopeText = l.Value;
                    // MailboxSearchLocationTypeTextParser.Parse turns the scope text into the value kept in t.C.
                    t.SearchScope = MailboxSearchLocationTypeTextParser.Parse(scopeText);
                    break;
                     
                case "ExtendedAttributes": 
                        // Each ExtendedAttribute child becomes one name/value pair, read by ExtendedAttributeReader.
                        XmlReader attributesReader = l.ReadSubtree();
                        List< ExtendedAttribute> attributes = new List< ExtendedAttribute>();
                        while (HasSubtreeNodes(attributesReader))
                        {
                            string attributeName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                attributeName = attributesReader.LocalName;
                                if (attributeName != null)
                                switch (attributeName)
                                {

                                case "ExtendedAttribute": 
                                    extendedAttributeReader = ExtendedAttributeReader.GetReader("ExtendedAttribute");
                                    attributes.Add(extendedAttributeReader.Read(attributesReader.ReadSubtree()));
                                    SkipToEndElement(l, "ExtendedAttribute" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(attributesReader);
                        }
                        // Every ExtendedAttribute read here goes into the array in document order,
                        // and a second ExtendedAttributes element replaces the first.
                        t.ExtendedAttributes = attributes.ToArray();
                        break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads an ExtendedAttribute.</para>
    ///</summary>
    class ExtendedAttributeReader : XmlObjectReader< ExtendedAttribute>
    {
        #region Constructor
    /// <summary>
    /// Keeps only the name. Read relies on the loop helpers of the base reader.
    /// </summary>
    public ExtendedAttributeReader(string n) : base(n) {}
    /// <summary>
    /// Returns the one ExtendedAttributeReader registered under n, creating it on the first call.
    /// </summary>
    public static ExtendedAttributeReader GetReader(string n)
			{
				ExtendedAttributeReader r = XmlReaderCache.Find<ExtendedAttributeReader>(n);
				if(r == null)
				{
					r = new ExtendedAttributeReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Copies the Name and Value texts of one extended attribute into t. A missing or empty
        /// child leaves its property as it was.
        /// </summary>
        public override void Read(XmlReader l, ExtendedAttribute t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    // Stored as raw text. A second Name element would overwrite this value.
                    t.Name = nameText;
                    break;
                     
                case "Value": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string valueText;
                    valueText = l.Value;
                    // Stored as raw text. No conversion is applied to the attribute value.
                    t.Value = valueText;
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a KeywordStat.</para>
    ///</summary>
    class KeywordStatReader : XmlObjectReader< KeywordStat>
    {
        #region Constructor
    /// <summary>
    /// Holds the name given by GetReader. Both KeywordStat and KeywordStatisticsSearchResult get
    /// their own instance this way.
    /// </summary>
    public KeywordStatReader(string n) : base(n) {}
    /// <summary>
    /// Lookup-or-create in XmlReaderCache keyed by the KeywordStatReader type and n.
    /// </summary>
    public static KeywordStatReader GetReader(string n)
			{
				KeywordStatReader r = XmlReaderCache.Find<KeywordStatReader>(n);
				if(r == null)
				{
					r = new KeywordStatReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Reads one keyword statistic. MailboxStatisticsSearchResultReader also uses it for KeywordStatisticsSearchResult, so both
        /// element names must keep the same child layout.
        /// </summary>
        public override void Read(XmlReader l, KeywordStat t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    // Stored as raw text. An empty <Keyword/> keeps the previous value.
                    t.Keyword = keywordText;
                    break;
                     
                case "ItemHits": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemHitsText;
                    itemHitsText = l.Value;
                    // ItemHits is 32-bit: text above 2147483647 throws OverflowException, while
                    // the Size below is 64-bit.
                    t.ItemHits = Convert.ToInt32(itemHitsText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // Example: "1048576" gives 1048576L. Empty elements are skipped before the
                    // conversion.
                    t.Size = Convert.ToInt64(sizeText);
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a SearchPreviewItem.</para>
    ///</summary>
    class SearchPreviewItemReader : XmlObjectReader< SearchPreviewItem>
    {
		#region Fields
		
		/// <summary>
		/// Id and ParentId share this field. Mailbox and ExtendedProperties each have their own
		/// field. Each is set from GetReader right before use.
		/// </summary>
		private ItemIdReader itemIdReader;
		private PreviewItemMailboxReader mailboxReader;
		private NonEmptyArrayOfExtendedPropertyReader extendedPropertiesReader;
		#endregion
        #region Constructor
    /// <summary>
    /// Stores the name only. Registration in XmlReaderCache is done by GetReader.
    /// </summary>
    public SearchPreviewItemReader(string n) : base(n) {}
    /// <summary>
    /// Returns the SearchPreviewItemReader kept under n, creating it once.
    /// </summary>
    public static SearchPreviewItemReader GetReader(string n)
			{
				SearchPreviewItemReader r = XmlReaderCache.Find<SearchPreviewItemReader>(n);
				if(r == null)
				{
					r = new SearchPreviewItemReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills a preview item from its ids, mailbox, texts, recipient lists, times, flags and
        /// extended properties. For the optional values, a paired Specified flag is set to true
        /// when the value is read.
        /// </summary>
        public override void Read(XmlReader l, SearchPreviewItem t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Id": 
                    // Id and ParentId both use ItemIdReader, registered under two different names. The
                    // itemIdReader field just holds whichever was fetched last.
                    itemIdReader = ItemIdReader.GetReader("Id");
                    // The Id subtree is handed to ItemIdReader whole, and SkipToEndElement then settles l on the consumed
                    // element.
                    t.Id = itemIdReader.Read(l.ReadSubtree());
                    // Called with the name Id after the nested read, so the outer loop goes on
                    // from the end of that element.
                    SkipToEndElement(l, "Id" );
                    break;
                     
                case "Mailbox": 
                    mailboxReader = PreviewItemMailboxReader.GetReader("Mailbox");
                    // The Mailbox subtree is read by PreviewItemMailboxReader into a
                    // PreviewItemMailbox holding a mailbox id and an SMTP address.
                    t.Mailbox = mailboxReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "Mailbox" );
                    break;
                     
                case "ParentId": 
                    itemIdReader = ItemIdReader.GetReader("ParentId");
                    // Uses the ItemIdReader instance registered under ParentId, which is separate
                    // from the one under Id even though the class is the same.
                    t.ParentId = itemIdReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "ParentId" );
                    break;
                     
                case "ItemClass": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemClassText;
                    itemClassText = l.Value;
                    // ItemClass is kept as raw text. An empty element leaves it unchanged.
                    t.ItemClass = itemClassText;
                    break;
                     
                case "UniqueHash": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string uniqueHashText;
                    uniqueHashText = l.Value;
                    // UniqueHash is stored exactly as read, with no decoding.
                    t.UniqueHash = uniqueHashText;
                    break;
                     
                case "SortValue": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sortValueText;
                    sortValueText = l.Value;
                    // SortValue stays a string. No numeric or date parsing is done here.
                    t.SortValue = sortValueText;
                    break;
                     
                case "OwaLink": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string owaLinkText;
                    owaLinkText = l.Value;
                    // OwaLink text is copied unchanged into t.
                    t.OwaLink = owaLinkText;
                    break;
                     
                case "Sender": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string senderText;
                    senderText = l.Value;
                    // Sender is kept as the raw element text.
                    t.Sender = senderText;
                    break;
                     
                case "ToRecipients": 
                        // Unlike the scalar cases, the recipient lists are built here from
                        // SmtpAddress children rather than through a child reader.
                        XmlReader toReader = l.ReadSubtree();
                        List< string> toRecipients = new List< string>();
                        while (HasSubtreeNodes(toReader))
                        {
                            string toName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                toName = toReader.LocalName;
                                if (toName != null)
                                switch (toName)
                                {

                                case "SmtpAddress": 
                                    // Steps the subtree reader from the SmtpAddress start tag to
                                    // the next node, whose Value is added as the address. There is
                                    // no IsEmptyElement check here.
                                    toReader.Read();
                                    string toAddress = toReader.Value;
                                    toRecipients.Add(toAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(toReader);
                        }
                        // No SmtpAddress children give an empty array. If ToRecipients is absent,
                        // t.ToRecipients keeps its earlier value.
                        t.ToRecipients = toRecipients.ToArray();
                        break;
                     
                case "CcRecipients": 
                        XmlReader ccReader = l.ReadSubtree();
                        List< string> ccRecipients = new List< string>();
                        while (HasSubtreeNodes(ccReader))
                        {
                            string ccName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                ccName = ccReader.LocalName;
                                if (ccName != null)
                                switch (ccName)
                                {

                                case "SmtpAddress": 
                                    ccReader.Read();
                                    string ccAddress = ccReader.Value;
                                    ccRecipients.Add(ccAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(ccReader);
                        }
                        // Cc addresses are collected in document order. An element with no
                        // SmtpAddress child stores an empty array.
                        t.CcRecipients = ccRecipients.ToArray();
                        break;
                     
                case "BccRecipients": 
                        XmlReader bccReader = l.ReadSubtree();
                        List< string> bccRecipients = new List< string>();
                        while (HasSubtreeNodes(bccReader))
                        {
                            string bccName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                bccName = bccReader.LocalName;
                                if (bccName != null)
                                switch (bccName)
                                {

                                case "SmtpAddress": 
                                    bccReader.Read();
                                    string bccAddress = bccReader.Value;
                                    bccRecipients.Add(bccAddress);
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(bccReader);
                        }
                        // Bcc addresses are collected and stored the same way as To and Cc.
                        t.BccRecipients = bccRecipients.ToArray();
                        break;
                     
                case "CreatedTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string createdTimeText;
                    createdTimeText = l.Value;
                    // Convert.ToDateTime parses with the current culture. Text with a trailing Z
                    // or an offset is turned into local time, as DateTime.Parse does.
                    t.CreatedTime = Convert.ToDateTime(createdTimeText);
                    // Set only after the conversion succeeds, so a FormatException leaves the flag
                    // as it was.
                    t.CreatedTimeSpecified = true;
                    break;
                     
                case "ReceivedTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string receivedTimeText;
                    receivedTimeText = l.Value;
                    // Same parsing as CreatedTime. ReceivedTimeSpecified is set only when a value
                    // was read.
                    t.ReceivedTime = Convert.ToDateTime(receivedTimeText);
                    t.ReceivedTimeSpecified = true;
                    break;
                     
                case "SentTime": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sentTimeText;
                    sentTimeText = l.Value;
                    // Same parsing as CreatedTime, with SentTimeSpecified as the presence flag.
                    t.SentTime = Convert.ToDateTime(sentTimeText);
                    t.SentTimeSpecified = true;
                    break;
                     
                case "Subject": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string subjectText;
                    subjectText = l.Value;
                    // Subject is copied as raw text. Empty elements keep the earlier value.
                    t.Subject = subjectText;
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // 64-bit size. SizeSpecified is set next, so callers can tell a real zero from
                    // a missing value.
                    t.Size = Convert.ToInt64(sizeText);
                    t.SizeSpecified = true;
                    break;
                     
                case "Preview": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string previewText;
                    previewText = l.Value;
                    // Preview text is stored unchanged.
                    t.Preview = previewText;
                    break;
                     
                case "Importance": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string importanceText;
                    importanceText = l.Value;
                    // ImportanceChoicesTypeTextParser.Parse maps the text to the importance value. t.JC records that it was
                    // present.
                    t.Importance = ImportanceChoicesTypeTextParser.Parse(importanceText);
                    // Set only when the element has content. An empty <Importance/> leaves both
                    // the value and the flag untouched.
                    t.ImportanceSpecified = true;
                    break;
                     
                case "Read": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string readText;
                    readText = l.Value;
                    // Convert.ToBoolean accepts only "True" or "False", in any case and with
                    // surrounding whitespace. Other text such as "1" throws FormatException.
                    t.Read = Convert.ToBoolean(readText);
                    t.ReadSpecified = true;
                    break;
                     
                case "HasAttachment": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string hasAttachmentText;
                    hasAttachmentText = l.Value;
                    // Same Boolean rules as Read. HasAttachmentSpecified records that a value was
                    // present.
                    t.HasAttachment = Convert.ToBoolean(hasAttachmentText);
                    t.HasAttachmentSpecified = true;
                    break;
                     
                case "ExtendedProperties": 
                    // The whole ExtendedProperties element is handed to NonEmptyArrayOfExtendedPropertyReader. SkipToEndElement then settles l
                    // after it.
                    extendedPropertiesReader = NonEmptyArrayOfExtendedPropertyReader.GetReader("ExtendedProperties");
                    t.ExtendedProperties = extendedPropertiesReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "ExtendedProperties" );
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads the Mailbox of a preview item.</para>
    ///</summary>
    class PreviewItemMailboxReader : XmlObjectReader< PreviewItemMailbox>
    {
        #region Constructor
    /// <summary>
    /// Stores the name. The single registered instance comes from GetReader.
    /// </summary>
    public PreviewItemMailboxReader(string n) : base(n) {}
    /// <summary>
    /// Returns the PreviewItemMailboxReader held under n, creating it on first use.
    /// </summary>
    public static PreviewItemMailboxReader GetReader(string n)
			{
				PreviewItemMailboxReader r = XmlReaderCache.Find<PreviewItemMailboxReader>(n);
				if(r == null)
				{
					r = new PreviewItemMailboxReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Copies the MailboxId and PrimarySmtpAddress texts of a preview item's mailbox into t.
        /// </summary>
        public override void Read(XmlReader l, PreviewItemMailbox t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    // Raw text. An empty MailboxId element leaves the property unchanged.
                    t.MailboxId = mailboxIdText;
                    break;
                     
                case "PrimarySmtpAddress": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string addressText;
                    addressText = l.Value;
                    // The address is stored as read. No format check is made.
                    t.PrimarySmtpAddress = addressText;
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a Refiner.</para>
    ///</summary>
    class RefinerReader : XmlObjectReader< Refiner>
    {
        #region Constructor
    /// <summary>
    /// Keeps the name only. Registration is done in GetReader.
    /// </summary>
    public RefinerReader(string n) : base(n) {}
    /// <summary>
    /// Finds or creates the RefinerReader registered under n.
    /// </summary>
    public static RefinerReader GetReader(string n)
			{
				RefinerReader r = XmlReaderCache.Find<RefinerReader>(n);
				if(r == null)
				{
					r = new RefinerReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills one refiner from its Name, Value, Count and Token children.
        /// </summary>
        public override void Read(XmlReader l, Refiner t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    t.Name = nameText;
                    break;
                     
                case "Value": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string valueText;
                    valueText = l.Value;
                    t.Value = valueText;
                    break;
                     
                case "Count": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string countText;
                    countText = l.Value;
                    // Example: <Count>17</Count> gives 17L. A non-numeric count throws
                    // FormatException.
                    t.Count = Convert.ToInt64(countText);
                    break;
                     
                case "Token": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string tokenText;
                    tokenText = l.Value;
                    // Token is copied as raw text.
                    t.Token = tokenText;
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxStat.</para>
    ///</summary>
    class MailboxStatReader : XmlObjectReader< MailboxStat>
    {
        #region Constructor
    /// <summary>
    /// Stores the name only. Use GetReader to get the registered instance.
    /// </summary>
    public MailboxStatReader(string n) : base(n) {}
    /// <summary>
    /// Returns the MailboxStatReader kept in XmlReaderCache under n, creating it once.
    /// </summary>
    public static MailboxStatReader GetReader(string n)
			{
				MailboxStatReader r = XmlReaderCache.Find<MailboxStatReader>(n);
				if(r == null)
				{
					r = new MailboxStatReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills one per-mailbox statistic from MailboxId, DisplayName, ItemCount and Size.
        /// </summary>
        public override void Read(XmlReader l, MailboxStat t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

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
                    t.MailboxId = mailboxIdText;
                    break;
                     
                case "DisplayName": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string displayNameText;
                    displayNameText = l.Value;
                    t.DisplayName = displayNameText;
                    break;
                     
                case "ItemCount": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string itemCountText;
                    itemCountText = l.Value;
                    // 64-bit item count. Example: "42" gives 42L.
                    t.ItemCount = Convert.ToInt64(itemCountText);
                    break;
                     
                case "Size": 
                    if (l.IsEmptyElement) { break; }
                    l.Read();
                    string sizeText;
                    sizeText = l.Value;
                    // 64-bit size in the same units as the element text, with no scaling applied.
                    t.Size = Convert.ToInt64(sizeText);
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message with searchable and failed mailboxes.</para>
    ///</summary>
    class GetSearchableMailboxesResponseReader : XmlObjectReader< GetSearchableMailboxesResponse>
    {
		#region Fields
		
		/// <summary>
		/// baseReader is fixed in the constructor, while the other two fields are reassigned from
		/// GetReader each time a list child is read.
		/// </summary>
		private ResponseMessageReader baseReader;
		private SearchableMailboxReader searchableMailboxReader;
		private FailedMailboxReader failedMailboxReader;
		#endregion
        #region Constructor
    /// <summary>
    /// ResponseMessageReader is fetched with a null name and kept for the lifetime of this shared reader. It handles
    /// every element this class has no case for.
    /// </summary>
    public GetSearchableMailboxesResponseReader(string n) : base(n)
    {
        this.baseReader = ResponseMessageReader.GetReader(null);
    }

    /// <summary>
    /// Lookup-or-create. Because instances are cached, the constructor and its baseReader lookup
    /// run once per name.
    /// </summary>
    public static GetSearchableMailboxesResponseReader GetReader(string n)
			{
				GetSearchableMailboxesResponseReader r = XmlReaderCache.Find<GetSearchableMailboxesResponseReader>(n);
				if(r == null)
				{
					r = new GetSearchableMailboxesResponseReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Reads a response message. The two mailbox lists are read here, and all other elements go
        /// to the ResponseMessageReader, which fills the shared part of t.
        /// </summary>
        public override void Read(XmlReader l, GetSearchableMailboxesResponse t)
        {
            // Only SearchableMailboxes and FailedMailboxes are read here. Every other named node,
            // whether element or attribute, goes to baseReader with the same l and t.
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                // Each SearchableMailbox child becomes one SearchableMailboxReader-read entry, in document order.
                case "SearchableMailboxes": 
                        // Subtree limited to SearchableMailboxes, so the inner loop stops at its
                        // end.
                        XmlReader searchableReader = l.ReadSubtree();
                        List< SearchableMailbox> searchableMailboxes = new List< SearchableMailbox>();
                        while (HasSubtreeNodes(searchableReader))
                        {
                            string searchableName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                searchableName = searchableReader.LocalName;
                                if (searchableName != null)
                                switch (searchableName)
                                {

                                case "SearchableMailbox": 
                                    searchableMailboxReader = SearchableMailboxReader.GetReader("SearchableMailbox");
                                    // SearchableMailboxReader returns one finished entry from its
                                    // own subtree.
                                    searchableMailboxes.Add(searchableMailboxReader.Read(searchableReader.ReadSubtree()));
                                    SkipToEndElement(l, "SearchableMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(searchableReader);
                        }
                        // Stores the entries in document order. With no SearchableMailbox children
                        // this is an empty array.
                        t.SearchableMailboxes = searchableMailboxes.ToArray();
                        break;
                     
                // Same handling as the FailedMailboxes case in SearchMailboxesResultReader, but the result is stored in
                // t.DW.
                case "FailedMailboxes": 
                        XmlReader failedReader = l.ReadSubtree();
                        List< FailedMailbox> failedMailboxes = new List< FailedMailbox>();
                        while (HasSubtreeNodes(failedReader))
                        {
                            string failedName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                failedName = failedReader.LocalName;
                                if (failedName != null)
                                switch (failedName)
                                {

                                case "FailedMailbox": 
                                    failedMailboxReader = FailedMailboxReader.GetReader("FailedMailbox");
                                    failedMailboxes.Add(failedMailboxReader.Read(failedReader.ReadSubtree()));
                                    SkipToEndElement(l, "FailedMailbox" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(failedReader);
                        }
                        // Replaces any earlier value with the entries from this element, which may
                        // be none.
                        t.FailedMailboxes = failedMailboxes.ToArray();
                        break;
                     
                // Every name not listed above, including the shared response fields, is handed to
                // the ResponseMessageReader at l's current position.
                default:
                    this.baseReader.Read(l, t);
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message holding a MailboxStatisticsSearchResult.</para>
    ///</summary>
    class MailboxStatisticsSearchResponseReader : XmlObjectReader< MailboxStatisticsSearchResponse>
    {
		#region Fields
		
		/// <summary>
		/// baseReader is set once in the constructor. statisticsResultReader is set just before
		/// each use.
		/// </summary>
		private ResponseMessageReader baseReader;
		private MailboxStatisticsSearchResultReader statisticsResultReader;
		#endregion
        #region Constructor
    /// <summary>
    /// Fetches the shared ResponseMessageReader registered under a null name, so every instance of
    /// this class uses that same one.
    /// </summary>
    public MailboxStatisticsSearchResponseReader(string n) : base(n)
    {
        this.baseReader = ResponseMessageReader.GetReader(null);
    }

    /// <summary>
    /// Returns the cached reader for n. The constructor runs only on the first call for each name.
    /// </summary>
    public static MailboxStatisticsSearchResponseReader GetReader(string n)
			{
				MailboxStatisticsSearchResponseReader r = XmlReaderCache.Find<MailboxStatisticsSearchResponseReader>(n);
				if(r == null)
				{
					r = new MailboxStatisticsSearchResponseReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Reads a response message that holds one MailboxStatisticsSearchResult. All other
        /// elements go to the ResponseMessageReader.
        /// </summary>
        public override void Read(XmlReader l, MailboxStatisticsSearchResponse t)
        {
            // Reads one MailboxStatisticsSearchResult element itself and passes all other named
            // nodes to baseReader.
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {

                // There is no null check before this switch, and in C# a null string matches no
                // case, so a null name would go to the default branch.
                switch (l.LocalName)
                {

                case "MailboxStatisticsSearchResult": 
                    statisticsResultReader = MailboxStatisticsSearchResultReader.GetReader("MailboxStatisticsSearchResult");
                    // The nested reader returns a new MailboxStatisticsSearchResult built from
                    // this subtree, which replaces any earlier value in t.
                    t.MailboxStatisticsSearchResult = statisticsResultReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "MailboxStatisticsSearchResult" );
                    break;
                     
                default:
                    // Shared response fields are read into the same t by ResponseMessageReader.
                    this.baseReader.Read(l, t);
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a MailboxStatisticsSearchResult.</para>
    ///</summary>
    class MailboxStatisticsSearchResultReader : XmlObjectReader< MailboxStatisticsSearchResult>
    {
		#region Fields
		
		/// <summary>
		/// Both fields are assigned from GetReader in their case just before the nested read.
		/// </summary>
		private UserMailboxReader userMailboxReader;
		private KeywordStatReader keywordStatReader;
		#endregion
        #region Constructor
    /// <summary>
    /// Stores the name only. Registration happens through GetReader.
    /// </summary>
    public MailboxStatisticsSearchResultReader(string n) : base(n) {}
    /// <summary>
    /// Finds or creates the MailboxStatisticsSearchResultReader held under n.
    /// </summary>
    public static MailboxStatisticsSearchResultReader GetReader(string n)
			{
				MailboxStatisticsSearchResultReader r = XmlReaderCache.Find<MailboxStatisticsSearchResultReader>(n);
				if(r == null)
				{
					r = new MailboxStatisticsSearchResultReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Fills a statistics result from one UserMailbox element and one
        /// KeywordStatisticsSearchResult element, each read through its own nested reader.
        /// </summary>
        public override void Read(XmlReader l, MailboxStatisticsSearchResult t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "UserMailbox": 
                    userMailboxReader = UserMailboxReader.GetReader("UserMailbox");
                    // UserMailboxReader reads the Id and IsArchive values of this subtree into a
                    // new UserMailbox.
                    t.UserMailbox = userMailboxReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "UserMailbox" );
                    break;
                     
                case "KeywordStatisticsSearchResult": 
                    // Reuses KeywordStatReader, so this element must have the same Keyword, ItemHits and Size
                    // children as KeywordStat.
                    keywordStatReader = KeywordStatReader.GetReader("KeywordStatisticsSearchResult");
                    t.KeywordStatisticsSearchResult = keywordStatReader.Read(l.ReadSubtree());
                    SkipToEndElement(l, "KeywordStatisticsSearchResult" );
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a UserMailbox.</para>
    ///</summary>
    class UserMailboxReader : XmlObjectReader< UserMailbox>
    {
        #region Constructor
    /// <summary>
    /// Keeps the name only. GetReader registers the instance.
    /// </summary>
    public UserMailboxReader(string n) : base(n) {}
    /// <summary>
    /// Returns the UserMailboxReader registered under n, creating it once.
    /// </summary>
    public static UserMailboxReader GetReader(string n)
			{
				UserMailboxReader r = XmlReaderCache.Find<UserMailboxReader>(n);
				if(r == null)
				{
					r = new UserMailboxReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Reads the Id and IsArchive values into t. Unlike the other readers here, it reads the
        /// content at l's current node instead of stepping to a text node with Read and Value.
        /// </summary>
        public override void Read(XmlReader l, UserMailbox t)
        {
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "Id": 
                    // ReadContentAsString gathers the text content at the current position. No
                    // empty-element check comes before it.
                    t.Id = l.ReadContentAsString();
                    break;
                     
                case "IsArchive": 
                    // ReadContentAsBoolean follows XML Schema rules, so "true", "false", "1" and
                    // "0" are accepted, unlike the Convert.ToBoolean used for Read and
                    // HasAttachment.
                    t.IsArchive = l.ReadContentAsBoolean();
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    
    ///<summary>
    ///<para>Reads a response message with rule operation errors.</para>
    ///</summary>
    class UpdateInboxRulesResponseReader : XmlObjectReader< UpdateInboxRulesResponse>
    {
		#region Fields
		
		/// <summary>
		/// baseReader is fixed at construction. ruleErrorReader is set each time a
		/// RuleOperationError child is read.
		/// </summary>
		private ResponseMessageReader baseReader;
		private RuleOperationErrorReader ruleErrorReader;
		#endregion
        #region Constructor
    /// <summary>
    /// ResponseMessageReader is fetched with a null name and kept. It handles every element except
    /// RuleOperationErrors.
    /// </summary>
    public UpdateInboxRulesResponseReader(string n) : base(n)
    {
        this.baseReader = ResponseMessageReader.GetReader(null);
    }

    /// <summary>
    /// Lookup-or-create in XmlReaderCache, so the baseReader lookup in the constructor runs once
    /// per name.
    /// </summary>
    public static UpdateInboxRulesResponseReader GetReader(string n)
			{
				UpdateInboxRulesResponseReader r = XmlReaderCache.Find<UpdateInboxRulesResponseReader>(n);
				if(r == null)
				{
					r = new UpdateInboxRulesResponseReader(n);
					XmlReaderCache.Add(r);
				}
				return r;
			}
        #endregion
        #region Read
        /// <summary>
        /// Reads a response message with rule operation errors. All other elements are delegated to
        /// the ResponseMessageReader.
        /// </summary>
        public override void Read(XmlReader l, UpdateInboxRulesResponse t)
        {
            // Reads the RuleOperationErrors list itself. Every other named node is passed to
            // baseReader together with the same t.
            if (IsAtStart(l)) { Advance(l); } // Starting read of element.

            do
            {

                if ((l.NodeType == XmlNodeType.Element || l.NodeType == XmlNodeType.Attribute))
                {
                string n = l.LocalName;
                if ( n != null)
                switch (n)
                {

                case "RuleOperationErrors": 
                        // Each RuleOperationError child becomes one RuleOperationErrorReader-read entry, in document
                        // order.
                        XmlReader errorsReader = l.ReadSubtree();
                        List< RuleOperationError> errors = new List< RuleOperationError>();
                        while (HasSubtreeNodes(errorsReader))
                        {
                            string errorName;
                            if ((l.NodeType == XmlNodeType.Element)) {
                                errorName = errorsReader.LocalName;
                                if (errorName != null)
                                switch (errorName)
                                {

                                case "RuleOperationError": 
                                    ruleErrorReader = RuleOperationErrorReader.GetReader("RuleOperationError");
                                    // RuleOperationErrorReader builds one error entry from this
                                    // child's own subtree.
                                    errors.Add(ruleErrorReader.Read(errorsReader.ReadSubtree()));
                                    SkipToEndElement(l, "RuleOperationError" );
                                    break;
                                    }
                            } // Unexpected node.
                            Advance(errorsReader);
                        }
                        // An empty RuleOperationErrors element stores an empty array. If the
                        // element is absent, the property keeps its earlier value.
                        t.RuleOperationErrors = errors.ToArray();
                        break;
                     
                // Common response fields go to ResponseMessageReader, which writes them into the same t.
                default:
                    this.baseReader.Read(l, t);
                    break;
                        }
            } // Unexpected element
            if (NeedsAdvance) {Advance(l);} // Finished read of element.
            }
            while(HasMoreNodes(l));
        }
        #endregion
    }
    #endregion
}
