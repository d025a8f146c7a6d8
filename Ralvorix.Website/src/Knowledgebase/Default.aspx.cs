using System;
using System.Collections.Generic;
using System.Data;
using LS.Models;

/// <summary>
/// Knowledgebase/Default.aspx: the knowledge base the user may read
/// (?catid= a category's articles, ?kbid= one article with its attachments, ?srch=1 the session's search), as
/// LS.WS.HelpdeskKnowledgebase.Load fills it.
/// </summary>
public partial class Knowledgebase_Default : System.Web.UI.Page
{
    public Dictionary<int, KBArticle> kbData = new Dictionary<int, KBArticle>();
    public Dictionary<int, KBCategory> kbcategories = new Dictionary<int, KBCategory>();
    public DataTable files = new DataTable();
    public int maxkbarticles;
    public DataRow hdlook;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.HelpdeskKnowledgebase.Load(sender, e, ref kbData, ref kbcategories, ref files, ref maxkbarticles, ref hdlook);
    }
}
