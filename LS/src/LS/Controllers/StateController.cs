/*
 * Loads states and their per-language names from htblticketstates and keeps the cached state
 * dictionary in step with the database. CreateState turns a row into a State after one translation
 * query for its ID, and GetStates builds the full dictionary keyed by ID. The dictionary is cached
 * under the TicketState key. Cloning it locks the TicketStates_lock cache object, and UpdateState
 * and DeleteState lock that object too, or the dictionary itself when no lock object is cached.
 * UpdateAllStates refreshes every cached ID through UpdateState.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
    public class StateController
    {
        #region Database Interaction

        internal static DataTable LoadAllStates()
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblticketstates.ticketstateid, htblticketstates.color, htblticketstates.description, htblticketstates.sortorder, 
                                                htblticketstates.[default], htblticketstates.trackaswork, htblticketstates.replacementid, htblticketstates.statename
                                                FROM htblticketstates 
                                                ORDER BY htblticketstates.sortorder ASC");
        }

        /// <summary>
        /// Returns one row per language stored for state id; CreateState and UpdateState turn the
        /// rows into nameTranslations.
        /// </summary>
        internal static DataTable LoadStateTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , statename
                                FROM htblticketstatesLang
                                WHERE  ticketstateid = @id
                                ORDER BY [language]", DB.NewDBParameter("@id", id));
        }

        #endregion Database Interaction

        #region Creation and Caching

        /// <summary>
        /// Builds a State from ticketstateid, statename, color, description, replacementid and
        /// default. Translation names that are null or blank are skipped, and a language that
        /// appears twice makes Dictionary.Add throw.
        /// </summary>
        internal static State CreateState(DataRow data)
        {
            Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
            foreach (DataRow t in LoadStateTranslation(Utils.FixDbNull<int>(data["ticketstateid"])).Rows)
            {
                if (t["statename"] != System.DBNull.Value && !string.IsNullOrWhiteSpace((string)t["statename"]))
                {
                    nameTranslations.Add((Language)t["language"], (string)t["statename"]);
                }
            }

            return new State(Utils.FixDbNull<int>(data["ticketstateid"]), Utils.FixDbNull<string>(data["statename"]), Utils.FixDbNull<string>(data["color"]), Utils.FixDbNull<string>(data["description"]),
                Utils.FixDbNull<int>(data["replacementid"]), Utils.FixDbNull<bool>(data["default"]), nameTranslations);
        }

        /// <summary>
        /// Keys states by StateID and keeps the first row for each ID; rows arrive ordered by
        /// sortorder.
        /// </summary>
        internal static Dictionary<int, State> GetStates()
        {
            DataTable data = LoadAllStates();
            Dictionary<int, State> priorities = new Dictionary<int, State>();

            foreach (DataRow row in data.Rows)
            {
                State priority = CreateState(row);
                if (!priorities.ContainsKey(priority.StateID))
                {
                    priorities.Add(priority.StateID, priority);
                }
            }
            return priorities;
        }

        #endregion Creation and Caching

        #region Cached States

        /// <summary>
        /// Copies each cached State while holding the TicketStates_lock object, so the copy is not
        /// taken in the middle of an UpdateState or DeleteState change under that same lock. A
        /// missing cache entry gives an empty result.
        /// </summary>
        public static Dictionary<int, State> GetClonedCachedStates()
        {
            Dictionary<int, State> states = (Dictionary<int, State>)CacheController.GetFromCache(CacheItem.TicketState);
            var clonedStates = new Dictionary<int, State>();

            if (states != null)
            {
                lock (CacheController.GetFromCache(CacheItem.TicketStates_lock))
                {
                    foreach (State d in states.Values)
                    {
                        clonedStates.Add(d.StateID, d.Clone());
                    }
                }
            }

            return clonedStates;
        }

        /// <summary>
        /// Returns whatever dictionary GetFromCache gives, or a new empty one, with no cloning or
        /// locking; UpdateState and DeleteState change the dictionary this returns.
        /// </summary>
        public static Dictionary<int, State> GetCachedStates()
        {
            return (Dictionary<int, State>)CacheController.GetFromCache(CacheItem.TicketState) ?? new Dictionary<int, State>();
        }

        public static State GetCachedState(int stateID)
        {
            var states = GetCachedStates();

            if (states.ContainsKey(stateID))
            {
                return states[stateID];
            }

            return null;
        }

        /// <summary>
        /// Refreshes one state from the database. A cached ID keeps its State object, which is
        /// updated in place with name, translations, color, description, default flag and
        /// replacement ID. An uncached ID gets a new State added. A missing row returns null and
        /// leaves the cache as it was.
        /// </summary>
        public static State UpdateState(int id)
        {
            State d = null;
            DataTable dare;
            var states = GetCachedStates();

            dare = DB.ExecuteDataset(@"SELECT DISTINCT htblticketstates.ticketstateid, htblticketstates.color, htblticketstates.description, htblticketstates.sortorder, 
                                                htblticketstates.[default], htblticketstates.trackaswork, htblticketstates.replacementid, htblticketstates.statename
                                                FROM htblticketstates WHERE ticketstateid = @p1", DB.NewDBParameter("@p1", id));
            if (dare.Rows.Count > 0)
            {
                if (states.ContainsKey(id))
                {
                    // Translations are loaded before the lock is taken, so the database round trip
                    // does not keep other callers of the lock waiting.
                    Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
                    foreach (DataRow t in LoadStateTranslation(id).Rows)
                    {
                        if (t["statename"] != System.DBNull.Value && !string.IsNullOrWhiteSpace((string)t["statename"]))
                        {
                            nameTranslations.Add((Language)t["language"], (string)t["statename"]);
                        }
                    }

                    // lock throws on a null object, so when no lock object is cached the
                    // dictionary itself is locked instead.
                    lock (CacheController.GetFromCache(CacheItem.TicketStates_lock) ?? states)
                    {
                        d = states[id];
                        d.NameTranslations = nameTranslations;
                        d.Name = Utils.FixDbNull<string>(dare.Rows[0]["statename"]);
                        d.Color = Utils.FixDbNull<string>(dare.Rows[0]["color"]);
                        d.Description = Utils.FixDbNull<string>(dare.Rows[0]["description"]);
                        d.IsDefault = Utils.FixDbNull<bool>(dare.Rows[0]["default"]);
                        d.ReplacementID = Utils.FixDbNull<int>(dare.Rows[0]["replacementid"]);
                    }
                }
                else
                {
                    d = CreateState(dare.Rows[0]);
                    lock (CacheController.GetFromCache(CacheItem.TicketStates_lock) ?? states)
                    {
                        states[id] = d;
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// Loops over a cloned key set, so UpdateState writing to the live dictionary does not
        /// affect the loop. States added to the database since caching are not picked up here.
        /// </summary>
        public static void UpdateAllStates()
        {
            var states = GetClonedCachedStates();
            foreach (var state in states.Keys)
            {
                UpdateState(state);
            }
        }

        /// <summary>
        /// Removes id under the same lock UpdateState uses and returns the dictionary; an unknown
        /// id changes nothing.
        /// </summary>
        public static Dictionary<int, State> DeleteState(int id)
        {
            var states = GetCachedStates();

            if (states.ContainsKey(id))
            {
                lock (CacheController.GetFromCache(CacheItem.TicketStates_lock) ?? states)
                {
                    states.Remove(id);
                }
            }
            return states;
        }

        public static void PrintCachedStates()
        {
            var states = GetClonedCachedStates();
            StringBuilder sb = new StringBuilder();
            foreach (State d in (states).Values)
            {
                sb.Append(d + "\n");
            }
        }

        #endregion Cached States
    }
}
