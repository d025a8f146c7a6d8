using System;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;

/// <summary>
/// Widgets/Bookmarks.aspx: the bookmarks widget (tsysWebControls ControlID 22, whose state WebUser
/// writes as bookmarks/b/title+link): the stored links, and the edit panel posting them back (title/link + index,
/// nrBookmarks), as LS.Widgets.Bookmarks loads and saves them.
/// </summary>
public partial class Widgets_Bookmarks : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    protected HiddenField nrBookmarks;
    public XElement bookmarks;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.Bookmarks.Load(sender, e, ref WidgetForm, ref bookmarks, ref nrBookmarks);
    }
}
