using System;
using System.Data;
using LS.CF;
using LS.Enums;

/// <summary>
/// Software/licenses/WindowsLicenses.aspx: the operating systems frame's "Edit
/// purchased licenses", the purchased Windows licenses (tblOsLicenses) that LS.CF.LicenseTracking loads.
/// </summary>
public partial class Software_licenses_WindowsLicenses : System.Web.UI.Page
{
    public DataTable tbloslicenses = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditLicenses);
        LicenseTracking.LoadWindowsLicences(ref tbloslicenses);
    }
}
