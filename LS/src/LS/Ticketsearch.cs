/*
 * Maintains a Lucene full-text index of ticket rows on disk, plus an optional in-memory copy kept
 * in application state, and searches and highlights it. AddToLuceneIndex, ClearLuceneIndexRecords,
 * ClearLuceneIndex and Optimize each open their own IndexWriter on the disk index and repeat the
 * change on the RAM copy when the application flag HdLuceneRamReady equals 1. BuildRAM fills that
 * copy from the disk documents. Search turns user input into terms with QueryConversion,
 * IndexSearcher combines them with visibility filters for agents and users, and Convert maps the
 * hits to DataRows keyed by ticket id. CustomHighlighter then marks matches in a row's subject,
 * names and notes, while PushRecordsToDelete and PopRecordsToDelete queue ticket ids in
 * application state.
 */
using HtmlAgilityPack;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using Lucene.Net.QueryParsers.Classic;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using ag.O;
using LuceneVersion = Lucene.Net.Util.LuceneVersion;

namespace LS
{
    /// <summary>
    /// All members are static: the disk directory sits in a static field and the RAM directory in
    /// application state, so every call in the process works on the same two indexes.
    /// </summary>
    static class TicketSearch
    {
        /// <summary>
        /// Cached FSDirectory behind the directory property; it is null until the first access
        /// opens it.
        /// </summary>
        private static FSDirectory directoryTemp;
        /// <summary>
        /// Index folder path, built by appending App_Data/tickets_index to the application base
        /// directory.
        /// </summary>
        private static readonly string LUCENEDIR = AppDomain.CurrentDomain.BaseDirectory + @"App_Data/tickets_index";
        private static readonly int HITS_LIMIT = 10001;// Number of search Results
        /// <summary>
        /// Opens the disk index on first use and then reuses the same FSDirectory, so every writer
        /// and reader in this class shares one directory object and its lock.
        /// </summary>
        private static FSDirectory directory
        {
            get
            {
                if (directoryTemp == null)
                {
                    directoryTemp = FSDirectory.Open(new DirectoryInfo(LUCENEDIR));
                    // A lock found when the index is first opened was left by an earlier run;
                    // later accesses leave the lock of a writer that is still open alone.
                    if (IndexWriter.IsLocked(directoryTemp))
                    {
                        IndexWriter.Unlock(directoryTemp);
                    }
                }
                return directoryTemp;
            }
        }

        /// <summary>
        /// In-memory mirror of the index, stored in application state under HdLuceneRam so all
        /// requests share it. It needs HttpContext.Current and is created empty on first access;
        /// whether it is used is decided separately by the HdLuceneRamReady flag.
        /// </summary>
        private static RAMDirectory RAMDirectory
        {
            get
            {
                if (HttpContext.Current.Application["HdLuceneRam"] == null)
                {
                    HttpContext.Current.Application["HdLuceneRam"] = new RAMDirectory();
                }
                return (RAMDirectory)HttpContext.Current.Application["HdLuceneRam"];
            }
        }

        #region Add and remove

