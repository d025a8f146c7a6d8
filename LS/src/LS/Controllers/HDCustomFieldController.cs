/*
 * Builds helpdesk custom field models from database rows, keeps them in a shared cache and renders
 * them as HTML form rows. The Load methods run SQL and return DataTables. CreateCustomFields turns
 * each row into an HDCustomField through CreateCustomField, which adds per-language name and label
 * translations and a value list from CustomFieldValueController; the public Get methods pair one
 * loader with that builder. The cached accessors read a dictionary held by CacheController and
 * guard it with a lock object that is also stored in the cache. The Cloned accessors return
 * copies, while UpdateCustomField and DeleteCustomField change the shared dictionary itself.
 * RenderCustomField writes each field straight to the current HTTP response and calls itself for
 * fields linked to the entered value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Runtime.Caching;
using System.Web.UI.WebControls;

using System.Linq;
using LS.Models;

namespace LS.Controllers
{

    /// <summary>
    /// Every member except the empty constructor is static, so no instance state is kept; shared
    /// state lives only in the CacheController entries used below.
    /// </summary>
    public class HDCustomFieldController
    {

        public HDCustomFieldController()
        { }




        /// <summary>
        /// Builds one field from a row that must have fieldid, name and type columns. Each other
        /// column is read only when the row's table has it, and a default of empty string, false or
        /// zero is used when it is missing. This lets one method accept the different SELECT shapes
        /// in this class: a row from LoadAllCustomFields has no orderindex column and gets 0, while
        /// a row from LoadTicketCustomFields carries the stored orderindex.
        /// </summary>
        internal static LS.Models.HDCustomField CreateCustomField(DataRow data, Dictionary<int, CustomFieldValue> values, int ticketTypeID = 0)
        {
            // The same id keys the translation query below and becomes the model's
            // HDCustomFieldID.
            int customFieldid = Utils.FixDbNull<int>(data["fieldid"]);
            Dictionary<LS.Enums.Language, string> nameTranslations = new Dictionary<LS.Enums.Language, string>();
            Dictionary<LS.Enums.Language, string> labelTextTranslations = new Dictionary<LS.Enums.Language, string>();
            // One extra query runs for every field built, and its rows come back ordered by
            // language.
            foreach (DataRow dr in LoadCustomFieldTranslation(customFieldid).Rows)
            {
                // Null or whitespace names are left out, so a language with only a label text
                // still gets an entry in labelTextTranslations but none in nameTranslations.
                if (dr["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)dr["name"]))
                {
                    // Dictionary.Add throws ArgumentException if the same language comes back
                    // twice for this field.
                    nameTranslations.Add((LS.Enums.Language)dr["language"], (string)dr["name"]);
                }
                if (dr["labeltext"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)dr["labeltext"]))
                {
                    labelTextTranslations.Add((LS.Enums.Language)dr["language"], (string)dr["labeltext"]);
                }
            }
            // DataColumnCollection.Contains and the DataRow indexer ignore case, so
            // "requiredOnCreation" here matches the lowercase requiredoncreation column from
            // LoadTypeCustomFields, and agentonly matches agentOnly. The (byte)0 default keeps the
            // fallback the same type that FixDbNull<byte> is asked to produce.
            return new LS.Models.HDCustomField(customFieldid, Utils.FixDbNull<string>(data["name"]),
                Utils.FixDbNull<Enums.CustomFieldType>(data["type"]),
                Utils.FixDbNull<string>(data.Table.Columns.Contains("labeltext") ? data["labeltext"] : ""),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("editable") ? data["editable"] : false),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("showinoverview") ? data["showinoverview"] : false),
                Utils.FixDbNull<string>(data.Table.Columns.Contains("data") ? data["data"] : ""),
                Utils.FixDbNull<int>(data.Table.Columns.Contains("tickettypecustomfieldid") ? data["tickettypecustomfieldid"] : 0),                
                Utils.FixDbNull<byte>(data.Table.Columns.Contains("orderindex") ? data["orderindex"] : (byte)0),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("linked") ? data["linked"] : false),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("requiredOnCreation") ? data["requiredOnCreation"] : false),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("requiredOnClosing") ? data["requiredOnClosing"] : false),
                Utils.FixDbNull<bool>(data.Table.Columns.Contains("agentonly") ? data["agentonly"] : false),
                Utils.FixDbNull<int>(data.Table.Columns.Contains("parentfieldid") ? data["parentfieldid"] : 0),
                values,
                 nameTranslations,
                labelTextTranslations);
        }


        /// <summary>
        /// Turns every row of a loader's table into a field keyed by its id. ticketTypeID and link
        /// are passed on to the value builder. cachedValues chooses between building value lists
        /// fresh from the database and reading them from the value cache.
        /// </summary>
        internal static Dictionary<int, LS.Models.HDCustomField> CreateCustomFields(DataTable data, int ticketTypeID = 0, bool link = true, bool cachedValues = false)
        {
            Dictionary<int, LS.Models.HDCustomField> customFields = new Dictionary<int, LS.Models.HDCustomField>();

            foreach (DataRow dr in data.Rows)
            {
                LS.Models.HDCustomField field;

                Dictionary<int, CustomFieldValue> values;

                // The -1 starting value is always overwritten by TryParse, which sets 0 when
                // parsing fails.
                int customFieldid = -1;

                // Rows whose fieldid is DBNull become an empty string here, fail to parse and are
                // skipped. This happens in LoadTicketCustomFields when the left join to
                // htblcustomfields finds no match.
                if (int.TryParse(dr["fieldid"].ToString(), out customFieldid))
                {
                    // With cachedValues false, every row costs its own value query on top of the
                    // translation query in CreateCustomField.
                    if (!cachedValues)
                    {
                        values = CustomFieldValueController.CreateCustomFieldValues(customFieldid, ticketTypeID, link);
                    }
                    else
                    {
                        values = Controllers.CustomFieldValueController.GetCachedCustomFieldValues(customFieldid, ticketTypeID, link);
                    }


                    field = CreateCustomField(dr, values, ticketTypeID);

                    // When joins yield a field more than once, the first row wins and later rows
                    // are dropped without error, unlike getTypeCustomFields, which throws on a
                    // duplicate.
                    if (!customFields.ContainsKey(field.HDCustomFieldID))
                    {
                        customFields.Add(field.HDCustomFieldID, field);
                    }
                }

            }
            return customFields;
        }

        /// <summary>
        /// Uses the default arguments: type 0, link true and fresh value lists, over every field
        /// ordered by name.
        /// </summary>
        internal static Dictionary<int, LS.Models.HDCustomField > GetAllCustomFields()
        {
          
            return CreateCustomFields(LoadAllCustomFields());
        }



        /// <summary>
        /// The loader filters on the current user's agent flag, so an agent and a non-agent get
        /// different sets for the same type.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > GetTypeCustomFields(int typeID)
        {
            return CreateCustomFields(LoadTypeCustomFields(typeID));            
        }

        /// <summary>
        /// Passes type 0 and link false to the value builder, so the value lists are not built for
        /// this type.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > GetTicketCustomFields(int ticketID, int typeID)
        {
            return CreateCustomFields(LoadTicketCustomFields(ticketID, typeID),0, false);   
        }     

        /// <summary>
        /// Only this getter reads value lists from the value cache (cachedValues true) rather than
        /// querying them per field.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > GetIndependantCustomFields(int ticketID, int typeID)
        {
            return CreateCustomFields(LoadIndependantCustomFields(ticketID, typeID),0, false, true);
        }

        /// <summary>
        /// Unlike the other getters, this one passes typeID to the value builder, so the values of
        /// linked child fields are built for the same type.
        /// </summary>
        internal static Dictionary<int, LS.Models.HDCustomField > GetLinkedCustomFields(int valueID, int fieldID, int typeID)
        {            
            return CreateCustomFields(LoadLinkedFields(valueID, fieldID, typeID),typeID);
        }

        /// <summary>
        /// Returns a new dictionary filled with Clone() results taken under the custom-fields lock.
        /// Callers can add, remove or replace entries without touching the shared cache.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > GetClonedCachedCustomFields()
        {
            Dictionary<int, LS.Models.HDCustomField > initialFields = GetCachedCustomFields();

            Dictionary<int, LS.Models.HDCustomField > returnFields = new Dictionary<int, LS.Models.HDCustomField >();

            if (initialFields != null)
            {
                // Every method that uses HDCustomfields_lock synchronizes on the object stored
                // under that cache key. If the cache returned null, the lock statement would throw
                // ArgumentNullException.
                lock (CacheController.GetFromCache(Enums.CacheItem.HDCustomfields_lock))
                {

                    foreach (LS.Models.HDCustomField  field in initialFields.Values)
                    {
                        // Entries are re-keyed by each field's own HDCustomFieldID rather than by
                        // the cache key.
                        returnFields.Add(field.HDCustomFieldID, field.Clone());
                    }
                }
            }

            return returnFields;
        }


        /// <summary>
        /// Returns the live cached dictionary, not a copy, so changes made through it reach every
        /// caller. When the cache holds nothing, a new empty dictionary is returned that is not
        /// stored back into the cache.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > GetCachedCustomFields()
        {
           
           return (Dictionary<int, LS.Models.HDCustomField > )CacheController.GetFromCache(Enums.CacheItem.HDCustomField) ?? new Dictionary<int, LS.Models.HDCustomField >();
        }

        /// <summary>
        /// Hands out the cached instance itself without taking the lock, so changing its properties
        /// changes the cache. Returns null when the id is absent.
        /// </summary>
        public static LS.Models.HDCustomField  GetCachedCustomField(int customFieldID)
        {
            Dictionary<int, LS.Models.HDCustomField > initialFields = GetCachedCustomFields();

            if (initialFields.ContainsKey(customFieldID))
            {
                return initialFields[customFieldID];
            }

            return null;
        }

        /// <summary>
        /// Returns clones of the given field ids taken from one cached ticket type. It holds
        /// TicketTypes_lock, not the custom-fields lock, while reading. types[typeID] throws
        /// KeyNotFoundException if the type is not cached. Example: fieldIds [3, 3, 7] on a type
        /// holding only field 3 gives {3: clone of field 3}; the repeated 3 is added once and 7 is
        /// skipped.
        /// </summary>
        internal static Dictionary<int, LS.Models.HDCustomField > GetClonedCachedTypeCustomFields(List<int> fieldIds, int typeID)
        {

            lock (CacheController.GetFromCache(Enums.CacheItem.TicketTypes_lock))
            {
                Dictionary<int, LS.Models.TicketType> types = Controllers.TicketTypeController.GetClonedCachedTicketTypes();

                Dictionary<int, LS.Models.HDCustomField > initialFields =  new Dictionary<int, LS.Models.HDCustomField >();

                foreach (int fieldId in fieldIds)
                {
                    if (types[typeID].CustomFields.ContainsKey(fieldId))
                    {
                        LS.Models.HDCustomField  field = types[typeID].CustomFields[fieldId];

                        if (!initialFields.ContainsKey(fieldId))
                        {
                            initialFields.Add(fieldId, field.Clone());
                        }
                    }
                }

                return initialFields;
            }
        }



        /// <summary>
        /// Gets custom fields
        /// </summary>
        /// <returns></returns>
        public static Dictionary<int, LS.Models.HDCustomField> GetCachedTypeCustomFields(int typeID)
        {
            // Returns a new dictionary holding the same field references as the type's
            // CustomFields from GetClonedCachedTicketTypes. An unknown type gives an empty
            // dictionary instead of throwing.
            lock (CacheController.GetFromCache(Enums.CacheItem.HDCustomfields_lock))
            {
                Dictionary<int, LS.Models.TicketType> types = Controllers.TicketTypeController.GetClonedCachedTicketTypes();

                if (!types.ContainsKey(typeID))
                {
                    return new Dictionary<int, LS.Models.HDCustomField >();
                }
                // The dictionary copy constructor copies only the key-to-reference pairs; the
                // HDCustomField objects are not cloned here.
                return new Dictionary<int, LS.Models.HDCustomField >(types[typeID].CustomFields);
            }
        }







        /// <summary>
        /// Selects only the base columns, so CreateCustomField falls back to its defaults for
        /// ordering, linking and the required flags.
        /// </summary>
        internal static DataTable LoadAllCustomFields()
        {
            return DB.ExecuteDataset(@"SELECT htblcustomfields.fieldid, htblcustomfields.type, htblcustomfields.editable, showinoverview, htblcustomfields.name, htblcustomfields.labeltext
                                                FROM htblcustomfields 
                                                ORDER BY name", true);
        }

        /// <summary>
        /// Gives one row per language with that language's name and label text for the field;
        /// either may be null or blank and is then filtered out by the callers.
        /// </summary>
        internal static DataTable LoadCustomFieldTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , name, labeltext
                                FROM htblcustomfieldsLang
                                WHERE  fieldid = @id
                                ORDER BY [language]"
                                , true,
                                DB.NewDBParameter("@id", id));
        }

        /// <summary>
        /// The inner LEFT JOIN plus COUNT(tickettypeid) gives each field the number of ticket types
        /// it is attached to. COUNT skips the NULLs of unlinked fields, so those get 0 rather than
        /// 1. Example: a field on two types gets linkcount 2.
        /// </summary>
        internal static DataTable LoadCustomFieldsWithLinkCount()
        {
            return DB.ExecuteDataset(@"SELECT *,linkCount.linkcount  FROM htblcustomfields 
                                                JOIN  (SELECT count(tickettypeid) as linkcount,htblcustomfields.fieldid FROM htblcustomfields 
                                                LEFT JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid
                                                Group by htblcustomfields.fieldid) as linkCount on linkCount.fieldid = htblcustomfields.fieldid
                                                ORDER BY name", true);            
        }


        internal static DataTable LoadTicketCustomFields(int ticketID, int typeID)
        {
            return
                   DB.ExecuteDataset(@"SELECT DISTINCT htblcustomfields.fieldid, type, htbltickettypecustomfield.tickettypecustomfieldid, data, name, labeltext, orderindex, linked, agentOnly
					FROM htbltickettypecustomfield 
                    left JOIN htblticketcustomfield ON htbltickettypecustomfield.tickettypecustomfieldid = htblticketcustomfield.tickettypefieldid AND htblticketcustomfield.ticketid = @ticketid
                    left JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid
                    WHERE (htbltickettypecustomfield.agentonly = 0 OR htbltickettypecustomfield.agentonly = @isAgent)
                    AND htbltickettypecustomfield.tickettypeid = @typeid
                    ORDER BY htbltickettypecustomfield.orderindex ASC"
                        , true,
                       DB.NewDBParameter("@ticketid", ticketID), DB.NewDBParameter("@isAgent", User.Current().IsAgent()), DB.NewDBParameter("@typeid", typeID));                   
        }

        /// <summary>
        /// The LEFT JOIN to htblcustomfieldvaluelinks adds no selected columns but can repeat a row
        /// once per link. DISTINCT folds those copies back into one row per field.
        /// </summary>
        internal static DataTable LoadTypeCustomFields(int typeID)
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT htblcustomfields.fieldid, type, htbltickettypecustomfield.tickettypecustomfieldid, name, labeltext, orderindex, requiredonclosing, requiredoncreation, linked
                    FROM htbltickettypecustomfield 
                    JOIN htblcustomfields ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
                    LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
                    WHERE (htbltickettypecustomfield.agentonly = 0 OR htbltickettypecustomfield.agentonly = @isAgent)
                    AND htbltickettypecustomfield.tickettypeid = @typeid
                    ORDER BY htbltickettypecustomfield.orderindex ASC"
                            , true,
                           DB.NewDBParameter("@typeid", typeID), DB.NewDBParameter("@isAgent", User.Current().IsAgent()));
        }


        //Gets all custom field from a ticket that are not part of the type
        internal static DataTable LoadIndependantCustomFields(int ticketID, int typeID)
        {
            // Keeps the ticket's stored fields that are not part of the given type. A row passes
            // when its type-field link is null or points to no link of this type, and its field id
            // is not attached to the type. Example: a ticket moved from type A to B still shows
            // A-only fields here when called with B.
            return DB.ExecuteDataset(@"SELECT DISTINCT htblcustomfields.fieldid, type, data, name, labeltext 
                                    FROM htblticketcustomfield                                     
                                    JOIN htblcustomfields ON htblcustomfields.fieldid = htblticketcustomfield.fieldid 
                                    WHERE (
	                                    htblticketcustomfield.tickettypefieldid IS NULL OR htblticketcustomfield.tickettypefieldid NOT IN (
		                                    SELECT tickettypecustomfieldid FROM htblticketcustomfield
		                                    JOIN htbltickettypecustomfield ON htbltickettypecustomfield.tickettypecustomfieldid = htblticketcustomfield.tickettypefieldid
		                                    LEFT JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.fieldid
		                                    WHERE htbltickettypecustomfield.tickettypeid = @typeid)
	                                    ) AND htblticketcustomfield.fieldid NOT IN (SELECT fieldid FROM htbltickettypecustomfield WHERE tickettypeid = @typeid)
	                                    AND htblticketcustomfield.ticketid = @ticketid
                                    ORDER BY htblcustomfields.name",
                                true,
                                 DB.NewDBParameter("@ticketid", ticketID),
                                 DB.NewDBParameter("@typeid", typeID));
        }

        /// <summary>
        /// Returns the fields of one type that are linked as children of value valueID of parent
        /// field fieldID, in display order. SELECT * brings every column of the three tables, so
        /// CreateCustomField can read the optional columns it finds.
        /// </summary>
        internal static DataTable LoadLinkedFields(int valueID, int fieldID, int typeID)
        {
            return DB.ExecuteDataset(@"SELECT * FROM htbltickettypecustomfield 
						   JOIN htblcustomfieldvaluelinks ON htblcustomfieldvaluelinks.fieldid = htbltickettypecustomfield.tickettypecustomfieldid
						   JOIN htblcustomfields ON htblcustomfields.fieldid = htbltickettypecustomfield.fieldid
						   WHERE htbltickettypecustomfield.tickettypeid = @typeid AND  htblcustomfieldvaluelinks.parentfieldid = @parentid AND htblcustomfieldvaluelinks.fieldvalueid=@valueid
                           ORDER BY orderindex",
                          true,
                          DB.NewDBParameter("@typeid", typeID),
                          DB.NewDBParameter("@parentid", fieldID),
                          DB.NewDBParameter("@valueid", valueID));
        }


        /// <summary>
        /// Lists the stored field type rows sorted by type name.
        /// </summary>
        public static DataTable LoadCustomFieldTypes()
        {
            return DB.ExecuteDataset(@"SELECT * FROM tsysCustomFieldTypes ORDER BY typename ASC", true);
        }



        /// <summary>
        /// Gets the custom fields matching a selected ticket type from the database
        /// </summary>
        internal static Dictionary<int, LS.Models.HDCustomField > getTypeCustomFields(int typeID)
        {
            // Builds the type's top-level fields, excluding rows with linked = 1, with value lists
            // built for this type with links. Unlike CreateCustomFields, the direct (int) cast
            // throws on a null fieldid and Dictionary.Add throws if a field appears twice.
            DataTable data = DB.ExecuteDataset(@"SELECT * FROM htblcustomfields
                        JOIN htbltickettypecustomfield ON htbltickettypecustomfield.fieldid = htblcustomfields.fieldid 
	                    WHERE tickettypeid = @typeid AND linked = 0 
                        ORDER BY orderindex", true, DB.NewDBParameter("@typeid", typeID));

            Dictionary<int, LS.Models.HDCustomField > customFields = new Dictionary<int, LS.Models.HDCustomField >();

            foreach (DataRow dr in data.Rows)
            {
                // One value query runs per row, with link true, so each value's LinkedFields are
                // filled for this type.
                Dictionary<int, CustomFieldValue> values = CustomFieldValueController.CreateCustomFieldValues((int)dr["fieldid"],typeID,true);

                customFields.Add((int)dr["fieldid"], CreateCustomField(dr, values, typeID));
            }
            return customFields;
        }






        /// <summary>
        /// Reloads one field's base data from the database into the cache. With no database row it
        /// returns null and leaves the cache alone. A cached field is updated in place, so every
        /// holder of that reference sees the new values. An uncached field is built fresh and added
        /// under the lock. Type-specific properties such as TypeCustomFieldID and OrderIndex are
        /// not touched by the in-place update.
        /// </summary>
        internal static LS.Models.HDCustomField  UpdateCustomField(int id)
        {
            LS.Models.HDCustomField  thisCustomField = null;

            DataTable results;

            // This is the live cached dictionary, which is what makes the insert in the else
            // branch reach the cache.
            Dictionary<int, LS.Models.HDCustomField > fields = GetCachedCustomFields();

            results = DB.ExecuteDataset(@"SELECT htblcustomfields.fieldid, htblcustomfields.type, htblcustomfields.editable, showinoverview, htblcustomfields.name, htblcustomfields.labeltext
                                                FROM htblcustomfields
                                                WHERE htblcustomfields.fieldid = @fielid 
                                                ORDER BY name"
                                                       , true,
                                                       DB.NewDBParameter("@fielid", id));
            // Only the first row is used; the WHERE on the key gives at most one.
            if (results.Rows.Count > 0)
            {

                if (fields.ContainsKey(id))
                {
                    // Repeats the translation filtering of CreateCustomField: null or blank texts
                    // are skipped, and a repeated language would make Add throw.
                    Dictionary<LS.Enums.Language, string> nameTranslations = new Dictionary<LS.Enums.Language, string>();
                    Dictionary<LS.Enums.Language, string> labelTextTranslations = new Dictionary<LS.Enums.Language, string>();
                    foreach (DataRow dr in LoadCustomFieldTranslation(id).Rows)
                    {
                        if (dr["name"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)dr["name"]))
                        {
                            nameTranslations.Add((LS.Enums.Language)dr["language"], (string)dr["name"]);
                        }
                        if (dr["labeltext"] != DBNull.Value && !String.IsNullOrWhiteSpace((string)dr["labeltext"]))
                        {
                            labelTextTranslations.Add((LS.Enums.Language)dr["language"], (string)dr["labeltext"]);
                        }
                    }
                    // Calls the value builder with only the field id, so any type or link
                    // arguments take their defaults.
                    Dictionary<int, CustomFieldValue> values = CustomFieldValueController.CreateCustomFieldValues(id);

                    thisCustomField = fields[id];

                    // These assignments change the shared cached object directly; other code
                    // holding it sees each change as soon as it is made.
                    thisCustomField.Name = Utils.FixDbNull<string>(results.Rows[0]["name"]);
                    thisCustomField.Type = Utils.FixDbNull<LS.Enums.CustomFieldType>(results.Rows[0]["type"]);
                    thisCustomField.LabelText = Utils.FixDbNull<string>(results.Rows[0]["labeltext"]);
                    thisCustomField.Editable = Utils.FixDbNull<bool>(results.Rows[0]["editable"]);
                    thisCustomField.ShowInOverview = Utils.FixDbNull<bool>(results.Rows[0]["showinoverview"]);
                    thisCustomField.NameTranslations = nameTranslations;
                    thisCustomField.LabelTextTranslations = labelTextTranslations;
                    thisCustomField.Values = values;
                }
                else
                {
                    // The same single-argument value build as the cached branch.
                    Dictionary<int, CustomFieldValue> values = CustomFieldValueController.CreateCustomFieldValues(id);

                    // The row carries only base columns, so the new field gets defaults for type
                    // link, order, required flags and parent.
                    thisCustomField = CreateCustomField(results.Rows[0], values);

                    // This writes into the shared cached dictionary under the custom-fields lock.
                    lock (CacheController.GetFromCache(Enums.CacheItem.HDCustomfields_lock))
                    {
                        // The indexer adds the key or replaces an existing entry, so a concurrent
                        // insert of the same id does not throw.
                        fields[id] = thisCustomField;
                    }
                }
            }
            return thisCustomField;
        }


        /// <summary>
        /// Takes the lock and then calls GetClonedCachedCustomFields, which locks the same object
        /// again. C# lock is reentrant for the same thread, so this does not block. Every cached
        /// field is cloned to answer the lookup.
        /// </summary>
        public static bool ExistsInCache(int i)
        {
            lock (CacheController.GetFromCache(Enums.CacheItem.HDCustomfields_lock)) // Read list
            {
                return GetClonedCachedCustomFields().ContainsKey(i);
            }
        }

        /// <summary>
        /// HTML-encodes the field's display strings and returns the same object it was given. Name,
        /// Data and LabelText are overwritten on that object, and the translation and value
        /// dictionaries are replaced, so a cached instance passed in would be changed for every
        /// reader of the cache. Example: a name a&amp;b becomes a&amp;amp;b.
        /// </summary>
        public static LS.Models.HDCustomField  EncodeCustomField(LS.Models.HDCustomField field)
        {



            field.Name = HttpUtility.HtmlEncode(field.Name);
            field.Data = HttpUtility.HtmlEncode(field.Data);
            field.LabelText = HttpUtility.HtmlEncode(field.LabelText);


            // New dictionaries replace the translation maps instead of editing them in place, so
            // no dictionary is changed while it is being enumerated.
            Dictionary<LS.Enums.Language, string> temp = new Dictionary<Enums.Language, string>();
            foreach (KeyValuePair<LS.Enums.Language, string> kvp in field.LabelTextTranslations)
            {
                temp[kvp.Key] = HttpUtility.HtmlEncode(kvp.Value);
            }
            field.LabelTextTranslations = temp;

            Dictionary<LS.Enums.Language, string> temp2 = new Dictionary<Enums.Language, string>();
            foreach (KeyValuePair<LS.Enums.Language, string> kvp in field.NameTranslations)
            {
                temp2[kvp.Key] = HttpUtility.HtmlEncode(kvp.Value);
            }
            field.NameTranslations = temp2;


            // Each value is cloned before encoding, so the CustomFieldValue objects in the
            // original Values dictionary keep their raw text.
            Dictionary<int, CustomFieldValue> values = new Dictionary<int, CustomFieldValue>();

            foreach (KeyValuePair<int, CustomFieldValue> pair in field.Values)
            {
                values[pair.Key] = field.Values[pair.Key].Clone();

                // Encodes from pair.Value, the unencoded original, so running the loop once never
                // encodes a value twice.
                values[pair.Key].Name = HttpUtility.HtmlEncode(pair.Value.Name);
                values[pair.Key].Color1 = HttpUtility.HtmlEncode(pair.Value.Color1);
                values[pair.Key].Color2 = HttpUtility.HtmlEncode(pair.Value.Color2);

                Dictionary<int, LS.Models.HDCustomField > linkedFields = new Dictionary<int, LS.Models.HDCustomField >();
                // Each linked field is cloned and then encoded by a recursive call, so nested
                // links at any depth are encoded while the original linked-field objects stay raw.
                foreach (KeyValuePair<int, LS.Models.HDCustomField > linkedPair in pair.Value.LinkedFields)
                {
                    LS.Models.HDCustomField  temporaryField = linkedPair.Value.Clone();
                    linkedFields[linkedPair.Key] = EncodeCustomField(temporaryField);
                }
                values[pair.Key].LinkedFields = linkedFields;
            }

            field.Values = values;

            return field;

        }


        /// <summary>
        /// Disposes the MemoryCache stored under TicketCustomField while holding
        /// TicketCustomField_lock, a different lock object from the one that guards the custom
        /// field dictionary.
        /// </summary>
        internal static void ResetCustomFieldsCache()
        {
            lock (CacheController.GetFromCache(Enums.CacheItem.TicketCustomField_lock)) // Modifying this entity
            {
                ((MemoryCache)CacheController.GetFromCache(Enums.CacheItem.TicketCustomField)).Dispose();
            }
        }

        
        /// <summary>
        /// Writes one table row with a label cell and an input cell for a field to the current
        /// response, then renders any linked children. customField supplies the data, the
        /// agent-only flag and the type checked for multi-select. The definition (type, values,
        /// ids) comes from fields if given, else from the cached type's CustomFields, else from the
        /// global cache. fieldCount is passed by ref, so nested calls add their rows to the
        /// caller's count.
        /// </summary>
        public static void RenderCustomField(LS.Models.HDCustomField  customField, int nestCount, int typeID,
            bool independant, ref int fieldCount, Dictionary<int, LS.Models.HDCustomField > dataResults, Dictionary<int, LS.Models.HDCustomField > fields = null)
        {
            string result;

            HttpContext httpContext = HttpContext.Current;


            Dictionary<int, CustomFieldValue> syntaxElements = null;
            string cfid, required, requiredOnClosing;


            int customFieldID;

            string data;

            LS.Models.HDCustomField  actualField = null;

            Dictionary<int, LS.Models.HDCustomField > typeFields = null;

            // The cached ticket types are fetched on every call, including recursive ones, but are
            // only used when fields is null.
            Dictionary<int, LS.Models.TicketType> types = TicketTypeController.GetClonedCachedTicketTypes();

            if (fields != null)
            {
                typeFields = fields;
            }

            else if (types.ContainsKey(typeID))
            {
                typeFields = types[typeID].CustomFields;
            }
            // When neither fields nor the type is found, nothing is written.
            if (typeFields != null)
            {
                // Agent-only fields are skipped for non-agents before any lookup or database
                // access.
                if (!customField.AgentsOnly || User.Current().IsAgent())
                {

                    // True when the field belongs to the list in use. On a recursive call that
                    // list is the parent value's linked fields.
                    bool metaDataField = typeFields.ContainsKey(customField.HDCustomFieldID);

                    customFieldID = customField.HDCustomFieldID;

                    actualField = null;

                    Dictionary<int, LS.Models.HDCustomField > fieldList = GetClonedCachedCustomFields();
                    if (metaDataField)
                    {
                        // A definition from the type list is preferred because it carries the
                        // type-specific ids, order and required flags.
                        actualField = typeFields[customField.HDCustomFieldID];
                    }
                    else if (fieldList.ContainsKey(customFieldID))
                    {
                        actualField = fieldList[customFieldID];
                    }

                    // With independant true, only fields outside the type list render, so a field
                    // already shown as part of the type is not drawn again in the independent
                    // section. With independant false, every found field renders.
                    if (!independant || !metaDataField)
                    {
                        if (actualField != null)
                        {

                            LS.Enums.CustomFieldType syntax;
                            int typeCustomFieldID;

                            syntax = actualField.Type;
                            typeCustomFieldID = actualField.TypeCustomFieldID;


                            string cssparent = "";
                            // Child rows get a class naming their parent. Example: ParentID 12
                            // gives "c_12"; a top-level field with ParentID 0 gets no class.
                            if (actualField.ParentID != 0)
                            {
                                cssparent = "c_" + actualField.ParentID;
                            }
                            required = actualField.Required ? "req" : "";

                            requiredOnClosing = actualField.RequiredOnClosing ? "requiredOnClosing" : "";

                            // The element id prefers the type link id. Example: TypeCustomFieldID
                            // 40 gives "c_40", while 0 with field id 7 gives "cf_7". The form name
                            // is always "c_" plus the field id.
                            cfid = typeCustomFieldID != 0 ? "c_" + typeCustomFieldID : "cf_" + customFieldID;


                            syntaxElements = actualField.Values;

                            // Data already on the passed field wins. Otherwise the ticket id is
                            // read from the current request and the first stored row with
                            // non-empty data for this field and ticket is used.
                            if (!string.IsNullOrEmpty(customField.Data))
                            {
                                data = customField.Data;
                            }
                            else
                            {
                                //Try and resolve the data in the DB
                                DataTable ticketData = DB.ExecuteDataset(@"SELECT * FROM htblticketcustomfield WHERE fieldid = @fieldid AND data <> '' AND ticketid=@ticketid", DB.NewDBParameter("@fieldid", customField.HDCustomFieldID), DB.NewDBParameter("@ticketid", httpContext.Request["ticketid"]));
                                if (ticketData.Rows.Count > 0)
                                {
                                    data = (string)ticketData.Rows[0]["data"];
                                }
                                else
                                {
                                    // An empty string, not null, so the comparisons and Split
                                    // calls below can run.
                                    data = "";
                                }
                            }

                            // Counts the row before it is written, so the total includes nested
                            // rows from the recursive calls.
                            fieldCount++;

                            string td1 = !independant ? "customfield" :  "independantCustomField";

                            // data-fid is written only for fields linked to a type; data-cfid is
                            // always written.
                            httpContext.Response.Write("<tr " + (typeCustomFieldID != 0 ? "data-fid='" + typeCustomFieldID + "'" : "") + " " + "data-cfid='" + customFieldID + "' " + " class='" + td1 + " " + cssparent + "'>");
                            httpContext.Response.Write("<td>");
                            // A checkbox label points at "c" plus cfid because the visible
                            // checkbox carries that id while the hidden input holds cfid.
                            // nestCount -1 draws no arrow; otherwise the arrow is indented
                            // nestCount*20 px, so nestCount 2 gives 40px. The label text is the
                            // cached translated name, HTML-encoded.
                            httpContext.Response.Write("<label for='" + (syntax == LS.Enums.CustomFieldType.Checkbox ? "c" : "") + cfid + "' " +
                                (syntax == LS.Enums.CustomFieldType.Checkbox ? " class='checkboxLbl' " : "") +
                                " style='white-space:nowrap;float: none;display: inline-block'>" +
                                (nestCount == -1 ? "" : "<img style='margin-left: " + (nestCount * 20) + "px; margin-right: 5px;vertical-align: top;' alt='' src='/images/ar3.gif' valign='absbottom' width='16' height='16'>") +
                                HttpUtility.HtmlEncode(CacheController.GetItemFromCache(Enums.CacheItem.HDCustomField, LS.Enums.TranslationAttribute.Name, customFieldID.ToString()))
                                +
                                ":</label>");
                            httpContext.Response.Write("</td>");
                            httpContext.Response.Write("<td style='white-space: nowrap'>");
                            httpContext.Response.Write("<div class='displayspan' style='display: none;'></div>");



                            string filledInLinked = "";
                            // Finds the value named "filled in", ignoring case, and puts its id on
                            // every input as filledInLinked. SingleOrDefault throws
                            // InvalidOperationException if two values have that name. With no
                            // match it returns a default pair whose Value is null, and the
                            // attribute stays empty.
                            CustomFieldValue filledIn = syntaxElements == null ? null : syntaxElements.AsEnumerable().SingleOrDefault(selection => selection.Value.Name.ToLowerInvariant() == "filled in").Value;
                            if (filledIn != null)
                            {
                                filledInLinked = filledIn.CustomFieldValueID.ToString();
                            }


                            // A type with no case here writes no input, but the row is still
                            // closed below.
                            switch (syntax)
                            {
                                case Enums.CustomFieldType.Textbox:
                                case Enums.CustomFieldType.Hyperlink:
                                    // Text and hyperlink fields share one text input.
                                    // Concatenating the enum writes its name, such as Textbox,
                                    // into data-type.
                                    result = "<input class='editfield stylish " + required + " " + requiredOnClosing + "' data-type='" + syntax + "' id='" + cfid + "' name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "' filledInLinked='" + filledInLinked + "' ";
                                    result += "style='max-width: 253px;width: 253px' type='text' value='' />";
                                    httpContext.Response.Write(result);

                                    break;
                                case Enums.CustomFieldType.Textarea:
                                    result = "<textarea class='editfield stylish " + required + " " + requiredOnClosing + "' data-type='1' id='" + cfid + "' name='c_" + customFieldID + "' filledInLinked='" + filledInLinked + "' ";
                                    result += "style='max-width: 230px; width: 230px;height:100px;' >" + HttpUtility.HtmlEncode(data) + "</textarea>";

                                    httpContext.Response.Write(result);

                                    break;
                                case Enums.CustomFieldType.Date:
                                    DateTime valueDate;
                                    // Parses with the current culture and reformats with the
                                    // user's date format; text that does not parse is shown as
                                    // entered.
                                    bool t = DateTime.TryParse(data, out valueDate);

                                    data = t ? valueDate.ToString(User.Current().DateFormat) : data;

                                    result = "<input data-type='2' class='datepicker2 editfield stylish " + required + " " + requiredOnClosing + "' type='text'  id='" + cfid + "' name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "' filledInLinked='" + filledInLinked + "' ";
                                    result += "style='width: 116px;'/>";

                                    httpContext.Response.Write(result);
                                    break;

                                // The values named "1" and "0" give the ids written as onLinked
                                // and offLinked. The visible box is named cc_ plus the id and is
                                // checked only when data is exactly "1". The hidden input named c_
                                // plus the id carries the stored data. Two values with the same
                                // name make SingleOrDefault throw.
                                case LS.Enums.CustomFieldType.Checkbox:
                                    string on = "";
                                    CustomFieldValue onElement = syntaxElements == null ? null : syntaxElements.AsEnumerable().SingleOrDefault(selection => selection.Value.Name.ToString() == "1").Value;
                                    if (onElement != null)
                                    {

                                        on = onElement.CustomFieldValueID.ToString();
                                    }

                                    string off = "";
                                    CustomFieldValue offElement = syntaxElements == null ? null : syntaxElements.AsEnumerable().SingleOrDefault(selection => selection.Value.Name.ToString() == "0").Value;
                                    if (offElement != null)
                                    {
                                        off = offElement.CustomFieldValueID.ToString();
                                    }

                                    result = "<input class='editfield " + required + " " + requiredOnClosing + "' data-type='3' type='checkbox' name='cc_" + customFieldID + "' id='c" + cfid + "' "
                                        + " onLinked='" + on + "' offLinked='" + off + "'  filledInLinked='" + filledInLinked + "' " + (data == "1" ? "checked='checked' " : "") + "";
                                    result += " /><input type='hidden' name='c_" + customFieldID + "' id='" + cfid + "' value='" + HttpUtility.HtmlEncode(data) + "'/>";

                                    httpContext.Response.Write(result);
                                    break;
                                // An empty "None selected" option comes first. Every value except
                                // "filled in" becomes an option whose value is its name, and it is
                                // selected when the name matches data ignoring case. data-fid
                                // lists the ids of all the field's values, "filled in" included;
                                // ids 4, 5 and 6 give "4,5,6".
                                case LS.Enums.CustomFieldType.Combobox:
                                    result = "<select class='editfield selectp " + required + " " + requiredOnClosing + "' data-type='4' id='" + cfid + "' name='c_" + customFieldID + "'  filledInLinked='" + filledInLinked + "' ";

                                    result += ">";

                                    result += "<option value=''>" + Tr.Do("None selected") + "...</option>";

                                    if (syntaxElements != null)
                                    {
                                        foreach (CustomFieldValue syntaxElement in syntaxElements.Values)
                                        {
                                            if (syntaxElement.Name.ToLowerInvariant() != "filled in")
                                            {
                                                List<int> fids = syntaxElements.Select(x => x.Value.CustomFieldValueID).ToList<int>();
                                                string fidStr = string.Join(",", fids);




                                                result += "<option data-fid='" + fidStr + "' value='" + HttpUtility.HtmlEncode(syntaxElement.Name) + "' data-fvid='" + syntaxElement.CustomFieldValueID + "' " + (syntaxElement.Name.ToLowerInvariant() == data.ToLowerInvariant() ? "selected='selected'" : "") + ">" + HttpUtility.HtmlEncode(syntaxElement.Name) + "</option>";
                                            }

                                        }
                                    }

                                    result += "</select>";

                                    httpContext.Response.Write(result);

                                    break;
                                // Like the combobox, but each option also carries both colours and
                                // a data-content snippet with a swatch image named after Color2
                                // without its '#'. An empty Color2 falls back to FFFFFF, so the
                                // image is FFFFFF.png.
                                case LS.Enums.CustomFieldType.ColorCombobox:
                                    result = "<select class='editfield selectp " + required + " " + requiredOnClosing + "' data-type='4' id='" + cfid + "' name='c_" + customFieldID + "'  filledInLinked='" + filledInLinked + "' ";

                                    result += ">";

                                    result += "<option value=''>" + Tr.Do("None selected") + "...</option>";

                                    if (syntaxElements != null)
                                    {
                                        foreach (CustomFieldValue syntaxElement in syntaxElements.Values)
                                        {
                                            if (syntaxElement.Name.ToLowerInvariant() != "filled in")
                                            {
                                                List<int> fids = syntaxElements.Select(x => syntaxElement.CustomFieldValueID).ToList<int>();
                                                string fidStr = string.Join(",", fids);


                                                // The image path and the name inside data-content
                                                // are attribute-encoded twice because that snippet
                                                // is itself markup sitting inside an attribute.
                                                // Example: A&B is written as A&amp;amp;B, reads back
                                                // as A&amp;B after the browser parses the attribute,
                                                // and shows as A&B once the snippet is rendered.
                                                result += "<option data-content=\"<img style='margin-top:1px' height='16' width='16' align='absbottom' src='" + LS.General.PathPrefix() + "images/dynamic/" + HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlAttributeEncode(!string.IsNullOrWhiteSpace(syntaxElement.Color2) ? syntaxElement.Color2.Replace("#", "") : "FFFFFF")) + ".png'> " + HttpUtility.HtmlAttributeEncode(HttpUtility.HtmlAttributeEncode(syntaxElement.Name)) + "\" data-color='" + HttpUtility.HtmlAttributeEncode(syntaxElement.Color1) + "' data-color2='" + HttpUtility.HtmlAttributeEncode(syntaxElement.Color2) + "' " + "data-fid='" + fidStr + "' value='" + HttpUtility.HtmlEncode(syntaxElement.Name) + "' data-fvid='" + syntaxElement.CustomFieldValueID + "' " + (syntaxElement.Name.ToLowerInvariant() == data.ToLowerInvariant() ? "selected='selected'" : "") + " align='absbottom'>" + HttpUtility.HtmlEncode(syntaxElement.Name) + "</option>";
                                            }

                                        }
                                    }

                                    result += "</select>";

                                    httpContext.Response.Write(result);

                                    break;
                                // One radio per value except "filled in", all sharing the name c_
                                // plus the id so only one can be chosen. The matching value is
                                // checked by a name comparison that ignores case. With no value
                                // list, nothing is written for this case.
                                case LS.Enums.CustomFieldType.Radiobuttons:

                                    int k = 0;

                                    if (syntaxElements != null)
                                    {
                                        result = "<div style='display: inline-block;vertical-align: top;margin-right: 1px;'>";

                                        foreach (CustomFieldValue syntaxElement in syntaxElements.Values)
                                        {
                                            if (syntaxElement.Name.ToLowerInvariant() != "filled in")
                                            {

                                                string fidStr = string.Join(",", syntaxElements.Select(x => syntaxElement.CustomFieldValueID).ToList<int>());

                                                result += "<div style='margin-bottom: 3px;'><label style='float:none; margin-top: 3px; display:inline-block; width:100%; max-width:252px;overflow:hidden; text-overflow:ellipsis;'>";
                                                result += "<input data-fid='" + fidStr + "' style='vertical-align: sub;' class='radio editfield " + required + " " + requiredOnClosing + "' "
                                                    + "data-type='5'  type='radio' name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(syntaxElement.Name) + "' "
                                                    + "filledInLinked='" + filledInLinked + "' "
                                                    + "data-fvid='" + syntaxElement.CustomFieldValueID + "' "
                                                    + (data.ToLowerInvariant() == syntaxElement.Name.ToLowerInvariant()
                                                    ? "checked='checked'" : "")
                                                    + "/>" + HttpUtility.HtmlEncode(syntaxElement.Name) + "</label>";
                                                result += "</div>";
                                                k++;
                                            }
                                        }
                                        result += "</div>";

                                        httpContext.Response.Write(result);
                                    }

                                    break;
                                // The current culture's currency symbol is written after the
                                // numeric input as a separate span.
                                case LS.Enums.CustomFieldType.Currency:
                                    result = "<input data-type='7' pattern='[0-9]*' class='numeric editfield stylish " + required + " " + requiredOnClosing + "' type='text' id='" + cfid + "' "
                                    + "name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "' filledInLinked='" + filledInLinked + "' ";
                                    result += " style='width: 237px; margin-right: 0 2px 0 3px' /><span style='line-height:20px; display:inline-block; margin:0 4px'>" + HttpContext.Current.Server.HtmlEncode(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol) + "</span>";

                                    httpContext.Response.Write(result);
                                    break;
                                // A plain text input marked numeric; pattern only limits what the
                                // browser accepts and is not checked here.
                                case LS.Enums.CustomFieldType.Numeric:
                                    result = "<input class='editfield stylish numeric " + required + " " + requiredOnClosing + "' data-type='8' "
                                        + "pattern='[0-9]*' type='text'  id='" + cfid + "' name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "'  filledInLinked='" + filledInLinked + "' ";
                                    result += "style='width: 253px;'  />";

                                    httpContext.Response.Write(result);
                                    break;
                                case LS.Enums.CustomFieldType.Time:
                                    result = "<input data-type='9' class='timepicker editfield stylish " + required + " " + requiredOnClosing + "' type='text'  id='" + cfid + "' "
                                        + "name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "'  filledInLinked='" + filledInLinked + "'";
                                    result += "style='width: 116px;'/>";

                                    httpContext.Response.Write(result);
                                    break;
                                // Like Date, but formatted with the user's short date-time format.
                                case LS.Enums.CustomFieldType.DateTime:
                                    DateTime valueDateTime;
                                    bool r = DateTime.TryParse(data, out valueDateTime);

                                    data = r ? valueDateTime.ToString(User.Current().ShortDateTimeFormat) : data;

                                    result = "<input data-type='11' class='datetimepicker editfield stylish " + required + " " + requiredOnClosing + "' type='text'  id='" + cfid + "' "
                                        + "name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "'  filledInLinked='" + filledInLinked + "'";
                                    result += "style='width: 116px;'/>";

                                    httpContext.Response.Write(result);
                                    break;
                                // Stored data is a comma-separated list of value names. Each
                                // listed value is a table row with class "checked" when its name
                                // is in that list, ignoring case, and a hidden input carries the
                                // raw data. Example: data "red,Blue" with values Red, Blue and
                                // Green marks Red and Blue.
                                case LS.Enums.CustomFieldType.MultiSelect:

                                    result = "<table class='multiselect' data-type='12' data-id='" + cfid + "' filledInLinked='" + filledInLinked + "'>";

                                    List<string> typedValues = data.Split(',').ToList();

                                    if (syntaxElements != null)
                                    {
                                        foreach (CustomFieldValue syntaxElement in syntaxElements.Values)
                                        {
                                            if (syntaxElement.Name.ToLowerInvariant() != "filled in")
                                            {
                                                bool contains = typedValues.Contains(syntaxElement.Name, StringComparer.OrdinalIgnoreCase);

                                                result += "<tr><td style='max-width:245px;overflow:hidden; text-overflow:ellipsis;' class='" + (contains ? "checked" : "") 
                                                    + "' value='" + HttpUtility.HtmlEncode(syntaxElement.Name) + "' data-fvid='" + syntaxElement.CustomFieldValueID + "' >" 
                                                    + HttpUtility.HtmlEncode(syntaxElement.Name) + "</td></tr>";
                                            }


                                        }
                                    }

                                    result += "</table>";
                                    result += "<input data-type='12' class='editfield " + required + " " + requiredOnClosing + "' type='hidden'  id='" + cfid + "' "
                                        + "name='c_" + customFieldID + "' value='" + HttpUtility.HtmlEncode(data) + "'  filledInLinked='" + filledInLinked + "'>";

                                    httpContext.Response.Write(result);
                                    break;
                            }

                            // The label text is written only when it is non-empty, as a help icon
                            // whose rel attribute is the character 1 followed by the text
                            // HTML-encoded twice.
                            string labelText = CacheController.GetItemFromCache(Enums.CacheItem.HDCustomField, LS.Enums.TranslationAttribute.LabelText, customFieldID.ToString());
                            if (labelText != "")
                            {

                                httpContext.Response.Write("<img align='absbottom' class='infoImageBalloon' style='cursor: help;margin-left: 5px;width: 14px;height: 14px;margin-top:2px;vertical-align:top;' "
                                    + "src='" + LS.General.PathPrefix() + "images/unknown16.png' width='12' height='12' "
                                    + "rel='1" + HttpUtility.HtmlEncode(HttpUtility.HtmlEncode(labelText)) + "'/>");
                            }
                            // Only fields in the independent section get a delete icon.
                            if (independant)
                            {

                                httpContext.Response.Write("<img align='absbottom' class='deleteCustomField' style='cursor:pointer;margin-left: 5px;vertical-align: top;width: 14px;height: 14px; margin-top:2px' "
                                    + "src='" + LS.General.PathPrefix() + "images/red_cross.png' width='12' height='12' />");
                            }
                            httpContext.Response.Write("</td>");
                            httpContext.Response.Write("</tr>");




                            // Linked children are rendered only for fields that have values. First
                            // come the children of the "filled in" value, whenever data is
                            // non-empty. Then come the children of the value or values that match
                            // the entered data.
                            if (syntaxElements != null && syntaxElements.Count != 0)
                            {
                                Dictionary<int, LS.Models.HDCustomField > linkedFields = new Dictionary<int, LS.Models.HDCustomField >();

                                // With no "filled in" value, SingleOrDefault returns a default
                                // pair whose Value is null, and reading LinkedFields throws. The
                                // catch keeps the empty dictionary made above. It also covers the
                                // exception from two matching values.
                                try
                                {
                                    linkedFields = syntaxElements.AsEnumerable().SingleOrDefault(pair => pair.Value.Name.ToString().ToLowerInvariant() == "filled in").Value.LinkedFields;
                                }
                                catch (Exception) { }

                                if (linkedFields != null)
                                {
                                    foreach (LS.Models.HDCustomField  linkedField in linkedFields.Values)
                                    {
                                        // Equivalent to: the user is an agent, or the linked field
                                        // is not agent-only.
                                        if (User.Current().IsAgent() || (!User.Current().IsAgent() && !linkedField.AgentsOnly))
                                        {
                                            if (!string.IsNullOrEmpty(data))
                                            {
                                                LS.Models.HDCustomField  toRender = linkedField.Clone();

                                                // dataResults must hold every linked field id;
                                                // otherwise the indexer throws KeyNotFoundException
                                                // and the rest of the page is not written.
                                                toRender.Data = dataResults[linkedField.HDCustomFieldID].Data;

                                                // Passing linkedFields as fields makes the child
                                                // find its own definition in that list, with one
                                                // more indent level and never as independent.
                                                RenderCustomField(toRender, nestCount + 1, typeID, false, ref fieldCount, dataResults, linkedFields);
                                            }
                                        }
                                    }
                                }

                                // For a multi-select, each entered name opens its own value's
                                // children. Matching here is exact and case-sensitive, unlike the
                                // case-insensitive marking of checked rows above.
                                if (customField.Type == Enums.CustomFieldType.MultiSelect)
                                {
                                    foreach (string enteredValue in data.Split(',').ToList())
                                    {
                                        // A name matching no value gives a default pair with a
                                        // null Value and is skipped; two values with the same name
                                        // make SingleOrDefault throw. Example: "Red,Blue" renders
                                        // Red's children, then Blue's.
                                        KeyValuePair<int, CustomFieldValue> e = syntaxElements.AsEnumerable().SingleOrDefault(pair => pair.Value.Name.ToString() == enteredValue);
                                        if (e.Value != null)
                                        {
                                            Dictionary<int, LS.Models.HDCustomField > tempLinkedFields = e.Value.LinkedFields;

                                            if (tempLinkedFields != null)
                                            {

                                                foreach (LS.Models.HDCustomField  linkedField in tempLinkedFields.Values)
                                                {
                                                    LS.Models.HDCustomField  toRender = linkedField.Clone();

                                                    toRender.Data = dataResults[linkedField.HDCustomFieldID].Data;
                                                    RenderCustomField(toRender, nestCount + 1, typeID, false, ref fieldCount, dataResults, tempLinkedFields);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // For other types, the first value whose name equals data
                                    // exactly (case-sensitive) opens its children. No match,
                                    // including empty data with no value named "", renders nothing
                                    // more.
                                    KeyValuePair<int, CustomFieldValue> enteredElement = syntaxElements.AsEnumerable().FirstOrDefault(pair => pair.Value.Name.ToString() == data);

                                    if (enteredElement.Value != null)
                                    {
                                        Dictionary<int, LS.Models.HDCustomField > tempLinkedFields = enteredElement.Value.LinkedFields;

                                        if (tempLinkedFields != null)
                                        {

                                            foreach (LS.Models.HDCustomField  linkedField in tempLinkedFields.Values)
                                            {
                                                LS.Models.HDCustomField  toRender = linkedField.Clone();

                                                // As in the other branches, a missing entry in
                                                // dataResults for a linked field throws
                                                // KeyNotFoundException.
                                                toRender.Data = dataResults[linkedField.HDCustomFieldID].Data;

                                                RenderCustomField(toRender, nestCount + 1, typeID, false, ref fieldCount, dataResults, tempLinkedFields);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Removes the id from the shared cached dictionary directly, under the custom-fields lock,
        /// and returns that same dictionary.
        /// </summary>
        public static Dictionary<int, LS.Models.HDCustomField > DeleteCustomField(int id)
        {
            // If the cache holds no dictionary, GetCachedCustomFields returns a new empty one.
            // Nothing is then removed from the cache, and that detached dictionary is what gets
            // returned.
            Dictionary<int, LS.Models.HDCustomField > initialFields = GetCachedCustomFields();

            lock (CacheController.GetFromCache(Enums.CacheItem.HDCustomfields_lock))
            {
                if (initialFields.ContainsKey(id))
                {
                    initialFields.Remove(id);
                }
            }

            return initialFields;
        }

        /// <summary>
        /// Reads a cloned copy of the cache, so the shared dictionary is only read under the
        /// custom-fields lock. Each field's ToString() is appended with a newline.
        /// </summary>
        public static void PrintCachedCustomFields()
        {
            StringBuilder sb = new StringBuilder();

            foreach (LS.Models.HDCustomField  field in GetClonedCachedCustomFields().Values)
            {
                sb.Append(field + "\n");
            }
        }



    }
}
