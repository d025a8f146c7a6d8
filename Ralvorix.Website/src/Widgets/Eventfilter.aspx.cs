using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

/// <summary>
/// Widgets/Eventfilter.aspx: the event filter widget (tsysWebControls ControlID 25, whose state
/// WebUser writes as days/title/top/height/filters): the recent event log entries LS.Widgets.Eventfilter selects with the
/// stored filter rows, and the edit panel posting those rows back (filter/oper/selec + index, nrFilters).
/// </summary>
public partial class Widgets_Eventfilter : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected TextBox txtdays;
    protected TextBox txttitle;
    protected TextBox txttop;
    protected TextBox txtheight;
    protected TextBox nrFilters;
    public DataTable domainroles = new DataTable();
    public XElement filters;
    public string height = "350";
    public DataTable ntlogfiles = new DataTable();
    public DataTable result = new DataTable();
    public DataTable sources = new DataTable();
    public string title = "";

    /// <summary>The filter row's operators (LS.Widgets.Eventfilter's oper values 1-4).</summary>
    public static readonly string[] Operators = { "=", "!=", "Like", "Not Like" };

    /// <summary>The filter row's fields (LS.Widgets.Eventfilter's selec values 1-9); their names are placeholders.</summary>
    public static readonly string[] Selectors = { "[lost: Asset name]", "[lost: Event code]", "[lost: Event type]", "[lost: Log file]",
        "[lost: Source]", "[lost: User]", "[lost: Domain]", "[lost: Message]", "[lost: Domain role]" };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Eventfilter.Load(sender, e, ref WidgetForm, ref domainroles, ref filters, ref height, ref ntlogfiles, ref result, ref sources,
            ref title, ref txtdays, ref txttitle, ref txttop, ref txtheight, ref nrFilters);
    }

    /// <summary>The options 1..n of a select, the one equal to selected marked.</summary>
    public static string Options(string[] texts, string selected)
    {
        return string.Concat(texts.Select((t, i) => "<option value=\"" + (i + 1) + "\"" + ((i + 1).ToString() == selected ? " selected=\"selected\"" : "") + ">" + HttpUtility.HtmlEncode(t) + "</option>"));
    }

    /// <summary>A lookup table's rows as datalist options: the id column's value where the table has it, else the name.</summary>
    public static string Lookup(DataTable table, string id, string name)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow r in table.Rows)
            sb.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(r[table.Columns.Contains(id) ? id : name])) + "\">" + HttpUtility.HtmlEncode(Convert.ToString(r[name])) + "</option>");
        return sb.ToString();
    }
}
