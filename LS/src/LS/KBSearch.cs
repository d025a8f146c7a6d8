/*
 * Keeps a Lucene index of knowledge-base articles under App_Data/kbs_index and searches it. The
 * index directory is opened lazily, cached and shared by every method. Each write operation opens
 * its own IndexWriter on that directory and disposes it before returning, which releases the write
 * lock for the next caller. Search turns user text into wildcard words and proximity phrases, and
 * IndexSearcher matches them against the name and message fields for the current user's language.
 * IndexSearcher then adds highlighted snippets, and Convert flattens the hits into a DataTable.
 */
namespace LS {
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.IO;

    using Lucene.Net.Analysis.Standard;

    using LS.Enums;
    using LS.Models;

    using Lucene.Net.Analysis;
    using Lucene.Net.Documents;
    using Lucene.Net.Index;
    using Lucene.Net.QueryParsers.Classic;
    using Lucene.Net.Search;
    using Lucene.Net.Search.Highlight;
    using Lucene.Net.Store;
    using Lucene.Net.Util;

    using Version = Lucene.Net.Util.LuceneVersion;

    internal static class KBSearch {
        /// <summary>
        /// Resolved against the application's base directory, not the current working directory.
        /// </summary>
        private static readonly string LUCENEDIR = AppDomain.CurrentDomain.BaseDirectory + "App_Data/kbs_index";
        /// <summary>
        /// Upper bound on the hits collected by one search.
        /// </summary>
        private static readonly int HITS_LIMIT = 100000;

        private static FSDirectory directoryTemp;
        /// <summary>
        /// The first access clears a write lock left behind by an earlier run, so the writers
        /// below can open the index; later accesses leave the lock of a writer that is still open
        /// alone.
        /// </summary>
        private static FSDirectory directory {
            get {
                if (directoryTemp == null) {
                    directoryTemp = FSDirectory.Open(new DirectoryInfo(LUCENEDIR));

                    if (IndexWriter.IsLocked(directoryTemp)) {
                        IndexWriter.Unlock(directoryTemp);
                    }
                }

                return directoryTemp;
            }
        }

        /// <summary>
        /// With isNew, OpenMode.CREATE discards any existing index; otherwise APPEND expects an
        /// index to exist already. Each article is first deleted by its kbid, so re-adding an
        /// article replaces its document instead of duplicating it.
        /// </summary>
        internal static void AddToLuceneIndex(Dictionary<int, KBArticle> data, bool isNew = false) {
            var analyzer = new StandardAnalyzer(Version.LUCENE_48);
            var writer = new IndexWriter(directory, new IndexWriterConfig(Version.LUCENE_48, analyzer) { OpenMode = (isNew ? OpenMode.CREATE : OpenMode.APPEND) });

            try {
                foreach (KeyValuePair<int, KBArticle> kbArticle in data) {
                    Document doc;
                    var searchQuery = new TermQuery(new Term("kbid", kbArticle.Value.KBArticleID.ToString()));
                    writer.DeleteDocuments(searchQuery);

                    doc = new Document();

                    // NOT_ANALYZED keeps the ID as a single exact term, which the kbid TermQuery
                    // deletes rely on.
                    doc.Add(new Field("kbid",
                                      kbArticle.Value.KBArticleID.ToString(),
                                      Field.Store.YES,
                                      Field.Index.NOT_ANALYZED));

                    doc.Add(new Field("name1", StripTagsRegex(kbArticle.Value.Name), Field.Store.YES,
                                      Field.Index.ANALYZED));
                    doc.Add(new Field("message1",
                                      StripTagsRegex(kbArticle.Value.Message),
                                      Field.Store.YES,
                                      Field.Index.ANALYZED,
                                      Field.TermVector.WITH_POSITIONS_OFFSETS));

                    // The field suffix is the Language value as an integer, the same form
                    // IndexSearcher builds from the current user's language. StripTagsRegex turns
                    // a missing translation into an empty field rather than a null one.
                    foreach (Language language in Enum.GetValues(typeof(Language))) {
                        doc.Add(new Field("name" + (int) language,
                                          StripTagsRegex(kbArticle.Value.GetNameTranslation(language)),
                                          Field.Store.YES,
                                          Field.Index.ANALYZED));
                        doc.Add(new Field("message" + (int) language,
                                          StripTagsRegex(kbArticle.Value.GetMessageTranslation(language)),
                                          Field.Store.YES,
                                          Field.Index.ANALYZED,
                                          Field.TermVector.WITH_POSITIONS_OFFSETS));
                    }

                    doc.Add(new Field("categoryid",
                                      kbArticle.Value.Category.KBCatergoryID.ToString(),
                                      Field.Store.YES,
                                      Field.Index.ANALYZED));

                    writer.AddDocument(doc);
                }
            } catch {
                analyzer.Dispose();
                writer.Dispose();
                throw;
            }

            analyzer.Dispose();
            writer.Dispose();
        }

