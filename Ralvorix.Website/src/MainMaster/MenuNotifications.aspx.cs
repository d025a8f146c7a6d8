using System;

/// <summary>
/// Code-behind of MainMaster/MenuNotifications.aspx: the top bar's
/// notification menus, read from LS.WS.MenuNotifications.
/// </summary>
public partial class MainMaster_MenuNotifications : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    public LS.Models.ViewModels.MenuNotificationsViewModel ViewModel;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.General.CheckWebsiteAccess();
        ViewModel = LS.WS.MenuNotifications.Load();
    }
}
