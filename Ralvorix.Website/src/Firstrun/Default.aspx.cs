/*
 * Page code-behind where Page_init creates the user and checks website access, then Page_Load
 * fills the public ViewModel from the first-run service.
 */
using System;
using LS;
using LS.Models.ViewModels;

public partial class Firstrun_Default : System.Web.UI.Page
{
    public FirstRunViewModel ViewModel;

    protected void Page_init(object sender, EventArgs e)
    {
        LS.User.Create();
        General.CheckWebsiteAccess();
    }
    protected void Page_Load(object sender, EventArgs e)
    {
        ViewModel = LS.WS.FirstRun.Load();
    }
}
