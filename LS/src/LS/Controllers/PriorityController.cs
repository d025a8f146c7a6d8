/*
 * Loads priorities and their per-language names from the database and keeps the cached priority
 * dictionary in step with it. CreatePriority turns each htblpriorities row into a Priority,
 * running one extra translation query per row, and GetPriorities collects the results by ID. The
 * cached dictionary is read through CacheController under the Priority key, and the cloning copy
 * holds the Priorities_lock object while it reads. UpdatePriority re-reads one row and either
 * edits the cached object in place or adds a new one, and UpdateAllPriorities repeats this for
 * every ID in a clone of the cache.
 */
using LS.Enums;
using LS.Models;
using System.Collections.Generic;
using System.Data;
using System.Text;

namespace LS.Controllers
{
    public class PriorityController
    {
        #region Database Interaction

        internal static DataTable LoadAllPriorities()
        {
            // Includes the name column, so its rows can go straight into CreatePriority; the
            // sortorder ordering decides which row GetPriorities keeps when an ID repeats.
            return DB.ExecuteDataset(@"SELECT htblpriorities.priority, htblpriorities.color, htblpriorities.sortorder, htblpriorities.name
                        FROM htblpriorities 
                        ORDER BY sortorder");
        }

        internal static DataTable LoadPriorityTranslation(int id)
        {
            // Returns one row per language stored for priority id; CreatePriority and
            // UpdatePriority turn the rows into the nameTranslations dictionary.
            return DB.ExecuteDataset(@"SELECT [language] , name
                                FROM htblprioritiesLang
                                WHERE  priority = @id
                                ORDER BY [language]", DB.NewDBParameter("@id", id));
        }

        internal static DataTable LoadPriorityByID(int id)
        {
            return DB.ExecuteDataset(@"SELECT htblpriorities.priority, htblpriorities.color, htblpriorities.sortorder
                        FROM htblpriorities 
                        WHERE htblpriorities.priority = @priorityID
                        ORDER BY sortorder",
                                     DB.NewDBParameter("@priorityID", id));
        }

        #endregion Database Interaction

        /// <summary>
        /// Builds a Priority from a row with priority, name, color and sortorder columns, querying
        /// that ID's translations first. Translation rows whose name is null, empty or whitespace
        /// are skipped, and a language that appears twice makes Dictionary.Add throw.
        /// </summary>
        internal static Priority CreatePriority(DataRow data)
        {
            Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
            foreach (DataRow t in LoadPriorityTranslation(Utils.FixDbNull<int>(data["priority"])).Rows)
            {
                if (t["name"] != System.DBNull.Value && !string.IsNullOrWhiteSpace((string)t["name"]))
                {
                    nameTranslations.Add((Language)t["language"], (string)t["name"]);
                }
            }

            return new Priority(Utils.FixDbNull<int>(data["priority"]), Utils.FixDbNull<string>(data["name"]), Utils.FixDbNull<string>(data["color"]),
                                Utils.FixDbNull<int>(data["sortorder"]), nameTranslations);
        }

        internal static Dictionary<int, Priority> GetAllPriorities()
        {
            return GetPriorities(LoadAllPriorities());
        }

        /// <summary>
        /// Returns null when no row matches id; otherwise returns the Priority built from the first
        /// row.
        /// </summary>
        internal static Priority GetPriorityByID(int id)
        {
            DataTable dare = LoadPriorityByID(id);
            Priority d = null;
            if (dare.Rows.Count > 0)
            {
                d = CreatePriority(dare.Rows[0]);
            }

            return d;
        }

        /// <summary>
        /// Keys priorities by PriorityID. When two rows share an ID, the first row in table order
        /// is kept and later ones are dropped, though each still costs a translation query inside
        /// CreatePriority.
        /// </summary>
        internal static Dictionary<int, Priority> GetPriorities(DataTable data)
        {
            Dictionary<int, Priority> priorities = new Dictionary<int, Priority>();

            foreach (DataRow row in data.Rows)
            {
                Priority priority = CreatePriority(row);
                if (!priorities.ContainsKey(priority.PriorityID))
                {
                    priorities.Add(priority.PriorityID, priority);
                }
            }
            return priorities;
        }

        #region Cached Priorities

        /// <summary>
        /// Returns independent copies, so callers can change them without touching the cache; an
        /// absent cache entry gives an empty dictionary. The copy is taken while holding the
        /// Priorities_lock object, so code that takes the same lock cannot change the dictionary
        /// during the enumeration.
        /// </summary>
        public static Dictionary<int, Priority> GetClonedCachedPriorities()
        {
            Dictionary<int, Priority> priorities = (Dictionary<int, Priority>)CacheController.GetFromCache(CacheItem.Priority);
            var clonedPriorities = new Dictionary<int, Priority>();

            if (priorities != null)
            {
                lock (CacheController.GetFromCache(CacheItem.Priorities_lock))
                {
                    foreach (Priority d in priorities.Values)
                    {
                        clonedPriorities.Add(d.PriorityID, d.Clone());
                    }
                }
            }

            return clonedPriorities;
        }

        /// <summary>
        /// Unlike GetClonedCachedPriorities, returns whatever dictionary GetFromCache gives, or a
        /// new empty one, with no cloning or locking.
        /// </summary>
        public static Dictionary<int, Priority> GetCachedPriorities()
        {
            return (Dictionary<int, Priority>)CacheController.GetFromCache(CacheItem.Priority) ?? new Dictionary<int, Priority>();
        }

        public static Priority GetCachedPriority(int priorityID)
        {
            var priorities = GetCachedPriorities();

            if (priorities.ContainsKey(priorityID))
            {
                return priorities[priorityID];
            }

            return null;
        }

        /// <summary>
        /// Re-reads priority id from the database into the cache. A cached ID keeps its Priority
        /// object and has its color, name, translations and sort order overwritten, so references
        /// held elsewhere see the new values. An uncached ID gets a new object added. If the row no
        /// longer exists, the method returns null and leaves the cache unchanged.
        /// </summary>
        public static Priority UpdatePriority(int id)
        {
            Priority d = null;
            DataTable dare;

            var priorities = (Dictionary<int, Priority>)CacheController.GetFromCache(CacheItem.Priority);

            dare = DB.ExecuteDataset(@"SELECT htblpriorities.priority, htblpriorities.color, htblpriorities.sortorder, htblpriorities.name
                                                FROM htblpriorities WHERE priority = @p1", DB.NewDBParameter("@p1", id));

            if (dare.Rows.Count > 0)
            {
                if (priorities.ContainsKey(id))
                {
                    // Uses the same filtering as CreatePriority, so blank names are left out.
                    Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
                    foreach (DataRow t in LoadPriorityTranslation(id).Rows)
                    {
                        if (t["name"] != System.DBNull.Value && !string.IsNullOrWhiteSpace((string)t["name"]))
                        {
                            nameTranslations.Add((Language)t["language"], (string)t["name"]);
                        }
                    }

                    d = priorities[id];
                    d.Color = Utils.FixDbNull<string>(dare.Rows[0]["color"]);
                    d.Name = Utils.FixDbNull<string>(dare.Rows[0]["name"]);
                    d.NameTranslations = nameTranslations;
                    d.SortOrder = Utils.FixDbNull<int>(dare.Rows[0]["sortorder"]);
                }
                else
                {
                    d = CreatePriority(dare.Rows[0]);
                    priorities[id] = d;
                }
            }

            return d;
        }

        /// <summary>
        /// Loops over the keys of a clone, so UpdatePriority writing to the live dictionary cannot
        /// disturb the loop. Only IDs that are already cached get refreshed; new database rows are
        /// not picked up here.
        /// </summary>
        public static void UpdateAllPriorities()
        {
            var priorities = GetClonedCachedPriorities();
            foreach (var priority in priorities.Keys)
            {
                UpdatePriority(priority);
            }
        }

        /// <summary>
        /// Removes id from the cached dictionary and returns that dictionary; an unknown id is
        /// ignored. When nothing is cached, the removal acts on a new empty dictionary.
        /// </summary>
        public static Dictionary<int, Priority> DeletePriority(int id)
        {
            var priorities = GetCachedPriorities();

            if (priorities.ContainsKey(id))
            {
                priorities.Remove(id);
            }
            return priorities;
        }

        public static void PrintCachedPriorities()
        {
            var priorities = GetClonedCachedPriorities();
            StringBuilder sb = new StringBuilder();
            foreach (Priority d in priorities.Values)
            {
                sb.Append(d + "\n");
            }
        }

        #endregion Cached Priorities
    }
}
