using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;
using LS.Models.SQL_Server;

/// <summary>Code-behind of softcomp.aspx: the software, features, license keys, antivirus and SQL Server tabs of a Windows asset.</summary>
public partial class softcomp : LS.NoViewStatePage
{
    protected DataTable DsSoftware = new DataTable();
    protected DataTable DsSerials = new DataTable();
    protected DataTable DsAntivirus = new DataTable();
    protected DataTable DsAntivirusSoftware = new DataTable();
    protected DataTable DsFeatures = new DataTable();
    protected List<SqlServer> SqlServers = new List<SqlServer>();
    protected WindowsSoftwareFilterType SoftwareFilter;
    protected LS.License License;
    protected string FeatureGatingQuerystring;

    protected void Page_Load(object sender, EventArgs e)
    {
        License = (LS.License)LS.Controllers.CacheController.GetFromCache(CacheItem.LicenseRecord);
        FeatureGatingQuerystring = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(
            string.Concat("pid=", License.OrderReference, "&email=", License.Orderedby, "&licensetype=", License.Edition)));
        int.TryParse(Request["filter"], out int filter);
        SoftwareFilter = (WindowsSoftwareFilterType)filter;
        LS.WS.Softcomp.Load(ref DsSoftware, ref DsSerials, ref DsAntivirus, ref DsAntivirusSoftware, ref DsFeatures, ref SqlServers);
        // Desktop apps are the software that is no Microsoft Store app; the Store filter keeps only those.
        if (SoftwareFilter != WindowsSoftwareFilterType.SoftwareOnWindows && DsSoftware.Columns.Contains("MsStore"))
        {
            bool store = SoftwareFilter == WindowsSoftwareFilterType.MsStoreAppsOnWindows10;
            foreach (DataRow row in DsSoftware.Rows.Cast<DataRow>().Where(r => LS.Utils.FixDbNull<bool>(r["MsStore"]) != store).ToList())
                DsSoftware.Rows.Remove(row);
        }
    }
}
