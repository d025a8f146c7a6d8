/*
 * Loads knowledge base categories from the database, together with their team edit rights and
 * per-language names, and keeps a shared dictionary of category objects in the cache current.
 * GetKBCategories and GetKBCategory build fresh models through CreateKBCategory, while
 * UpdateKBCategory refreshes or adds one cached entry and DeleteKBCategory removes one. Cached
 * categories are shared objects: updates change them in place under the KBCategories_lock cache
 * item. Readers get either the live dictionary or independent clones sorted by sort order.
 * GetCachedKbCategory is the lookup the article controller uses to attach a category to each
 * article it builds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LS.Controllers
{
    /// <summary>
    /// Builds knowledge base categories with team rights and translations, and keeps the shared
    /// category cache in step with the database.
    /// </summary>
    public class KBCategoryController
    {
        /// <summary>
        /// The left join with COUNT(kbid) gives empty categories an amount of 0, not dropping them.
        /// </summary>
        internal static DataTable LoadAllKBCategories() 
        {
            // The GROUP BY lists every selected column except the count, so the query yields one
            // row per category with its article total in "amount".
            var data = DB.ExecuteDataset(@"SELECT htblknowledgebasecategories.categoryid, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, COUNT(htblknowledgebase.kbid) AS amount, htblknowledgebasecategories.name,
                                            htblknowledgebasecategories.useraccess FROM htblknowledgebasecategories 
                                            LEFT JOIN htblknowledgebase ON htblknowledgebasecategories.categoryid = htblknowledgebase.categoryid
                                            GROUP BY htblknowledgebasecategories.categoryid, htblknowledgebasecategories.name, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, htblknowledgebasecategories.useraccess
                                            ORDER BY htblknowledgebasecategories.sortorder", true);
      
            // Each row gets its own team table, at one extra query per category.
            data.Columns.Add("teams", typeof(DataTable));

            foreach (DataRow row in data.Rows)
            {
                // The whole team result is stored as a DataTable inside a single cell of the
                // category row.
                row["teams"] = DB.ExecuteDataset(@"SELECT teamid, editaccess FROM htblknowledgebasecategoriesteams WHERE categoryid = @p1", true, DB.NewDBParameter("@p1", row["categoryid"]));
            }

            return data;
        }

        /// <summary>
        /// Categories have only translated names, so this reads language and name but no message
        /// column.
        /// </summary>
        internal static DataTable LoadKBCategoryTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , name
                                FROM htblknowledgebasecategoriesLang
                                WHERE  categoryid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id",id));
        }

        /// <summary>
        /// Expects a row with categoryid, name, sortorder, amount, color and useraccess, which the
        /// load queries in this class provide. Each call costs two more queries, one for teams and
        /// one for translations.
        /// </summary>
        internal static Models.KBCategory CreateKBCategory(DataRow data)
        {
            //teams
            Dictionary<int, bool> teams = new Dictionary<int,bool>();
            // CreateKBCategory queries the teams again itself, so the "teams" column filled by
            // LoadAllKBCategories is not read here.
            DataTable teamsTable = DB.ExecuteDataset(@"SELECT teamid, editaccess FROM htblknowledgebasecategoriesteams WHERE categoryid = @p1", DB.NewDBParameter("@p1", Utils.FixDbNull<int>(data["categoryid"])));
            // Maps team id to whether that team may edit. For example, a row with teamid 4 and
            // editaccess "True" gives teams[4] = true.
            foreach (DataRow row in teamsTable.Rows)
            {
                // Any editaccess text that bool.Parse cannot read throws. A repeated team id also
                // throws.
                teams.Add(int.Parse(row["teamid"].ToString()), bool.Parse(row["editaccess"].ToString()));
            }

            //translation data
            Dictionary<Enums.Language, string> nameTranslations = new Dictionary<Enums.Language, string>();

            var translations = LoadKBCategoryTranslation(Utils.FixDbNull<int>(data["categoryid"]));

            foreach (DataRow row in translations.Rows)
            {
                // A null or blank name leaves that language out of the map instead of mapping it
                // to an empty string.
                if (row["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["name"]))
                {
                    nameTranslations.Add((Enums.Language)row["language"], (String)row["name"]);
                }
            }

            // Arguments in order: id, name, sort order, article count, color, user access flag,
            // name translations, team rights.
            return new Models.KBCategory(Utils.FixDbNull<int>(data["categoryid"]), Utils.FixDbNull<string>(data["name"]), Utils.FixDbNull<int>(data["sortorder"]), Utils.FixDbNull<int>(data["amount"]), Utils.FixDbNull<string>(data["color"]), Utils.FixDbNull<bool>(data["useraccess"]), nameTranslations, teams );
        }

        /// <summary>
        /// Builds a new, uncached set keyed by category id, in the sort order of the load query.
        /// Nothing here reads or writes the cache.
        /// </summary>
        internal static Dictionary<int, Models.KBCategory> GetKBCategories()
        {
            var data = LoadAllKBCategories();
            Dictionary<int, Models.KBCategory> categories = new Dictionary<int, Models.KBCategory>();
            foreach (DataRow row in data.Rows)
            {
                Models.KBCategory newItem = CreateKBCategory(row);
                // Because the load query groups by categoryid, ids should not repeat. If one did,
                // the first row would be kept.
                if(!categories.ContainsKey(newItem.KBCatergoryID))
                {
                   categories.Add(newItem.KBCatergoryID, newItem);
                }                
            }
            return categories;
        }

        /// <summary>
        /// Returns null unless exactly one row matches. The result is not added to the cache.
        /// </summary>
        internal static Models.KBCategory GetKBCategory(int id)
        {
        
            // The WHERE on categoryid together with the GROUP BY gives one row for an existing id
            // and none for a missing one.
            var data = DB.ExecuteDataset(@"SELECT htblknowledgebasecategories.categoryid, htblknowledgebasecategories.name, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, COUNT(htblknowledgebase.kbid) AS amount, htblknowledgebasecategories.useraccess
                                    FROM htblknowledgebasecategories  
                                    LEFT OUTER JOIN htblknowledgebase ON htblknowledgebasecategories.categoryid = htblknowledgebase.categoryid
                                    WHERE htblknowledgebasecategories.categoryid = @id
                                    GROUP BY htblknowledgebasecategories.categoryid, htblknowledgebasecategories.name, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, htblknowledgebasecategories.useraccess", true, DB.NewDBParameter("@id", id));

            if (data.Rows.Count == 1)
            {
                return CreateKBCategory(data.Rows[0]); 
            }

            return null;
        }

        /// <summary>
        /// Clones are taken under the category lock and then returned ordered by SortOrder. That
        /// order relies on Dictionary keeping insertion order when no removals have occurred.
        /// </summary>
        public static Dictionary<int, Models.KBCategory> GetClonedCachedKbCategories()
        {
            // This is the live cache. It is null when nothing has been cached yet, and then the
            // result is empty.
            var cachedCategories = (Dictionary<int, Models.KBCategory>)CacheController.GetFromCache(Enums.CacheItem.KBCategory);
            Dictionary<int, Models.KBCategory> categories = new Dictionary<int, Models.KBCategory>();

            if (cachedCategories != null)
            {
                // The lock object is itself a cache item. It must be present whenever categories
                // are cached, because lock on null throws.
                lock (CacheController.GetFromCache(Enums.CacheItem.KBCategories_lock))
                {
                    foreach (var category in cachedCategories.Values)
                    {
                        categories.Add(category.KBCatergoryID, category.Clone());
                    }
                }
            }
            
            // For example, ids 10, 11 and 12 with sort orders 3, 1 and 2 come back in the order
            // 11, 12, 10. The keys remain the category ids.
            return categories.OrderBy(x => x.Value.SortOrder).ToDictionary(row => row.Key, row => row.Value);
           
        }

        public static Dictionary<int, Models.KBCategory> GetCachedKbCategories()
        {
            // As with articles, the fallback dictionary is not stored in the cache, so anything
            // written to it is lost.
            return (Dictionary<int, Models.KBCategory>)CacheController.GetFromCache(Enums.CacheItem.KBCategory) ?? new Dictionary<int,Models.KBCategory>();
        }

        /// <summary>
        /// Returns the shared cached instance, not a copy. It returns null when the id is not
        /// cached or nothing is cached.
        /// </summary>
        public static Models.KBCategory GetCachedKbCategory(int categoryID)
        {
            var cachedCategories = GetCachedKbCategories();

            if(cachedCategories.ContainsKey(categoryID))
            {
                return cachedCategories[categoryID];
            }

            return null;
        }

        /// <summary>
        /// When the cached instance exists, it is changed in place so that articles holding the
        /// same category object see the update. When it does not, it is added to the live cache, or
        /// lost if no cache exists yet.
        /// </summary>
        public static Models.KBCategory UpdateKBCategory(int id)
        {
            Models.KBCategory cat = null;

            // Same query as LoadAllKBCategories, narrowed to one id and without the per-row team
            // table.
            DataTable data = DB.ExecuteDataset(@"SELECT htblknowledgebasecategories.categoryid, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, COUNT(htblknowledgebase.kbid) AS amount, htblknowledgebasecategories.name,
                                            htblknowledgebasecategories.useraccess FROM htblknowledgebasecategories 
                                            LEFT JOIN htblknowledgebase ON htblknowledgebasecategories.categoryid = htblknowledgebase.categoryid
                                            WHERE htblknowledgebasecategories.categoryid = @p1
                                            GROUP BY htblknowledgebasecategories.categoryid, htblknowledgebasecategories.name, htblknowledgebasecategories.sortorder, htblknowledgebasecategories.color, htblknowledgebasecategories.useraccess",
                                            DB.NewDBParameter("@p1", id));
            

            // ContainsKey below reads the live dictionary outside the lock. Only the writes are
            // locked.
            var cachedCategories = GetCachedKbCategories();

            // When the category no longer exists in the database, the cache is left as it is and
            // null is returned, so a stale entry stays cached.
            if (data.Rows.Count > 0)
            {
                if (cachedCategories.ContainsKey(id))
                {
                    // Teams and translations are queried before the lock is taken, so no database
                    // round trip happens while the lock is held.
                    Dictionary<int, bool> teams = new Dictionary<int, bool>();
                    DataTable teamsTable = DB.ExecuteDataset(@"SELECT teamid, editaccess FROM htblknowledgebasecategoriesteams WHERE categoryid = @p1", DB.NewDBParameter("@p1", id));
                    foreach (DataRow row in teamsTable.Rows)
                    {
                        // Parsing follows the same rules as CreateKBCategory, so bad editaccess
                        // text or a repeated team id throws before anything in the cache changes.
                        teams.Add(int.Parse(row["teamid"].ToString()), bool.Parse(row["editaccess"].ToString()));
                    }


                    Dictionary<Enums.Language, string> nameTranslations = new Dictionary<Enums.Language, string>();

                    var translations = LoadKBCategoryTranslation(id);

                    foreach (DataRow row in translations.Rows)
                    {
                        if (row["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((String)row["name"]))
                        {
                            nameTranslations.Add((Enums.Language)row["language"], (String)row["name"]);
                        }
                    }

                    lock (CacheController.GetFromCache(Enums.CacheItem.KBCategories_lock))
                    {
                        // Fields are set one at a time on the shared object. Readers that do not
                        // take this lock can see a mix of old and new values.
                        cat = cachedCategories[id];
                        // ArticleCount counts every article row that points at the category, with no
                        // access filtering.
                        cat.ArticleCount = Utils.FixDbNull<int>(data.Rows[0]["amount"]);
                        cat.Color = Utils.FixDbNull<string>(data.Rows[0]["color"]);
                        cat.Name = Utils.FixDbNull<string>(data.Rows[0]["name"]);
                        // The translation and team maps are replaced with new dictionaries, not
                        // cleared. Code still holding the old map keeps the old contents.
                        cat.NameTranslations = nameTranslations;
                        cat.SortOrder = Utils.FixDbNull<int>(data.Rows[0]["sortorder"]);
                        cat.TeamAccess = teams;
                        cat.UserAccess = Utils.FixDbNull<bool>(data.Rows[0]["useraccess"]);
                    }
                }
                else
                {
                    // CreateKBCategory runs its own team and translation queries outside the lock.
                    cat = CreateKBCategory(data.Rows[0]);
                    lock (CacheController.GetFromCache(Enums.CacheItem.KBCategories_lock))
                    {
                        // Assigning through the indexer adds the entry, or overwrites it if
                        // another caller inserted the same id in the meantime.
                        cachedCategories[id] = cat;
                    }
                }
            }

            return cat;
        }

        /// <summary>
        /// Iterates over a cloned key set because UpdateKBCategory may write to the live
        /// dictionary.
        /// </summary>
        public static void UpdateAllKBCategories()
        {
            // The clones come back ordered by SortOrder, so the refreshes run in that order.
            var categories = GetClonedCachedKbCategories();

            foreach (var category in categories.Keys)
            {
                // Categories removed from the database stay cached, because UpdateKBCategory
                // changes nothing when no row is found.
                UpdateKBCategory(category);
            }
        }

        /// <summary>
        /// Removes the category from the live cache only. Cached articles still keep their
        /// reference to it.
        /// </summary>
        public static Dictionary<int, Models.KBCategory> DeleteKBCategory(int id)
        {
            // Unlike the article delete, this uses the empty fallback. When nothing is cached, it
            // removes from a throwaway dictionary and returns an empty one rather than null.
            var cachedCategories = GetCachedKbCategories();

            // The existence check and the removal both happen inside the lock, so no other locked
            // writer can act between them.
            lock (CacheController.GetFromCache(Enums.CacheItem.KBCategories_lock))
            {
                if (cachedCategories.ContainsKey(id))
                {
                    cachedCategories.Remove(id);
                }
            }

            return cachedCategories;
        }

        public static void PrintCachedKBCategories()
        {
            // Reads clones, so the shared lock is held only while copying and not while the text
            // is built.
            var cachedCategories = GetClonedCachedKbCategories();
            StringBuilder sb = new StringBuilder();
            foreach (var category in cachedCategories.Values)
            {
                sb.Append(category + "\n");
            }
        }
    }
}
