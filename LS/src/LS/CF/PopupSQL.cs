namespace LS.CF
{
    /// <summary>The SQL Server licence dialog: the licence types its LicenseTypeSQL field posts and
    /// tblSqlLicenses.LicenseType stores.</summary>
    public static class PopupSQL
    {
        public enum LicenseTypes
        {
            FullLicenseServer = 0,
            PerLicense = 1
        }
    }
}