        /// <summary>
        /// Replaces the index entries for the rows of data: every document with a row's ticketid is
        /// deleted, then a fresh document built from all columns is added. With isNew true the
        /// writer opens in CREATE mode and discards the existing index first. The table must have a
        /// ticketid column, and the four tick columns must hold long values because they are
        /// unboxed with a cast.
        /// </summary>
        internal static void AddToLuceneIndex(DataTable data, bool isNew)
        {
            var analyzer = new CaseInsensitiveWhitespaceAnalyzer();
            var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = (isNew ? OpenMode.CREATE : OpenMode.APPEND) }); // create the writer
            try
            {
                // All deletes run before any add, so a ticketid that appears twice in data ends
                // with both rows indexed instead of the second delete removing the first.
                for (int i = 0; i < data.Rows.Count; i++) // remove older index entries
                {
                    var searchQuery = new TermQuery(new Term("ticketid", data.Rows[i]["ticketid"].ToString()));
                    writer.DeleteDocuments(searchQuery);
                }
                for (int i = 0; i < data.Rows.Count; i++) // add new index entries
                {
                    var doc = new Document(); // create new document
                    // The delete term queries match this exact, unanalyzed field; the column loop
                    // adds the same value again as an analyzed field with boost 3.
                    doc.Add(new Field("ticketid", data.Rows[i]["ticketid"].ToString(), Field.Store.YES, Field.Index.NOT_ANALYZED));
                    foreach (DataColumn col in data.Columns)
                    {
                        // Tick columns are indexed as numeric Int64Field values, not as analyzed
                        // text.
                        if (col.ColumnName == "followupticks" || col.ColumnName == "dateticks" || col.ColumnName == "slaticks" || col.ColumnName == "updatedticks")
                        {
                            var longField = new Int64Field(col.ColumnName, (long)data.Rows[i][col.ColumnName], Field.Store.YES);
                            longField.Boost = 1.0f;
                            doc.Add(longField);
                        }
                        else
                        {
                            // Notes have their tags replaced by spaces, the subject, name and
                            // email columns are HTML-encoded, and every other column is indexed as
                            // its plain string; all of them are stored and analyzed. Example: a
                            // note1 of <p>Hi</p>there is stored as " Hi there".
                            var field = new Field(col.ColumnName, col.ColumnName == "note1" || col.ColumnName == "note2" || col.ColumnName == "note3" ? StripTagsRegex(data.Rows[i][col.ColumnName].ToString()) : (col.ColumnName == "subject" || col.ColumnName == "agentemail" || col.ColumnName == "agentname" || col.ColumnName == "clientemail" || col.ColumnName == "clientname") ? HttpUtility.HtmlEncode(data.Rows[i][col.ColumnName].ToString()) : data.Rows[i][col.ColumnName].ToString(), Field.Store.YES, Field.Index.ANALYZED);
                            // A match in the ticket id or subject weighs three times a plain
                            // field, and a match in note3 twice.
                            switch (col.ColumnName)
                            {
                                case "ticketid":
                                case "subject":
                                    field.Boost = 3.0f;
                                    break;
                                case "note3":
                                    field.Boost = 2.0f;
                                    break;
                                default:
                                    field.Boost = 1.0f;
                                    break;
                            }
                            doc.Add(field);
                        }
                    }
                    writer.AddDocument(doc);
                    // The flag must already be set in application state as an int, because the
                    // cast fails on a missing value. A writer is opened and disposed for each
                    // document, so no RAM writer stays open after the add.
                    if ((int)HttpContext.Current.Application["HdLuceneRamReady"] == 1) // Add to RAM Directory?
                    {
                        var writerTemp = new IndexWriter(RAMDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
                        try
                        {
                            writerTemp.AddDocument(doc);
                        }
                        finally
                        {
                            writerTemp.Dispose();
                        }
                    }
                }
            }
            catch
            {
                // Disposing the writer on failure still commits the deletes and adds made so far,
                // then the exception is rethrown.
                analyzer.Dispose();
                writer.Dispose();
                throw;
            }
            analyzer.Dispose();
            writer.Dispose();
        }

