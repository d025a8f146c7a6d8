// Rows of a DataTable as objects (for the DL's CatalogSoftwareRepository), one property per
// column of the same name; a NULL cell leaves the property null.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace PrineMex.Utilities.Data
{
    public static class DataTableListExtensions
    {
        public static List<T> DataTableToListAndKeepNullValue<T>(this DataTable table) where T : class, new()
        {
            var properties = typeof(T).GetProperties().Where(p => p.CanWrite && table.Columns.Contains(p.Name)).ToArray();
            var list = new List<T>(table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                var item = new T();
                foreach (var property in properties)
                {
                    var value = row[property.Name];
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(item, value == DBNull.Value ? null
                        : type == typeof(string) ? Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture)
                        : Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture));
                }
                list.Add(item);
            }
            return list;
        }
    }
}
