/*
 * Serves the wizard page with caching disabled and runs General.CheckWebsiteAccess during init;
 * also declares two small property bags for check rows and QR checks.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using LS;
using WS = LS.WS;
using LS.Enums;

public partial class Wizard : System.Web.UI.Page
{
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        General.CheckWebsiteAccess();
    }

}
#region Util Class

public class CheckArrayRow
{
    public object Key { get; set; }
    public object Value { get; set; }
    public bool Checked { get; set; }
    public bool Exists { get; set; }
    public bool IsTagged { get; set; }
    public int ContentID { get; set; }
}
public class QrCheckObject
{
    public string Domain { get; set; }
    public string Group { get; set; }
    public string Range { get; set; }
    public string Server { get; set; }
    public int? Assetid { get; set; }
}

#endregion