        /// <summary>
        /// Deletes the documents of all given ticket ids in one call by OR-ing one term query per
        /// id, and does the same in the RAM copy when it is ready. Exceptions inside are caught and
        /// discarded, and the writer is disposed either way. With no ids the boolean query has no
        /// clauses and deletes nothing.
        /// </summary>
        internal static void ClearLuceneIndexRecords(params int[] IDs)
        {
            var analyzer = new CaseInsensitiveWhitespaceAnalyzer();
            var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
            try
            {
                var searchQuery = new BooleanQuery(); // create boolean query
                foreach (int id in IDs)
                {
                    var searcherTermQuery = new TermQuery(new Term("ticketid", id.ToString()));
                    // SHOULD clauses make a document match if its ticketid equals any one of the
                    // ids, so ids 4 and 9 delete tickets 4 and 9.
                    searchQuery.Add(searcherTermQuery, Occur.SHOULD);
                }
                writer.DeleteDocuments(searchQuery); // remove old
                if ((int)HttpContext.Current.Application["HdLuceneRamReady"] == 1) // Remove from RAM Directory?
                {
                    var writerTemp = new IndexWriter(RAMDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
                    try
                    {
                        writerTemp.DeleteDocuments(searchQuery);
                    }
                    finally
                    {
                        writerTemp.Dispose();
                    }
                }
            }
            catch (Exception)
            {
            }
            analyzer.Dispose();
            writer.Dispose();
        }

        /// <summary>
        /// Queues ticket ids for later deletion in application state.
        /// Application["lock_ClearIndexRecord"] must already hold an object, because locking on
        /// null throws. Duplicate ids are kept.
        /// </summary>
        internal static void PushRecordsToDelete(params int[] IDs)
        {
            var context = HttpContext.Current;
            lock (context.Application["lock_ClearIndexRecord"])
            {
                if (context.Application["ClearIndexRecord"] == null)
                {
                    context.Application["ClearIndexRecord"] = new List<int>(IDs);
                }
                else
                {
                    // A new concatenated list replaces the stored one; for example, stored [1,2]
                    // plus id 3 gives [1,2,3].
                    context.Application["ClearIndexRecord"] = ((List<int>)context.Application["ClearIndexRecord"]).Concat(IDs).ToList();
                }
            }
        }

        /// <summary>
        /// Takes and clears the queued ids under the same lock as PushRecordsToDelete, so an id
        /// pushed concurrently lands either in this result or in the next pop. Returns an empty
        /// list when nothing is queued.
        /// </summary>
        internal static List<int> PopRecordsToDelete()
        {
            var context = HttpContext.Current;
            var result = new List<int>();
            lock (context.Application["lock_ClearIndexRecord"])
            {
                if (context.Application["ClearIndexRecord"] != null)
                {
                    result = new List<int>((List<int>)context.Application["ClearIndexRecord"]);
                    context.Application["ClearIndexRecord"] = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Empties the disk index, with the writer in CREATE mode plus DeleteAll, and the RAM copy
        /// when it is ready. Returns false instead of throwing when a step fails, true otherwise.
        /// </summary>
        internal static bool ClearLuceneIndex()
        {
            var analyzer = new CaseInsensitiveWhitespaceAnalyzer();
            var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE });
            try
            {
                writer.DeleteAll(); // remove all
                if ((int)HttpContext.Current.Application["HdLuceneRamReady"] == 1) // Clear RAM Directory?
                {
                    var writerTemp = new IndexWriter(RAMDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
                    try
                    {
                        writerTemp.DeleteAll();
                    }
                    finally
                    {
                        writerTemp.Dispose();
                    }
                }
            }
            catch
            {
                analyzer.Dispose();
                writer.Dispose();
                return false;
            }
            analyzer.Dispose();
            writer.Dispose();
            return true;
        }
        #endregion

        /// <summary>
        /// Merges the disk index, and the RAM copy when it is ready, down to one segment.
        /// CREATE_OR_APPEND lets this run even when no index exists yet. Failures are logged to
        /// file and not rethrown.
        /// </summary>
        internal static void Optimize()
        {
            var analyzer = new CaseInsensitiveWhitespaceAnalyzer();
            var writer = new IndexWriter(directory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE_OR_APPEND });
            try
            {
                writer.ForceMerge(1); // clean up
                if ((int)HttpContext.Current.Application["HdLuceneRamReady"] == 1) // Clean up RAM Directory?
                {
                    var writerTemp = new IndexWriter(RAMDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
                    try
                    {
                        writerTemp.ForceMerge(1);
                    }
                    finally
                    {
                        writerTemp.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                ErrorLogging.LogToFile(e, "");
            }
            analyzer.Dispose();
            writer.Dispose();
        }

        #region Search
        /// <summary>
        /// Parses the text with the given parser and, on invalid syntax, parses the escaped text
        /// instead, so characters such as an unbalanced bracket are searched literally. Leading
        /// wildcards are enabled because callers build patterns like ?abc and *x12x*.
        /// </summary>
        private static Query parseQuery(string searchQuery, QueryParser parser)
        {
            parser.AllowLeadingWildcard = true;
            try
            {
                return parser.Parse(searchQuery.Trim());
            }
            catch (ParseException)
            {
                return parser.Parse(QueryParser.Escape(searchQuery.Trim()));
            }
        }

        /// <summary>
        /// Builds and runs the full search. Each term from QueryConversion becomes a SHOULD group
        /// over the text fields, the groups are joined with MUST, and visibility filters are added.
        /// When agent is true, note2 and subscribersdata are searched too. With limitToTeam, an
        /// agent sees a ticket only if it is in one of their teams or ticket types, assigned to or
        /// subscribed by them, or created by or related to them. Returns an empty dictionary when
        /// no index exists.
        /// </summary>
        private static Dictionary<string, DataRow> IndexSearcher(string[] searchQuery, bool agent, bool limitToTeam, int[] agentteams, string[] agenttypes, WebUser user = null, string sessionID = null, bool countonly = false)
        {
			if (DirectoryReader.IndexExists(directory))
			{
				var analyzer = new LS.TicketSearch.CaseInsensitiveWhitespaceAnalyzer();
				Query query;
				string searchbases;
				QueryParser queryparser;
				// Searches the RAM copy when its flag is 1 and otherwise opens a reader on the
				// disk index; both exit paths below dispose the reader.
				var searcher = (int)HttpContext.Current.Application["HdLuceneRamReady"] == 1 ? new IndexSearcher(DirectoryReader.Open(RAMDirectory)) : new IndexSearcher(DirectoryReader.Open(directory));
				Lucene.Net.Documents.Document doc;
				var hitsList = new List<Document>();

				// SCORING_BOOLEAN_QUERY_REWRITE expands each wildcard into one clause per matching
				// term, and a leading wildcard can match many terms, so the clause limit is raised
				// to avoid a TooManyClauses exception. The setting is global to the process.
				BooleanQuery.MaxClauseCount = int.MaxValue - 1;

				// search query with BooleanQuery
				try
				{
					// Fields searched for each term; note2 and subscribersdata are removed for
					// non-agents.
					var fields = new List<string>(new string[] { "agentemail", "agentname", "clientemail", "clientname", "note1", "note2", "note3", "subject", "subscribersdata", "ccusers" });
					if (!agent)
					{
						fields.Remove("note2");
						fields.Remove("subscribersdata");
					}
					var rootQuery = new BooleanQuery();

					// The user comes from the argument or else from the cached WebUsers map by the
					// current session id; it stays null if the session is not found there.
					WebUser u;
					if (user != null)
					{
						u = user;
					}
					else
					{
						((Dictionary<string, WebUser>)CacheController.GetFromCache(CacheItem.WebUsers)).TryGetValue(HttpContext.Current.Session.SessionID, out u);
					}

					// Team filter: matches tickets whose teamid is one of agentteams or whose
					// tickettypeid is one of agenttypes. For an agent user it also matches tickets
					// whose agentid is theirs or whose subscribers field contains their id.
					var filterAgentsTeams = new BooleanQuery();
					if (agent && limitToTeam)
					{
						if (agentteams.Length > 0)
						{
							queryparser = new QueryParser(LuceneVersion.LUCENE_48, "teamid", analyzer);
							queryparser.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
							queryparser.DefaultOperator = Operator.OR;
							// Ids are joined with spaces and parsed with OR as the default
							// operator, so teams 3 and 7 give "3 7", meaning teamid:3 OR teamid:7.
							searchbases = "";
							foreach (int t in agentteams)
							{
								if (searchbases != "")
								{
									searchbases += " ";
								}
								searchbases += t;
							}
							if (searchbases.Trim() != "")
							{
								query = parseQuery(searchbases, queryparser);
								filterAgentsTeams.Add(query, Occur.SHOULD);
							}
						}
						if (agenttypes.Length > 0)
						{
							queryparser = new QueryParser(LuceneVersion.LUCENE_48, "tickettypeid", analyzer);
							queryparser.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
							queryparser.DefaultOperator = Operator.OR;
							searchbases = "";
							foreach (string t in agenttypes)
							{
								if (searchbases != "")
								{
									searchbases += " ";
								}
								searchbases += t;
							}
							if (searchbases.Trim() != "")
							{
								query = parseQuery(searchbases, queryparser);
								filterAgentsTeams.Add(query, Occur.SHOULD);
							}
						}
						if (u.IsAgent())
						{
							queryparser = new QueryParser(LuceneVersion.LUCENE_48, "agentid", analyzer);
							query = parseQuery(u.AgentID.ToString(), queryparser);
							filterAgentsTeams.Add(query, Occur.SHOULD);
							queryparser = new QueryParser(LuceneVersion.LUCENE_48, "subscribers", analyzer);
							// Subscriber ids are delimited by x, which CustomHighlighter also
							// relies on when it splits the field. So *x12x* matches agent 12
							// wherever it sits in the list, but not 112 or 120.
							query = parseQuery(string.Concat("*x", u.AgentID, "x*"), queryparser);
							filterAgentsTeams.Add(query, Occur.SHOULD);
						}
					}
					var conditionquery = new BooleanQuery();
					// Every converted term must match (MUST between terms), but it may match in
					// any one of the fields (SHOULD between fields).
					foreach (string query1 in searchQuery)
					{
					   var fieldBooleanQuery = new BooleanQuery();
						foreach (string field in fields)
						{
							var textBooleanQuery = new BooleanQuery();
							queryparser = new QueryParser(LuceneVersion.LUCENE_48, field, analyzer);
							queryparser.MultiTermRewriteMethod = MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;
							queryparser.DefaultOperator = Operator.OR;
							// The plain parse of the term is always one alternative; the blocks
							// below add looser variants as further SHOULD clauses.
							query = parseQuery(query1, queryparser);
							textBooleanQuery.Add(query, Occur.SHOULD);

							// For a single token that contains a wildcard, two phrase variants are
							// added with its first * replaced, once by ? and once by a space.
							// Example: ab*cd adds "ab?cd" and "ab cd" next to the wildcard query
							// ab*cd.
							if (query1.Contains("*") && !query1.Contains(" "))
							{
								query = parseQuery("\"" + new Regex(Regex.Escape("*")).Replace(query1, "?", 1) + "\"",
										queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);
								query = query1.Contains("\"")
											? parseQuery(new Regex(Regex.Escape("*")).Replace(query1, " ", 1), queryparser)
											: parseQuery("\"" + new Regex(Regex.Escape("*")).Replace(query1, " ", 1) + "\"",
												 queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);
							}
							// A quoted single token of three or more characters, such as "abc"
							// with its quotes, also matches terms with exactly one extra character
							// before, after or on both sides: ?abc, abc? and ?abc?.
							if (!query1.Contains(" ") && (query1.Replace("\"", "").Length >= 3) && (query1[0] == '"' && query1[query1.Length - 1] == '"'))
							{
								query = parseQuery("?" + query1.Replace("\"", ""), queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);

								query = parseQuery(query1.Replace("\"", "") + "?", queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);

								query = parseQuery("?" + query1.Replace("\"", "") + "?", queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);

							}
							else if (!query1.Contains(" ") && query1.Replace("\"", "").Length >= 3)
							{
								query = parseQuery("?" + query1.Replace("\"", ""), queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);

								query = parseQuery(query1.Replace("\"", "") + "*", queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);

								query = parseQuery("?" + query1.Replace("\"", "") + "*", queryparser);
								textBooleanQuery.Add(query, Occur.SHOULD);
							}

							// With the team limit on, a note2 match counts only for tickets that
							// also pass the team filter.
							if (field == "note2" & agent && limitToTeam)
							{
								var filterAgentsTeams2 = new BooleanQuery();
								filterAgentsTeams2.Add(textBooleanQuery, Occur.MUST);
								filterAgentsTeams2.Add(filterAgentsTeams, Occur.MUST);
								fieldBooleanQuery.Add(filterAgentsTeams2, Occur.SHOULD);
							}
							else
							{
								fieldBooleanQuery.Add(textBooleanQuery, Occur.SHOULD);
							}
						}
						conditionquery.Add(fieldBooleanQuery, Occur.MUST);
					}
					rootQuery.Add(conditionquery, Occur.MUST);

					// An agent limited to their teams must also pass the team filter, be the
					// ticket's fromuserid, or appear as x{UserID}x in userrelations. Example: user
					// 5 still sees another team's ticket whose fromuserid is 5.
					if (agent && limitToTeam)
					{
						var filterAgentsTeams2 = new BooleanQuery();
						filterAgentsTeams2.Add(filterAgentsTeams, Occur.SHOULD);
						queryparser = new QueryParser(LuceneVersion.LUCENE_48, "fromuserid", analyzer);
						query = parseQuery(u.UserID.ToString(), queryparser);
						filterAgentsTeams2.Add(query, Occur.SHOULD);
						queryparser = new QueryParser(LuceneVersion.LUCENE_48, "userrelations", analyzer);
						query = parseQuery("*x" + u.UserID + "x*", queryparser);
						filterAgentsTeams2.Add(query, Occur.SHOULD);
						rootQuery.Add(filterAgentsTeams2, Occur.MUST);
					}

					// A signed-in non-agent user (UserID not 0) only gets tickets they created or
					// whose userrelations contain them; a null user skips this filter.
					if(u != null && !u.IsAgent() && u.UserID != 0)
					{
						var userIsSubscriber = new BooleanQuery();

						queryparser = new QueryParser(LuceneVersion.LUCENE_48, "fromuserid", analyzer);
						query = parseQuery(u.UserID.ToString(), queryparser);
						userIsSubscriber.Add(query, Occur.SHOULD);
						queryparser = new QueryParser(LuceneVersion.LUCENE_48, "userrelations", analyzer);
						query = parseQuery("*x" + u.UserID + "x*", queryparser);
						userIsSubscriber.Add(query, Occur.SHOULD);

						rootQuery.Add(userIsSubscriber, Occur.MUST);
					   
					}

					// search index with custom query
					foreach (ScoreDoc matchDoc in searcher.Search(rootQuery, null, HITS_LIMIT, Lucene.Net.Search.Sort.RELEVANCE).ScoreDocs)
					{
						// Hits arrive in relevance order, at most HITS_LIMIT of them. Each stored
						// document is loaded for Convert, which keeps the first row per ticketid.
						doc = searcher.Doc(matchDoc.Doc);
						hitsList.Add(doc);
					}
				}
				catch
				{
					analyzer.Dispose();
					searcher.IndexReader.Dispose();
					throw;
				}
				analyzer.Dispose();
				searcher.IndexReader.Dispose();
				return Convert(hitsList);
			}
			return new Dictionary<string, DataRow>();
        }

        /// <summary>
        /// Entry point for searching: converts the input to terms and returns an empty dictionary
        /// for null or empty input. The result maps ticket id to a string-typed DataRow built by
        /// Convert.
        /// </summary>
        internal static Dictionary<string, DataRow> Search(string input, bool agent, bool limitToTeam, int[] agentteams, string[] agenttypes, WebUser user = null, string sessionID = null)
        {
            string[] searchQuery = QueryConversion(input);
            return string.IsNullOrEmpty(input) ? new Dictionary<string, DataRow>() : IndexSearcher(searchQuery, agent, limitToTeam, agentteams, agenttypes, user, sessionID);
        }

        /// <summary>
        /// Splits raw input into escaped Lucene terms. &amp;amp; becomes &amp;, % becomes the *
        /// wildcard, and quoted phrases or single words are split out and escaped, so only the
        /// wildcards and quotes that are meant keep their meaning.
        /// </summary>
        private static string[] QueryConversion(string input)
        {
            if (string.IsNullOrEmpty(input)) return new string[0];
            input = input.Replace("&amp;", "&");
            input = input.Replace('%', '*');// Wild card conversion
            List<string> splitted = new List<string>();
            if (input.Contains('"')) // search phrase?
            {
                // With a quote anywhere, the regex takes quoted spans or runs of non-spaces. A
                // quoted span longer than two characters keeps its quotes and has its inside
                // escaped; everything else is escaped whole, * included, so wildcards become
                // literal here. Example: ab "c d" gives ab and "c d".
                splitted = Regex.Matches(input, @"[\""].+?[\""]|[^ ]+").Cast<Match>().Select(m => m.Value.Length > 2 && m.Value.Substring(0, 1) == "\"" && m.Value.Substring(m.Value.Length - 1) == "\"" ? "\"" + QueryParser.Escape(m.Value.Substring(1, m.Value.Length - 2)) + "\"" : QueryParser.Escape(m.Value)).ToList();

            }
            else // split words seperately
            {
                // This branch has no quote, so the inner quote test is false and only tokens
                // longer than two characters are kept. Example: a ab abc 12 x*yz gives abc and
                // x*yz, with the * restored after escaping.
                foreach (string s in input.Split(' '))
                {
                    int i;
                    if (s.Length > 1 || Int32.TryParse(s, out i))
                    {
                        if (input.IndexOf("\"") > -1 || s.Length > 2)
                        {
                            if (s.IndexOf("*") == -1)
                                splitted.Add(QueryParser.Escape(s));
                            else
                                splitted.Add(QueryParser.Escape(s).Replace("\\*", "*"));

                        }
                    }
                }
            }
           
            var result = new List<string>();
            for (int i = 0; i < splitted.Count; i++)
            {
                // Doubled wildcards collapse, and tokens that are only * or only a quote are
                // dropped.
                splitted[i] = splitted[i].Replace("**", "*");
                if (splitted[i] != "*" && splitted[i] != "\"")
                    result.Add(splitted[i]);
            }
            return result.ToArray();
        }

        /// <summary>
        /// Prepares a result row for display and returns the same row, changed in place. The search
        /// text becomes a regex alternation of its terms, matches in subject, client name and agent
        /// name are wrapped, and noteHighlight becomes a snippet around the first note match. When
        /// the current user is an agent, the row's teamid and tickettypeid must parse as int.
        /// </summary>
        internal static DataRow CustomHighlighter(string text, DataRow dr)
        {
            // Convert Query to Regex
            string[] query = QueryConversion(text);
            for (int i = 0; i < query.Length; i++)
            {
                // Each * becomes the inline option (?i) and quotes are removed, so the wildcard
                // itself matches nothing extra; for example, abc* becomes abc(?i).
                query[i] = query[i].Replace("*", "(?i)").Replace("\"", "");
            }

            // Find user role
            bool showInternalData = User.Current().IsAgent();
            if (showInternalData)
            {
                // agents see internal notes only for tickets of their teams, ticket types or subscriptions
                var agent = AgentController.GetCachedAgent(User.Current().AgentID);
                // Subscribers are split on x, so a value such as x3x12x yields 3 and 12, which are
                // compared with the agent id as text.
                showInternalData = agent != null && (
                        agent.Teams.ContainsKey(int.Parse(dr["teamid"].ToString())) || // is user a member of the teams
                        agent.Teams.Any(x => x.Value.TicketTypes.Any(y => y.Value.TicketTypeID == int.Parse(dr["tickettypeid"].ToString()))) || // is user a member of the ticket type
                        (dr["subscribers"].ToString().Split(new[] { "x" }, StringSplitOptions.RemoveEmptyEntries).Contains(agent.AgentID.ToString())) // is user a subscriber
                    ); 
            }

            // Data RegexHighlight
            string strRegex = String.Join("|", query);
            // Notes are joined in the order note1, note3, then note2 only when the user qualifies,
            // so the snippet can come from any of them.
            string note = dr["note1"].ToString() + dr["note3"].ToString() + (showInternalData ? dr["note2"].ToString() : "");

            // Notes get a snippet (full false), while subject and names keep their whole text with
            // every match marked.
            dr["noteHighlight"] = RegexHighlight(strRegex, note);
            dr["subject"] = RegexHighlight(strRegex, dr["subject"].ToString(), true);
            dr["clientname"] = RegexHighlight(strRegex, dr["clientname"].ToString(), true);
            dr["agentname"] = RegexHighlight(strRegex, dr["agentname"].ToString(), true);

            return dr;
        }

        /// <summary>
        /// Angle brackets are escaped first, so the HTML parser below treats the text as plain
        /// text. In snippet mode the text is cut around the first match, that match is wrapped in a
        /// grey span, and then every leaf text is highlighted; no match gives an empty string. Any
        /// exception also yields an empty string and is logged.
        /// </summary>
        private static string RegexHighlight(string regex, string data, bool full = false)
        {
            //Simplified highlighter
            try
            {
                data = data.Replace("<", "&lt;").Replace(">", "&gt;");
                if (!full)
                {
                    var matches = Regex.Matches(data, regex, RegexOptions.IgnoreCase);
                    if (matches.Count > 0)
                    {
                        int firstmatch = data.IndexOf(matches[0].Value, StringComparison.InvariantCulture);
                        // The snippet keeps up to 30 characters before the first match and up to
                        // 100 after it. Example: a 5-character match at index 50 in 300 characters
                        // gives cutoff 20 and cutoff2 155, so characters 20-49, the marked match,
                        // then characters 55-154. A match at index 10 keeps only characters 0-9
                        // before it.
                        int cutoff = firstmatch - 30;
                        int cutoff2 = firstmatch + 100 + matches[0].Value.Length;
                        data = data.Substring(cutoff < 0 ? 0 : cutoff, cutoff < 0 ? 30 + cutoff : 30) + "<span style=\"background:#E1DFE0;\">" + matches[0].Value + "</span>" + (firstmatch + matches[0].Value.Length + 1 > data.Length ? "" : data.Substring(firstmatch + matches[0].Value.Length, (cutoff2 + 1 > data.Length ? data.Length : cutoff2) - (firstmatch + matches[0].Value.Length)));
                    }
                    else
                    {
                        data = "";
                    }
                }
                    // In snippet mode the first match is already inside a span, and
                    // RegexHighlightRecursive skips leaves whose parent is a span, so that match
                    // is not wrapped twice.
                    if (!string.IsNullOrEmpty(data)) data = RegexHighlightFull(data, regex);
            }
            catch (Exception e)
            {
                data = "";
                ErrorLogging.LogToFile(e, "");
            }
            return data;
        }

         /// <summary>
         /// Parses the text with HtmlAgilityPack, wraps the matches in every leaf node through
         /// RegexHighlightRecursive, and returns the resulting inner HTML.
         /// </summary>
         private static string RegexHighlightFull(string data, string regex)
        {
            int teller = 0;
            var doc = new HtmlDocument();
            doc.LoadHtml(data);
            RegexHighlightRecursive(doc.DocumentNode, regex, ref teller);
            return doc.DocumentNode.InnerHtml;
        }

        /// <summary>
        /// Walks the tree depth-first from the last child to the first and rewrites the inner HTML
        /// of each leaf. It skips leaves whose parent is a span and leaves of one character or
        /// less.
        /// </summary>
        private static void RegexHighlightRecursive(HtmlNode node, string regex, ref int teller)
        {
            if (teller <= 10)
            {
                if (!node.HasChildNodes)
                {
                    if ((node.ParentNode == null || node.ParentNode.Name != "span") && node.InnerHtml.Length > 1)
                    {
                        var matches = Regex.Matches(node.InnerHtml, regex, RegexOptions.IgnoreCase);
                        var onset = 0;
                        // Match positions refer to the unmodified text, so every earlier insertion
                        // shifts the later ones by onset. 41 is the length of the opening span tag
                        // (34) plus </span> (7); for example, matches at 0 and 10 put the second
                        // span at 51.
                        for (int i = 0; i < matches.Count; i++)
                        {
                            int mloc = matches[i].Index;
                            node.InnerHtml = (mloc > 0 ? node.InnerHtml.Substring(0, mloc + onset) : "") + "<span style=\"background:#E1DFE0;\">" + matches[i].Value + "</span>" + node.InnerHtml.Substring(mloc + onset + matches[i].Value.Length, node.InnerHtml.Length - mloc - onset - matches[i].Value.Length);
                            onset += 41;
                        }
                    }
                }
                else
                {
                    for (int i = node.ChildNodes.Count - 1; i >= 0; i--)
                    {
                        RegexHighlightRecursive(node.ChildNodes[i], regex, ref teller);
                    }
                }
            }
        }
        #endregion

        #region Extra
        /// <summary>
        /// Returns every live document of the disk index as DataRows keyed by ticket id.
        /// </summary>
        internal static Dictionary<string, DataRow> GetAllIndexRecords()
        {
            return Convert(GetAllDocs());
        }

        /// <summary>
        /// Reads every non-deleted stored document of the disk index by doc number, and returns an
        /// empty list when the index folder has no files.
        /// </summary>
        internal static List<Document> GetAllDocs()
        {
            // validate search index
            if (!System.IO.Directory.GetFiles(LUCENEDIR).ArrayAny())
            {
                return new List<Document>();
            }
            var searcher = new IndexSearcher(DirectoryReader.Open(directory));
            var reader = DirectoryReader.Open(directory);
            var hitsList = new List<Document>();
            // GetLiveDocs is null when the index has no deletions, and then every doc number below
            // MaxDoc is read; otherwise deleted numbers are skipped.
            var liveDocs = MultiFields.GetLiveDocs(reader);
            for (int d = 0; d < reader.MaxDoc; d++)
            {
                if (liveDocs == null || liveDocs.Get(d))
                    hitsList.Add(searcher.Doc(d));
            }
            reader.Dispose();
            searcher.IndexReader.Dispose();
            return hitsList;
        }

        /// <summary>
        /// Columns of the rows Convert builds: the 23 stored text fields read back from documents.
        /// The tick fields are not among them.
        /// </summary>
        private static List<string> GetAllFields()
        {
            return new[] {
                  "agentemail",
                  "agentid",
                  "agentname",
                  "agentuserdomain",
                  "agentuserid",
                  "agentusername",
                  "ccusers",
                  "clientemail",
                  "clientname",
                  "clientuserdomain",
                  "clientusername",
                  "fromuserid",
                  "note1",
                  "note2",
                  "note3",
                  "notemakers",
                  "subject",
                  "subscribers",
                  "subscribersdata",
                  "teamid",
                  "ticketid",
                  "tickettypeid",
                  "userrelations" }.ToList();
        }

        /// <summary>
        /// Builds one string-typed DataRow per document, copying each stored field by column name,
        /// and keys the rows by ticketid; a later document with a ticket id already seen is
        /// ignored. The rows come from one new DataTable but are not added to its Rows.
        /// </summary>
        private static Dictionary<string, DataRow> Convert(List<Document> docs)
        {
            var datafields = GetAllFields();
            int dataLen = datafields.Count;
            var tableData = new DataTable();
            var hitsList = new Dictionary<string, DataRow>();

            // Fill Datatable with fields
            foreach (var datafield in datafields) tableData.Columns.Add(datafield, typeof(string));
            tableData.Columns.Add("noteHighlight", typeof(string));

            foreach (var doc in docs)
            {
                var dr = tableData.NewRow();
                for (int j = 0; j < tableData.Columns.Count; j++)
                {
                    dr[j] = doc.Get(tableData.Columns[j].ColumnName);
                }
                if (!hitsList.ContainsKey(dr["ticketid"].ToString()))
                {
                    // dataLen is the number of field columns (23), which is the index of the
                    // noteHighlight column appended after them.
                    dr[dataLen] = doc.Get("noteHighlight");
                    hitsList.Add(dr["ticketid"].ToString(), dr);
                }
            }
            return hitsList;
        }

        /// <summary>
        /// Removes a write lock on the index folder through a separate FSDirectory with a
        /// SimpleFSLockFactory, apart from the cached directory.
        /// </summary>
        internal static void OpenLocks()
        {
            var directoryInfo = new DirectoryInfo(LUCENEDIR);
            IndexWriter.Unlock(FSDirectory.Open(directoryInfo, new SimpleFSLockFactory(directoryInfo)));
        }

        /// <summary>
        /// Replaces each tag with a space so the words around tags stay separate. The non-greedy
        /// .*? with Singleline also removes tags that span lines. Null gives an empty string.
        /// </summary>
        private static string StripTagsRegex(string source)
        {
            return source == null ? "" : Regex.Replace(source, "<.*?>", " ", RegexOptions.Singleline);
        }
        #endregion

        /// <summary>
        /// Rebuilds the RAM copy from every stored document on disk, and CREATE mode drops whatever
        /// the RAM index held before. The HdLuceneRamReady flag is not changed here.
        /// </summary>
        internal static void BuildRAM()
        {
            var analyzer = new CaseInsensitiveWhitespaceAnalyzer();
            try
            {
                var writer = new IndexWriter(RAMDirectory, new IndexWriterConfig(LuceneVersion.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE });
                try
                {
                    foreach (var doc in GetAllDocs())
                    {
                        writer.AddDocument(doc);
                    }
                }
                finally
                {
                    writer.Dispose();
                }
            }
            finally
            {
                analyzer.Dispose();
            }
        }

        /// <summary>
        /// Splits text only on whitespace and lower-cases it, so punctuation stays in the terms:
        /// Hello, World! yields hello, and world!. Indexing and query parsing both use it, which
        /// keeps matching case-insensitive on both sides.
        /// </summary>
        public class CaseInsensitiveWhitespaceAnalyzer : Lucene.Net.Analysis.Analyzer
        {
            protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader)
            {
                var tokenizer = new WhitespaceTokenizer(LuceneVersion.LUCENE_48, reader);
                return new TokenStreamComponents(tokenizer, new LowerCaseFilter(LuceneVersion.LUCENE_48, tokenizer));
            }
        }
    }
}
