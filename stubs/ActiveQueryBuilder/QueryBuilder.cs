// Stand-in for ActiveQueryBuilder's WebForms controls (not served on NuGet). The builder holds the query's SQL text,
// the tables and columns of the database's catalog (INFORMATION_SCHEMA.COLUMNS of the connection it is given) and the
// tables and columns the SQL names; its views (object tree, canvas, grid, SQL editor, status bar) render these as plain
// HTML with the class names the page's script and styles select. The client-side builder (window.AQB) is not served.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ActiveQueryBuilder.View.DatabaseSchemaView
{
    /// <summary>How the object tree orders the catalog's tables: as the catalog lists them, or by name.</summary>
    public enum ObjectsSortingType
    {
        Natural,
        Name
    }
}

namespace ActiveQueryBuilder.Web.WebForms
{
    using ActiveQueryBuilder.View.DatabaseSchemaView;

    /// <summary>The builder: the SQL text, the catalog and what the SQL names of it.</summary>
    public class QueryBuilderControl : WebControl
    {
        private static readonly Regex TableRef = new Regex(@"\b(?:from|join)\s+((?:\[[^\]]+\]|[\w#]+)(?:\.(?:\[[^\]]+\]|\w+))*)", RegexOptions.IgnoreCase);
        private static readonly Regex SelectList = new Regex(@"^\s*select\s+(?:distinct\s+)?(?:top\s+\d+\s+(?:percent\s+)?)?(.*?)\s+from\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private string _sql = "";

        public string Theme { get; set; }

        /// <summary>Table name -> its columns, in the catalog's order.</summary>
        public Dictionary<string, List<string>> Catalog { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The tables the SQL names (FROM and JOIN), as the catalog spells them where it holds them.</summary>
        public List<string> QueryTables { get; } = new List<string>();

        /// <summary>The select list's columns.</summary>
        public List<string> QueryColumns { get; } = new List<string>();

        /// <summary>Why the SQL can't be shown in the builder (a table the catalog lacks), or null.</summary>
        public string Error { get; private set; }

        public string SQL
        {
            get { return _sql; }
            set { _sql = value ?? ""; Parse(); }
        }

        /// <summary>Reads the catalog's tables and views with their columns from the connection.</summary>
        public void LoadMetadata(IDbConnection connection)
        {
            Catalog.Clear();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_NAME, ORDINAL_POSITION";
                if (connection.State != ConnectionState.Open) connection.Open();
                using (var reader = command.ExecuteReader())
                    while (reader.Read())
                    {
                        List<string> columns;
                        if (!Catalog.TryGetValue(reader.GetString(0), out columns)) Catalog[reader.GetString(0)] = columns = new List<string>();
                        columns.Add(reader.GetString(1));
                    }
            }
            Parse();
        }

        private void Parse()
        {
            QueryTables.Clear();
            QueryColumns.Clear();
            Error = null;
            foreach (Match m in TableRef.Matches(_sql))
            {
                var name = m.Groups[1].Value.Split('.').Last().Trim('[', ']');
                var known = Catalog.Keys.FirstOrDefault(k => string.Equals(k, name, StringComparison.OrdinalIgnoreCase));
                if (known == null && Catalog.Count > 0 && Error == null) Error = "Unknown table: " + name;
                if (!QueryTables.Contains(known ?? name, StringComparer.OrdinalIgnoreCase)) QueryTables.Add(known ?? name);
            }
            var select = SelectList.Match(_sql);
            if (select.Success)
                QueryColumns.AddRange(SplitList(select.Groups[1].Value));
        }

        // Splits a select list at the commas outside parentheses and quotes.
        private static IEnumerable<string> SplitList(string list)
        {
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i <= list.Length; i++)
            {
                if (i == list.Length || (list[i] == ',' && depth == 0 && !quoted))
                {
                    var item = list.Substring(start, i - start).Trim();
                    if (item.Length > 0) yield return item;
                    start = i + 1;
                }
                else if (list[i] == '\'') quoted = !quoted;
                else if (!quoted && list[i] == '(') depth++;
                else if (!quoted && list[i] == ')') depth--;
            }
        }

        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Div;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, "qb-ui-builder qb-theme-" + Theme);
            base.AddAttributesToRender(writer);
        }
    }

    /// <summary>A view of the builder that sits beside it in the same container.</summary>
    public abstract class BuilderView : WebControl
    {
        protected QueryBuilderControl Builder => Parent?.Controls.OfType<QueryBuilderControl>().FirstOrDefault();

        protected abstract string ViewClass { get; }

        protected override HtmlTextWriterTag TagKey => HtmlTextWriterTag.Div;

        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Class, ViewClass);
            base.AddAttributesToRender(writer);
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (Builder != null) RenderBuilder(writer, Builder);
        }

        protected abstract void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder);

        protected static void Item(HtmlTextWriter writer, string cssClass, string text)
        {
            writer.Write("<div class=\"" + cssClass + "\">" + HttpUtility.HtmlEncode(text) + "</div>");
        }
    }

    /// <summary>The catalog's tables with their columns.</summary>
    public class ObjectTreeView : BuilderView
    {
        public ObjectsSortingType SortingType { get; set; }

        protected override string ViewClass => "qb-ui-tree-view";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            var tables = SortingType == ObjectsSortingType.Name ? builder.Catalog.Keys.OrderBy(k => k, StringComparer.OrdinalIgnoreCase) : (IEnumerable<string>)builder.Catalog.Keys;
            writer.Write("<div class=\"qb-ui-tree-item-filter-block\"><input type=\"text\" /></div><div class=\"qb-ui-tree-item-block\">");
            foreach (var table in tables)
            {
                writer.Write("<div class=\"qb-ui-tree-item\" data-table=\"" + HttpUtility.HtmlAttributeEncode(table) + "\">");
                Item(writer, "qb-ui-tree-item-name", table);
                foreach (var column in builder.Catalog[table]) Item(writer, "qb-ui-tree-item-field", column);
                writer.Write("</div>");
            }
            writer.Write("</div>");
        }
    }

    /// <summary>The path of sub-queries; the builder edits the main query only.</summary>
    public class SubQueryNavigationBar : BuilderView
    {
        protected override string ViewClass => "qb-ui-subquery-navbar";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            Item(writer, "qb-ui-subquery-navbar-item", "Main query");
        }
    }

    /// <summary>The query's tables, each with its catalog columns.</summary>
    public class Canvas : BuilderView
    {
        protected override string ViewClass => "qb-ui-canvas";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            foreach (var table in builder.QueryTables)
            {
                List<string> columns;
                writer.Write("<div class=\"qb-ui-canvas-table\">");
                Item(writer, "qb-ui-canvas-table-header", table);
                if (builder.Catalog.TryGetValue(table, out columns))
                    foreach (var column in columns) Item(writer, "qb-ui-canvas-table-field", column);
                writer.Write("</div>");
            }
        }
    }

    /// <summary>The builder's message: its parse error, else nothing.</summary>
    public class StatusBar : BuilderView
    {
        protected override string ViewClass => "qb-ui-editor-statusbar";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            Item(writer, "qb-ui-editor-statusbar-message", builder.Error ?? "");
        }
    }

    /// <summary>The select list's columns, one row each.</summary>
    public class Grid : BuilderView
    {
        protected override string ViewClass => "ui-qb-grid";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            foreach (var column in builder.QueryColumns) Item(writer, "ui-qb-grid-row", column);
        }
    }

    /// <summary>The SQL text, editable.</summary>
    public class SqlEditor : BuilderView
    {
        protected override string ViewClass => "qb-ui-editor";

        protected override void RenderBuilder(HtmlTextWriter writer, QueryBuilderControl builder)
        {
            writer.Write("<textarea name=\"" + UniqueID + "\">" + HttpUtility.HtmlEncode(builder.SQL) + "</textarea>");
        }
    }
}
