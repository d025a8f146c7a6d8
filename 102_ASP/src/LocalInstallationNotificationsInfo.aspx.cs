using LS;
using LS.Models;

public partial class LocalInstallationNotificationsInfo : System.Web.UI.Page
{
    
}
