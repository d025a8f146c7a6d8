using System;
using System.Data;
using System.Text;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

/// <summary>
/// Code-behind of login.aspx (the precompiled page is 099's login_aspx): the sign-in form of a site whose
/// requests are not signed in by Windows authentication. LS.WS.Login loads the page (the sign-in layout of
/// TsysCustomLayout, admin login, the domain) and signs in with the form; the admin row's default-user button signs in
/// as the virtual admin, whose name the row shows from the session.
/// </summary>
public partial class login : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    protected HtmlMeta master_xuaCompatibleMeta;
    protected HtmlForm loginform;
    protected Image userpicbox;
    protected TextBox NameTextBox;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected LS.CustomControls.LsPasswordControl passwordControl;
    protected Button LoginButton;
    protected Button defaultuser;
    protected CustomValidator CustomValidator1;
    protected ValidationSummary ValidationSummary1;

    public bool adminlogin;
    public DataRow customlayout;
    public string[] previouslogin;
    public string thisdomain = "";
    public bool indomain;
    public string hostname = "";
    public bool oldwebbrowser;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.WS.Login.Load(sender, e, ref adminlogin, ref customlayout, ref previouslogin, ref thisdomain, ref indomain, ref hostname, ref oldwebbrowser);
        // The admin row shows the virtual admin's name, which the session holds as Base64 of its UTF-8 bytes.
        if (adminlogin)
            Session["virtual_admin"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(LS.WS.Login.VirtualAdmin));
    }

    protected void LoginButton_OnClick(object sender, EventArgs e)
    {
        LS.WS.Login.LoginBtnClick(sender, e, NameTextBox, CustomValidator1, adminlogin);
    }

    protected void defaultuser_OnClick(object sender, EventArgs e)
    {
        LS.WS.Login.DefaultUserClick(sender, e, adminlogin);
    }
}
