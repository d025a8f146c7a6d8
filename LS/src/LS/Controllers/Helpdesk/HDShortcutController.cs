/*
 * Loads keyboard shortcut definitions (code, key, effect) and per-language effect texts, and
 * maintains the copy that CacheController holds under CacheItem.HDShortcut. GetShortcuts builds
 * the full dictionary keyed by keyid through CreateShortcut, which runs one translation query per
 * shortcut. Callers read the live dictionary or clones made under the HDShortcuts_lock object.
 * UpdateHDShortcut and DeleteHDShortcut change the live dictionary, taking that lock for inserts
 * and removals.
 */
using LS.Enums;
using LS.Models;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace LS.Controllers.Helpdesk
{
    public class HDShortcutController
    {

        /// <summary>
        /// Ordered by keyid, the same column used as the dictionary key. The key column is
        /// bracketed because KEY is a reserved word in T-SQL.
        /// </summary>
        private static DataTable LoadAllShortcuts()
        {
            return DB.ExecuteDataset(@"SELECT htblshortcuts.keyid, htblshortcuts.code, htblshortcuts.[key], htblshortcuts.effect
                                            FROM htblshortcuts ORDER BY htblshortcuts.keyid", true);
        }

        /// <summary>
        /// Returns one effect text per language for the given keyid.
        /// </summary>
        internal static DataTable LoadEffectTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , effect
                                FROM htblshortcutsLang
                                WHERE  keyid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        static HDShortcut CreateShortcut(DataRow data)
        {
            #region load lang
            // Each shortcut row triggers its own translation query.
            DataTable dataTableLang = LoadEffectTranslation(Utils.FixDbNull<int>(data["keyid"]));
            Dictionary<Language, string> languageseffect = new Dictionary<Language, string>();

            foreach (DataRow item in dataTableLang.Rows)
            {
                // Null or whitespace effects are skipped, and a language listed twice makes
                // Dictionary.Add throw.
                if (item["effect"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["effect"])) { languageseffect.Add((Language)item["language"], (string)item["effect"]); } }
            }

            #endregion



            // code is read as an integer and key as a string; the effect column gives the base
            // text that sits next to the translation map.
            return new HDShortcut(Utils.FixDbNull<int>(data["keyid"]),
                                Utils.FixDbNull<int>(data["code"]),
                                 Utils.FixDbNull<string>(data["key"]),
                                Utils.FixDbNull<string>(data["effect"]),
                                languageseffect);
        }
        internal static Dictionary<int, HDShortcut> GetShortcuts()
        {
            DataTable dataTable = LoadAllShortcuts();
            Dictionary<int, HDShortcut> tmp = new Dictionary<int, HDShortcut>();

            foreach (DataRow data in dataTable.Rows)
            {
                HDShortcut shortcut = CreateShortcut(data);

                // Only the first row for a given keyid is kept.
                if (!tmp.ContainsKey(shortcut.ShortcutID))
                {
                    tmp.Add(shortcut.ShortcutID, shortcut);
                }
            }

            return tmp;
        }

        public static Dictionary<int, HDShortcut> GetClonedCachedShortcuts()
        {
            Dictionary<int, HDShortcut> HDShortcutCache = (Dictionary<int, HDShortcut>)CacheController.GetFromCache(CacheItem.HDShortcut);
            Dictionary<int, HDShortcut> clonedShortcuts = new Dictionary<int, HDShortcut>();
            if (HDShortcutCache != null)
            {
                // The lock keeps this enumeration from overlapping the insert and removal done
                // under the same object. The caller receives a new dictionary of Clone results,
                // which is empty when nothing is cached.
                lock (CacheController.GetFromCache(CacheItem.HDShortcuts_lock))
                {
                    foreach (HDShortcut shortcut in HDShortcutCache.Values)
                    {
                        clonedShortcuts.Add(shortcut.ShortcutID, shortcut.Clone());
                    }
                }
            }

            return clonedShortcuts;
        }

        public static Dictionary<int, HDShortcut> GetCachedShortcuts()
        {
            // Returns the live cached dictionary, or a new uncached empty one when the cache holds
            // nothing.
            return (Dictionary<int, HDShortcut>)CacheController.GetFromCache(CacheItem.HDShortcut) ?? new Dictionary<int, HDShortcut>();
        }

        public static HDShortcut GetCachedShortcut(int keyID)
        {
            // Reads the live dictionary, so the result is the cached instance itself, or null for
            // an unknown id.
            Dictionary<int, HDShortcut> cachedShortcuts = GetCachedShortcuts();

            if (cachedShortcuts.ContainsKey(keyID)) { return cachedShortcuts[keyID]; } else { return null; }
        }

        /// <summary>
        /// Re-reads one shortcut by keyid. If the row is missing, it returns null and leaves the
        /// cache as it was. A cached shortcut is updated in place, so every holder of that
        /// reference sees the change. An uncached one is built and inserted.
        /// </summary>
        public static HDShortcut UpdateHDShortcut(int id)
        {
            HDShortcut shortcut = null;
            DataTable dataTable;
            Dictionary<int, HDShortcut> cachedShortcut = GetCachedShortcuts();

            dataTable = DB.ExecuteDataset(@"SELECT htblshortcuts.keyid, htblshortcuts.code, htblshortcuts.[key], htblshortcuts.effect
                                            FROM htblshortcuts WHERE htblshortcuts.keyid = @p1", DB.NewDBParameter("@p1", id));
            if (dataTable.Rows.Count > 0)
            {
                if (cachedShortcut.ContainsKey(id))
                {

                    #region load lang
                    // Convert.ToInt32 on an int returns the value unchanged.
                    DataTable dataTableLang = LoadEffectTranslation(Convert.ToInt32(id));
                    Dictionary<Language, string> languageseffect = new Dictionary<Language, string>();


                    foreach (DataRow item in dataTableLang.Rows)
                    {
                        if (item["effect"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["effect"])) { languageseffect.Add((Language)item["language"], (string)item["effect"]); } }
                    }

                    #endregion

                    // Code, effect, key and the whole effect translation map are overwritten from
                    // the fresh rows, so languages deleted in the database disappear from the map.
                    shortcut = cachedShortcut[id];
                    shortcut.Code = Utils.FixDbNull<int>(dataTable.Rows[0]["code"]);
                    shortcut.Effect = Utils.FixDbNull<string>(dataTable.Rows[0]["effect"]);
                    shortcut.EffectTranslations = languageseffect;
                    shortcut.Key = Utils.FixDbNull<string>(dataTable.Rows[0]["key"]);
                }
                else
                {
                    shortcut = CreateShortcut(dataTable.Rows[0]);
                    // Inserting under the lock keeps the insert from overlapping
                    // GetClonedCachedShortcuts enumerating the same dictionary.
                    lock (CacheController.GetFromCache(CacheItem.HDShortcuts_lock))
                    {
                        cachedShortcut[id] = shortcut;
                    }
                }
            }

            return shortcut;
        }

        /// <summary>
        /// Reads the cache entry directly, without the empty-dictionary fallback used by
        /// GetCachedShortcuts, and removes the id under the shortcut lock. Returns the same
        /// dictionary.
        /// </summary>
        public static Dictionary<int, HDShortcut> DeleteHDShortcut(int id)
        {
            Dictionary<int, HDShortcut> cachedShortcuts = (Dictionary<int, HDShortcut>)CacheController.GetFromCache(CacheItem.HDShortcut);

            lock (CacheController.GetFromCache(CacheItem.HDShortcuts_lock))
            {
                if (cachedShortcuts.ContainsKey(id))
                {
                    cachedShortcuts.Remove(id);
                }
            }
            return cachedShortcuts;
        }

        public static void PrintCachedShortcuts()
        {
            StringBuilder sb = new StringBuilder();

            foreach (HDShortcut shortcut in HDShortcutController.GetClonedCachedShortcuts().Values)
            {
                sb.Append(shortcut + "\n");
            }
        }
    }
}
