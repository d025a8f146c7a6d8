using LS;
using LS.Models;
using System;

public partial class LocalInstallationNotificationsInfo : System.Web.UI.Page
{
    /// <summary>
    /// Empty on purpose; the markup reads the notice straight from the session and renders it
    /// without code-behind.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
