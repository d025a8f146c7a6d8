using System.Data;
using System.Dynamic;
using System.Text;
using Newtonsoft.Json;

namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// One database row as column name / value pairs, tagged with its table. DBNull becomes null.
    /// </summary>
    public class RowData
    {
        public string TableName { get; }
        public Dictionary<string, object> Data { get; } = new Dictionary<string, object>();

        public RowData(string tableName)
        {
            TableName = tableName;
        }

        public void Add(DataColumn column, object value)
        {
            Add(column.ColumnName, value);
        }

        public void Add(string columnName, object value)
        {
            Data[columnName] = value is DBNull ? null : value;
        }

        public dynamic ToDynamic()
        {
            IDictionary<string, object> result = new ExpandoObject();
            foreach (var pair in Data)
                result[pair.Key] = pair.Value;
            return result;
        }

        /// <summary>
        /// Reads the rows lazily as the reader advances.
        /// </summary>
        public static IEnumerable<RowData> ConvertDataReaderToListOfRowData(IDataReader reader, string tableName)
        {
            return ConvertDataReaderToListOfRowData(null, reader, tableName);
        }

        /// <summary>
        /// As above; with a date service, date values are converted from database time to UTC the
        /// way the cloud expects them (see IDateTimeService.ConvertForLec).
        /// </summary>
        public static IEnumerable<RowData> ConvertDataReaderToListOfRowData(IDateTimeService dateTimeService, IDataReader reader, string tableName)
        {
            while (reader.Read())
            {
                var row = new RowData(tableName);
                for (var i = 0; i < reader.FieldCount; i++)
                {
                    var name = reader.GetName(i);
                    var value = reader.GetValue(i);
                    if (dateTimeService != null && value is DateTime date)
                        value = dateTimeService.ConvertForLec(date, tableName, name);
                    row.Add(name, value);
                }

                yield return row;
            }
        }

        public static List<RowData> ConvertDataTableToListOfRowData(DataTable table, string tableName)
        {
            var result = new List<RowData>(table.Rows.Count);
            foreach (DataRow dataRow in table.Rows)
            {
                var row = new RowData(tableName);
                foreach (DataColumn column in table.Columns)
                    row.Add(column, dataRow[column]);
                result.Add(row);
            }

            return result;
        }

        /// <summary>
        /// Cuts the rows into lists of at most rowsPerList rows, across table boundaries.
        /// </summary>
        public static IEnumerable<List<RowData>> SplitRowDataListIntoSizedRowDataList(IEnumerable<RowData> rows, int rowsPerList)
        {
            var list = new List<RowData>();
            foreach (var row in rows)
            {
                list.Add(row);
                if (list.Count >= rowsPerList)
                {
                    yield return list;
                    list = new List<RowData>();
                }
            }

            if (list.Count > 0)
                yield return list;
        }

        /// <summary>
        /// Size in bytes of the row written as UTF-8 JSON.
        /// </summary>
        public static int EstimateRowSize(RowData row)
        {
            return Encoding.UTF8.GetByteCount(JsonConvert.SerializeObject(row));
        }
    }
}
