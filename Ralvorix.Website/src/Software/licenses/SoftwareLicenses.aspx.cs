using System;
using System.Data;
using LS.CF;
using LS.Enums;

/// <summary>
/// Software/licenses/SoftwareLicenses.aspx: the Windows frame's "Edit purchased
/// licenses", the purchased software licenses (tblLicenses with their license type) that LS.CF.LicenseTracking loads.
/// </summary>
public partial class Software_licenses_SoftwareLicenses : System.Web.UI.Page
{
    public DataTable tblLicenses = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditLicenses);
        LicenseTracking.LoadSoftwareLicences(ref tblLicenses);
    }
}
