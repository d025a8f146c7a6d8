/*
 * Loads news items and their per-language description and text translations from the database, and
 * keeps them in a shared cache dictionary held by CacheController. GetNews builds a fresh
 * id-to-News map straight from the tables. The cache accessors hand out either the live cached
 * dictionary or copies made by Clone. UpdateNews, UpdateAllNews and DeleteNews change the cached
 * dictionary in place, and they do so while holding the object cached under CacheItem.News_lock,
 * which is also held while cloning, so any other code touching the cache must take that same lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    public class NewsController
    {
        /// <summary>
        /// Returns all news rows, disabled ones included, ordered by the sort column.
        /// </summary>
        internal static DataTable LoadAllNews()
        {
            return DB.ExecuteDataset(@"SELECT htblnews.newsid, htblnews.type, htblnews.text, htblnews.enabled, htblnews.description, htblnews.sort
                                                FROM htblnews 
                                                ORDER BY sort", true);
        }

        /// <summary>
        /// Returns the translation rows for one news id, ordered by language; CreateNews and
        /// UpdateNews turn them into per-language maps.
        /// </summary>
        internal static DataTable LoadNewsTranslation(int id)
        {
            return DB.ExecuteDataset(
                @"SELECT [language] , description, text
                                FROM htblnewsLang
                                WHERE  newsid = @id
                                ORDER BY [language]", true,
                    DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Builds a News from one htblnews row plus a separate translation query for its id, so
        /// each call costs one more database round trip. A translation whose description or text is
        /// null or only whitespace is left out of that map, so a language can appear in one map and
        /// not the other. The maps are filled with Add, so two rows with the same language for one
        /// news id throw an ArgumentException.
        /// </summary>
        internal static News CreateNews(DataRow data)
        {
            Dictionary<Language, string> descriptions = new Dictionary<Language, string>();
            Dictionary<Language, string> texts = new Dictionary<Language, string>();
            foreach (DataRow row in LoadNewsTranslation(Utils.FixDbNull<int>(data["newsid"])).Rows)
            {
                if (row["description"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)row["description"]))
                {
                    descriptions.Add((Language) row["language"], (string) row["description"]);
                }
                if (row["text"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)row["text"]))
                {
                    texts.Add((Language)row["language"], (string)row["text"]);
                }
            }
            return new News(Utils.FixDbNull<int>(data["newsid"]),
                               Utils.FixDbNull<int>(data["type"]),
                               Utils.FixDbNull<string>(data["text"]),
                               Utils.FixDbNull<string>(data["description"]),
                               Utils.FixDbNull<bool>(data["enabled"]),
                               Utils.FixDbNull<int>(data["sort"]),
                               descriptions,
                               texts
                               );
        }

        /// <summary>
        /// Builds a new id-to-News map from every row without touching the cache; rows come ordered
        /// by sort, so for a repeated id the first, lowest-sort row wins.
        /// </summary>
        internal static Dictionary<int, News> GetNews()
        {
            DataTable newsTable = LoadAllNews();
            var fromDB = new Dictionary<int, News>();
            foreach (DataRow row in newsTable.Rows)
            {
                var mp = CreateNews(row);
                if (!fromDB.ContainsKey(mp.NewsID))
                {
                    fromDB.Add(mp.NewsID, mp);
                }
            }
            return fromDB;
        }

        /// <summary>
        /// Returns copies made by Clone rather than the cached objects, and an empty result when
        /// nothing is cached. The copies are ordered by Sort before the dictionary is rebuilt, so
        /// items with Sort 3, 1, 2 are inserted as 1, 2, 3.
        /// </summary>
        public static Dictionary<int, News> GetClonedCachedNews()
        {
            var cachedNewsByID = (Dictionary<int, News>)CacheController.GetFromCache(CacheItem.News);
            var cloned = new Dictionary<int, News>();
            
            if (cachedNewsByID != null)
            {
                // Holding the lock keeps UpdateNews and DeleteNews from changing the dictionary or
                // its items while it is enumerated.
                lock (CacheController.GetFromCache(CacheItem.News_lock))
                {
                    foreach (News cmp in cachedNewsByID.Values)
                    {
                        cloned.Add(cmp.NewsID, cmp.Clone());
                    }
                }
            }
            

            return cloned.OrderBy(x => x.Value.Sort).ToDictionary(row => row.Key, row => row.Value);
        }

        /// <summary>
        /// Returns the live cached dictionary itself, so a caller's changes go straight into the
        /// cache. When nothing is cached, the new empty dictionary is not stored, so additions made
        /// to it do not persist.
        /// </summary>
        public static Dictionary<int, News> GetCachedNews()
        {
            var cache = (Dictionary<int, News>)CacheController.GetFromCache(CacheItem.News);
            return cache ?? new Dictionary<int, News>();
        }

        /// <summary>
        /// Returns the cached instance itself, not a clone, or null when the id is not cached.
        /// </summary>
        public static News GetCachedNewsItem(int newsID)
        {
            Dictionary<int, News> currentCache = NewsController.GetCachedNews();
            if (currentCache.ContainsKey(newsID))
            {
                return currentCache[newsID];
            }
            return null;
        }

        /// <summary>
        /// Re-reads one news row and refreshes the cache from it. If the row is gone, null is
        /// returned and any cached entry stays. A cached item is updated field by field rather than
        /// replaced, so references held elsewhere see the new values; an uncached id is built with
        /// CreateNews and inserted.
        /// </summary>
        public static News UpdateNews(int id)
        {
            News result = null;
            var cache = GetCachedNews();

            DataTable data = DB.ExecuteDataset(@"SELECT htblnews.newsid, htblnews.type, htblnews.text, htblnews.enabled, htblnews.description, htblnews.sort
                                                FROM htblnews WHERE newsid = @p1", true, DB.NewDBParameter("@p1", id));

            if (data.Rows.Count > 0)
            {
                if (cache.ContainsKey(id))
                {
                    Dictionary<Language, string> descriptions = new Dictionary<Language, string>();
                    Dictionary<Language, string> texts = new Dictionary<Language, string>();
                    // Translations are loaded before the lock is taken, so this database round
                    // trip does not keep other cache users waiting.
                    foreach (DataRow row in LoadNewsTranslation(id).Rows)
                    {
                        if (row["description"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)row["description"]))
                        {
                            descriptions.Add((Language) row["language"], (string) row["description"]);
                        }
                        if (row["text"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)row["text"]))
                        {
                            texts.Add((Language) row["language"], (string) row["text"]);
                        }
                    }

                    lock (CacheController.GetFromCache(CacheItem.News_lock))
                    {
                        result = cache[id];
                        result.Description = Utils.FixDbNull<string>(data.Rows[0]["description"]);
                        result.DescriptionTranslations = descriptions;
                        result.Enabled = Utils.FixDbNull<bool>(data.Rows[0]["enabled"]);
                        result.Text = Utils.FixDbNull<string>(data.Rows[0]["text"]);
                        result.TextTranslations = texts;
                        result.Type = Utils.FixDbNull<int>(data.Rows[0]["type"]);
                        result.Sort = Utils.FixDbNull<int>(data.Rows[0]["sort"]);
                    }
                }
                else
                {
                    result = CreateNews(data.Rows[0]);
                    lock (CacheController.GetFromCache(CacheItem.News_lock))
                    {
                        cache[id] = result;
                    }
                }
            }
            return result;
        }

        public static void UpdateAllNews()
        {
            // Loops over the keys of a copy so UpdateNews can change the cache meanwhile; only ids
            // already cached are refreshed, so rows added to the table since are not picked up.
            foreach (var pid in GetClonedCachedNews().Keys)
            {
                UpdateNews(pid);
            }
        }

        /// <summary>
        /// Removes the id from the cache only, leaving the database row, and returns the live cache
        /// rather than a copy.
        /// </summary>
        public static Dictionary<int, News> DeleteNews(int id)
        {
            var cache = GetCachedNews();
            if (cache.ContainsKey(id))
            {
                lock (CacheController.GetFromCache(CacheItem.News_lock))
                {
                    cache.Remove(id);
                }
            }
            return cache;
        }

        public static void PrintCachedNews()
        {
            var sb = new System.Text.StringBuilder();
            foreach (var mp in GetClonedCachedNews().Values)
            {
                sb.Append(mp + "\n");
            }
        }
    }
}
