using System;
using System.Data;
using LS;
using LS.CF;
using LS.Enums;

/// <summary>
/// Code-behind of Configuration/Emailalerts/Default.aspx (the configuration menu's "E-mail Alerts", and its popup's
/// Default.aspx?server=... per scanning server): LS.CF.EmailAlerts.Load fills the event log alerts, the reports mailed
/// out and their schedules, the mail groups and the chosen server's mail settings (a tsysMailConfig row it adds for each
/// server that has none). Load takes the server name non-null (it throws otherwise) and sets it from the request.
/// </summary>
public class Configuration_Emailalerts_Default : NoViewStatePage
{
    public DataTable tsysEventAlerts;
    public DataTable reports;
    public DataTable mailgroups;
    public DataTable servers;
    public string scanserver = "";
    public DataTable reportSchedules;
    public DataTable MailConfig;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);
        EmailAlerts.Load(ref tsysEventAlerts, ref reports, ref mailgroups, ref servers, ref scanserver, ref reportSchedules, ref MailConfig);
    }
}
