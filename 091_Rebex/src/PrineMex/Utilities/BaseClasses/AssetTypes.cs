namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// Members without an explicit value take the previous value plus one, so Switch is 7 and
    /// Macintosh is 13. Inserting a member inside a run shifts every value after it.
    /// </summary>
    public enum AssetTypes
    {
        
        /// <summary>
        /// At -1, Windows is not the default; default(AssetTypes) is Unknown (0).
        /// </summary>
        Windows = -1,
        Unknown,
        Networkdevice,
        Firewall,
        NAS,
        Router,
        SAN,
        Switch,
        VoipPhone = 10,
        Linux,
        Unix,
        Macintosh,
        Webserver = 15,
        Printer,
        WirelessAccessPoint,
        Vmwareserver,
        Fibreswitch,
        UPS,
        WindowsCE = 22,
        Camera = 24,
        VoipGateway = 30,
        RemoteAccessController = 38,
        Hub = 40,
        Bridge = 41,
        Xenserver = 52,
        Mailserver = 53,
        FtpServer = 57,
        MusicSystem = 65,
        IOS = 68,
        VCenter = 69,
        VmwareGuest = 70,
        CitrixPool = 71,
        CitrixGuest = 72,
        AzureResourceGroup = 73,
        AzureVM = 74,
        AwsEc2Vpc = 76,
        AwsEc2Classic = 77,
        AwsEc2Instance = 78,
        ChromeOs = 84,
        Chromecast = 85,
        GameDevice = 86,
        SmartTv = 87,
        DvdBluray = 88,
        HomeAutomation = 89,
        MediaSystem = 90,
        WindowsPhone = 91,
        HyperVGuest = 92,
        Android = 200,
        CellPhone,
        iPad = 204,
        iPod,
        iPhone,
        Monitor = 208,
        /// <summary>
        /// A device known only by its address and MAC (told nowhere: the next number free on both sides, after the console's 209-213).
        /// </summary>
        Device = 214
        


    }
    
}
