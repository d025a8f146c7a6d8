namespace Ralvorix.TestTools.App.Scanning
{
    /// <summary>The scans the test tool offers, in the order its window lists them (Images\&lt;name&gt;.png each).</summary>
    public enum ScanMethod
    {
        VCenter,
        Citrix,
        Office365,
        Microsoft365,
        Azure,
        AzureAd,
        Aws,
        Intune,
        IntuneV2,
        Exchange,
        ChromeOs,
        WindowsCluster,
        Sccm,
        AirWatch,
        Linux,
        Laps,
        Registry
    }

    /// <summary>An entry of the window's scan method list.</summary>
    public class ScanMethodItem
    {
        public ScanMethod Value { get; set; }
        public string Image { get; set; }

        public override string ToString() => Value.ToString();
    }
}
