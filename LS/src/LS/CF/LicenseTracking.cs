/*
 * Reads the software, Windows and SQL license lists from the database into DataTables supplied by
 * the caller. Load fills all three at once, and each other method fills one. Every method replaces
 * the reference it is passed, so earlier contents are dropped rather than merged.
 */
using System.DirectoryServices.AccountManagement;
using System.Web;
using LS;
using LS.Controllers;

namespace LS.CF {
    public static class LicenseTracking {

        /// <param name="tblLicenses">Licenties.</param>
        /// <param name="tbloslicenses">Windows licenties.</param>
        /// <param name="tblsqllicenses">SQL licenties.</param>
        public static void Load(ref System.Data.DataTable tblLicenses, ref System.Data.DataTable tbloslicenses, ref System.Data.DataTable tblsqllicenses)
        {
            // The left outer join keeps licenses whose LicenseType has no row in tsyslicensetype,
            // and their type columns come back empty.
            tblLicenses = DB.ExecuteDataset("SELECT * FROM tblLicenses LEFT OUTER JOIN tsyslicensetype ON tsyslicensetype.LicenseType = tblLicenses.LicenseType ORDER BY softwareName");
            tbloslicenses = DB.ExecuteDataset("SELECT * FROM tblOsLicenses ORDER BY OS");
            tblsqllicenses = DB.ExecuteDataset("SELECT * FROM tblSqlLicenses ORDER BY Name");
        }

        /// <param name="tblLicenses">Licenties.</param>
        public static void LoadSoftwareLicences(ref System.Data.DataTable tblLicenses)
        {
            // This query matches the one in Load, so a change to either query must be made in both
            // places.
            tblLicenses = DB.ExecuteDataset("SELECT * FROM tblLicenses LEFT OUTER JOIN tsyslicensetype ON tsyslicensetype.LicenseType = tblLicenses.LicenseType ORDER BY softwareName");
        }

        public static void LoadWindowsLicences(ref System.Data.DataTable tbloslicenses)
        {
            tbloslicenses = DB.ExecuteDataset("SELECT * FROM tblOsLicenses ORDER BY OS");
        }

        public static void LoadSQLLicences(ref System.Data.DataTable tblsqllicenses)
        {
            tblsqllicenses = DB.ExecuteDataset("SELECT * FROM tblSqlLicenses ORDER BY Name");
        }
    }
}
