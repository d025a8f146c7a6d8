namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Where FileImportJob looks for scan files and which of FileImportManager's handlers takes which file: the
    /// folder PrivateImport beside the service; a file is matched by its extension, named as JsonImportJob names its
    /// own (.sccm, .exchange, .chromeos) and, for the others, after the scan they hold; an agent's scan is
    /// &lt;asset id&gt;.scan.xml, as ImportDalteLor reads the id from it.
    /// </summary>
    internal static class FileImportConstants
    {
        public const string PrivateInputDirectory = "PrivateImport";

        public const string SccmFilter = ".sccm";

        public const string ExchangeFilter = ".exchange";

        public const string ChromeOsFilter = ".chromeos";

        public const string VMwareWorkspaceOneUemFilter = ".workspaceone";

        public const string IntuneFilter = ".intune";

        public const string AzureFilter = ".azure";

        public const string DalteLorFilter = ".scan.xml";

        public const string BriviVelFilter = ".brivivel";

        public const string VCenterPatternFilter = ".vcenter";
    }
}
