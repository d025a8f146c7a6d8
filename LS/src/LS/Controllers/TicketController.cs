/*
 * Loads tickets, checks and stores their custom field values, and decides what the current user
 * may do with a ticket. Custom field names from callers are turned into field ids with a LIKE
 * lookup. Each value is then checked against the field's type, and option lists come from the
 * field's visible value rows. Storing a value inserts or updates one row per ticket and field,
 * writes a history entry when the value really changes, and then refreshes the ticket's custom
 * field cache. The access checks build on each other: HasEditRights and HasTicketAccess reduce
 * GetTicketAccess to a bool, and MayChangeState calls HasTicketAccess for agents.
 */
using System.Collections.Generic;
using System;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Models;
using System.Web.Script.Serialization;
using System.Globalization;

namespace LS.Controllers
{
    /// <summary>
    /// All members are static and read their data from the database or the current user each time,
    /// so an instance carries no state.
    /// </summary>
    public class TicketController
    {
        public TicketController()
        {

        }

        /// <summary>
        /// Builds a Ticket from a row shaped like the one LoadTicket returns, with ticketid and
        /// subject columns; FixDbNull turns database NULLs into usable values.
        /// </summary>
        internal static Ticket CreateTicket(DataRow data)
        {

            Ticket t = null;
            // A null row, as LoadTicket returns for an unknown id, gives a null Ticket rather than
            // an exception, so callers of GetTicket must check for null.
            if (data != null)
            {
                t = new Ticket(Utils.FixDbNull<int>(data["ticketid"]), 
                               Utils.FixDbNull<string>(data["subject"]));
                
            }
            return t;
        }

