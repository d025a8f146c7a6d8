/*
 * Loads knowledge base articles and their per-language translations from the database, turns each
 * row into an article model, and keeps a shared dictionary of articles keyed by id in the cache
 * controller. Writes to that dictionary and the cloning of it are done while holding a separate
 * lock object taken from the same cache. UpdateKBArticle queries one article again and either
 * changes the cached instance in place or inserts a new one. UpdateAllKBArticles repeats that for
 * each id in a cloned copy of the cache. ParseInlineAttachments rewrites cid: image sources in
 * article HTML into application URLs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LS.Controllers
{
    public class KBArticleController
    {

        /// <summary>
        /// The inner join drops any article whose categoryid has no matching category row. Rows
        /// come back ordered by sortorder.
        /// </summary>
        internal static DataTable LoadAllKBArticles()
        {
            return DB.ExecuteDataset(@"SELECT htblknowledgebase.kbid, htblknowledgebase.attachementid, htblknowledgebase.type, htblknowledgebase.categoryid, htblknowledgebase.sortorder, 
                                        htblknowledgebase.added, htblknowledgebase.message, htblknowledgebase.name, htblknowledgebase.altered, htblknowledgebase.createdby, htblknowledgebase.alteredby
                                        FROM htblknowledgebase 
                                        INNER JOIN htblknowledgebasecategories ON htblknowledgebase.categoryid = htblknowledgebasecategories.categoryid
                                        ORDER BY htblknowledgebase.sortorder", true);
        }

        /// <summary>
        /// Returns one row per translated language. Name or message may be null or blank, and the
        /// callers filter those out.
        /// </summary>
        internal static DataTable LoadKBArticleTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , name, message
                                FROM htblknowledgebaseLang
                                WHERE  kbid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Returns at most the seven most recently added articles, and only from categories whose
        /// useraccess is 1.
        /// </summary>
        internal static DataTable LoadLatestArticles()
        {
            return DB.ExecuteDataset(@"SELECT TOP 7 htblknowledgebase.kbid, htblknowledgebase.attachementid, htblknowledgebase.type, htblknowledgebase.categoryid, htblknowledgebase.sortorder, htblknowledgebase.added, htblknowledgebase.message, htblknowledgebase.name , htblknowledgebase.altered, htblknowledgebase.createdby, htblknowledgebase.alteredby FROM htblknowledgebase 
                                       JOIN htblknowledgebasecategories ON htblknowledgebase.categoryid = htblknowledgebasecategories.categoryid
                                       WHERE htblknowledgebasecategories.useraccess = 1 
                                       ORDER BY htblknowledgebase.added DESC", true);
        }

        /// <summary>
        /// Runs its own translation query for each row, so building N articles through
        /// CreateArticles costs N extra queries. The category comes from the category cache, not
        /// from the joined row.
        /// </summary>
        internal static Models.KBArticle CreateKBArticle(DataRow data)
        {
            Dictionary<Enums.Language, string> nameTranslations = new Dictionary<Enums.Language,string>();
            Dictionary<Enums.Language, string> messageTranslations = new Dictionary<Enums.Language,string>();

            var translations = LoadKBArticleTranslation(Utils.FixDbNull<int>(data["kbid"]));

            foreach (DataRow row in translations.Rows)
            {
                // Null or whitespace values are left out, so a language appears in a dictionary
                // only when it has real text. A second row for the same language would make
                // Dictionary.Add throw.
                if (row["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["name"]))
                {
                    // The cast unboxes the column value, so the column must hold the enum's
                    // underlying integer type, or an InvalidCastException follows.
                    nameTranslations.Add((Enums.Language)row["language"], (String)row["name"]);
                }

                if (row["message"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["message"]))
                {
                    messageTranslations.Add((Enums.Language)row["language"], (String)row["message"]);
                }
            }
            
            var cat = KBCategoryController.GetCachedKbCategory(Utils.FixDbNull<int>(data["categoryid"]));
           
            return new Models.KBArticle(
                Utils.FixDbNull<int>(data["kbid"]), 
                Utils.FixDbNull<string>(data["message"]), 
                Utils.FixDbNull<int>(data["attachementid"]), 
                Utils.FixDbNull<string>(data["name"]), 
                Utils.FixDbNull<string>(data["type"]), 
                Utils.FixDbNull<int>(data["sortorder"]), 
                Utils.FixDbNull<DateTime>(data["added"]), 
                cat, 
                "",
                "", 
                nameTranslations,
                messageTranslations,
                Utils.FixDbNull<DateTime>(data["altered"]),
                Utils.FixDbNull<int>(data["createdby"]), 
                Utils.FixDbNull<int>(data["alteredby"]));
        }

        /// <summary>
        /// Unlike CreateKBArticle, the translation table is passed in, so no query runs per row.
        /// The row must carry Highlight and HighlightName columns, plus per-language message and
        /// name columns.
        /// </summary>
        internal static Models.KBArticle CreateKBArticle2(DataRow data, DataTable translationData)
        {
            Dictionary<Enums.Language, string> nameTranslations = new Dictionary<Enums.Language, string>();
            Dictionary<Enums.Language, string> messageTranslations = new Dictionary<Enums.Language, string>();

            foreach (DataRow row in translationData.Rows)
            {
                if (row["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["name"]))
                {
                    nameTranslations.Add((Enums.Language)row["language"], (String)row["name"]);
                }

                if (row["message"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["message"]))
                {
                    messageTranslations.Add((Enums.Language)row["language"], (String)row["message"]);
                }
            }

            // Column names are built from the current user's language number. For example,
            // language value 2 reads "message2" and "name2", and "..." is used when that column is
            // absent. kbid and categoryid go through Int32.Parse on their string form, so a DBNull
            // there throws FormatException before FixDbNull sees it.
            return new Models.KBArticle(KBCategoryController.GetKBCategory(Utils.FixDbNull<int>(Int32.Parse(data["categoryid"].ToString()))),
                                        Utils.FixDbNull<int>(Int32.Parse(data["kbid"].ToString())),
                                        Utils.FixDbNull<string>(data.Table.Columns.Contains("message" + (int)User.Current().Lang) ? data["message" + (int)User.Current().Lang] : "..."),
                                        Utils.FixDbNull<string>(data.Table.Columns.Contains("name" + (int)User.Current().Lang) ? data["name" + (int)User.Current().Lang]: "..."),
                                        Utils.FixDbNull<string>(data["Highlight"]),
                                        Utils.FixDbNull<string>(data["HighlightName"]),
                                        nameTranslations,
                                        messageTranslations);
        }


        /// <summary>
        /// If a kbid appears in more than one row, the first row wins and later ones are skipped
        /// instead of throwing.
        /// </summary>
        internal static Dictionary<int, Models.KBArticle> CreateArticles(DataTable data)
        {
            Dictionary<int, Models.KBArticle> articles = new Dictionary<int,Models.KBArticle>();
            foreach (DataRow row in data.Rows)
            {
                Models.KBArticle newItem = CreateKBArticle(row);
                if (!articles.ContainsKey(newItem.KBArticleID))
                {
                    articles.Add(newItem.KBArticleID, newItem);
                }
            }
            return articles;
        }

        internal static Dictionary<int, Models.KBArticle> GetAllKBArticles()
        {
            var data = LoadAllKBArticles();
            return CreateArticles(data);
        }

        internal static Dictionary<int, Models.KBArticle> GetLatestKBArticles()
        {
            var data = LoadLatestArticles();
            return CreateArticles(data);
        }


        /// <summary>
        /// Returns an empty dictionary when nothing is cached. Each article is cloned while the
        /// lock is held, so callers can change or iterate the result while other threads update the
        /// shared cache.
        /// </summary>
        public static Dictionary<int, Models.KBArticle> GetClonedCachedArticles()
        {
            var cachedArticles = (Dictionary<int, Models.KBArticle>)CacheController.GetFromCache(Enums.CacheItem.KBArticle);
            Dictionary<int, Models.KBArticle> articles = new Dictionary<int, Models.KBArticle>();

            if (cachedArticles != null)
            {
                lock (CacheController.GetFromCache(Enums.CacheItem.KBArticles_lock))
                {
                    foreach (var article in cachedArticles.Values)
                    {
                        articles.Add(article.KBArticleID, article.Clone());
                    }
                }
            }

            return articles;
        }

        /// <summary>
        /// Returns the live cached dictionary, not a copy. When the cache holds nothing, a new
        /// empty dictionary is returned and it is not stored in the cache.
        /// </summary>
        public static Dictionary<int, Models.KBArticle> GetCachedArticles()
        {
            return (Dictionary<int, Models.KBArticle>)CacheController.GetFromCache(Enums.CacheItem.KBArticle) ?? new Dictionary<int,Models.KBArticle>();
        }

        /// <summary>
        /// Returns null for an unknown id. Both lookups run without the cache lock.
        /// </summary>
        public static Models.KBArticle GetCachedArticle(int article)
        {
            var cachedArticles = GetCachedArticles();

            if(cachedArticles.ContainsKey(article))
            {
                return cachedArticles[article];
            }

            return null;
        }

        /// <summary>
        /// Returns null when the database no longer has the article, and in that case the cached
        /// entry, if any, is left as is. Otherwise it returns the instance that is now in the
        /// cache.
        /// </summary>
        public static Models.KBArticle UpdateKBArticle(int id)
        {
            Models.KBArticle kbarticle = null;

            DataTable data = DB.ExecuteDataset(@"SELECT htblknowledgebase.kbid, htblknowledgebase.attachementid, htblknowledgebase.type, htblknowledgebase.categoryid, htblknowledgebase.sortorder, 
                                                htblknowledgebase.added, htblknowledgebase.message, htblknowledgebase.name, htblknowledgebase.altered, htblknowledgebase.createdby, htblknowledgebase.alteredby
                                                FROM htblknowledgebase JOIN htblknowledgebasecategories ON htblknowledgebase.categoryid = htblknowledgebasecategories.categoryid  
                                                WHERE htblknowledgebase.kbid = @p1", true,
                                            DB.NewDBParameter("@p1", id));
            

            var cachedArticles = GetCachedArticles();
            var cacheLock = CacheController.GetFromCache(Enums.CacheItem.KBArticles_lock);

            if (data.Rows.Count > 0)
            {
                // An existing cached instance is changed in place so that references already held
                // elsewhere see the new values. Fields are set one by one under the shared lock.
                if (cachedArticles.ContainsKey(id))
                {
                    // The translations and the category are loaded before the lock is taken, so no
                    // database work runs while the lock is held.
                    Dictionary<Enums.Language, string> nameTranslations = new Dictionary<Enums.Language, string>();
                    Dictionary<Enums.Language, string> messageTranslations = new Dictionary<Enums.Language, string>();

                    var kbArticleTranslation = LoadKBArticleTranslation(id);

                    foreach (DataRow row in kbArticleTranslation.Rows)
                    {
                        if (row["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["name"]))
                        {
                            nameTranslations.Add((Enums.Language)row["language"], (String)row["name"]);
                        }

                        if (row["message"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["message"]))
                        {
                            messageTranslations.Add((Enums.Language)row["language"], (String)row["message"]);
                        }
                    }


                    // The category is read from the category cache, so a stale category cache
                    // gives a stale category here.
                    var cat = KBCategoryController.GetCachedKbCategory(Utils.FixDbNull<int>(data.Rows[0]["categoryid"]));

                    lock (cacheLock)
                    {
                    kbarticle = cachedArticles[id];
                    kbarticle.Added = Utils.FixDbNull<DateTime>(data.Rows[0]["added"]);              
                    kbarticle.Altered = Utils.FixDbNull<DateTime>(data.Rows[0]["altered"]);              
                    kbarticle.AlteredBy = Utils.FixDbNull<int>(data.Rows[0]["alteredby"]); 
                    kbarticle.AttachementID = Utils.FixDbNull<int>(data.Rows[0]["attachementid"]);      
                    kbarticle.Category = cat;             
                    kbarticle.CreatedBy = Utils.FixDbNull<int>(data.Rows[0]["createdby"]); 
                    kbarticle.Type = Utils.FixDbNull<string>(data.Rows[0]["type"]);               
                    kbarticle.Message = Utils.FixDbNull<string>(data.Rows[0]["message"]);          
                    // The translation dictionaries are swapped in as new objects instead of being
                    // changed, so a reader holding the old dictionary still sees a complete set.
                    kbarticle.MessageTranslations = messageTranslations;
                    kbarticle.Name = Utils.FixDbNull<string>(data.Rows[0]["name"]);
                    kbarticle.NameTranslations = nameTranslations;
                    kbarticle.SortOrder = Utils.FixDbNull<int>(data.Rows[0]["sortorder"]);
                    }
                }
                else
                {
                    // CreateKBArticle runs queries, so it is called outside the lock. Only the
                    // insert is guarded.
                    kbarticle = CreateKBArticle(data.Rows[0]);
                    lock (cacheLock)
                    {
                        // The indexer overwrites instead of throwing, in case another thread added
                        // the same id after the ContainsKey check.
                        cachedArticles[id] = kbarticle;
                    }
                }                    
            }

            return kbarticle;
        }

        /// <summary>
        /// Iterates a cloned copy because UpdateKBArticle changes the live dictionary. Each id
        /// costs two or three queries.
        /// </summary>
        public static void UpdateAllKBArticles()
        {
            var articles = GetClonedCachedArticles();
            
            foreach (var search in articles.Keys)
            {
                UpdateKBArticle(search);
            }
        }

        /// <summary>
        /// Returns the live cache dictionary after removal, or null when no dictionary is cached.
        /// The database is not touched.
        /// </summary>
        public static Dictionary<int, Models.KBArticle> DeleteKBArticle(int id)
        {
            var cachedArticles = (Dictionary<int, Models.KBArticle>)CacheController.GetFromCache(Enums.CacheItem.KBArticle);

            if (cachedArticles != null && cachedArticles.ContainsKey(id))
            {
                lock (CacheController.GetFromCache(Enums.CacheItem.KBArticles_lock))
                {
                    cachedArticles.Remove(id);
                }
            }

            return cachedArticles;
        }

        /// <summary>
        /// Each src="cid:..." value is replaced with a URL. For example, for &lt;img
        /// src="cid:a@b"&gt;, srci is 5 and the nine-character marker puts the id at index 14. end
        /// is 17, the closing quote, so contentId is "a@b". The output keeps text[0..10), which is
        /// &lt;img src=", appends the URL and a quote, then continues from 18. Matching is
        /// case-sensitive and only double-quoted sources are found.
        /// </summary>
        public static string ParseInlineAttachments(int kbid, string text)
        {
            string result = "";
            string fileUid = "";
            int cur = 0;
            int end = 0;
            int srci;
            while ((srci = text.Substring(cur, text.Length - cur).IndexOf("src=\"cid:")) > -1)
            {
                srci = srci + cur;
                // If the id has no closing quote, IndexOf returns -1, so the computed length is
                // negative and Substring throws.
                end = text.Substring(srci + 9).IndexOf('\"') + srci + 9;
                string contentId = text.Substring(srci + 9, (end - srci) - 9);

                // Ids containing "@" are looked up as uploaded attachments by content id and
                // article id. Other ids are used as file names under the kbfiles path.
                if (contentId.Contains("@"))
                {//upload image
                    fileUid = "";
                    // When no attachment row matches, Rows[0] throws. The empty catch then leaves
                    // fileUid empty, so the URL carries an empty fileuid.
                    try
                    {
                        fileUid = DB.ExecuteDataset(@"select uid from htblfiles inner join htblknowledgebaseattachments on htblknowledgebaseattachments.fileid = htblfiles.fileid where htblknowledgebaseattachments.contentid = @p1 AND htblknowledgebaseattachments.kbid = @p2", true,
                            DB.NewDBParameter("@p1", contentId), DB.NewDBParameter("@p2", kbid)).Rows[0][0].ToString();
                    }
                    catch
                    {
                    }

                    // contentId, fileUid and kbid are concatenated into the URL without encoding.
                    result += text.Substring(cur, (srci + 5) - cur) + General.PathPrefix() + "Knowledgebase/KnowledgebasePageActions.aspx?action=getattachment&fileuid=" + fileUid + "&kbid=" + kbid + "\"";
                }
                else
                {//link from knowledge base file
                    result += text.Substring(cur, (srci + 5) - cur) + General.PathPrefix() + "Knowledgebase/kbfiles/" + contentId + "\"";
                }
                // Resumes the search just past the original closing quote, so that quote is not
                // copied twice.
                cur = end + 1;
            }
            // Copies everything after the last match, or the whole text when no cid: source was
            // found.
            result += text.Substring(cur, text.Length - cur);
            return result;
        }

        /// <summary>
        /// Reads from cloned articles, so building the string never holds the cache lock. Each
        /// article's string form is appended followed by a newline.
        /// </summary>
        public static void PrintCachedKBArticles()
        {
            var cachedArticles = GetClonedCachedArticles();
            StringBuilder sb = new StringBuilder();
            foreach (var article in cachedArticles.Values)
            {
                sb.Append(article + "\n");
            }
        }
    }
}
