/*
 * Static helpers used across the site: HTML and JavaScript encoding of strings and DataTables,
 * split-and-join string tidying, mapping DataRows to objects through a per-type property cache,
 * simple HTTP GET and POST, SHA-1 hex hashing, currency formatting by the current culture, removal
 * of adjacent duplicate rows, and percentile interpolation. VmwareTools turns numeric VMware Tools
 * codes into display text. The only shared state is the property cache, which DataTableToList and
 * DataRowToObject read. RemoveDuplicateRows can also delete rows through DB.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using LS.Exceptions;
using Microsoft.Win32;

namespace LS
{
    public static class Utils
    {
        /// <summary>
        /// Holds the reflected properties of each type, keyed by Type.GetHashCode, so the
        /// row-mapping helpers reflect a type only once. The ConcurrentDictionary lets concurrent
        /// requests share it without a lock.
        /// </summary>
        private static readonly ConcurrentDictionary<int, PropertyInfo[]> PropertyDictionary = new ConcurrentDictionary<int, PropertyInfo[]>();

        /// <summary>
        /// Encodes HTML that is returned via responsewrite so the browser is
        /// able to understand it. Using the regular HtmlEncode results in all
        /// text written to be lower case which is not what we want.
        /// </summary>
        /// <param name="input">The input string.</param>
        public static string CustomHtmlEncode(string input)
        {
            // '&' is replaced first so the ampersands of the entities added after it are not
            // escaped again: "<a&b>" becomes "&lt;a&amp;b&gt;". Only these four characters change,
            // and a null input throws NullReferenceException.
            return input.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        public static bool Contains(this string source, string toCheck, StringComparison comp)
        {
            // An empty toCheck is found at index 0, so the method returns true.
            return source.IndexOf(toCheck, comp) >= 0;
        }

        public static T FixDbNull<T>(this object o)
        {
            try
            {
                // The cast is an unboxing or reference cast, not a conversion. A boxed int read as
                // FixDbNull<long>() throws InvalidCastException inside and returns 0, the same
                // result as DBNull.
                if (o == null || o is DBNull)
                {
                    return default(T);
                }
                return (T)o;
            }
            catch (Exception)
            {
                return default(T);
            }
        }

        public static DataTable HtmlEncodeDataTable(DataTable dataTable)
        {
            //HtmlEncode complete values once.
            DataTable encodedTable = dataTable.Clone();
            // Clone copies only the schema, so rows are rebuilt one by one and the source table is
            // left unchanged.
            foreach (DataRow row in dataTable.Rows)
            {
                DataRow encodedRow = encodedTable.NewRow();
                foreach (DataColumn column in dataTable.Columns)
                {
                    object value = row[column.ColumnName];
                    // DBNull and non-string values are copied as they are; only string values are
                    // encoded.
                    if (value.GetType() == typeof(string))
                    {
                        value = HttpUtility.HtmlEncode(value);
                    }
                    encodedRow[column.ColumnName] = value;
                }
                encodedTable.Rows.Add(encodedRow);
            }
            return encodedTable;
        }

        public static string SplitTrimAndJoin(string text, string separator)
        {
            if (!string.IsNullOrWhiteSpace(text))
            {
                StringBuilder sb = new StringBuilder();
                // The separator is a case-insensitive regex when splitting but is appended
                // literally when joining, so it should be text that matches itself. "a ; b ;c"
                // with ";" gives "a;b;c", while "." would split at every character.
                List<string> parts = Regex.Split(text, separator, RegexOptions.IgnoreCase).ToList();
                var i = 1;
                foreach (string part in parts)
                {
                    sb.Append(part.Trim());
                    if (i < parts.Count)
                    {
                        sb.Append(separator);
                    }
                    i++;
                }
                return sb.ToString();
            }
            return string.Empty;
        }

        public static string SplitTrimAndJoin(string text, List<string> separators)
        {
            var builder = text;

            // Each separator is applied to the previous result in turn. An empty list returns the
            // text unchanged, null included.
            foreach (var separator in separators)
                builder = SplitTrimAndJoin(builder, separator);
            
            return builder;
        }

        public static DataTable JavascriptEncodeDataTable(DataTable dataTable)
        {
            //HtmlEncode complete values once.
            DataTable encodedTable = dataTable.Clone();
            foreach (DataRow row in dataTable.Rows)
            {
                DataRow encodedRow = encodedTable.NewRow();
                foreach (DataColumn column in dataTable.Columns)
                {
                    object value = row[column.ColumnName];
                    // JavaScriptStringEncode escapes quotes, backslashes and control characters
                    // but adds no surrounding quotes, so the output needs quotes around it when it
                    // is written into script.
                    if (value.GetType() == typeof(string))
                    {
                        value = HttpUtility.JavaScriptStringEncode(value.ToString());
                    }
                    encodedRow[column.ColumnName] = value;
                }
                encodedTable.Rows.Add(encodedRow);
            }
            return encodedTable;
        }

        public static string TrimToLength(string text, int length)
        {
            string newText = text;

            // Null is returned as null, and a negative length throws ArgumentOutOfRangeException
            // from Substring. Example: ("abcdef", 3) gives "abc".
            if (text != null && text.Length > length)
            {
                newText = text.Substring(0, length);
            }

            return newText;
        }

        public static string GetEncodedQueryString()
        {
            var context = HttpContext.Current;
            var querystring = new StringBuilder();
            foreach (string key in context.Request.QueryString.Keys)
            {
                // Only values are URL-encoded and keys are written as received: ?a=x y&b=1 becomes
                // "a=x+y&b=1" once the trailing '&' is trimmed.
                querystring.Append(key + "=" + (HttpUtility.UrlEncode(context.Request.QueryString[key])) + "&");
            }
            return querystring.ToString().TrimEnd('&');
        }

        internal static DataTable RemoveDuplicateRows(DataTable dt, string table, string id, bool remove = false)
        {
            //If only one record, don't have to check anything
            if (dt.Rows.Count <= 1) return dt;

            //check all rows from top to bottom
            var newDt = dt.Clone();
            int i;
            // Each row is compared with the row just before it in dt, not with the last row kept.
            // Only adjacent repeats are found, so dt should be sorted for duplicates to sit next
            // to each other. Example: ids 1 to 4 with other data A, A, B, A keep rows 1, 3 and 4
            // and drop row 2.
            for (i = 0; i < dt.Rows.Count; i++)
            {
                //skip the first row, no need to check
                if (i > 0)
                {
                    // duplicate becomes true at the first non-id column whose text differs, so
                    // false after the loop means the row repeats the previous one.
                    var duplicate = false;
                    //check through all columns
                    foreach (DataColumn column in dt.Columns)
                    {
                        // The id column is matched case-insensitively and skipped, so rows that
                        // differ only in id count as repeats.
                        if (column.ColumnName.ToLower() != id.ToLowerInvariant())
                        {
                            if (dt.Rows[i - 1][column.ColumnName].ToString() != dt.Rows[i][column.ColumnName].ToString())
                            {
                                duplicate = true;
                                break;
                            }
                        }
                    }

                    if (duplicate == false)
                    {
                        //this row is a duplicate!
                        if (remove)
                        {
                            // The table name is joined into the SQL text, and the delete filters
                            // on the column that id names.
                            DB.ExecuteNonQuery("DELETE FROM " + table + " WHERE " + id + " = @id",
                                               DB.NewDBParameter("@id", dt.Rows[i][id]));
                        }
                        continue;
                    }
                }
                // ItemArray copies the values because a DataRow cannot be added to a second table.
                newDt.Rows.Add(dt.Rows[i].ItemArray);
            }
            return newDt;
        }
        public static string SetCurrencySymbol(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return String.Empty;
            }
            try
            {
                // culture info from http://msdn.microsoft.com/en-us/goglobal/bb896001.aspx
                switch (CultureInfo.CurrentCulture.NumberFormat.CurrencyPositivePattern)
                {
                    // CurrencyPositivePattern 1 is n$, 2 is $ n and 3 is n $; pattern 0 ($n) falls
                    // to default. Example: with pattern 3 and symbol "€", "10" gives "10 €".
                    case 1:
                        return text + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                    case 2:
                        return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + " " + text;
                    case 3:
                        return text + " " + CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
                    default:
                        return CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol + text;
                }
            }
            catch
            {
            }

            return String.Empty;
        }

        private static PropertyInfo[] GetPropertiesForType(Type type)
        {
            // The factory ignores its key and reflects the captured type; GetProperties returns
            // public properties only.
            return PropertyDictionary.GetOrAdd(type.GetHashCode(), (x) => type.GetProperties());
        }

        public static List<T> DataTableToList<T>(this DataTable table) where T : class, new()
        {
            try
            {
                var list = new List<T>();
                // Only properties whose names match a column are kept.
                // DataColumnCollection.Contains ignores case, so a property Name matches a column
                // NAME.
                var propertys = GetPropertiesForType(typeof(T))
                    .Where(x => table.Columns.Contains(x.Name))
                    .ToArray();

                foreach (var row in table.AsEnumerable())
                {
                    list.Add(DataRowToObject<T>(row, propertys));
                }
                return list;
            }
            catch (Exception exception)
            {
                ErrorLogging.LogToFile(exception, "");
                // Any failure is logged and gives null rather than an empty list, so callers must
                // check for null.
                return null;
            }
        }

        public static T DataRowToObject<T>(this DataRow row, PropertyInfo[] properties = null) where T : class, new()
        {
            try
            {
                var item = new T();
                // Without a property list every public property is tried. Those with no matching
                // column fail inside the inner try and keep their default.
                foreach (var property in properties ?? GetPropertiesForType(item.GetType()))
                {
                    try
                    {
                        // Enums are parsed from the text case-insensitively, so "open" fills an
                        // enum member named Open. Other types go through Convert.ChangeType to the
                        // underlying type of a Nullable. DBNull, or a value that cannot be
                        // converted, leaves that property at its default.
                        property.SetValue(item, property.PropertyType.IsEnum ? Enum.Parse(property.PropertyType, row[property.Name].ToString(), true) : Convert.ChangeType(row[property.Name], Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType), null);
                    }
                    catch
                    {
                        //ignored
                    }
                }

                return item;
            }
            catch (Exception exception)
            {
                ErrorLogging.LogToFile(exception, "");
                return null;
            }
        }

        public static string HttpPost(string url, string body = "")
        {
            var request = WebRequest.Create(url);
            var body_bytes = Encoding.UTF8.GetBytes(body);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // ContentLength is the UTF-8 byte count, not the character count: "é" is one character
            // but two bytes.
            request.ContentLength = body_bytes.Length;
            using (var stream = request.GetRequestStream())
            {
                stream.Write(body_bytes, 0, body_bytes.Length);
                // The request stream is closed before GetResponse so the whole body is sent first.
                // HTTP error statuses surface as WebException from GetResponse.
                stream.Close();
                using (var response = request.GetResponse())
                {
                    using (var statStream = response.GetResponseStream())
                    {
                        var sr = new StreamReader(statStream);
                        var res = sr.ReadToEnd();
                        sr.Close();
                        statStream.Close();
                        response.Close();
                        return res;
                    }
                }
            }
        }

        public static string HttpGet(string url)
        {
            // Reads the response the same way as HttpPost, without a body. StreamReader detects a
            // byte order mark and otherwise reads UTF-8.
            var request = WebRequest.Create(url);
            request.Method = "GET";
            using (var response = request.GetResponse())
            {
                using (var statStream = response.GetResponseStream())
                {
                    using (var sr = new StreamReader(statStream))
                    {
                        var res = sr.ReadToEnd();
                        sr.Close();
                        statStream.Close();
                        response.Close();
                        return res;
                    }
                }
            }
        }

        public static string GenerateHashFromString(string text)
        {
            var returnValue = "";

            using (SHA1CryptoServiceProvider sec1 = new SHA1CryptoServiceProvider())
            {
                try
                {
                    // ASCII encoding turns every non-ASCII character into '?', so "é" and "?" hash
                    // alike. A null text throws inside the try and yields an empty string.
                    var data = Encoding.ASCII.GetBytes(text);
                    var hash = sec1.ComputeHash(data);

                    foreach (byte b in hash)
                    {
                        // Each byte becomes two uppercase hex digits, so a SHA-1 hash gives 40
                        // characters.
                        returnValue += b.ToString("X2");
                    }
                }
                catch
                {
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Gets a string containing the elements in the list concatenated with the specified separator
        /// </summary>
        /// <param name="list">List of strings to join</param>
        /// <param name="separator">String that separates the elements, e.g. ";"</param>
        /// <returns></returns>
        public static string GetStringFromList(IEnumerable<string> list, string separator)
        {
            return list != null ? String.Join(separator, list) : String.Empty;
        }

        /// <summary>
        /// Gets a list from a string splitting using the provided seperator
        /// </summary>
        /// <param name="list">The string to split</param>
        /// <param name="separator">The seperator to split</param>
        /// <returns>A list of the strings trimming empty entries</returns>
        public static List<string> GetListFromString(string list, string separator)
        {
            // The separator is a literal string, not a pattern, and entries are not trimmed. "a;
            // b" split on ";" gives "a" and " b", and "a;;b" gives "a" and "b".
            return !string.IsNullOrWhiteSpace(list) ? list.Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries).ToList() : new List<string>(0);
        }

        public static long Percentile(List<long> values, int percentile)
        {
            int n = values.Count;
            double i;
            // x is the 1-based fractional rank used for linear interpolation, and values must
            // already be sorted ascending. Example: [10, 20, 30, 40] at 50 gives x = 0.5 × 3 + 1 =
            // 2.5, so j = 2, h = 0.5 and i = 20 + 0.5 × 10 = 25.
            double x = ((double)percentile / 100 * (n - 1)) + 1;
            // Percentile 0, or a single value, gives x = 1. An empty list throws. With two or more
            // values, a negative percentile or one above 100 indexes outside the list and throws.
            if (x == 1)
            {
                i = values.First();
            }
            else if (x == n)
            {
                i = values[n - 1];
            }
            else
            {
                int j = (int)x;
                double h = x - j;
                i = values[j - 1] + (h * (values[j] - values[j - 1]));
            }

            // Math.Round rounds halves to even, so 24.5 becomes 24 and 25.5 becomes 26.
            return (long)Math.Round(i);
        }
    }

    /*
     * Helper functions to tranlate VMware Tools codes into readable strings
     */
    public static class VmwareTools
    {

        // http://www.vmware.com/support/orchestrator/doc/wsdlmap_ToolsStatus.html
        public static string ToolsStatus(string value)
        {
            // Null becomes empty text and falls to "Unknown". Trimming and lowercasing mean " 3 "
            // maps to "OK".
            if (value == null) value = "";
            switch (value.ToLower().Trim())
            {
                case "1":
                    return "Not Installed";
                case "2":
                    return "Not Running";
                case "3":
                    return "OK";
                case "4":
                    return "Old Version";
                default:
                    return "Unknown";
            }
        }
        
        // http://www.vmware.com/support/orchestrator/doc/wsdlmap_ToolsRunningStatus.html
        public static string ToolsRunningStatus(string value)
        {
            if (value == null) value = "";
            switch (value.ToLower().Trim())
            {
                case "1":
                    return "Executing scripts";
                case "2":
                    return "Not Running";
                case "3":
                    return "Running";
                default:
                    return "Unknown";
            }
        }

        // http://www.vmware.com/support/orchestrator/doc/wsdlmap_ToolsVersionStatus.html
        public static string ToolsVersionStatus(string value)
        {
            if (value == null) value = "";
            switch (value.ToLower().Trim())
            {
                case "1":
                    return "Current";
                case "2":
                    return "Out of date";
                case "3":
                    return "Not installed";
                case "4":
                    return "Unmanaged";
                default:
                    return "Unknown";
            }
        }
    }
}
