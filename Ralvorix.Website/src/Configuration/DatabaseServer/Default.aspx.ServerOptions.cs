/*
 * Declares the server-option controls of a partial configuration page and loads its server data on
 * each request. Page_Load first runs a permission check for viewing configuration, then passes the
 * three public fields by reference to CF.DatabaseServer.Load, which can assign all of them. The
 * controls are declared here but are not read or set in this part of the class.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS;

public partial class Configuration_DatabaseServer_Default : LS.NoViewStatePage
{
    protected CheckBox MAKEACTIVE;
    protected CheckBox NACOMP;
    protected TextBox NACOMPDAYS;
    protected CheckBox DELCOMP;
    protected TextBox DELCOMPDAYS;
    protected CheckBox RMADCOMP;
    protected CheckBox NAADCOMP;
    protected CheckBox RMDICOMP;
    protected CheckBox NADICOMP;
    protected CheckBox REFRADCOMP;
    protected CheckBox RMADUSER;
    protected CheckBox RMDIUSER;
    protected CheckBox REFRADUSERS;
    protected CheckBox DELHIST;
    protected TextBox DELHISTDAYS;
    protected TextBox DELEVENTDAYS;
    protected TextBox DELSYSLOGDAYS;
    protected TextBox DELLOGONINFO;
    protected TextBox DELUptimeDays;
    protected TextBox DELDEPLOYMENTLOGDAYS;
    protected TextBox delconfigurationlogdays;
    protected TextBox delloginlogdays;
    protected TextBox delPerformanceCounterDays;
    protected CheckBox KEEPSCANLOGS;
    protected CheckBox DELETESCANLOGS;
    protected TextBox KEEPSCANLOGSDAYS;
    protected CheckBox enableProxy;
    protected TextBox proxyName;
    protected TextBox proxyPort;
    protected TextBox ProxyTimeout;
    protected CheckBox enableProxyAuth;
    protected TextBox proxyLogin;
    protected TextBox proxyPassword;
    protected Literal proxyhash;
    protected TextBox proxyDomain;
    protected CheckBox enableWarrantyScanning;
    protected CheckBox chkscanevwarning;
    protected CheckBox chkscanevinformation;
    protected CheckBox chkscanevsuccess;
    protected CheckBox chkscanevfailure;
    protected TextBox Listenport;
    protected TextBox ConcurrentThreads;
    protected TextBox IPscanThreads;
    protected TextBox MaxDeploymentThreads;
    protected CheckBox UseFileEncryption;
    protected CheckBox renamedComputerDetection;
    protected CheckBox fallbackScanning;

    /// <summary>
    /// Unlike the protected controls, these three fields are public, and they stay null unless the
    /// load call in Page_Load assigns them.
    /// </summary>
    public String Scanserver;
    public String Servername;
    public System.Data.DataTable Servers;

    protected void Page_Load(object sender, EventArgs e)
    {
        // The role check comes before the load, so the server data is fetched only after the
        // permission test has run.
        User.Current().CheckRoleRedirect(Enums.Permission.ViewConfiguration);

        // The fields are passed by ref, so Load writes its results straight into this page's
        // fields instead of returning them.
        CF.DatabaseServer.Load(ref Servername, ref Scanserver, ref Servers);
    }
}