        /// <summary>
        /// Removes the document whose kbid equals ID; errors from the delete are swallowed. The
        /// writer is opened outside the try, so a failure to open it, such as no existing index in
        /// APPEND mode, still propagates.
        /// </summary>
        internal static void ClearLuceneIndexRecord(string ID) {
            //init lucene
            var analyzer = new StandardAnalyzer(Version.LUCENE_48);
            var writer = new IndexWriter(directory, new IndexWriterConfig(Version.LUCENE_48, analyzer) { OpenMode = OpenMode.APPEND });
            try {
                var searchQuery = new TermQuery(new Term("kbid", ID));
                writer.DeleteDocuments(searchQuery);
            } catch (Exception) {
            }

            //close handles
            analyzer.Dispose();
            writer.Dispose();
        }

        /// <summary>
        /// CREATE mode starts an empty index, and DeleteAll also clears any documents. Returns
        /// false only when DeleteAll throws.
        /// </summary>
        internal static bool ClearLuceneIndex() {
            var analyzer = new StandardAnalyzer(Version.LUCENE_48);
            var index = new IndexWriter(directory, new IndexWriterConfig(Version.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE });

            try {
                index.DeleteAll();
            } catch (Exception) {
                analyzer.Dispose();
                index.Dispose();
                return false;
            }

            analyzer.Dispose();
            index.Dispose();
            return true;
        }

        /// <summary>
        /// Merges the index into a single segment. A failure is logged, not thrown.
        /// </summary>
        internal static void Optimize() {
            var analyzer = new StandardAnalyzer(Version.LUCENE_48);
            var index = new IndexWriter(directory, new IndexWriterConfig(Version.LUCENE_48, analyzer) { OpenMode = OpenMode.CREATE_OR_APPEND });
            try {
                index.ForceMerge(1);
            } catch (Exception ex) {
                ErrorLogging.LogToFile(ex, "");
            }

            analyzer.Dispose();
            index.Dispose();
        }

        /// <summary>
        /// Leading wildcards must be allowed, because Search wraps every word as *word*. If the raw
        /// text does not parse, it is escaped and parsed again. A second failure propagates to the
        /// caller.
        /// </summary>
        private static Query parseQuery(string searchQuery, QueryParser parser) {
            parser.AllowLeadingWildcard = true;
            Query query;
            try {
                query = parser.Parse(searchQuery.Trim());
            } catch (ParseException) {
                query = parser.Parse(QueryParser.Escape(searchQuery.Trim()));
            }
            return query;
        }

