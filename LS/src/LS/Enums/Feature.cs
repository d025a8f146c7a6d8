namespace LS.Enums
{
    /// <summary>
    /// The licensed features a page names when it runs FeatureError.aspx?feature=N: the numbers are
    /// those of FeatureErrorType (an asset page links its Citrix view with feature 7, which is
    /// FeatureErrorType.Citrix).
    /// </summary>
    public enum Feature
    {
        // The MIB importer is a custom OID configuration page.
        CustomOIDsImporter = FeatureErrorType.CustomOIDConfig,
        // The software page's SQL Server cluster information.
        ScanSqlServerClusterInfo = FeatureErrorType.SqlServerCluster,
        // The VMware host and guest pages of an asset (vCenter scanning).
        VMware = FeatureErrorType.Vcenter,
        VMWareGuests = FeatureErrorType.Vcenter
    }
}
