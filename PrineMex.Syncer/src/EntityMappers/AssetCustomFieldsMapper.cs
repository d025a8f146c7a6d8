// The custom field mapper AssetMapper.CustomName.cs (DynamicToCustomName) calls. A custom field's
// type is stored as its number (tsysCustomNames.Type, as the console writes and reads it: 2 date, 3 yes/no, 7 decimal,
// 8 integer, 9 time, ...); the cloud takes its name, the console's own (LS.Enums.CustomFieldType's descriptions).
using System.Collections.Generic;

namespace PrineMex.Syncer.EntityMappers
{
    public static class AssetCustomFieldsMapper
    {
        private static readonly Dictionary<string, string> TypeNames = new Dictionary<string, string>
        {
            { "0", "Textbox" },
            { "1", "Textarea" },
            { "2", "Date" },
            { "3", "Checkbox" },
            { "4", "Combobox" },
            { "5", "Radiobuttons" },
            { "6", "Hyperlink" },
            { "7", "Currency" },
            { "8", "Numeric" },
            { "9", "Time" },
            { "10", "Color Combobox" },
            { "11", "DateTime" },
            { "12", "Multi Select" }
        };

        /// <summary>
        /// The name of a custom field type by its stored number; a number the console does not name is passed on as it is.
        /// </summary>
        public static string TypeIdToTypeName(string typeId)
        {
            return typeId != null && TypeNames.TryGetValue(typeId.Trim(), out var name) ? name : typeId;
        }
    }
}
