using System;

/// <summary>
/// configuration/WebUsers/WebUserActions.aspx: the actions the website settings
/// page posts (LS.CF.WebUserActions).
/// </summary>
public partial class configuration_WebUsers_WebUserActions : LS.NoViewStatePage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        LS.CF.WebUserActions.Load(sender, e);
    }
}