        /// <summary>
        /// Returns the first row found for the id, or null when no ticket has it; the columns match
        /// what CreateTicket reads.
        /// </summary>
        internal static DataRow LoadTicket(int id)
        {
            DataTable dt = DB.ExecuteDataset("SELECT ticketid, subject " +
                                             "FROM htblticket WHERE ticketid=@ticketid", true,
                DB.NewDBParameter("@ticketid", id));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        /// <summary>
        /// Chains LoadTicket and CreateTicket, so an id with no ticket yields null.
        /// </summary>
        public static Ticket GetTicket(int id)
        {
            var data = LoadTicket(id);
            Ticket t = CreateTicket(data);
            return t;
        }

        /// <summary>
        /// Checks parallel arrays of field names and raw values and returns every problem joined
        /// into one string, each text ending in " | "; an empty string means all values passed.
        /// valuesArray must be at least as long as namesArray, because index i is used in both.
        /// Nothing is written to the database here.
        /// </summary>
        internal static string ValidateCustomFields(string[] namesArray, string[] valuesArray, int? ticketTypeId, int ticketID)
        {
            string error = "";
            int i;
            for (i = 0; i < namesArray.Length; i++)
            {
                int j;
                List<int> fieldIds = new List<int>();

                // A name that matches no custom field adds an error text and skips the value. On
                // SQL Server "[" is written as "[[]" so it matches a literal bracket in LIKE.
                var nameWithBrackets = App.IsSQLServer() ? namesArray[i].Replace("[", "[[]") : namesArray[i];
                var idValue = DB.ExecuteScalar("SELECT fieldid from htblcustomfields where name LIKE @name", true, DB.NewDBParameter("@name", nameWithBrackets));
                if (idValue == null || idValue == DBNull.Value)
                {
                    error += "Custom field " + namesArray[i] + " not found | ";
                    continue;
                }
                // Unboxing with (int) expects the fieldid column to come back as a boxed int; the
                // null and DBNull cases were handled just above.
                var id = (int)idValue;
                fieldIds.Add(id);

                // The type is read with the same escaped name as the id. A type that has no case
                // in the switch adds no error, so its value passes unchecked.
                CustomFieldType type = (CustomFieldType)DB.ExecuteScalar("select type from htblcustomfields where name LIKE @name", true, DB.NewDBParameter("@name", nameWithBrackets));
                switch (type)
                {
                    case CustomFieldType.Date:
                        DateTime dateTimeTest;
                        // Invariant culture with RoundtripKind accepts culture-neutral and ISO
                        // 8601 text and keeps any UTC or offset marker in the parsed Kind; the
                        // parsed value itself is discarded, only success matters.
                        if (!DateTime.TryParse(valuesArray[i], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTimeTest))
                            error += "A date custom field should only contain date values | ";
                        break;

                    case CustomFieldType.Combobox:
                        // Only rows with visible = 1 count as allowed options, so a hidden option
                        // is rejected even if it was valid before; a field with no visible options
                        // always produces an error.
                        var combobox_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", id));
                        var combobox_possibleOptions = new List<string>();
                        if (combobox_cfValues.Rows.Count > 0)
                        {
                            foreach (DataRow dr in combobox_cfValues.Rows)
                            {
                                combobox_possibleOptions.Add(dr["value"].ToString());
                            }

                            // Matching ignores case, so "red" passes against a stored "Red", but
                            // the value is not rewritten to the stored spelling.
                            if (!combobox_possibleOptions.Contains(valuesArray[i], StringComparer.OrdinalIgnoreCase))
                            {
                                error += "Given value is not a valid option for this combobox | ";
                            }
                        }
                        else
                        {
                            error += "No values found for this combobox. | ";
                        }
                        break;

                    case CustomFieldType.Radiobuttons:
                        var rb_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", id));
                        var rb_possibleOptions = new List<string>();
                        if (rb_cfValues.Rows.Count > 0)
                        {
                            foreach (DataRow dr in rb_cfValues.Rows)
                            {
                                rb_possibleOptions.Add(dr["value"].ToString());
                            }

                            if (!rb_possibleOptions.Contains(valuesArray[i], StringComparer.OrdinalIgnoreCase))
                            {
                                error += "Given value is not a valid option for this radiobutton | ";
                            }
                        }
                        else
                        {
                            error += "No values found for this combobox. | ";
                        }
                        break;

                    case CustomFieldType.Currency:
                        float currencyTest;
                        // NumberStyles.Currency with invariant culture allows a leading sign, ","
                        // as thousands separator, "." as decimal point and surrounding white
                        // space, so "1,234.50" parses while "1.234,50" fails.
                        if (!(float.TryParse(valuesArray[i], NumberStyles.Currency, CultureInfo.InvariantCulture, out currencyTest)))
                            error += "A currency custom field should only contain numbers or commas | ";
                        break;

                    case CustomFieldType.Numeric:
                        float numericTest;
                        if (!(float.TryParse(valuesArray[i], NumberStyles.Currency, CultureInfo.InvariantCulture, out numericTest)))
                            error += "A numeric custom field should only contain numbers or commas | ";
                        break;

                    case CustomFieldType.Time:
                        DateTime timeTest;
                        if (!DateTime.TryParse(valuesArray[i], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out timeTest))
                            error += "A datetime custom field should only contain datetime values | ";
                        break;

                    case CustomFieldType.ColorCombobox:
                        var color_combobox_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", id));
                        var color_combobox_possibleOptions = new List<string>();
                        if (color_combobox_cfValues.Rows.Count > 0)
                        {
                            foreach (DataRow dr in color_combobox_cfValues.Rows)
                            {
                                color_combobox_possibleOptions.Add(dr["value"].ToString());
                            }

                            if (!color_combobox_possibleOptions.Contains(valuesArray[i], StringComparer.OrdinalIgnoreCase))
                            {
                                error += "Given value is not a valid option for this combobox | ";
                            }
                        }
                        else
                        {
                            error += "No values found for this combobox. | ";
                        }
                        break;

                    case CustomFieldType.DateTime:
                        DateTime dateTest;
                        if (!DateTime.TryParse(valuesArray[i], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTest))
                            error += "A datetime custom field should only contain datetime values | ";
                        break;

                    case CustomFieldType.MultiSelect:
                        var cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", id));
                        var possibleOptions = new List<string>();
                        if (cfValues.Rows.Count > 0)
                        {
                            foreach (DataRow dr in cfValues.Rows)
                            {
                                possibleOptions.Add(dr["value"].ToString());
                            }

                            // The selection is split on commas without trimming, so "Red, Blue"
                            // yields " Blue", which fails the match because of its leading space.
                            // Each bad part adds its own error text.
                            string[] values = valuesArray[i].Split(',');
                            
                            for (j = 0; j < values.Length; j++)
                            {
                                if (!possibleOptions.Contains(values[j], StringComparer.OrdinalIgnoreCase))
                                {
                                    error += "Given value " + values[j] + " is not a valid option for this combobox | ";
                                }
                            }
                        }
                        else
                        {
                            error += "No values found for this combobox. | ";
                        }
                        break;
                }
            }
            return error;
        }
        
        /// <summary>
        /// Checks one value of a field whose id and name the caller already knows, and may rewrite
        /// fieldValue through ref into the stored form: multiselect lists lose duplicates and
        /// checkbox text becomes "1" or "0". Errors come back as one string of " | "-terminated
        /// texts, and an empty string means success.
        /// </summary>
        internal static string ValidateCustomField(int? ticketTypeId, int fieldId, string fieldName, ref string fieldValue)
        {
            string error = "";
            var fieldNameWithBrackets = fieldName;
            // The same escaping as in ValidateCustomFields; for example "Size [cm]" is sent as
            // "Size [[]cm]" on SQL Server and unchanged elsewhere.
            fieldNameWithBrackets = App.IsSQLServer() ? fieldNameWithBrackets.Replace("[", "[[]") : fieldNameWithBrackets;
            // Only the type is read by name; the options below are loaded by the fieldId passed
            // in, so the name and the id must refer to the same field.
            CustomFieldType type = (CustomFieldType)DB.ExecuteScalar("select type from htblcustomfields where name LIKE @name", true, DB.NewDBParameter("@name", fieldNameWithBrackets));
            switch (type)
            {
                case CustomFieldType.Date:
                    DateTime dateTimeTest;
                    if (!DateTime.TryParse(fieldValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTimeTest))
                    { error += "A date custom field should only contain date values. | "; }
                    break;

                case CustomFieldType.Combobox:
                    var combobox_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", fieldId));
                    var combobox_possibleOptions = new List<string>();
                    if (combobox_cfValues.Rows.Count > 0)
                    {
                        foreach (DataRow dr in combobox_cfValues.Rows)
                        {
                            combobox_possibleOptions.Add(dr["value"].ToString());
                        }

                        // Case-insensitive match, as in ValidateCustomFields; the error names the
                        // field so several fields can be reported in one string.
                        if (!combobox_possibleOptions.Contains(fieldValue, StringComparer.OrdinalIgnoreCase))
                            error += "Given value is not a valid option for combobox " + fieldName + ". | ";
                    }
                    else
                        error += "No values found for combobox. " + fieldName + ". | ";
                    break;

                case CustomFieldType.Radiobuttons:
                    var rb_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", fieldId));
                    var rb_possibleOptions = new List<string>();
                    if (rb_cfValues.Rows.Count > 0)
                    {
                        foreach (DataRow dr in rb_cfValues.Rows)
                        {
                            rb_possibleOptions.Add(dr["value"].ToString());
                        }

                        if (!rb_possibleOptions.Contains(fieldValue, StringComparer.OrdinalIgnoreCase))
                            error += "Given value is not a valid option for radiobuttons " + fieldName + ". | ";
                    }
                    else
                        error += "No values found for radiobuttons. " + fieldName + ". | ";
                    break;

                case CustomFieldType.Currency:
                    float currencyTest;
                    // Parsed the same way as in ValidateCustomFields, for example "1,234.50"
                    // passes; Numeric below uses the same Currency style.
                    if (!float.TryParse(fieldValue, NumberStyles.Currency, CultureInfo.InvariantCulture, out currencyTest))
                        error += "Currency custom field " + fieldName + " should only contain numbers or commas. | ";
                    break;

                case CustomFieldType.Numeric:
                    float numericTest;
                    if (!float.TryParse(fieldValue, NumberStyles.Currency, CultureInfo.InvariantCulture, out numericTest))
                        error += "Numeric custom field " + fieldName + " should only contain numbers or commas. | ";
                    break;

                case CustomFieldType.Time:
                    DateTime timeTest;
                    if (!DateTime.TryParse(fieldValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out timeTest))
                        error += "Time custom field " + fieldName + " should only contain datetime values. | ";
                    break;

                case CustomFieldType.ColorCombobox:
                    var color_combobox_cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", fieldId));
                    var color_combobox_possibleOptions = new List<string>();
                    if (color_combobox_cfValues.Rows.Count > 0)
                    {
                        foreach (DataRow dr in color_combobox_cfValues.Rows)
                        {
                            color_combobox_possibleOptions.Add(dr["value"].ToString());
                        }

                        if (!color_combobox_possibleOptions.Contains(fieldValue, StringComparer.OrdinalIgnoreCase))
                            error += "Given value is not a valid option for this color combobox " + fieldName + ". | ";
                    }
                    else
                        error += "No values found for combobox. " + fieldName + ". | ";
                    break;

                case CustomFieldType.DateTime:
                    DateTime dateTest;
                    if (!DateTime.TryParse(fieldValue, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTest))
                        error += "Datetime custom field " + fieldName + " should only contain datetime values. | ";
                    break;

                case CustomFieldType.MultiSelect:
                    var cfValues = DB.ExecuteDataset("select value from htblcustomfieldvalues where fieldid = @fieldid and visible = 1", true, DB.NewDBParameter("@fieldid", fieldId));
                    var possibleOptions = new List<string>();
                    List<string> newValues = new List<string>();
                    if (cfValues.Rows.Count > 0)
                    {
                        foreach (DataRow dr in cfValues.Rows)
                        {
                            possibleOptions.Add(dr["value"].ToString());
                        }

                        // Every comma-separated part is checked and, whether valid or not, added
                        // once to newValues in its first-seen order.
                        string[] values = fieldValue.Split(',');
                        int j;
                        for (j = 0; j < values.Length; j++)
                        {
                            if (!possibleOptions.Contains(values[j], StringComparer.OrdinalIgnoreCase))
                            {
                                error += "Given value " + values[j] + " is not a valid option for combobox " + fieldName + ". | ";
                            }
                            // Duplicate removal uses the default case-sensitive string compare, so
                            // "A,B,A" becomes "A,B" but "a,A" stays "a,A" even though both pass
                            // the case-insensitive option check.
                            if(!newValues.Contains(values[j]))
                                newValues.Add(values[j]);
                        }

                        // The cleaned list is written back to the caller only when options exist;
                        // with no visible options, fieldValue keeps its original text.
                        fieldValue = string.Join(",", newValues);
                    }
                    else
                        error += "No values found for combobox. " + fieldName + ". | ";
                    break;

                case CustomFieldType.Checkbox:
                    // Any casing of true or false is accepted; other text such as "yes" or "1"
                    // gets an error and is left unchanged.
                    if (!(fieldValue.ToLower().Equals("true") || (fieldValue.ToLower().Equals("false"))))
                        error += "Checkbox custom field " + fieldName + " should only contain true or false values. | ";
                    else
                    {
                        // For example "TRUE" becomes "1" and "False" becomes "0", the form that is
                        // then stored.
                        fieldValue = fieldValue.ToLower().Equals("true") ? "1" : "0";
                    }
                    break;
            }
            return error;
        }


        /// <summary>
        /// Maps "true" and "false" in any casing to "1" and "0" without checking the field type;
        /// any other text, such as "1" or "maybe", is returned as given. A null fieldValue throws
        /// from ToLower.
        /// </summary>
        internal static string ConvertCheckboxValue(string fieldValue)
        {
            if (fieldValue.ToLower().Equals("true"))
                fieldValue = "1";
            else if (fieldValue.ToLower().Equals("false"))
                fieldValue = "0";
            return fieldValue;
        }


        /// <summary>
        /// Inserts a new value row without checking for an existing one and without history or
        /// cache refresh; InsertOrUpdateTicketCustomField below is the variant that does those.
        /// </summary>
        internal static void InsertTicketCustomField(int ticketId, int? ticketTypeId, int fieldId, string data)
        {
            string tickettypefieldidQuery = "SELECT tickettypecustomfieldid from htbltickettypecustomfield where tickettypeid = @tickettypeid and fieldid = @fieldid";
            int ticketTypeFieldId;
            // Unboxing a null scalar into int throws NullReferenceException, so a field not linked
            // to the ticket type, or a null ticketTypeId, lands in the catch.
            try
            {
                ticketTypeFieldId = (int)DB.ExecuteScalar(tickettypefieldidQuery,
                    DB.NewDBParameter("@tickettypeid", ticketTypeId),
                    DB.NewDBParameter("@fieldid", fieldId));
            }
            catch (NullReferenceException)
            {
                // Zero is stored as the link id when the field has no link to this ticket type.
                ticketTypeFieldId = 0;
            }

            // data is stored exactly as passed, so any checkbox or multiselect conversion must
            // happen before this call.
            DB.ExecuteNonQuery("insert into htblticketcustomfield (ticketid, fieldid, data, tickettypefieldid) VALUES (@ticketid, @fieldid, @data, @tickettypefieldid)",
                DB.NewDBParameter("@ticketid", ticketId),
                DB.NewDBParameter("@fieldid", fieldId),
                DB.NewDBParameter("@data", data),
                DB.NewDBParameter("@tickettypefieldid", ticketTypeFieldId));
        }


        /// <summary>
        /// Keeps one row per ticket and field in sync with customFieldValue and logs each real
        /// change in the ticket history. A missing row is created only for a non-blank value, and
        /// an existing row is updated only when its text differs. The ticket's custom field cache
        /// is refreshed at the end in every case.
        /// </summary>
        internal static void InsertOrUpdateTicketCustomField(int ticketId, string customFieldValue, int ticketTypeId, int fieldId)
        {                
            DataTable dt;
            int ticketTypeFieldId = -1;

            // Reads the link between the ticket type and the field; it is stored with the value so
            // the row records which ticket type setup it came from.
            var dtt = DB.ExecuteDataset("SELECT tickettypecustomfieldid from htbltickettypecustomfield where tickettypeid = @tickettypeid and fieldid = @fieldid", DB.NewDBParameter("@tickettypeid", ticketTypeId), DB.NewDBParameter("@fieldid", fieldId));

            // With no link row the id becomes 0, matching InsertTicketCustomField; the -1 set
            // above is always replaced here.
            if (dtt.AsEnumerable().Any())
                ticketTypeFieldId = (int)dtt.Rows[0]["tickettypecustomfieldid"];
            else
                ticketTypeFieldId = 0;

            // Only the first matching row is read and updated, so this code expects at most one
            // value row per ticket and field.
            dt = DB.ExecuteDataset("select * from htblticketcustomfield where ticketid =  @ticketid and fieldid = @fieldid", DB.NewDBParameter("@ticketid", ticketId), DB.NewDBParameter("@fieldid", fieldId));

            if (dt.AsEnumerable().Any())
            {
                // The comparison is exact and case-sensitive on the stored text, so "Red"
                // replacing "red" counts as a change while the same text causes no update and no
                // history entry.
                if (dt.Rows[0]["data"].ToString() != customFieldValue)
                {
                    int ticketCFId = (int)dt.Rows[0]["ticketcustomfieldid"];
                    DB.ExecuteNonQuery("update htblticketcustomfield " + "set ticketid = @ticketid, fieldid = @fieldid, data = @data, tickettypefieldid = @tickettypefieldid " + "where ticketcustomfieldid = @ticketcustomfieldid",
                                   DB.NewDBParameter("@ticketid", ticketId),
                                   DB.NewDBParameter("@fieldid", fieldId),
                                   DB.NewDBParameter("@data", customFieldValue),
                                   DB.NewDBParameter("@tickettypefieldid", ticketTypeFieldId),
                                   DB.NewDBParameter("@ticketcustomfieldid", ticketCFId));

                    // Action carries the old stored value and NewValue the new one, so the history
                    // entry shows both sides of the change.
                    Dictionary<LS.Enums.HistoryItem, object> historyItems = new Dictionary<LS.Enums.HistoryItem, object> {
                        { LS.Enums.HistoryItem.Action, dt.Rows[0]["data"] },
                        { LS.Enums.HistoryItem.Status, 1 },
                        { LS.Enums.HistoryItem.FieldID, fieldId },
                        { LS.Enums.HistoryItem.NewValue, customFieldValue }
                    };

                    // The history type follows the change: blank to non-blank is CustomfieldAdded,
                    // non-blank to non-blank is CustomfieldAltered, and any change to a blank
                    // value is CustomfieldRemoved. For example, "" to "Red" is an add and "Red" to
                    // "" a removal; the row is kept with blank data in that case.
                    if (String.IsNullOrWhiteSpace(dt.Rows[0]["data"].ToString()) && !string.IsNullOrWhiteSpace(customFieldValue))
                    {
                        HistoryController.InsertHistory(HistoryType.CustomfieldAdded, ticketId, historyItems);
                    }
                    else if (!string.IsNullOrWhiteSpace(customFieldValue))
                    {
                        HistoryController.InsertHistory(HistoryType.CustomfieldAltered, ticketId, historyItems);
                    }
                    else
                    {
                        HistoryController.InsertHistory(HistoryType.CustomfieldRemoved, ticketId, historyItems);
                    }
                }


            }
            else
            {
                // A blank value with no existing row is simply skipped, so clearing a field that
                // was never set writes nothing.
                if (!string.IsNullOrWhiteSpace(customFieldValue))
                {
                    DB.ExecuteNonQuery("insert into htblticketcustomfield (ticketid, fieldid, data, tickettypefieldid) VALUES (@ticketid, @fieldid, @data, @tickettypefieldid)",
                       DB.NewDBParameter("@ticketid", ticketId),
                       DB.NewDBParameter("@fieldid", fieldId),
                       DB.NewDBParameter("@data", customFieldValue),
                       DB.NewDBParameter("@tickettypefieldid", ticketTypeFieldId));

                    // No Action item here, since there is no previous value to record.
                    Dictionary<LS.Enums.HistoryItem, object> historyItems = new Dictionary<LS.Enums.HistoryItem, object> {
                        { LS.Enums.HistoryItem.Status, 1 },
                        { LS.Enums.HistoryItem.FieldID, fieldId },
                        { LS.Enums.HistoryItem.NewValue, customFieldValue }
                    };

                    HistoryController.InsertHistory(HistoryType.CustomfieldAdded, ticketId, historyItems);
                }
            }
            // Runs even when nothing was written, so every call refreshes the cache for the
            // ticket.
            WS.HelpdeskActions.UpdateTicketCustomFieldCache(ticketId);
        }

        /// <summary>
        /// Removes all value rows of the named field on one ticket. An unknown name, zero rows or a
        /// failed delete each raise an exception whose message is meant for the caller to show.
        /// </summary>
        internal static void DeleteTicketCustomField(int ticketId, string customFieldName)
        {
            int cfId;
            try
            {
                var customFieldNameWithBrackets = App.IsSQLServer() ? customFieldName.Replace("[", "[[]") : customFieldName;
                // A null scalar, meaning no field with this name, throws NullReferenceException on
                // unboxing; the catch rethrows it with the field name in the message.
                cfId = (int)DB.ExecuteScalar("SELECT fieldid from htblcustomfields where name LIKE @name", DB.NewDBParameter("@name", customFieldNameWithBrackets));
            } catch(NullReferenceException) {
                throw new NullReferenceException("Custom field " + customFieldName + " not found.");
            }

            // Counting first lets the caller tell "nothing to delete" apart from a failed delete.
            if ((int)DB.ExecuteScalar("SELECT Count(*) from htblticketcustomfield where ticketid = @ticketid and fieldid = @fieldid",
                DB.NewDBParameter("@ticketid", ticketId),
                DB.NewDBParameter("@fieldid", cfId))
                == 0)
            {
                throw new Exception("There were no custom field values to delete.");
            }

            // The database error is wrapped in a plain Exception, and only its message is kept in
            // the new text.
            try
            {
                DB.ExecuteNonQuery("delete from htblticketcustomfield where ticketid =  @ticketid and fieldid = @fieldid",
                DB.NewDBParameter("@ticketid", ticketId),
                DB.NewDBParameter("@fieldid", cfId));
            }
            catch(Exception ex)
            {
                throw new Exception("Could not delete custom field value. Something went wrong. " + ex.Message);
            }
        }

        /// <summary>
        /// Edit rights need an agent account plus either the AccessAllTickets permission or full
        /// AgentAccess; view-only or internal-only subscribers do not get edit rights.
        /// </summary>
        public static bool HasEditRights(int ticketid)
        {
            // The && stops early, so GetTicketAccess and its queries run only for an agent without
            // AccessAllTickets.
            return User.Current().IsAgent() && (User.Current().IsInRole(Permission.AccessAllTickets) || (GetTicketAccess(ticketid) == TicketAccessType.AgentAccess));
        }

        /// <summary>
        /// Any level other than None counts, including client, view-only and internal-only access.
        /// </summary>
        public static bool HasTicketAccess(int ticketid)
        {
            return (GetTicketAccess(ticketid) != TicketAccessType.None);
        }

        /// <summary>
        /// Works out the current user's access level to a ticket. Callers may pass ticketdetails
        /// and subscribed tables they already loaded to save queries; these must have the same
        /// columns as the queries below. Client rights come first, then agent rights, then
        /// subscriptions, and each later step can only raise or combine the level. An unknown
        /// ticket gives None.
        /// </summary>
        public static TicketAccessType GetTicketAccess(int ticketid, DataTable ticketdetails = null, DataTable subscribed = null)
        {
            TicketAccessType rv = TicketAccessType.None;

            int userid = User.Current().UserID;
            int agentid;
            agentid = User.Current().AgentID;

            // TOP 1 keeps one row even when the ticket is in several teams, so only the first team
            // returned is used in the team check below.
            if (ticketdetails == null)
            {
                ticketdetails = DB.ExecuteDataset("SELECT TOP 1 htblticket.ticketid, htblticket.ticketstateid, htblticket.fromuserid, htblticket.agentid, htblticket.tickettypeid, htblusers_1.userid AS agentuserid, htblticketteam.teamid, htblticket.fromuserid " +
                                            "FROM htblticket LEFT JOIN htblagents ON htblagents.agentid = htblticket.agentid " +
                                            "LEFT JOIN htblticketteam ON htblticket.ticketid = htblticketteam.ticketid " +
                                            "LEFT JOIN htblusers AS htblusers_1 ON htblagents.userid = htblusers_1.userid " +
                                            "WHERE htblticket.ticketid=@tid", true,
                    DB.NewDBParameter("@tid", ticketid));
            }

            // ccList is fetched for every found ticket, though it is used only when the user is
            // neither the assigned agent nor the requester.
            if (ticketdetails.Rows.Count > 0)
            {
                var ccList = WS.HelpdeskActions.GetTicketCCusers(ticketid, false);

                // Compares as strings because agentuserid comes from a LEFT JOIN and is DBNull for
                // an unassigned ticket, which then never matches a user id.
                if (userid.ToString() == ticketdetails.Rows[0]["agentuserid"].ToString())
                {
                    rv = TicketAccessType.AgentAccess;
                }
                else if (userid == (int)ticketdetails.Rows[0]["fromuserid"])
                {
                    rv = TicketAccessType.ClientAccess;
                }
                else
                {
                    // A user in the CC list gets the same client access as the requester; the loop
                    // stops at the first match.
                    foreach (var cc in ccList)
                    {
                        if (cc.ClientID == userid)
                        {
                            rv = TicketAccessType.ClientAccess;
                            break;
                        }
                    }
                }

                // From here on rv is either None or ClientAccess, and the agent checks can raise
                // it.
                if (rv != TicketAccessType.AgentAccess)//User is not assigned to the ticket
                {
                    // agentid above zero marks the current user as an agent; clients skip the
                    // agent and subscription checks and keep ClientAccess or None.
                    if (agentid > 0)
                    {
                        // Full agent access is given if the ticket is assigned to this agent, the
                        // agent has AccessAllTickets, the ticket has no team (a NULL teamid reads
                        // as an empty string), or the agent is in the ticket's team. Failing
                        // those, the next branch gives access to an agent in any team linked to
                        // the ticket's type. The || stops early, so the team query runs only when
                        // the cheaper checks fail.
                        if (ticketdetails.Rows[0]["agentid"].ToString() == agentid.ToString()
                            || User.Current().IsInRole(Permission.AccessAllTickets)
                            || ticketdetails.Rows[0]["teamid"].ToString() == ""
                            || DB.ExecuteDataset("SELECT agentid FROM htblagentteam WHERE agentid = @p1 AND teamid = @p2",
                                DB.NewDBParameter("@p1", agentid),
                                DB.NewDBParameter("@p2", ticketdetails.Rows[0]["teamid"].ToString())).Rows.Count
                            != 0)
                            rv = TicketAccessType.AgentAccess;
                        else if(DB.ExecuteDataset("SELECT htblagentteam.agentid FROM htblagentteam INNER JOIN htbltickettypeteams ON htbltickettypeteams.teamid = htblagentteam.teamid WHERE htblagentteam.agentid = @p1 " +
                                                "AND htbltickettypeteams.tickettypeid = @p2", true,
                            DB.NewDBParameter("@p1", agentid),
                            DB.NewDBParameter("@p2", ticketdetails.Rows[0]["tickettypeid"])).Rows.Count > 0)
                            rv = TicketAccessType.AgentAccess;

                        // An agent without team or type rights can still reach the ticket as a
                        // subscriber, and the subscription type sets the level.
                        if (rv != TicketAccessType.AgentAccess)//User could still be subscribed to the ticket
                        {

                            // The passed subscribed table, if any, is used as given, so it must
                            // list this ticket's subscribers with agentid and type columns.
                            if (subscribed == null)
                            {
                                subscribed = DB.ExecuteDataset("SELECT htblticketsubscribers.agentid, htblticketsubscribers.type, htblticketsubscribers.subscriberid, htblusers.username, " +
                                            "htblusers.userdomain, htblusers.img, htblusers.name FROM  htblticketsubscribers INNER JOIN htblagents " +
                                            "ON htblticketsubscribers.agentid = htblagents.agentid INNER JOIN htblusers ON htblagents.userid = htblusers.userid " +
                                            "WHERE htblticketsubscribers.ticketid = @p1", true,
                                    DB.NewDBParameter("@p1", ticketid));
                            }

                            // Only the first subscriber row for this agent is used; the break at
                            // the end of the matching row ends the loop.
                            foreach (DataRow tr in subscribed.Rows)
                            {
                                if (agentid == (int)tr["agentid"])
                                {
                                    // The type column is unboxed straight into TicketAccessType,
                                    // so its stored numbers follow that enum.
                                    switch((TicketAccessType)tr["type"])
                                    {
                                        case TicketAccessType.AgentAccess:
                                            rv = TicketAccessType.AgentAccess;
                                            break;
                                        // A client who is also an internal-only subscriber gets
                                        // the combined ClientAndAgentInternalOnly level; a plain
                                        // agent gets AgentInternalOnly.
                                        case TicketAccessType.AgentInternalOnly:
                                            if (rv == TicketAccessType.None)
                                                rv = TicketAccessType.AgentInternalOnly;
                                            else
                                                rv = TicketAccessType.ClientAndAgentInternalOnly;
                                            break;
                                        // Any other subscription type gives AgentViewOnly, but
                                        // only when no level was found yet, so a client who
                                        // subscribes keeps ClientAccess.
                                        default:
                                            if (rv == TicketAccessType.None)
                                                rv = TicketAccessType.AgentViewOnly;
                                            break;
                                    }

                                    // Leaves the foreach once this agent's row is handled; the
                                    // break inside the switch only leaves the switch.
                                    break;
                                }
                            }
                        }
                    }
                }

                
            }

            return rv;

        }

        /// <summary>
        /// Decides whether the current user may change the ticket's state. A requester or CC user
        /// may do so when the helpdesk setup allows clients to close tickets. An agent needs
        /// AlterStates and some ticket access, and then either AlterOtherAgentsStates, assignment
        /// to the ticket, or a type 1 subscription. Callers that already know the requester and
        /// agent ids can pass them to skip the ticket query.
        /// </summary>
        public static bool MayChangeState(int ticketid, int fromuserid = 0, int ticketagentid = 0)
        {
            HttpContext context = HttpContext.Current;
            bool rv = false;
            bool clientclose;
            // Reads the clientclose setting from the setup table cached in application state; text
            // that does not parse leaves it false, which turns the client branch off.
            bool.TryParse(((DataTable)context.Application["hdsetup"]).Rows[0]["clientclose"].ToString(), out clientclose);

            // A zero in either id reloads both from the ticket, so an unassigned ticket whose
            // agent is 0 is queried on every call.
            if (fromuserid == 0 || ticketagentid == 0)
            {
                DataTable dt = DB.ExecuteDataset("SELECT fromuserid, agentid FROM htblticket WHERE ticketid = @ticketid",
                    DB.NewDBParameter("@ticketid", ticketid));

                if (dt.Rows.Count > 0)
                {
                    fromuserid = (int)dt.Rows[0]["fromuserid"];

                    // TryParse turns a NULL agentid, which reads as an empty string, into 0, so an
                    // unassigned ticket matches no agent.
                    int.TryParse(dt.Rows[0]["agentid"].ToString(), out ticketagentid);
                }
            }

            // The client branch does not depend on the agent checks: with clientclose on, the
            // requester or any CC user may change state even without other access.
            if (clientclose && (fromuserid == User.Current().UserID || WS.HelpdeskActions.GetTicketCCusers(ticketid, false).Any(x => x.ClientID == User.Current().UserID)))
            {
                rv = true;
            }
            else if (User.Current().IsAgent() && User.Current().IsInRole(Permission.AlterStates) && HasTicketAccess(ticketid))
            {
                // AlterOtherAgentsStates lets an agent change state on any ticket they can access.
                // Otherwise the agent must be assigned, for example ticketagentid 7 with AgentID
                // 7, or be a subscriber of type 1 on this ticket.
                if (User.Current().IsInRole(Permission.AlterOtherAgentsStates))
                {
                    rv = true;
                }
                else if (ticketagentid == User.Current().AgentID || DB.ExecuteDataset("SELECT subscriberid FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2 AND type = 1",
                DB.NewDBParameter("@p1", ticketid), DB.NewDBParameter("@p2", User.Current().AgentID)).Rows.Count > 0)
                {
                    // Every other case leaves rv at its initial false, including a missing ticket,
                    // which leaves fromuserid and ticketagentid at 0.
                    rv = true;
                }
            }
            return rv;
        }
    }
}
