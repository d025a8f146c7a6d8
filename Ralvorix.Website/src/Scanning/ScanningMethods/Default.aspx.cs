using System;
using System.Data;
using LS;
using LS.CF;
using LS.Enums;

/// <summary>
/// Code-behind of Scanning/ScanningMethods/Default.aspx (the Scanning menu's "Scanning Targets" link, and its popup's
/// Default.aspx?server=... per scanning server): LS.CF.ScanningMethods.Load fills the chosen server's settings (its
/// tsysASServers row, the OU and site filters, the domain controllers), the server list and the licensed asset count;
/// LoadExclusions fills the server's exclusion lists (IP addresses, asset types, domains, assets not to scan, discarded
/// event log entries).
/// </summary>
public class Scanning_ScanningMethods_Default : NoViewStatePage
{
    public string scanserver;
    public DataTable serverDetails = new DataTable();
    public DataTable oUfilter = new DataTable();
    public DataTable sitefilter = new DataTable();
    public DataTable servers;
    public DataTable reportScan;
    public int licensedAssets;
    public DataTable DomainControllers = new DataTable();
    public DataTable ipExclude;
    public DataTable Donotscan;
    public DataTable ExcludeType;
    public DataTable EventIgnore;
    public DataTable ExcludeDomain;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.ScanServers);
        ScanningMethods.Load(ref scanserver, ref serverDetails, ref oUfilter, ref sitefilter, ref servers, ref reportScan, ref licensedAssets, ref DomainControllers);
        ScanningMethods.LoadExclusions(ref scanserver, ref servers, ref ipExclude, ref Donotscan, ref ExcludeType, ref EventIgnore, ref ExcludeDomain);
    }
}
