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
        /// A computer the directory (AD) names that no Windows scan reached: the console's AssetType.Computer (210).
        /// </summary>
        Computer = 210,
        /// <summary>
        /// A device known only by its address and MAC.
        /// </summary>
        Device = 214,
        /// <summary>
        /// A Windows server as the Azure AD scan types it.
        /// </summary>
        WindowsServer = 215,
        /// <summary>
        /// The kinds the Intune scans type devices by.
        /// </summary>
        HoloLens = 216,
        Tablet = 217,
        ImacDesktop = 218,
        AppleMacVirtualMachine = 219,
        RaspberryPi = 220,
        /// <summary>
        /// The kinds the recognition service's type names map to (AssetTypeMapper; tsysAssetTypes holds them too).
        /// </summary>
        PLC = 221,
        HVACSystem = 222,
        TelephonePhoneSet = 223,
        Beamer = 224,
        Desktop = 225,
        DVR = 226,
        HVACThermostat = 227,
        MediaSharingDevice = 228,
        DigitalBillboard = 229,
        // The kinds the risk insight leaves out of its Windows domain-role lookup (RecognitionManager's
        // AssetTypeList).
        ManagerGroup = 230,
        ManagementPackDevice = 231,
        // The medical devices found by the medical protocol scans, whose type recognition leaves alone
        // (ScannedAssetRecognitionManager).
        MedicalProtocols = 232,
        // A laptop, as the Chrome OS save types a Chromebook.
        CommonLaptop = 233,
        // A print server, one of the types the IP scanner's sysObjectID check takes as Windows.
        PrintServer = 234,
        // An OT module (a PLC's module found by network discovery), the one type whose stored data OT deduplication may
        // keep.
        OtModule = 235,
        // A Windows (UWP) handheld as the Workspace ONE save types it.
        PalmOS = 236,
        // An imported asset, whose unique the VMware guest save keeps when it matches it by name or IP.
        Import = 237,
        // The VMware save's names for an ESXi host (the console's EsxHost = Vmwareserver).
        VMwareESXi = Vmwareserver,
        VmwareHost = Vmwareserver,
        VmwareEsxi = Vmwareserver,
        // The IP scanner's names (IsWindowsSysObjectID) for the Windows types above.
        NetworkedPc = Windows,
        Server = WindowsServer,
        NetworkPrinter = Printer,
        // The recognition mapper's name for a type it can't map.
        Other = Unknown,
        // The names the Azure and Azure AD scanners use for the members above.
        WINDOWS = Windows,
        ASSET_UNKNOWN = Unknown,
        LINUX = Linux,
        AZURERESOURCEGROUP = AzureResourceGroup,
        AZUREVM = AzureVM,
        ANDROID_PHONE = Android,
        APPLE_IPAD = iPad,
        APPLE_IPHONE = iPhone,
        WINDOWS_SERVER = WindowsServer,
        // The names the AWS scan uses: a VPC, an instance, and the container of instances outside any VPC (EC2-Classic).
        AWS_EC2_VIRTUAL_PRIVATE_CLOUD = AwsEc2Vpc,
        AWS_EC2_INSTANCE = AwsEc2Instance,
        AWS_ASSET = AwsEc2Classic,
        // The names the Intune scans use for the members above.
        IPad = iPad,
        IPhone = iPhone,
        IPod = iPod,
        ChromeOS = ChromeOs,
        Apple = Macintosh,
        GameConsole = GameDevice,
        Phone = CellPhone,
        Mobile = CellPhone,
        // The SCCM scan's names (by the operating system SCCM reports).
        WindowNTPC = Windows,
        SoftwareLinux = Linux,
        MacOSX = Macintosh,
        // The JSON import's name for Unknown.
        unknown = Unknown,
        // The AirWatch save's names.
        MOBILE_PHONE = CellPhone,
        IPOD = iPod,
        WINDOWS_WORKSTATION = Windows,
        ANDROID_PDA = Android,
        PC = Windows,
        UNKNOWN = Unknown,
        // The Workspace ONE save's names.
        AndroidPhone = Android,
        MacOSDevice = Macintosh
        


    }
    
}
