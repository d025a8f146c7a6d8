// Description:
// Provides method signatures that classes must implement so that the service can determine the appropriate action to a specific LecTableSchema.

namespace PrineMex.LECServiceAgent.Interfaces.IDL;


using PrineMex.IDL.Lec;

using PrineMex.Domain.Lec;

/// <summary>
/// Identifies which child collection of an asset a table belongs to. None is 0, so an unset value
/// never matches a real collection.
/// </summary>
public enum AssetChildCollection
{
    /// <summary>
    /// Default for tables that belong to no collection.
    /// </summary>
    None = 0,

    /// <summary>
    /// The asset itself, not a child collection.
    /// </summary>
    Root = 1,
    AdComputer = 2,
    VMwareWorkspaceOneUemDevice = 3,
    AntiVirus = 4,
    AssetCustom = 5,
    AssetGroupLink = 6,
    AssetMacAddress = 7,
    Autorun = 8,
    AwsContainer = 9,
    AwsInstance = 10,
    AzureResourceGroup = 11,
    AzureVirtualMachine = 12,
    BaseBoard = 13,
    Battery = 14,
    Bios = 15,
    BootConfiguration = 16,
    Bus = 17,
    CdromDrive = 18,
    ChromeOs = 19,
    CitrixGuest = 20,
    CitrixHost = 21,
    CitrixPool = 22,
    CodecFile = 23,
    ComApplication = 24,
    ComponentCategory = 25,
    ComputerSystem = 26,
    ComputerSystemProduct = 27,
    DComApplication = 28,
    Desktop = 29,
    DesktopMonitor = 30,
    Disk = 31,
    DiskDrive = 32,
    DiskPartition = 33,
    DisplayConfiguration = 34,
    DisplayControllerConfiguration = 35,
    EncryptableVolume = 36,
    Error = 37,
    Feature = 38,
    FileProperty = 39,
    HyperVGuest = 40,
    IdeController = 41,
    IeActiveX = 42,
    IeBar = 43,
    IeExtension = 44,
    IeHo = 45,
    InfraredDevice = 46,
    IntuneDevice = 47,
    Keyboard = 48,
    LastScan = 49,
    LinuxBaseBoard = 50,
    LinuxBios = 51,
    LinuxEnclosure = 52,
    LinuxGraphicsCard = 53,
    LinuxHardDisk = 54,
    LinuxMemoryController = 55,
    LinuxMemoryDevice = 56,
    LinuxMemoryModule = 57,
    LinuxNetworkDetection = 58,
    LinuxOpticalDrive = 59,
    LinuxPciCard = 60,
    LinuxProcessor = 61,
    LinuxSoundCard = 62,
    LinuxSystem = 63,
    LinuxVolume = 64,
    LocalUserGroup = 65,
    LogonInfo = 66,
    DalteLorAsset = 67,
    MacDiscBurning = 68,
    MacDisplay = 69,
    MacFirewire = 70,
    MacHwOverview = 71,
    MacMemory = 72,
    MacNetwork = 73,
    MacNetworkVolume = 74,
    MacosInfo = 75,
    MacPartition = 76,
    MappedDrive = 77,
    Monitor = 78,
    Network = 79,
    NetworkAdapter = 80,
    NetworkClient = 81,
    OidData = 82,
    OnBoardDevice = 83,
    OperatingSystem = 84,
    OperatingSystemRecoveryConfiguration = 85,
    PageFile = 86,
    ParallelPort = 87,
    PcmciaController = 88,
    PhysicalMemory = 89,
    PhysicalMemoryArray = 90,
    PointingDevice = 91,
    PortableBattery = 92,
    PortConnector = 93,
    PotsModem = 94,
    Printer = 95,
    Process = 96,
    Processor = 97,
    QuickFixEngineering = 98,
    Registry = 99,
    ScsiController = 100,
    SerialNumber = 101,
    Serialport = 102,
    Service = 103,
    Share = 104,
    SnmpInfo = 105,
    Software = 106,
    SoundDevice = 107,
    Sqlserver = 108,
    SystemEnclosure = 109,
    TapeDrive = 110,
    TonerInformation = 111,
    Tpm = 112,
    Ups = 113,
    UsbController = 114,
    UsbDevice = 115,
    User = 116,
    UserInGroup = 117,
    VideoController = 118,
    VmwareGuest = 119,
    VmwareServer = 120,
    VmwareVCenter = 121,
    Volume = 122,
    Warranty = 123,
    WinSat = 124
}

/// <summary>
/// Picks how rows of a given table are read.
/// </summary>
public interface ITableTreatmentStrategy
{
    ITableSchemaToListOfRowData GetTableReader(TableSchema table);
}

/// <summary>
/// Builds the change tracking triggers for one entity's tables.
/// </summary>
public interface ITriggerCreator
{
    string EntityName { get; }

    /// <summary>
    /// The result is passed to the trigger builders as canUseTriggerTables.
    /// </summary>
    bool CanUseTriggerTables(TableSchema table);

    /// <summary>
    /// Gets the Sql statement that will be used to get a key of the asset
    /// </summary>
    string GetSqlForEntityIdField(TableSchema table);

    /// <summary>
    /// Generates the SQL query for an TRIGGER for the given table.
    /// </summary>
    string GetInsertTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

    /// <summary>
    /// Generates the SQL query for an TRIGGER for the given table.
    /// Does not cater for primary key updates!
    /// </summary>
    string GetUpdateTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

    /// <summary>
    /// Generates the SQL query for an TRIGGER for the given table.
    /// </summary>
    string GetDeleteTrigger(TableSchema t, bool canUseTriggerTables, string pkSelect, string encryption);

    string GetSendUpdatesTableStatement(TableSchema table);

    /// <summary>
    /// Returns the creator so several dependencies can be chained.
    /// </summary>
    ITriggerCreator AddDataDependency(string columnName, string foreignKeyTable, string? foreignKeyColumn = null);
}
