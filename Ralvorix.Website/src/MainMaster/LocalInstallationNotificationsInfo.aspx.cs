using LS;
using LS.Models;
using System;

public partial class LocalInstallationNotificationsInfo : System.Web.UI.Page
{
    /// <summary>
    /// The markup reads the notice straight from the session, where the warnings menu puts it before it runs this
    /// page; a request that brings none (the page asked for by itself) shows nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Visible = Session["localInstallationNotification"] != null;
    }
}
