/*
 * Builds and maintains the cached dictionary of TicketType objects keyed by ticket type ID.
 * GetTicketTypes reads every type row, and CreateTicketType turns each row into a TicketType
 * together with its per-language names and custom fields. The live dictionary comes from
 * CacheController. UpdateTicketType refreshes or adds one entry, DeleteTicketType removes one, and
 * GetClonedCachedTicketTypes copies all of them; each takes the object stored under
 * CacheItem.TicketTypes_lock while it touches the shared dictionary or its entries.
 * EncodeTicketType overwrites fields of the instance it receives, so it should get a clone rather
 * than a cached entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using LS.Enums;
using LS.Models;
using System.Web;

namespace LS.Controllers
{
    public class TicketTypeController
    {
        internal static DataTable LoadAllTicketTypes()
        {
            // Because teamid itself is not selected, DISTINCT collapses the one-row-per-team
            // output of the LEFT JOIN. A type linked to no team reports enabled as 'false'
            // whatever its stored flag is, and a replacementid equal to the type's own ID comes
            // back as NULL.
            return DB.ExecuteDataset(@"SELECT DISTINCT htbltickettypes.tickettypeid, htbltickettypes.icon, htbltickettypes.agentid, CASE WHEN htbltickettypes.replacementid = htbltickettypes.tickettypeid THEN NULL ELSE htbltickettypes.replacementid END AS replacementid, htbltickettypes.timeworked,
                                CASE WHEN htbltickettypeteams.teamid IS NULL THEN 'false' ELSE htbltickettypes.enabled END AS enabled, htbltickettypes.ignoredefaultstate, htbltickettypes.typename,
                                htbltickettypes.initialdescription, htbltickettypes.extraticketoptions, htbltickettypes.initialpriority, htbltickettypes.addccusers
                                FROM htbltickettypes 
                                LEFT JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid
                                ORDER BY typename");
        }

        /// <summary>
        /// Returns the language/name pairs for one type; CreateTicketType and UpdateTicketType skip
        /// rows whose name is null or blank.
        /// </summary>
        internal static DataTable LoadTicketTypeTranslation( int id )
        {
            return DB.ExecuteDataset(@"SELECT [language] , typename
                                FROM htbltickettypesLang
                                WHERE  tickettypeid = @id
                                ORDER BY [language]", DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// Each call runs two more queries, one for translations and one for custom fields, so
        /// building N types costs 2N queries beyond the main one. The language column is unboxed
        /// straight to Language, so it must arrive as the enum's underlying integer type. Two
        /// non-blank rows for the same language make Dictionary.Add throw.
        /// </summary>
        internal static TicketType CreateTicketType( DataRow data )
        {
            int typeID = Utils.FixDbNull<int>(data["tickettypeid"]);

            // The color is never read from the row; every type gets this constant, and
            // UpdateTicketType sets the same value.
            string color = "#000000";
            Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
            DataTable dataTypeLang = LoadTicketTypeTranslation(typeID);
            foreach (DataRow dataRow in dataTypeLang.Rows)
            {
                if (dataRow["typename"] != DBNull.Value && !string.IsNullOrWhiteSpace((string)dataRow["typename"]))
                {
                    nameTranslations.Add((Language)dataRow["language"], (string)dataRow["typename"]);
                }
            }

            Dictionary<int, HDCustomField> customFields = HDCustomFieldController.getTypeCustomFields(typeID);
            // Arguments are positional and must follow the TicketType constructor's order.
            // replacementid is already NULL here when it pointed at the type itself.
            return new TicketType(typeID, Utils.FixDbNull<string>(data["typename"]), Utils.FixDbNull<string>(color), Utils.FixDbNull<string>(data["icon"]), Utils.FixDbNull<int>(data["agentid"]), Utils.FixDbNull<int>(data["replacementid"]), Utils.FixDbNull<bool>(data["enabled"]), Utils.FixDbNull<bool>(data["ignoredefaultstate"]), customFields, Utils.FixDbNull<int>(data["initialdescription"]), Utils.FixDbNull<int>(data["extraticketoptions"]), Utils.FixDbNull<bool>(data["timeworked"]), Utils.FixDbNull<bool>(data["initialpriority"]), Utils.FixDbNull<bool>(data["addccusers"]), nameTranslations);
        }

        /// <summary>
        /// Builds a new dictionary that is not put in the cache. If an ID appears twice, the first
        /// row wins.
        /// </summary>
        internal static Dictionary<int, TicketType> GetTicketTypes()
        {
            DataTable data = LoadAllTicketTypes();
            Dictionary<int, TicketType> ticketTypes = new Dictionary<int, TicketType>();
            foreach (DataRow item in data.Rows)
            {
                TicketType newTicketType = CreateTicketType(item);

                if (!ticketTypes.ContainsKey(newTicketType.TicketTypeID))
                {
                    ticketTypes.Add(newTicketType.TicketTypeID, newTicketType);
                }
            }

            return ticketTypes;
        }

        /// <summary>
        /// Copies are made under the same lock that UpdateTicketType holds while it rewrites
        /// properties, so no clone mixes old and new values.
        /// </summary>
        public static Dictionary<int, TicketType> GetClonedCachedTicketTypes()
        {
            Dictionary<int, TicketType> ticketTypesOriginal = GetCachedTicketTypes();
            Dictionary<int, TicketType> ticketTypesClone = new Dictionary<int, TicketType>();

            if (ticketTypesOriginal != null)
            {
                lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
                {
                    foreach (TicketType tt in ticketTypesOriginal.Values)
                    {
                        ticketTypesClone.Add(tt.TicketTypeID, tt.Clone());
                    }
                }
            }

            return ticketTypesClone;
        }

        /// <summary>
        /// Returns the cached dictionary itself, not a copy. When nothing is cached, the fallback
        /// empty dictionary is not stored, so entries added to it are not kept.
        /// </summary>
        public static Dictionary<int, TicketType> GetCachedTicketTypes()
        {
            return ((Dictionary<int, TicketType>)CacheController.GetFromCache(CacheItem.TicketType)) ?? new Dictionary<int, TicketType>();
        }

        /// <summary>
        /// Returns the shared cached instance, and the lookup takes no lock. Changes to the result
        /// are visible to every other reader.
        /// </summary>
        public static TicketType GetCachedTicketType(int typeID)
        {
            Dictionary<int, TicketType> cachedTypes = GetCachedTicketTypes();
            if (cachedTypes.ContainsKey(typeID))
            {
                return cachedTypes[typeID];
            }

            return null;
        }

        /// <summary>
        /// If the type is already cached, this rewrites that instance in place, so existing
        /// references see the new values. Otherwise it builds a new TicketType and inserts it. It
        /// returns null when the database has no row for the ID, and in that case any cached entry
        /// is left as it was.
        /// </summary>
        public static TicketType UpdateTicketType(int id)
        {
            TicketType newTicketType = null;
            Dictionary<int, TicketType> ticketTypes = GetCachedTicketTypes();

            DataTable data = DB.ExecuteDataset(@"SELECT DISTINCT htbltickettypes.tickettypeid, htbltickettypes.icon, htbltickettypes.agentid, CASE WHEN htbltickettypes.replacementid = htbltickettypes.tickettypeid THEN NULL ELSE htbltickettypes.replacementid END AS replacementid, htbltickettypes.timeworked,
                                                CASE WHEN htbltickettypeteams.teamid IS NULL THEN 'false' ELSE htbltickettypes.enabled END AS enabled, htbltickettypes.ignoredefaultstate, htbltickettypes.typename,
                                                htbltickettypes.initialdescription, htbltickettypes.extraticketoptions, htbltickettypes.initialpriority, htbltickettypes.addccusers
                                                FROM htbltickettypes LEFT JOIN htbltickettypeteams ON htbltickettypeteams.tickettypeid = htbltickettypes.tickettypeid
                                                WHERE htbltickettypes.tickettypeid = @p1", DB.NewDBParameter("@p1", id));

            if (data.Rows.Count > 0)
            {
                if (ticketTypes.ContainsKey(id))
                {
                    // Translations and custom fields are loaded before the lock is taken, so only
                    // property assignments run inside the lock.
                    Dictionary<Language, string> nameTranslations = new Dictionary<Language, string>();
                    DataTable dataTypeLang = LoadTicketTypeTranslation(id);
                    foreach (DataRow dataRow in dataTypeLang.Rows)
                    {
                        if (dataRow["typename"] != DBNull.Value && !string.IsNullOrWhiteSpace((string)dataRow["typename"]))
                        {
                            nameTranslations.Add((Language)dataRow["language"], (string)dataRow["typename"]);
                        }
                    }

                    Dictionary<int, HDCustomField> customFields = HDCustomFieldController.getTypeCustomFields(id);
                    // All properties are assigned inside one lock, so GetClonedCachedTicketTypes
                    // copies either the old state or the new state.
                    lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
                    {
                        newTicketType = ticketTypes[id];
                        newTicketType.Addccusers = Utils.FixDbNull<bool>(data.Rows[0]["addccusers"]);
                        newTicketType.AgentID = Utils.FixDbNull<int>(data.Rows[0]["agentid"]);
                        newTicketType.Color = "#000000";
                        newTicketType.CustomFields = customFields;
                        newTicketType.Enabled = Utils.FixDbNull<bool>(data.Rows[0]["enabled"]);
                        newTicketType.Extraticketoptions = Utils.FixDbNull<int>(data.Rows[0]["extraticketoptions"]);
                        newTicketType.Icon = Utils.FixDbNull<string>(data.Rows[0]["icon"]);
                        newTicketType.IgnoreDefaultState = Utils.FixDbNull<bool>(data.Rows[0]["ignoredefaultstate"]);
                        newTicketType.Initialdescription = Utils.FixDbNull<int>(data.Rows[0]["initialdescription"]);
                        newTicketType.Initialpriority = Utils.FixDbNull<bool>(data.Rows[0]["initialpriority"]);
                        newTicketType.Name = Utils.FixDbNull<string>(data.Rows[0]["typename"]);
                        newTicketType.NameTranslations = nameTranslations;
                        newTicketType.ReplacementID = Utils.FixDbNull<int>(data.Rows[0]["replacementid"]);
                        newTicketType.TimeWorked = (Utils.FixDbNull<bool>(data.Rows[0]["timeworked"]));
                    }
                }
                else
                {
                    newTicketType = CreateTicketType(data.Rows[0]);
                    lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
                    {
                        ticketTypes[id] = newTicketType;
                    }
                }
            }

            return newTicketType;
        }

        /// <summary>
        /// Iterates over the keys of a snapshot rather than the shared dictionary. Only IDs that
        /// are already cached are refreshed, so types that exist only in the database are not
        /// picked up here.
        /// </summary>
        public static void UpdateAllTicketTypes()
        {
            foreach (int typeID in GetClonedCachedTicketTypes().Keys)
            {
                UpdateTicketType(typeID);
            }
        }

        /// <summary>
        /// Removes the entry from the cache only; the database is not touched.
        /// TeamController.UpdateAllTeams runs after the lock is released. The returned dictionary
        /// is the live cached one.
        /// </summary>
        public static Dictionary<int, TicketType> DeleteTicketType(int id)
        {
            Dictionary<int, TicketType> ticketTypes = GetCachedTicketTypes();
            lock (CacheController.GetFromCache(CacheItem.TicketTypes_lock))
            {
                if (ticketTypes.ContainsKey(id))
                {
                    ticketTypes.Remove(id);
                }
            }

            TeamController.UpdateAllTeams();

            return ticketTypes;
        }

        /// <summary>
        /// Mutates and returns the same instance. Custom fields are cloned before encoding, so
        /// cached HDCustomField objects stay unchanged, but Color, Icon and Name are overwritten.
        /// Encoding twice doubles the escaping: "&amp;" becomes "&amp;amp;" and then
        /// "&amp;amp;amp;".
        /// </summary>
        public static TicketType EncodeTicketType(TicketType type)
        {
            type.Color = HttpUtility.HtmlEncode(type.Color);
            type.Icon = HttpUtility.HtmlEncode(type.Icon);
            type.Name = HttpUtility.HtmlEncode(type.Name);

            Dictionary<int, HDCustomField> encodedCustomFields = new Dictionary<int, HDCustomField>();
            foreach (KeyValuePair<int, HDCustomField> kvp in type.CustomFields)
            {
                HDCustomField field = kvp.Value.Clone();
                encodedCustomFields[kvp.Key] = HDCustomFieldController.EncodeCustomField(field);
            }
            type.CustomFields = encodedCustomFields;

            Dictionary<Language, string> encodedTranslations = new Dictionary<Language, string>();
            foreach (KeyValuePair<Language, string> kvp in type.NameTranslations)
            {
                encodedTranslations[kvp.Key] = HttpUtility.HtmlEncode(kvp.Value);
            }
            type.NameTranslations = encodedTranslations;

            return type;
        }

        public static void PrintCachedTicketTypes()
        {
            StringBuilder result = new StringBuilder();
            // Works on a cloned snapshot, so ToString runs on copies and the cache lock is held
            // only while cloning.
            foreach (TicketType ticketType in GetClonedCachedTicketTypes().Values)
            {
                result.Append(ticketType + "\n");
            }
        }
    }
}
