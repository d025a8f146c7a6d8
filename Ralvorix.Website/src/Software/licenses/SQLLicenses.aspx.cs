using System;
using System.Data;
using LS.CF;
using LS.Enums;

/// <summary>
/// Software/licenses/SQLLicenses.aspx: the SQL servers frame's "Edit purchased
/// licenses", the purchased SQL Server licenses (tblSqlLicenses) that LS.CF.LicenseTracking loads.
/// </summary>
public partial class Software_licenses_SQLLicenses : System.Web.UI.Page
{
    public DataTable tblsqllicenses = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.EditLicenses);
        LicenseTracking.LoadSQLLicences(ref tblsqllicenses);
    }
}
