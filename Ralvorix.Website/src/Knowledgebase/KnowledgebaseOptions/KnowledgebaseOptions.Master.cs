/*
 * Master layout for the knowledgebase option pages; its code-behind adds no logic when a page
 * loads.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LS;

public partial class Knowledgebase_KnowledgebaseOptions_KnowledgebaseOptions : System.Web.UI.MasterPage
{
    /// <summary>
    /// Empty, so the output comes from the markup and from what content pages put in its two
    /// placeholders.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

}
