/*
 * Asset action page that declares the forms, upload controls and fields its handler works with.
 * Page_Load turns off client caching, raises the script timeout, and passes the uploads, the
 * comment and the custom field table to LS.WS.AssetActions.Load.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using LS;
using LS.WS;
using LS.Enums;


public partial class AssetActions : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlForm frmAddComment;
    protected FileUpload fileup;
    protected TextBox txtdocname;
    protected Button btnOK;
    protected HtmlForm adddocfrm;
    protected HtmlForm addtogroupfrm;
    protected HtmlForm Form1;
    protected HtmlForm getqrcodes;
    protected HtmlForm Form2;
    protected HtmlForm getqrcodessingle;
    protected HtmlForm frmAssetfieldschange;
    protected HtmlInputHidden addingassets;
    protected HtmlForm Form3;
    protected HtmlForm selectuserfrm;
    protected HtmlForm frmAddRelation;
    protected FileUpload FileText;
    protected Button btnOKimg;
    protected HtmlForm frmUploadImg;
    protected HtmlForm frmaddtolocation;
    protected HtmlForm masseditinfoform;
    /// <summary>
    /// Starts as an empty table so it is never null, and is passed by ref so the handler can
    /// replace it.
    /// </summary>
    public System.Data.DataTable CustomFieldValues = new System.Data.DataTable();
    public string comment;
    protected void Page_Load(object sender, EventArgs e)
    {
        //Force Caching off
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;
        // Allows up to 600 seconds for this request.
        Server.ScriptTimeout = 600;

        LS.WS.AssetActions.Load(sender, e, fileup, txtdocname, ref comment, ref CustomFieldValues);
    }
}