        /// <summary>
        /// Called to search in the index
        /// </summary>
        private static DataTable IndexSearcher(string[] searchQuery) {
            // With no index yet, the result is an empty table with no columns.
            if (!DirectoryReader.IndexExists(directory)) {
                return new DataTable();
            }

            var analyzer = new StandardAnalyzer(Lucene.Net.Util.LuceneVersion.LUCENE_48);
            //search query
            var searcher = new IndexSearcher(DirectoryReader.Open(directory));
            var reader = DirectoryReader.Open(directory);
            var hits = new List<Document>();
            List<string> defaultFields;
            BooleanQuery finalQuery;

            // Wildcard terms use SCORING_BOOLEAN_QUERY_REWRITE, which expands into one clause per
            // matching term. With Lucene's default limit of 1024 clauses, a broad pattern like *a*
            // would throw TooManyClauses.
            BooleanQuery.MaxClauseCount = 2147483646;
            try {
                defaultFields = new List<string> {"name" + (int) User.Current().Lang, "message" + (int) User.Current().Lang};

                finalQuery = new BooleanQuery();

                // Each expression may match either field, and every expression must match. For
                // ["*reset*", "*mail*"] the query is (nameN:*reset* OR messageN:*reset*) AND
                // (nameN:*mail* OR messageN:*mail*), where N is the user's language number.
                foreach (string boolExpr in searchQuery) {
                    var innerQuery = new BooleanQuery();
                    foreach (string field in defaultFields) {
                        var parser = new QueryParser(Version.LUCENE_48, field, analyzer);
                        parser.MultiTermRewriteMethod =
                            MultiTermQuery.SCORING_BOOLEAN_QUERY_REWRITE;

                        parser.DefaultOperator = Operator.OR;
                        Query tempq = parseQuery(boolExpr, parser);
                        innerQuery.Add(tempq, Occur.SHOULD);
                    }
                    finalQuery.Add(innerQuery, Occur.MUST);
                }

                // The highlighter scores against the rewritten form, so wildcards are expanded
                // into the concrete terms it can mark. The search itself runs the unrewritten
                // query.
                Query query = finalQuery.Rewrite(reader);
                // Results are ordered by relevance, up to HITS_LIMIT.
                var topFieldCollector = searcher.Search(finalQuery, null, HITS_LIMIT, Lucene.Net.Search.Sort.RELEVANCE);

                var formatter = new SimpleHTMLFormatter("<span style=\"background:#E1DFE0;\">", "</span>");

                // Fragments are about 100 characters long, and GetBestFragments keeps only the
                // single best one.
                var fragmenter = new SimpleFragmenter(100);
                var scorer = new QueryScorer(query);
                var highlighter = new Highlighter(formatter, scorer) { TextFragmenter = fragmenter };

                foreach (var score in topFieldCollector.ScoreDocs) {
                    var doc = searcher.Doc(score.Doc);
                    // The snippet is added only to the in-memory hit as a Highlight field. It is
                    // not written to the index, and Convert reads it from there.
                    using (var stringReader = new StringReader(doc.Get("message" + (int) User.Current().Lang))) {
                        TokenStream stream = analyzer.GetTokenStream("", stringReader);
                        var stringResult = highlighter.GetBestFragments(stream,
                                                                        doc.Get("message" + (int) User.Current().Lang),
                                                                        1,
                                                                        "...");
                        var field = new Field("Highlight", stringResult, Field.Store.YES, Field.Index.ANALYZED);
                        doc.Add(field);
                        stream.Dispose();
                    }

                    using (var stringReader2 = new StringReader(doc.Get("name" + (int) User.Current().Lang))) {
                        TokenStream stream2 = analyzer.GetTokenStream("", stringReader2);
                        var stringResult2 = highlighter.GetBestFragments(stream2,
                                                                         doc.Get("name" + (int) User.Current().Lang),
                                                                         1,
                                                                         "...");
                        var field2 = new Field("HighlightName", stringResult2, Field.Store.YES, Field.Index.ANALYZED);
                        doc.Add(field2);
                        stream2.Dispose();
                    }

                    hits.Add(doc);
                }
            } catch (Exception ex) {
                // Any exception is logged, and the hits gathered before it are still returned.
                ErrorLogging.LogToFile(ex, "");
            }

            reader.Dispose();
            analyzer.Dispose();
            searcher.IndexReader.Dispose();

            return Convert(hits);
        }

