namespace LS.CF
{
    /// <summary>The SQL Server licence dialog (its markup is lost): the licence types its LicenseTypeSQL field posts and
    /// tblSqlLicenses.LicenseType stores. Their numbers are told nowhere: the first free ones.</summary>
    public static class PopupSQL
    {
        public enum LicenseTypes
        {
            FullLicenseServer = 0,
            PerLicense = 1
        }
    }
}
