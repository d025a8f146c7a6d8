using System.Web.UI.WebControls;

/// <summary>
/// Code-behind of Software/Software.master: the report query string the report options' rescan and
/// export links carry.
/// </summary>
public partial class Software_Software : System.Web.UI.MasterPage
{
    protected ContentPlaceHolder HeadContent;
    protected ContentPlaceHolder MainContent;

    /// <summary>Captured once per page instance, before Page_Load runs.</summary>
    public string url = LS.Utils.GetEncodedQueryString();
}
