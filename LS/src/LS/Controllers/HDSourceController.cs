/*
 * Loads help-desk sources (name, icon, description) with their per-language names and
 * descriptions, and maintains the copy that CacheController holds under CacheItem.HDSource.
 * GetSources builds the full id-keyed dictionary through CreateSource, which runs one translation
 * query per source. Readers get either the live dictionary or clones made under the HDSource_lock
 * object. UpdateHDSource and DeleteHDSource change the live dictionary and take that same lock
 * when inserting or removing entries.
 */
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LS.Controllers
{
    public class HDSourceController
    {

        /// <summary>
        /// Sorted by name, so when two rows share a sourceid, GetSources keeps the one whose name
        /// sorts first.
        /// </summary>
        internal static DataTable LoadAllSources()
        {
            return DB.ExecuteDataset(@"SELECT * FROM htblsource ORDER BY name ASC", true);
        }

        /// <summary>
        /// Returns language, name and description for each language row of one source.
        /// </summary>
        internal static DataTable LoadSourceTranslations(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , name, description
                                FROM htblsourcelang
                                WHERE  sourceid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        internal static HDSource CreateSource(DataRow data)
        {
            #region load lang
            // Costs one extra query per source row, on top of the query that produced the row.
            DataTable dataTableLang = LoadSourceTranslations(Utils.FixDbNull<int>(data["sourceid"]));
            Dictionary<Language, string> languagesName = new Dictionary<Language, string>();
            Dictionary<Language, string> languagesDescription = new Dictionary<Language, string>();

            // Name and description are checked separately, so a language with only a usable name
            // appears in languagesName but not in languagesDescription. Null or whitespace values
            // are skipped, and a repeated language makes Dictionary.Add throw.
            foreach (DataRow item in dataTableLang.Rows)
            {
                if (item["name"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["name"])) { languagesName.Add((Language)item["language"], (string)item["name"]); } }
                if (item["description"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["description"])) { languagesDescription.Add((Language)item["language"], (string)item["description"]); } }
            }

            #endregion



            // Arguments follow the constructor's order: id, name, icon, description, then the name
            // and description translation maps.
            return new HDSource(Utils.FixDbNull<int>(data["sourceid"]),
                                Utils.FixDbNull<string>(data["name"]),
                                Utils.FixDbNull<string>(data["icon"]),
                                Utils.FixDbNull<string>(data["description"]),
                                languagesName,
                                languagesDescription);
        }
        internal static Dictionary<int, HDSource> GetSources()
        {
            DataTable dataTable = LoadAllSources();
            Dictionary<int, HDSource> tmp = new Dictionary<int, HDSource>();

            foreach (DataRow data in dataTable.Rows)
            {
                HDSource source = CreateSource(data);

                // The first row seen for an id wins; later duplicates are built and then
                // discarded.
                if (!tmp.ContainsKey(source.SourceID))
                {
                    tmp.Add(source.SourceID, source);
                }
            }

            return tmp;
        }

        public static Dictionary<int, HDSource> GetClonedCachedSources()
        {
            Dictionary<int, HDSource> HDSourceCache = (Dictionary<int, HDSource>)CacheController.GetFromCache(CacheItem.HDSource);
            Dictionary<int, HDSource> clonedSources = new Dictionary<int, HDSource>();
            if (HDSourceCache != null)
            {
                // Cloning under the shared lock keeps it from running while UpdateHDSource or
                // DeleteHDSource changes the dictionary under the same lock. The result is a new
                // dictionary, empty when nothing is cached.
                lock (CacheController.GetFromCache(CacheItem.HDSource_lock))
                {
                    foreach (HDSource source in HDSourceCache.Values)
                    {
                        clonedSources.Add(source.SourceID, source.Clone());
                    }
                }
            }

            return clonedSources;
        }

        public static Dictionary<int, HDSource> GetCachedSources()
        {
            // Hands back the live cached dictionary rather than a copy. When nothing is cached, it
            // returns a new empty dictionary that is not stored in the cache.
            return (Dictionary<int, HDSource>)CacheController.GetFromCache(CacheItem.HDSource) ?? new Dictionary<int, HDSource>();
        }

        public static HDSource GetCachedSource(int sourceID)
        {
            // Unlike the report lookup, this reads the live dictionary, so the returned source is
            // the cached instance itself and changes to it affect the cache. Returns null for an
            // unknown id.
            Dictionary<int, HDSource> cachedSources = GetCachedSources();

            if (cachedSources.ContainsKey(sourceID)) { return cachedSources[sourceID]; } else { return null; }
        }

        /// <summary>
        /// Re-reads one source by id. If the database has no row, it returns null and the cache is
        /// untouched. If the source is cached, it is updated in place. Otherwise a new source is
        /// built and inserted.
        /// </summary>
        public static HDSource UpdateHDSource(int id)
        {
            HDSource source = null;
            DataTable dataTable;
            Dictionary<int, HDSource> cachedSources = GetCachedSources();

            dataTable = DB.ExecuteDataset(@"SELECT * FROM htblsource WHERE sourceid = @p1", DB.NewDBParameter("@p1", id));
            if (dataTable.Rows.Count > 0)
            {
                if (cachedSources.ContainsKey(id))
                {

                    #region load lang
                    DataTable dataTableLang = LoadSourceTranslations(id);
                    Dictionary<Language, string> languagesName = new Dictionary<Language, string>();
                    Dictionary<Language, string> languagesDescription = new Dictionary<Language, string>();


                    foreach (DataRow item in dataTableLang.Rows)
                    {
                        if (item["name"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["name"])) { languagesName.Add((Language)item["language"], (string)item["name"]); } }
                        if (item["description"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["description"])) { languagesDescription.Add((Language)item["language"], (string)item["description"]); } }

                    }

                    #endregion

                    // Updating the existing object keeps references held elsewhere current. Both
                    // translation maps are replaced wholesale, so languages removed in the
                    // database disappear here too.
                    source = cachedSources[id];
                    source.Description = Utils.FixDbNull<string>(dataTable.Rows[0]["description"]);
                    source.Icon = Utils.FixDbNull<string>(dataTable.Rows[0]["icon"]);
                    source.Name = Utils.FixDbNull<string>(dataTable.Rows[0]["name"]);
                    source.DescriptionTranslations = languagesDescription;
                    source.NameTranslations = languagesName;


                }
                else
                {
                    source = CreateSource(dataTable.Rows[0]);
                    // The insert runs under the lock so it cannot happen while
                    // GetClonedCachedSources is enumerating the same dictionary, which would make
                    // that enumeration throw.
                    lock (CacheController.GetFromCache(CacheItem.HDSource_lock))
                    {
                        cachedSources[id] = source;
                    }
                }
            }

            return source;
        }

        /// <summary>
        /// Uses GetCachedSources, so with nothing cached it works on and returns a new empty
        /// dictionary. Removing an unknown id does nothing.
        /// </summary>
        public static Dictionary<int, HDSource> DeleteHDSource(int id)
        {
            Dictionary<int, HDSource> cachedSources = GetCachedSources();

            lock (CacheController.GetFromCache(CacheItem.HDSource_lock))
            {
                if (cachedSources.ContainsKey(id))
                {
                    cachedSources.Remove(id);
                }
            }
            return cachedSources;
        }

        public static void PrintCachedShortcuts()
        {
            StringBuilder sb = new StringBuilder();

            foreach (HDSource source in HDSourceController.GetClonedCachedSources().Values)
            {
                sb.Append(source + "\n");
            }
        }
    }
}
