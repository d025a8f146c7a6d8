/*
 * Loads event types and their per-language names from htblscheduletypes and htblscheduletypesLang,
 * and maintains the shared dictionary of them held by CacheController. GetEventTypes builds a
 * fresh dictionary from the database with one translation query per type, while the getters read
 * the cached dictionary and UpdateEventType and DeleteEventType change it after the database has
 * changed. Adding, removing and copying entries happen while holding the object stored as
 * CacheItem.Eventtypes_lock, whereas updates to an already cached type edit that object in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using LS.Enums;
using System.Timers;
using System.Data.SqlServerCe;
using LS.Models;

namespace LS.Controllers
{
    public class EventTypeController
    {
        internal static DataTable LoadAllEventTypes()
        {
            return DB.ExecuteDataset(
                @"SELECT htblscheduletypes.typeid, htblscheduletypes.color, htblscheduletypes.agentavailable, htblscheduletypes.[default], htblscheduletypes.name
                                            FROM htblscheduletypes 
                                            ORDER BY name", true);
        }

        internal static DataTable LoadEventTypeTranslation(int id)
        {
            return DB.ExecuteDataset(
                @"SELECT [language] , name
                                FROM htblscheduletypesLang
                                WHERE  typeid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Builds an EventType from a type row plus a separate translation query; NULL or blank
        /// names are left out, so that language simply has no entry, and a second non-blank name
        /// for the same language would make Dictionary.Add throw.
        /// </summary>
        internal static EventType CreateEventType(DataRow data)
        {
            Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
            foreach (DataRow translation in LoadEventTypeTranslation(Utils.FixDbNull<int>(data["typeid"])).Rows)
            {
                if (translation["name"] != DBNull.Value && !string.IsNullOrWhiteSpace((string)translation["name"]))
                    nameTranslations.Add((Language)translation["language"], (string)translation["name"]);
            }

            return new EventType(
                Utils.FixDbNull<int>(data["typeid"]),
                Utils.FixDbNull<string>(data["name"]),
                Utils.FixDbNull<bool>(data["agentavailable"]),
                Utils.FixDbNull<bool>(data["default"]),
                Utils.FixDbNull<string>(data["color"]),
                nameTranslations);
        }

        /// <summary>
        /// Reads all types, ordered by name, into a new dictionary; a repeated typeid keeps its
        /// first row. Nothing is put into the cache here.
        /// </summary>
        internal static Dictionary<int, EventType> GetEventTypes()
        {
            DataTable eventTypeTable = LoadAllEventTypes();
            Dictionary<int, EventType> eventTypes = new Dictionary<int, EventType>();
            foreach (DataRow data in eventTypeTable.Rows)
            {
                EventType eventType = CreateEventType(data);
                if (!eventTypes.ContainsKey(eventType.EventTypeID))
                    eventTypes.Add(eventType.EventTypeID, eventType);
            }
            return eventTypes;
        }

        /// <summary>
        /// Returns a new dictionary of clones built while holding the cache lock, or an empty one
        /// when nothing is cached.
        /// </summary>
        public static Dictionary<int, EventType> GetClonedCachedEventTypes()
        {
            Dictionary<int, EventType> eventTypes = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);
            Dictionary<int, EventType> clonedEventTypes = new Dictionary<int, EventType>();
            if (eventTypes != null)
            {
                lock (CacheController.GetFromCache(CacheItem.Eventtypes_lock))
                {
                    foreach (EventType eventType in eventTypes.Values)
                    {
                        clonedEventTypes.Add(eventType.EventTypeID, eventType.Clone());
                    }
                }
            }
            return clonedEventTypes;
        }

        /// <summary>
        /// Fetch the cached event types
        /// </summary>
        public static Dictionary<int, EventType> GetCachedEventTypes()
        {
            // The result is the cached dictionary itself, not a copy; the empty fallback is not
            // stored in the cache.
            return (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType) ?? new Dictionary<int, EventType>();
        }

        /// <summary>
        /// Unknown IDs give null instead of an exception.
        /// </summary>
        public static EventType GetCachedEventType(int eventTypeID)
        {
            Dictionary<int, EventType> eventTypes = GetCachedEventTypes();
            if (eventTypes.ContainsKey(eventTypeID))
                return eventTypes[eventTypeID];
            else
                return null;
        }

        /// <summary>
        /// Re-reads one type and applies it to the cache: a cached type has its name, color, flags
        /// and translations overwritten on the same object, an uncached one is built with
        /// CreateEventType and added under the lock. Returns null when the row no longer exists,
        /// leaving the cache as it was.
        /// </summary>
        public static EventType UpdateEventType(int id)
        {
            EventType eventType = null;
            Dictionary<int, EventType> eventTypes = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);
            
            DataTable etTable = DB.ExecuteDataset(
                @"SELECT htblscheduletypes.typeid, htblscheduletypes.color, htblscheduletypes.agentavailable, htblscheduletypes.[default], htblscheduletypes.name
                                            FROM htblscheduletypes WHERE htblscheduletypes.typeid = @p1", true, DB.NewDBParameter("@p1", id));

            if (etTable.Rows.Count > 0)
            {
                if (eventTypes.ContainsKey(id))
                {
                    Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
                    foreach (DataRow translation in LoadEventTypeTranslation(id).Rows)
                    {
                        if (translation["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)translation["name"]))
                            nameTranslations.Add((Language)translation["language"], (string)translation["name"]);
                    }
                    eventType = eventTypes[id];
                    eventType.NameTranslations = nameTranslations;
                    eventType.Color = Utils.FixDbNull<String>(etTable.Rows[0]["color"]);
                    eventType.Name = Utils.FixDbNull<string>(etTable.Rows[0]["name"]);
                    eventType.IsAgentAvailable = Utils.FixDbNull<bool>(etTable.Rows[0]["agentavailable"]);
                    eventType.IsDefault = Utils.FixDbNull<bool>(etTable.Rows[0]["default"]);
                }
                else
                {
                    eventType = CreateEventType(etTable.Rows[0]);
                    lock (CacheController.GetFromCache(CacheItem.Eventtypes_lock))
                    {
                        eventTypes[id] = eventType;
                    }
                }
            }

            return eventType;
        }

        /// <summary>
        /// Removes the type from the cache only, then returns the cached dictionary itself.
        /// </summary>
        public static Dictionary<int, EventType> DeleteEventType(int id)
        {

            Dictionary<int, EventType> eventTypes = (Dictionary<int, EventType>)CacheController.GetFromCache(CacheItem.EventType);
            lock (CacheController.GetFromCache(CacheItem.Eventtypes_lock))
            {
                if (eventTypes.ContainsKey(id))
                    eventTypes.Remove(id);
            }
            return eventTypes;
        }

        /// <summary>
        /// Builds a listing of all cached event types
        /// </summary>
        public static void PrintCachedEventTypes()
        {
            StringBuilder output = new StringBuilder();
            // Iterates the cloned copy, so the cache lock is held only while copying, not while
            // formatting.
            foreach (EventType eventType in EventTypeController.GetClonedCachedEventTypes().Values)
            {
                output.Append(eventType + "\n");
            }
        }
    }
}