        /// <summary>
        /// Null or empty input gives an empty table. Lucene operator characters become spaces, but
        /// double quotes are kept. Each quoted phrase is passed on with its quotes plus ~3, which
        /// allows three positions of slop. Each other word becomes *word* if it is longer than one
        /// character or numeric. For reset "user password" now, the result is *reset*, "user
        /// password"~3, *now*.
        /// </summary>
        internal static DataTable Search(string input) {
            if (String.IsNullOrEmpty(input)) {
                return new DataTable();
            }

            var specialCharacters = new[] {"\\", "+", "-", "&", "|", "!", "(", ")", "{", "}", "[", "]", "^", "~", "*", "?", ":", "/"};
            foreach (string t in specialCharacters) {
                input = input.Replace(t, " ");
            }

            var includedWords = new List<string>();

            var currentLocation = 0;
            var included = "";
            int n;
            int m;

            // n is the next opening quote after currentLocation, and m is the distance from just
            // after it to the closing quote. An unmatched quote ends the loop, and the rest of the
            // text is then handled as plain words.
            while ((n = input.Substring(currentLocation, input.Length - currentLocation).IndexOf("\"")) > -1) {
                if ((m = input.Substring(n + currentLocation + 1, input.Length - n - currentLocation - 1).IndexOf("\"")) <= -1) {
                    break;
                }
                included = input.Substring(currentLocation, n).Trim();

                if (included != "") {
                    foreach (string word in included.Split(new[] {' '})) {
                        int temp;
                        if (word.Length > 1 || int.TryParse(word, out temp)) {
                            includedWords.Add("*" + word + "*");
                        }
                    }
                }
                includedWords.Add(input.Substring(n + currentLocation, m + 2) + "~3");

                // Moves past the closing quote. In the example, 0 + 6 + 13 + 2 gives 21.
                currentLocation = currentLocation + n + m + 2;
            }

            included = input.Substring(currentLocation, input.Length - currentLocation).Trim();
            // Trailing words are dropped when the input ends in a quote. Without any quote in the
            // input, a word must also be longer than two characters. So in "ab cd efg", only *efg*
            // is kept.
            if (included != "" && input[input.Length - 1] != '"') {
                foreach (string word in included.Split(new[] {' '})) {
                    int temp;
                    if (word.Length > 1 || int.TryParse(word, out temp)) {
                        if (input.IndexOf("\"") > -1 || word.Length > 2) {
                            includedWords.Add("*" + word + "*");
                        }
                    }
                }
            }

            // An empty word list gives an empty query, which matches nothing.
            return IndexSearcher(includedWords.ToArray());
        }

        /// <summary>
        /// Returns the name of every indexed field, each once. MultiFields.GetFields yields null
        /// for an index with no fields, so the null case becomes an empty list.
        /// </summary>
        private static List<string> GetAllFields() {
            var rdr = DirectoryReader.Open(directory);
            var fields = new List<String>();

            foreach (string field in (IEnumerable<string>)MultiFields.GetFields(rdr) ?? new string[0]) {
                fields.Add(field);
            }

            fields = fields.Distinct().ToList();

            rdr.Dispose();

            return fields;
        }

        /// <summary>
        /// Gives one string column per indexed field, followed by Highlight and HighlightName at
        /// positions fieldsCount and fieldsCount + 1. Every column is filled from the document's
        /// stored values. The message snippet is then rewritten with "..." on both ends.
        /// GetAllFields opens the index, so this relies on the existence check in IndexSearcher.
        /// </summary>
        private static DataTable Convert(List<Document> docs) {
            List<string> fields = GetAllFields();
            var result = new DataTable();
            int fieldsCount = fields.Count;

            foreach (String field in fields) {
                result.Columns.Add(field, typeof (string));
            }

            result.Columns.Add("Highlight", typeof (string));
            result.Columns.Add("HighlightName", typeof (string));

            foreach (Document doc in docs) {
                DataRow row = result.NewRow();

                //columns for all the fields in index
                for (int i = 0; i < result.Columns.Count; i++) {
                    row[i] = doc.Get(result.Columns[i].ColumnName);
                }

                //special columns
                row[fieldsCount] = "..." + doc.Get("Highlight") + "...";
                row[fieldsCount + 1] = doc.Get("HighlightName");
                result.Rows.Add(row);
            }

            return result;
        }

        /// <summary>
        /// Force-unlocks the index through its own SimpleFSLockFactory instance, apart from the
        /// cached directory.
        /// </summary>
        internal static void OpenLocks() {
            var di = new DirectoryInfo(LUCENEDIR);
            IndexWriter.Unlock(FSDirectory.Open(di, new SimpleFSLockFactory(di)));
        }

        /// <summary>
        /// The non-greedy pattern replaces each tag with a space, so "&lt;b&gt;x&lt;/b&gt;" becomes
        /// " x ". A tag that spans a line break is left alone, because "." does not match newlines.
        /// Null becomes an empty string.
        /// </summary>
        private static string StripTagsRegex(String source) {
            return source == null ? "" : System.Text.RegularExpressions.Regex.Replace(source, "<.*?>", " ");
        }
    }
}
