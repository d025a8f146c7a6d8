/*
 * Page code-behind that checks site access, then loads a user view model.
 */
using System;
using LS;
using LS.Models.ViewModels;
using LS.WS;

public partial class user : NoViewStatePage
{
    public UserViewModel ViewModel;
    protected void Page_Load(object sender, EventArgs e)
    {
        General.CheckWebsiteAccess();
        // Runs after the access check, with the page header passed to the loader.
        ViewModel = Useraspx.Load(sender, e, Page.Header);
    }
}
