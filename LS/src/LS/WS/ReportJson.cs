using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using Newtonsoft.Json;

namespace LS.WS
{
    /// <summary>
    /// Code for ReportJson.aspx, the data of the report pages' table: the rows of the report "det"
    /// (a saved report, a database object with its "@" parameters from the query string, a dynamic
    /// group, or "all": the report list), filtered by the posted column filters (column name to
    /// text the cell must contain), sorted by "orderby"/"order" and cut to page "page" of "top" rows.
    /// The answer is Columns, AddedRows (cell texts), Error, and Emsg: the number of rows that pass
    /// the filters, or the error.
    /// </summary>
    public static class ReportJson
    {
        public static void Load(object sender, EventArgs e)
        {
            User.Current().CheckRoleRedirect(Permission.AccessAssetManagement);

            HttpContext context = HttpContext.Current;
            string det = context.Request["det"] ?? string.Empty;
            IDbDataParameter[] parameters = context.Request.QueryString.AllKeys.Where(x => x != null && x.StartsWith("@"))
                .Select(x => DB.NewDBParameter(x, context.Request.QueryString[x])).ToArray();

            string error = string.Empty;
            DataTable table;
            if (det == "all")
            {
                // The report list with its totals, as the totals refresh keeps it.
                table = context.Cache["dsreports"] as DataTable;
                if (table == null)
                {
                    DB.UpdateReportTotalCache();
                    table = (DataTable)context.Cache["dsreports"];
                }
            }
            else if (string.Equals(det, "dynamicGroup", StringComparison.InvariantCultureIgnoreCase))
                table = DynamicGroup.Querybuilder(context.Request["@assetgroupid"]);
            else if (General.IsReport(det))
                table = DB.ExecuteReport(det, out error, true, parameters);
            else
                table = DB.ExecuteObject(det, out error, true, parameters);

            var columns = table == null ? new List<string>() : table.Columns.Cast<DataColumn>().Select(x => x.ColumnName).ToList();
            var rows = new List<string[]>();
            int total = 0;
            if (string.IsNullOrEmpty(error) && table != null)
            {
                // A view of its own: the report list is a table shared through the cache.
                DataView view = new DataView(table);
                string orderBy = context.Request["orderby"];
                if (!string.IsNullOrEmpty(orderBy) && table.Columns.Contains(orderBy))
                    view.Sort = "[" + orderBy.Replace("]", "\\]") + "]" + (context.Request["order"] == "desc" ? " DESC" : " ASC");

                string dateFormat = User.Current().DateTimeFormat;
                var filters = context.Request.Form.AllKeys.Where(x => x != null && columns.Contains(x) && context.Request.Form[x] != "")
                    .Select(x => new { Index = columns.IndexOf(x), Text = context.Request.Form[x] }).ToList();
                var shown = view.Cast<DataRowView>()
                    .Select(row => row.Row.ItemArray.Select(cell => cell is DateTime ? ((DateTime)cell).ToString(dateFormat) : Convert.ToString(cell)).ToArray())
                    .Where(cells => filters.All(f => cells[f.Index].IndexOf(f.Text, StringComparison.InvariantCultureIgnoreCase) >= 0))
                    .ToList();
                total = shown.Count;

                int top, page;
                if (!int.TryParse(context.Request["top"], out top) || top < 1)
                    top = total;
                if (!int.TryParse(context.Request["page"], out page) || page < 1)
                    page = 1;
                rows = shown.Skip((page - 1) * top).Take(top).ToList();
            }

            context.Response.Clear();
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new
            {
                Error = !string.IsNullOrEmpty(error),
                Emsg = string.IsNullOrEmpty(error) ? total.ToString() : error,
                Columns = columns,
                AddedRows = rows
            }));
        }
    }
}
