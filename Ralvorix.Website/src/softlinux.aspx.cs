using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Enums;

/// <summary>
/// Code-behind of softlinux.aspx: a Linux asset's software as the service's
/// Linux scan saves it (dbo.LinuxSoftware with its custom.SoftwareUni name, publisher, application id and approval),
/// read through the export object the page links (DbObject, tsysDBObjects) for the request's asset; the filter keeps
/// the software of one kind (the scan's Type: the package managers' dpkg and rpm, flatpak, snap, anything else
/// unbundled), and the optional columns no row fills are hidden.
/// </summary>
public partial class softlinux : LS.NoViewStatePage, System.Web.SessionState.IRequiresSessionState
{
    private static readonly string[] Packages = { "dpkg", "rpm" };
    private static readonly string[] OptionalColumns = { "type", "description", "size", "publisher", "architecture", "applicationid", "path", "installdate" };

    protected DataTable DsSoftware = new DataTable();
    protected string DbObject = "web50linuxsoftware";
    protected List<string> ColumnsToHide = new List<string>();
    protected LinuxSoftwareFilterType SoftwareFilter;

    protected void Page_Load(object sender, EventArgs e)
    {
        int.TryParse(Request["filter"], out int filter);
        SoftwareFilter = (LinuxSoftwareFilterType)filter;
        int.TryParse(Request["AssetID"], out int assetId);
        DsSoftware = LS.DB.ExecuteObject(DbObject, true, LS.DB.NewDBParameter("@assetid", assetId));
        if (SoftwareFilter != LinuxSoftwareFilterType.All)
            foreach (DataRow row in DsSoftware.Rows.Cast<DataRow>().Where(r => Kind(r["Type"].ToString()) != SoftwareFilter).ToList())
                DsSoftware.Rows.Remove(row);
        ColumnsToHide = OptionalColumns.Where(column => DsSoftware.Rows.Cast<DataRow>().All(r => r[column].ToString() == "")).ToList();
    }

    private static LinuxSoftwareFilterType Kind(string type)
    {
        if (Packages.Contains(type, StringComparer.OrdinalIgnoreCase))
            return LinuxSoftwareFilterType.Package;
        if (string.Equals(type, "flatpak", StringComparison.OrdinalIgnoreCase))
            return LinuxSoftwareFilterType.Flatpak;
        if (string.Equals(type, "snap", StringComparison.OrdinalIgnoreCase))
            return LinuxSoftwareFilterType.Snap;
        return LinuxSoftwareFilterType.Unbundled;
    }
}
