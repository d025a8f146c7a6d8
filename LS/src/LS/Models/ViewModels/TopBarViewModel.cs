namespace LS.Models.ViewModels
{
    /// <summary>What the top bar (MainMaster/TopBar.aspx) shows beside the logo: the licence notice (its text, icon
    /// and link, and the pop-up's message and button) and whether a cloud configuration exists; filled by
    /// LS.WS.TopBar.Load. An empty LicenseText shows no notice.</summary>
    public class TopBarViewModel
    {
        public string LicenseText;
        public string Icon;
        public string LicenseActionLink;
        public string LicenseActionText;
        public string LicenseMessage;
        public string LicenseButtonLink;
        public string LicenseButtonText;
        public bool HasCloudConfig;
    }
}
