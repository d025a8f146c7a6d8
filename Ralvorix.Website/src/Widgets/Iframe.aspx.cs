using System;
using System.Web.UI.HtmlControls;

/// <summary>
/// Widgets/Iframe.aspx: the web page widget (state url/height/title/daily/urls): a frame showing
/// the stored address, or with daily set the address of the day of the week, as LS.Widgets.Iframe loads them.
/// </summary>
public partial class Widgets_Iframe : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public string url = "";
    public int height;
    public string title = "";
    public string[] URLs = new string[7];
    public bool dailyURL;

    /// <summary>The fields of the day addresses, Sunday first (the index of DayOfWeek, as Iframe.Load stores them).</summary>
    public static readonly string[] DayFields = { "sunURL", "monURL", "tueURL", "wedURL", "thuURL", "friURL", "satURL" };

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Iframe.Load(sender, e, ref WidgetForm, ref url, ref height, ref title, ref URLs, ref dailyURL);
    }

    /// <summary>The address shown: today's with daily set and one stored, else the single one.</summary>
    public string Shown()
    {
        string today = URLs[(int)DateTime.Now.DayOfWeek];
        return dailyURL && !string.IsNullOrEmpty(today) ? today : url;
    }
}
