/*
 * Loads the selectable values of one custom field from htblcustomfieldvalues and turns each row
 * into a CustomFieldValue keyed by fieldvalueid. The linking overload of CreateCustomFieldValues
 * asks HDCustomFieldController for the fields linked to each value, so it costs one extra lookup
 * per row. The plain overload skips that lookup. GetCachedCustomFieldValues reads values already
 * held on cached field objects and does not query the database.
 */
using System.Collections.Generic;
using System.Data;
using LS.Models;

namespace LS.Controllers
{
    internal class CustomFieldValueController
    {
        internal static DataTable LoadCustomFieldValues(int fieldid)
        {
            // Rows come back sorted by value text, so the dictionaries built from them are filled
            // in that order.
            return DB.ExecuteDataset("SELECT * FROM htblcustomfieldvalues WHERE fieldid=@fieldid ORDER BY value",
                true, DB.NewDBParameter("@fieldid", fieldid));
        }

        internal static CustomFieldValue CreateCustomFieldValue(DataRow data)
        {
            return new CustomFieldValue(
                Utils.FixDbNull<int>(data["fieldvalueid"]),
                Utils.FixDbNull<string>(data["value"]),
                Utils.FixDbNull<string>(data["color"]),
                Utils.FixDbNull<string>(data["color2"]),
                Utils.FixDbNull<bool>(data["visible"]));
        }

        internal static CustomFieldValue CreateCustomFieldValue(DataRow data,
            Dictionary<int, HDCustomField> linkedFields,
            int fieldid, int typeid)
        {
            return new CustomFieldValue(
                Utils.FixDbNull<int>(data["fieldvalueid"]),
                Utils.FixDbNull<string>(data["value"]),
                Utils.FixDbNull<string>(data["color"]),
                Utils.FixDbNull<string>(data["color2"]),
                Utils.FixDbNull<bool>(data["visible"]),
                linkedFields);
        }

        internal static Dictionary<int, CustomFieldValue> CreateCustomFieldValues(int fieldid, int typeID, bool link = true)
        {
            DataTable dt = LoadCustomFieldValues(fieldid);
            Dictionary<int, CustomFieldValue> values = new Dictionary<int, CustomFieldValue>();

            foreach (DataRow dr in dt.Rows)
            {
                // Starts with an empty dictionary, so when link is false each value still gets an
                // empty linked-field set rather than null.
                Dictionary<int, HDCustomField> linkedfields = new Dictionary<int, HDCustomField>();

                if (link)
                {
                    linkedfields = HDCustomFieldController.GetLinkedCustomFields(
                        Utils.FixDbNull<int>(dr["fieldvalueid"]),
                        fieldid,
                        typeID);
                }

                CustomFieldValue val = CreateCustomFieldValue(dr, linkedfields, fieldid, typeID);

                // If two rows share a fieldvalueid, only the first one in value order is kept and
                // later ones are skipped.
                if (!values.ContainsKey(val.CustomFieldValueID))
                {
                    values.Add(val.CustomFieldValueID, val);
                }
            }

            return values;
        }

        internal static Dictionary<int, CustomFieldValue> CreateCustomFieldValues(int fieldid)
        {
            DataTable dt = LoadCustomFieldValues(fieldid);
            Dictionary<int, CustomFieldValue> values = new Dictionary<int, CustomFieldValue>();

            foreach (DataRow dr in dt.Rows)
            {
                CustomFieldValue val = CreateCustomFieldValue(dr);

                // Same duplicate rule as the linking overload: the first row for each fieldvalueid
                // wins.
                if (!values.ContainsKey(val.CustomFieldValueID))
                {
                    values.Add(val.CustomFieldValueID, val);
                }
            }

            return values;
        }

        internal static Dictionary<int, CustomFieldValue> GetCachedCustomFieldValues(int fieldid, int typeID, bool link = true)
        {
            Dictionary<int, HDCustomField> fields;

            // When link is true, only the fields for the given type are searched; otherwise a
            // cloned copy of all cached fields is used.
            if (link)
            {
                fields = HDCustomFieldController.GetCachedTypeCustomFields(typeID);
            }
            else
            {
                fields = HDCustomFieldController.GetClonedCachedCustomFields();
            }

            // Null is returned only when no fields are cached at all. A fieldid that is missing
            // from a non-empty dictionary throws KeyNotFoundException.
            if (fields.Count > 0)
            {
                return fields[fieldid].Values;
            }

            return null;
        }
    }
}
