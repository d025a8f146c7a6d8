// The site helpers that 066's HelpdeskEmailActions.aspx.PageMethods.cs (the helpdesk mail page's page methods) calls: the
// SQL runner on the console's database (LS.DB), the lookup lists of the rule
// conditions, the script-string clean-up and the translation entries.
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using LS;

namespace Ralvorix.Misc
{
    /// <summary>Runs the page's own SQL (its parameters named with or without '@') on the console's database.</summary>
    public static class SQL
    {
        private static IDbDataParameter[] Named(SqlParameter[] parameters)
        {
            foreach (SqlParameter p in parameters)
            {
                if (!p.ParameterName.StartsWith("@"))
                {
                    p.ParameterName = "@" + p.ParameterName;
                }
            }
            return parameters.Cast<IDbDataParameter>().ToArray();
        }

        public static void RunQuery(string sql, params SqlParameter[] parameters)
        {
            DB.ExecuteNonQuery(sql, Named(parameters));
        }

        /// <summary>The named column of the first row (0 without a row or for NULL).</summary>
        public static int SelectScalarInt(string sql, string column, params SqlParameter[] parameters)
        {
            DataTable table = DB.ExecuteDataset(sql, Named(parameters));
            return table.Rows.Count == 0 || table.Rows[0][column] == DBNull.Value ? 0 : Convert.ToInt32(table.Rows[0][column]);
        }

        /// <summary>The named column of every row.</summary>
        public static long[] SelectScalarNums(string sql, string column, params SqlParameter[] parameters)
        {
            return DB.ExecuteDataset(sql, Named(parameters)).Rows.Cast<DataRow>()
                .Where(r => r[column] != DBNull.Value).Select(r => Convert.ToInt64(r[column])).ToArray();
        }

        public static int ToInt(this long value)
        {
            return checked((int)value);
        }
    }

    public static class Localize
    {
        /// <summary>The text without the characters that end or break a script string literal (line breaks, controls).</summary>
        public static string StripJunkFromScriptString(string text)
        {
            return text == null ? "" : new string(text.Where(c => !char.IsControl(c) && c != '\u2028' && c != '\u2029').ToArray());
        }
    }

    public static class WebLocalize
    {
        /// <summary>The console's texts are English; a text is shown as written (section: the translation group).</summary>
        public static string Translate(string text, string section)
        {
            return LS.X.WebTranslateThis(text);
        }
    }

    /// <summary>The page's messages (placeholders).</summary>
    public static class objs
    {
        public const string DoubleDefaultText = "[lost: objs.DoubleDefaultText] ";
        public const string DupCombineText = "[lost: objs.DupCombineText]";
    }

    /// <summary>The lookup lists the rule conditions offer (GetConditionFieldValues), as JSON [{"id":..,"name":..}].</summary>
    public static class Global
    {
        public static string GetLookupValuesJson(string lookup)
        {
            string sql;
            switch (lookup)
            {
                case "qstatus":
                    sql = "SELECT ticketstateid AS id, statename AS name FROM htblticketstates ORDER BY sortorder, statename";
                    break;
                case "qtype":
                    sql = "SELECT tickettypeid AS id, typename AS name FROM htbltickettypes ORDER BY typename";
                    break;
                case "qpriority":
                    sql = "SELECT priority AS id, name FROM htblpriorities ORDER BY sortorder, name";
                    break;
                case "qboolean":
                    return "[{\"id\":1,\"name\":\"[lost: yes]\"},{\"id\":0,\"name\":\"[lost: no]\"}]";
                default:
                    // qrule, qserverity, qverified, qlevel, qdata: no table of the console holds these lists.
                    return "[]";
            }
            return Newtonsoft.Json.JsonConvert.SerializeObject(DB.ExecuteDataset(sql).Rows.Cast<DataRow>()
                .Select(r => new { id = r["id"], name = r["name"].ToString() }));
        }
    }
}

namespace LS
{
    public static class X
    {
        /// <summary>A text of the page in the user's language: the console's texts are English and shown as written.</summary>
        public static string WebTranslateThis(string text)
        {
            return text;
        }
    }
}
