namespace PrineMex.DL
{
    /// <summary>
    /// The statements the licence source runs: the licence key is the one of tsysconfig, as the console reads and
    /// saves it (LicenseKey).
    /// </summary>
    public static class SQLFactory
    {
        public const string pLicenseKeyName = "@licensekey";

        public static string Ralvorix_License_GET() => "SELECT licensekey FROM tsysconfig";

        public static string Tsysconfig_Ralvorixlicense_UPDATE() => "UPDATE tsysconfig SET licensekey = " + pLicenseKeyName;
    }
}
