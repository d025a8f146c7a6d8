using System;
using System.Linq;
using System.Web;

namespace LS.Enums
{
  /// <summary>
  /// Enumeration to have the different permission types available for users
  /// </summary>
  public enum Permission
  {
    /// <summary>
    /// Whether or not user is allowed to login into website
    /// </summary>
    [System.ComponentModel.Description("Website Access")]
    WebsiteAccess,

    /// <summary>
    /// To access asset management and content of computers
    /// </summary>
    [System.ComponentModel.Description("Access Asset Management")]
    AccessAssetManagement,

    /// <summary>
    /// To access computer scanning tab
    /// </summary>
    [System.ComponentModel.Description("Access Scanning Targets")]
    AccessScanningTargets,

    /// <summary>
    /// To access computer scanning credentials
    /// </summary>
    [System.ComponentModel.Description("Access Scanning Credentials")]
    AccessScanningCredentials,
    
    /// <summary>
    /// Needed for certain dropdown selections
    /// </summary>
    [System.ComponentModel.Description("Access Data Selection")]
    AccessDataSelection,  

    /// <summary>
    /// Edit System Configuration Tab and Sub Tabs
    /// </summary>
    [System.ComponentModel.Description("Access Configuration")]
    EditConfiguration,

    /// <summary>
    /// View database tables under Data Selection tab
    /// </summary>
    [System.ComponentModel.Description("View Database Tables")]
    ViewDBTables,

    /// <summary>
    /// Edit Asset Information (Assets Name, Domain, Manufacturer, etc)
    /// </summary>
    [System.ComponentModel.Description("Edit Asset Data")]
    EditData,

    /// <summary>
    /// Access basic level actions for assets
    /// </summary>
    [System.ComponentModel.Description("View And Use Basic Actions")]
    BasicActions,

    /// <summary>
    /// Access advanced level actions for assets
    /// </summary>
    [System.ComponentModel.Description("View And Use Advanced Actions")]
    AdvancedActions,

    /// <summary>
    /// Whether or not to show wake on lan button
    /// </summary>
    [System.ComponentModel.Description("Wake On Lan")]
    WakeOnLan,

    /// <summary>
    /// Whether or not to show rescan button
    /// </summary>
    [System.ComponentModel.Description("Rescan Computers")]
    Rescan,

    /// <summary>
    /// Whether or not to show comments on asset
    /// </summary>
    [System.ComponentModel.Description("Add Asset Comments")]
    AddComments,

    /// <summary>
    /// Whether or not to show docs on asset
    /// </summary>
    [System.ComponentModel.Description("Add Asset Docs")]
    AddDocs,

    /// <summary>
    /// Editing Software Licenses in license compliance
    /// </summary>
    [System.ComponentModel.Description("Edit License Compliance")]
    EditLicenseCompliance,

    /// <summary>
    /// Whether or not user can edit reports
    /// </summary>
    [System.ComponentModel.Description("Edit Reports")]
    EditReports,

    /// <summary>
    /// User is able to share a dashboard tab with all the users
    /// </summary>
    [System.ComponentModel.Description("Share Dashboard Tabs")]
    GlobalTabs,

    /// <summary>
    /// To access the deployment options
    /// </summary>
    [System.ComponentModel.Description("Access Deployment")]
    Deployment = 17,

    /// <summary>
    /// Whether or not user can access reports containing helpdesk tables
    /// </summary>
    [System.ComponentModel.Description("View Reports Containing Helpdesk Tables")]
    ViewHelpdeskReports = 43,

    /// <summary>
    /// To allow/deny editing and viewing of license keys
    /// Same specifications apply to this as for advanced actions
    /// </summary>
    [System.ComponentModel.Description("View License Keys")]
    ViewLicenseKeys = 44,

    /// <summary>
    /// To allow/deny the user's access to uptime information
    /// if true, user has access to Uptime tab in assets
    /// </summary>
    [System.ComponentModel.Description("Access Uptime Information")]
    AccessUptimeInformation = 47,

    /// <summary>
    /// To allow/deny the user the ability to view license compliance
    /// Different from the route exclusions since user can still have access to the route, but not see the license compliance
    /// because they shouldn't have this access, because it deals with the total amount of money spent on software
    /// </summary>
    [System.ComponentModel.Description("View License Compliance")]
    ViewLicenseCompliance = 53,

    /// <summary>
    /// To allow / deny the user the ability to edit license key settings on Sytem:Settings:Data Settings
    /// </summary>
    [System.ComponentModel.Description("Edit License Key Settings")]
    EditLicenseKeySettings = 54,

    /// <summary>
    /// Full access to all tickets regardless of team or types
    /// </summary>
    [System.ComponentModel.Description("Allow full access to all tickets regardless of team or type")]
    AccessAllTickets = 18,

    /// <summary>
    /// Whether or not they can assign a ticket to themselves
    /// </summary>
    [System.ComponentModel.Description("Assign To Self When Creating Ticket")]
    AssignToSelf,

    /// <summary>
    /// Whether or not they can assign to anyone and not just themselves
    /// </summary>
    [System.ComponentModel.Description("Assign Tickets To Other Agents / Unassign Other Agents")]
    AssignOtherAgents,

    /// <summary>
    /// Most information to user is stored within the notes the user can be edited and should thus be prevented from changing
    /// </summary>
    [System.ComponentModel.Description("Edit User Notes")]
    EditClientNotes,

    /// <summary>
    /// Only agents have access to automatically generated notes, which contain updates that were made to the ticket
    /// Auto notes can thus not be changed and will be prevented from being altered
    /// </summary>
    [System.ComponentModel.Description("Edit Other Agent's Notes")]
    EditOtherAgentsNotes,

    /// <summary>
    /// Whether or not they can put in internal notes
    /// </summary>
    [System.ComponentModel.Description("Create Internal Notes")]
    CreateInternalNotes,

    /// <summary>
    /// Whether or not they can write public notes
    /// </summary>
    [System.ComponentModel.Description("Create Public Notes")]
    CreatePublicNotes,

    /// <summary>
    /// Can alter or add knowledgebase articles
    /// </summary>
    [System.ComponentModel.Description("Alter Knowledgebase Articles")]
    AlterKnowledgebaseArticles = 26,

    /// <summary>
    /// Basic calendar stuff for browsing and sending out events
    /// </summary>
    [System.ComponentModel.Description("Access Calendar")]
    AccessCalendar,

    /// <summary>
    /// Alter existing events like delete or edit
    /// </summary>
    [System.ComponentModel.Description("Alter Calendar Events")]
    AlterEvents,

    /// <summary>
    /// Some form of actions can be performed
    /// Ticket actions are menu items that can be done to a ticket, so not if you are sending a subscription note for example
    /// </summary>
    [System.ComponentModel.Description("Perform Ticket Actions")]
    PerformTicketActions,

    /// <summary>
    /// Permission for changing the state of a ticket
    /// </summary>
    [System.ComponentModel.Description("Alter State")]
    AlterStates,

    /// <summary>
    /// Permission for changing the state that other agents have assigned to themselves
    /// </summary>
    [System.ComponentModel.Description("Alter Other Agent's Ticket State")]
    AlterOtherAgentsStates,

    /// <summary>
    /// Permission for changing the priority of existing tickets
    /// </summary>
    [System.ComponentModel.Description("Alter Priority")]
    AlterPriority,

    /// <summary>
    /// Permission for changing the type of the ticket
    /// </summary>
    [System.ComponentModel.Description("Alter Type")]
    AlterType,

    /// <summary>
    /// Permission for changing the team of the ticket
    /// </summary>
    [System.ComponentModel.Description("Alter Teams")]
    AlterTeams,

    /// <summary>
    /// Permissions for altering the due date of the ticket
    /// </summary>
    [System.ComponentModel.Description("Alter SLA")]
    AlterSla,

    /// <summary>
    /// Append the information of one ticket to another one
    /// </summary>
    [System.ComponentModel.Description("Merge Tickets")]
    MergeTickets,

    /// <summary>
    /// Permission for updating client / user information in a ticket
    /// </summary>
    [System.ComponentModel.Description("Alter User")]
    AlterClient,

    /// <summary>
    /// Sets the due date for the follow up of a ticket
    /// </summary>
    [System.ComponentModel.Description("Alter Follow Up")]
    AlterFollowUp,

    /// <summary>
    /// Permission to alter the subscribers list of a ticket
    /// </summary>
    [System.ComponentModel.Description("Alter Subscribers")]
    AlterSubscribers,

    /// <summary>
    /// Ticket copy permission
    /// </summary>
    [System.ComponentModel.Description("Duplicate Ticket")]
    DupliclateTicket,

    /// <summary>
    /// Move ticket to state type ignored
    /// </summary>
    [System.ComponentModel.Description("Ignore Tickets")]
    SetSpam,

    /// <summary>
    /// Move ticket to state type personal
    /// </summary>
    [System.ComponentModel.Description("Set Personal")]
    SetPersonal,

    /// <summary>
    /// Permission to delete tickets
    /// </summary>
    [System.ComponentModel.Description("Delete Tickets")]
    DeleteTickets = 45,

    /// <summary>
    /// Permission to edit the original ticket description.
    /// The original ticket description can be edited by any agent that can respond to a ticket.
    /// WARNING - This permission allows users to change the ticket description - this could potentially be a security risk.
    /// </summary>
    [System.ComponentModel.Description("Edit ticket description/subject")]
    EditTicketDescription = 46,

    /// <summary>
    /// Delete attachments 
    /// </summary>
    [System.ComponentModel.Description("Delete attachments")]
    DeleteAttachments = 48,
    
    /// <summary>
    /// Edit templates 
    /// </summary>
    [System.ComponentModel.Description("Edit templates")]
    EditTemplates = 49,

    /// <summary>
    /// Allow editing of Echo Configuration
    /// </summary>
    [System.ComponentModel.Description("Echo Configuration")]
    EchoConfiguration = 55,

    // The names the newer menus (main, scanning, software and configuration masters) check the
    // same permissions by.
    [System.ComponentModel.Description("Access Scanning Targets")]
    ScanningTargets = AccessScanningTargets,
    [System.ComponentModel.Description("Access Scanning Targets")]
    ScanServers = AccessScanningTargets,
    [System.ComponentModel.Description("Access Scanning Credentials")]
    ScanningCredentials = AccessScanningCredentials,
    [System.ComponentModel.Description("Access Scanning Credentials")]
    ScanServerSettings = AccessScanningCredentials,
    [System.ComponentModel.Description("Access Scanning Credentials")]
    Credentials = AccessScanningCredentials,
    [System.ComponentModel.Description("Access Data Selection")]
    ScanningDataSelection = AccessDataSelection,
    [System.ComponentModel.Description("Access Data Selection")]
    ScanServerCustomScan = AccessDataSelection,
    [System.ComponentModel.Description("Access Configuration")]
    Configuration = EditConfiguration,
    [System.ComponentModel.Description("Edit Asset Data")]
    EditAssets = EditData,
    [System.ComponentModel.Description("View License Compliance")]
    LicenseCompliance = ViewLicenseCompliance,
    [System.ComponentModel.Description("Edit License Compliance")]
    EditLicenses = EditLicenseCompliance,
    [System.ComponentModel.Description("View License Keys")]
    LicenseKeys = ViewLicenseKeys,
    [System.ComponentModel.Description("Edit License Key Settings")]
    EditLicenseKeys = EditLicenseKeySettings,
    [System.ComponentModel.Description("Access Calendar")]
    ViewCalendar = AccessCalendar,
    [System.ComponentModel.Description("Alter Calendar Events")]
    EditCalendar = AlterEvents,
    [System.ComponentModel.Description("Rescan Computers")]
    RunScanning = Rescan,
    [System.ComponentModel.Description("Access Configuration")]
    WriteConfiguration = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    ConfigureSettings = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    EditSettings = EditConfiguration,
    // The e-mail alerts' actions page (019) checks by this name.
    [System.ComponentModel.Description("Access Configuration")]
    AdminSettings = EditConfiguration,
    // The helpdesk e-mail actions (066) and the cloud link pages (016) check by this name.
    [System.ComponentModel.Description("Access Configuration")]
    Admin = EditConfiguration,
    // DalteLor is the newer name of Echo.
    [System.ComponentModel.Description("Echo Configuration")]
    DalteLor = EchoConfiguration,
    [System.ComponentModel.Description("Echo Configuration")]
    DalteLors = EchoConfiguration,
    // The older Echo pages (013) check by this name what 108's newer copies check as DalteLors.
    [System.ComponentModel.Description("Echo Configuration")]
    ViewOnlyScanning = EchoConfiguration,
    // The configuration master's "Database tables" row.
    [System.ComponentModel.Description("View Database Tables")]
    Development = ViewDBTables,
    // The helpdesk setup and API key pages, under Configuration.
    [System.ComponentModel.Description("Access Configuration")]
    Setup = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    ConfigureAPIKey = EditConfiguration,
    // The user pages' asset information tabs.
    [System.ComponentModel.Description("Access Asset Management")]
    AssetInformation = AccessAssetManagement,
    // The main master's sign-in check.
    [System.ComponentModel.Description("Website Access")]
    WebsiteLogin = WebsiteAccess,
    // The administrator's pages: the knowledge-base options' actions and the report clean-up.
    [System.ComponentModel.Description("Access Configuration")]
    Admin_Options = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    Administrator = EditConfiguration,
    // The main master's warnings and features menu: the licence's disabled features, for administrators.
    [System.ComponentModel.Description("Access Configuration")]
    AdministratorInstallation = EditConfiguration,
    // The database server page under Configuration.
    [System.ComponentModel.Description("Access Configuration")]
    ConfigurationMenu = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    Name_DatabaseInformation_Read = EditConfiguration,
    // The user pages' Exchange tab and the asset page's scan status.
    [System.ComponentModel.Description("Access Asset Management")]
    People = AccessAssetManagement,
    // The main master's menus (by the item each guards: New Asset, Asset Radar, Create New Report,
    // Edit Purchased Licenses, License Compliance, License Key Settings, Database Tables, ...).
    [System.ComponentModel.Description("Access Configuration")]
    Server_Configuration = EditConfiguration,
    // The top bar's menu (MenuNotifications): the licence notices where the older master checks Server_Configuration,
    // and the events where it checks AccessCalendar.
    [System.ComponentModel.Description("Access Configuration")]
    LicenseInfo = EditConfiguration,
    // The asset's relations page (Asset/Relations/EditRelations).
    [System.ComponentModel.Description("Access Asset Management")]
    AssetView = AccessAssetManagement,
    // The server options' dialogs (ServerOptionsActions).
    [System.ComponentModel.Description("Access Configuration")]
    Administration = EditConfiguration,
    [System.ComponentModel.Description("Access Calendar")]
    Calendar_AccessEvents = AccessCalendar,
    [System.ComponentModel.Description("Access Configuration")]
    Configure = EditConfiguration,
    [System.ComponentModel.Description("Access Asset Management")]
    Assets = AccessAssetManagement,
    // The asset page's scan-time tab.
    [System.ComponentModel.Description("Access Asset Management")]
    ViewAssetState = AccessAssetManagement,
    [System.ComponentModel.Description("Edit Asset Data")]
    Assets_Edit = EditData,
    [System.ComponentModel.Description("Access Scanning Targets")]
    Asset_Radar_1 = AccessScanningTargets,
    [System.ComponentModel.Description("Echo Configuration")]
    DalteLorAssets_View = EchoConfiguration,
    [System.ComponentModel.Description("Edit Reports")]
    Reports_New = EditReports,
    [System.ComponentModel.Description("Edit License Compliance")]
    SoftwareLicense_Edit = EditLicenseCompliance,
    [System.ComponentModel.Description("View License Compliance")]
    SoftwareLicense_Calc = ViewLicenseCompliance,
    [System.ComponentModel.Description("View License Keys")]
    SoftwareLicense_Key = ViewLicenseKeys,
    [System.ComponentModel.Description("Edit License Key Settings")]
    Scanning_ProductKeyScanning = EditLicenseKeySettings,
    [System.ComponentModel.Description("Access Scanning Credentials")]
    Scanning_CredentialSettings = AccessScanningCredentials,
    [System.ComponentModel.Description("Access Data Selection")]
    Scanning_DataSelection = AccessDataSelection,
    [System.ComponentModel.Description("Access Calendar")]
    Calendar = AccessCalendar,
    [System.ComponentModel.Description("Access Calendar")]
    Calendar_View = AccessCalendar,
    [System.ComponentModel.Description("Alter Calendar Events")]
    Calendar_Adjust = AlterEvents,
    [System.ComponentModel.Description("Access Deployment")]
    Deployment_View = Deployment,
    [System.ComponentModel.Description("View Database Tables")]
    Database_Structure_View = ViewDBTables,
    // The navigation bar's "Database tables" link.
    [System.ComponentModel.Description("View Database Tables")]
    DatabaseOptions = ViewDBTables,
    // The deployment security options' package share dialogs.
    [System.ComponentModel.Description("Access Deployment")]
    DeploymentRead = Deployment,
    // The asset page's BitLocker recovery keys: keys, shown like the licence keys.
    [System.ComponentModel.Description("View License Keys")]
    ViewBitLockerKeys = ViewLicenseKeys,
    // The report pages (Scanning/report.aspx, Report/report.aspx) and the section masters' report options.
    [System.ComponentModel.Description("Access Asset Management")]
    ViewAssets = AccessAssetManagement,
    [System.ComponentModel.Description("Edit Reports")]
    Reports_Edit = EditReports,
    // The system errors page's delete-report links.
    [System.ComponentModel.Description("Edit Reports")]
    ManageReportsTab = EditReports,
    [System.ComponentModel.Description("Access Deployment")]
    DeploymentTasksAndPackages_Execute = Deployment,
    // The deployment master and its current packages list.
    [System.ComponentModel.Description("Access Deployment")]
    ConfigureDeployment = Deployment,
    [System.ComponentModel.Description("Rescan Computers")]
    DataRemoteControl = Rescan,
    [System.ComponentModel.Description("Wake On Lan")]
    DataWakeOnLan = WakeOnLan,
    // The software master's "License key settings" link and the scanning master's DalteLor menu.
    [System.ComponentModel.Description("Edit License Key Settings")]
    ProductKeys = EditLicenseKeySettings,
    [System.ComponentModel.Description("Echo Configuration")]
    CloudEchoServerManagement = EchoConfiguration,
    // The "Basic actions" menu of AssetsImport.aspx: new asset, new location, import assets.
    [System.ComponentModel.Description("Edit Asset Data")]
    Asset_Modify = EditData,
    // The deployment security options (package shares page): editing IP range locations and
    // reading the share credentials.
    [System.ComponentModel.Description("Access Configuration")]
    SecuritySettingsControl = EditConfiguration,
    [System.ComponentModel.Description("Access Scanning Credentials")]
    ConfigCredentialsRead = AccessScanningCredentials,
    // The asset master and the asset pages (asset, location): editing, actions, rescan, deployment, docs and comments.
    [System.ComponentModel.Description("Edit Asset Data")]
    Editing = EditData,
    [System.ComponentModel.Description("Edit Asset Data")]
    MODIFY_ASSET_PORT = EditData,
    [System.ComponentModel.Description("Edit Asset Data")]
    Write = EditData,
    [System.ComponentModel.Description("Access Asset Management")]
    Read = AccessAssetManagement,
    [System.ComponentModel.Description("View And Use Basic Actions")]
    ExecuteApp = BasicActions,
    [System.ComponentModel.Description("View And Use Advanced Actions")]
    RunScripts = AdvancedActions,
    [System.ComponentModel.Description("Rescan Computers")]
    ScanAssets = Rescan,
    [System.ComponentModel.Description("Access Deployment")]
    DirectDeploy = Deployment,
    [System.ComponentModel.Description("Add Asset Docs")]
    ManageDocumentation = AddDocs,
    [System.ComponentModel.Description("Add Asset Comments")]
    ManageComments = AddComments,
    // The hardware page's "Edit scanned items" link to the item wait time page, which checks permission 4.
    [System.ComponentModel.Description("Access Data Selection")]
    ConfigureScanning = AccessDataSelection,
    // The software page's License Keys tab (checked with LicenseKeys, as its data is).
    [System.ComponentModel.Description("View License Keys")]
    Software = ViewLicenseKeys,
    // The VMware host and guest pages of an asset.
    [System.ComponentModel.Description("Access Asset Management")]
    AssetsView = AccessAssetManagement,
    [System.ComponentModel.Description("Access Asset Management")]
    ReadAsset = AccessAssetManagement,
    // The Linux hardware page's viewer check.
    [System.ComponentModel.Description("Access Asset Management")]
    Viewer = AccessAssetManagement,
    // The hover pop-up: linking helpdesk users and ticket senders to the user pages, and editing the ticket.
    [System.ComponentModel.Description("Access Asset Management")]
    ViewUsers = AccessAssetManagement,
    [System.ComponentModel.Description("Edit ticket description/subject")]
    EditTickets = EditTicketDescription,
    // The older generic edit check (hover pop-up, drivers page, IP range schedule options), like Editing and Write.
    [System.ComponentModel.Description("Edit Asset Data")]
    Edit = EditData,
    CreateAndEditMaterialsAndAssets = EditData,
    // The asset list's and asset page's QR codes (QRCodes.aspx), which every user of the asset pages is offered.
    [System.ComponentModel.Description("Access Asset Management")]
    SCANNING = AccessAssetManagement,
    // The licence export (exportlicenses.aspx), beside the licence key of the configuration.
    [System.ComponentModel.Description("Access Configuration")]
    STATUS = EditConfiguration,
    // The cloud link's overview and database pages (configuration/LinkWithCloudSite).
    [System.ComponentModel.Description("Access Configuration")]
    configUpdate = EditConfiguration,
    // The cloud link's pages (configuration/LinkWithCloudSite: Default, Sync, Scanservers).
    [System.ComponentModel.Description("Access Configuration")]
    Site = EditConfiguration,
    [System.ComponentModel.Description("Access Configuration")]
    EditDefaults = EditConfiguration,
    // The location map page (Map.aspx): its location options and actions.
    [System.ComponentModel.Description("Edit Asset Data")]
    Location_Permissions = EditData,
    // The asset groups configuration (configuration/Assetgroups).
    [System.ComponentModel.Description("Access Configuration")]
    ManageAssets = EditConfiguration,
    View = AccessAssetManagement,
    // The all-assets page's (Assets.aspx) rescan button.
    [System.ComponentModel.Description("Rescan Computers")]
    RescanAssets = Rescan
  }

  /// <summary>
  /// Different reply types possible for the people the notification is sent to
  /// </summary>
  public enum ReplyType
  {
    /// <summary>
    /// Nothing defined for this note
    /// </summary>
    [System.ComponentModel.Description("Undefined")]
    Undefined = 0,

    /// <summary>
    /// The ticket is created, so send email to user, if user is no agent
    /// </summary>
    [System.ComponentModel.Description("Ticket creation (Sent to user)")]
    Creation = 1,

    /// <summary>
    /// The agent has changed, so to the updater that he has to update his works
    /// This one is sent to the user
    /// </summary>
    [System.ComponentModel.Description("Agent assigned (sent to user)")]
    AgentAssignedU = 2,

    /// <summary>
    /// The agent has changed, so to the updater that he has to update his works
    /// This one is sent to the agent
    /// </summary>
    [System.ComponentModel.Description("Agent assigned / subscribed (sent to agent)")]
    AgentAssignedA = 3,

    /// <summary>
    /// Extra copy to all members of the teams if the ticket just gets created
    /// </summary>
    [System.ComponentModel.Description("Ticket creation (sent to all agents of team, if unassigned)")]
    CreationSendToTeam = 7,

    /// <summary>
    /// Extra copy to all members of the teams if the ticket is moved
    /// </summary>
    [System.ComponentModel.Description("Team change (sent to all agents of team, if unassigned)")]
    TeamChanged = 8,

    /// <summary>
    /// State change that is sent to user
    /// </summary>
    [System.ComponentModel.Description("State change (sent to user)")]
    StateChangedU = 9,

    /// <summary>
    /// State change that is sent to agent
    /// </summary>
    [System.ComponentModel.Description("State change (sent to agent)")]
    StateChangedA = 10,

    /// <summary>
    /// Agent update that is sent to user
    /// </summary>
    [System.ComponentModel.Description("Agent update (sent to user)")]
    AgentUpdateU = 11,

    /// <summary>
    /// Agent update that is sent to agent
    /// </summary>
    [System.ComponentModel.Description("Agent update (sent to agent)")]
    AgentUpdateA = 12,

    /// <summary>
    /// User update that is sent to user
    /// </summary>
    [System.ComponentModel.Description("User update (sent to user)")]
    UserUpdateU = 13,

    /// <summary>
    /// User update that is sent to agent
    /// </summary>
    [System.ComponentModel.Description("User update (sent to agent)")]
    UserUpdateA = 14,
  }

  /// <summary>
  /// Queue and processing states for a scan. The numbers start at 1, so a stored 0 matches no
  /// member.
  /// </summary>
  public enum ScanType
  {
    InQueue = 1,
    InProcess = 2,
    InIPQueue = 3,
    InIPProcess = 4,
    NoAction = 5,
    InInstallQueue = 6,
    InInstallProcess = 7
  }

  /// <summary>
  /// Kinds of scanning target. The numeric values are explicit, so new kinds should take new
  /// numbers and never reuse existing ones.
  /// </summary>
  public enum ScanningTargetType
  {
    /// <summary>
    /// The Description text is what a user sees for each kind. The member name stays the stable
    /// key.
    /// </summary>
    [System.ComponentModel.Description("Active Directory Domain")]
    ADDomain = 1,

    [System.ComponentModel.Description("Workgroup")]
    Workgroup = 2,

    [System.ComponentModel.Description("IP Range")]
    IPRange = 3,

    [System.ComponentModel.Description("AssetGroup")]
    AssetGroup = 4,

    [System.ComponentModel.Description("Asset Type")]
    AssetType = 5,

    [System.ComponentModel.Description("Report")]
    Report = 6,

    [System.ComponentModel.Description("Windows Computer")]
    WindowsComputer = 7,

    [System.ComponentModel.Description("Active Directory Computer Path")]
    ADComputerPath = 8,

    [System.ComponentModel.Description("Active Directory User/Group Path")]
    ADUserOrGroupPath = 9,

    /// <summary>
    /// The Eventlog-only kinds are separate members rather than a flag, so a check for
    /// WindowsComputer does not match WindowsComputerEventlog.
    /// </summary>
    [System.ComponentModel.Description("Windows Computer (Eventlog only)")]
    WindowsComputerEventlog = 10,

    [System.ComponentModel.Description("Active Directory Path (Eventlog only)")]
    ADPathEventlog = 11,

    /// <summary>
    /// The cloud kinds (AWS, Office 365, Azure, Intune) follow the on-premises kinds and continue
    /// the numbering at 12.
    /// </summary>
    [System.ComponentModel.Description("AWS Region")]
    AwsRegion = 12,
    
    [System.ComponentModel.Description("Office 365")]
    Office365 = 13,

    [System.ComponentModel.Description("Azure")]
    Azure = 14,

    [System.ComponentModel.Description("Intune")]
    Intune = 15,

    // The scanning targets list's feature-gated kinds.
    APPLE = 16,
    PS3 = 17,
    EPSON = 18,
    HP = 19,
    SONY = 20,
    XEROX = 21,
    RICOH = 22,
    OKI = 23,
    DELL = 24,
    // The scanning-server page's schedule kinds (its code-behind lists them).
    ComputerRange = 25,
    OrgUnit = 26,
    ScanServer = 27,
    Site = 28,
    Fileservers = 29,
    VCenter = 30,
    ESXi = 31,
    Aws = 32,
    LinuxDomain = 33,
    MicrosoftCloudService = 34,
    MacDomain = 35,
    Subnets = 36,
    AzureResourceGroup = 37,
    EntraID = 38,
    KubernetesCluster = 39
  };

  /// <summary>
  /// What an SNMP OID setting can be aimed at. This numbering is separate from ScanningTargetType,
  /// so the same number can mean different kinds in the two enums (IPRange is 5 here and 3 there).
  /// </summary>
  public enum SnmpOidTargetType
  {
    All = 0,
    Asset = 1,
    AssetType = 2,
    AssetGroup = 3,
    DynamicAssetGroup = 4,
    IPRange = 5,
    Report = 6
  }

  /// <summary>
  /// Login modes of a SQL Server instance. Unknown is the first member and therefore the value 0,
  /// so a default or unset value reads as Unknown.
  /// </summary>
  public enum SqlServerAuthentication
  {
    [System.ComponentModel.Description("Unknown")]
    Unknown,

    [System.ComponentModel.Description("Windows Authentication")]
    Windows,

    [System.ComponentModel.Description("SQL Server and Windows Authentication")]
    Mixed,
    // The software page's names.
    [System.ComponentModel.Description("Windows Authentication")]
    WindowsAuthentication = Windows,
    [System.ComponentModel.Description("SQL Server and Windows Authentication")]
    MixedMode = Mixed
  }

  /// <summary>
  /// Sql2008 is the only member, with the value 10, so any other stored number has no name here.
  /// </summary>
  public enum SqlVersion
  {
    [System.ComponentModel.Description("SQL2008")]
    Sql2008 = 10
  }

  /// <summary>
  /// Tab kinds, where only Ticket is positive. Tickets is 0, so a default value means the ticket
  /// list tab.
  /// </summary>
  public enum TabType
  {
    /// <summary>
    /// Ticket is listed first but has the value 1. Order of declaration does not set the numbers
    /// here.
    /// </summary>
    Ticket = 1,
    Tickets = 0,
    Calendar = -1,
    Summary = -2,
    KnowledgeBase = -3,
    Dashboard = -4
  }

  /// <summary>
  /// The configuration kind of an Echo group (the Echo pages' radio buttons, in their order); nothing reads the
  /// numbers.
  /// </summary>
  public enum DalteLorGroupType
  {
    Windows = 0,
    SSH = 1,
    WMIWinRM = 2,
    OSQuery = 3
  }

  /// <summary>
  /// How a group of targets is picked. The numbering starts at 1, so 0 is not a valid group type.
  /// </summary>
  public enum TargetGroupType
  {
    [System.ComponentModel.Description("Asset Group")]
    AssetGroup = 1,

    [System.ComponentModel.Description("Report")]
    Report = 2,

    [System.ComponentModel.Description("Asset Selection")]
    AssetSelection = 3,

    // The names the performance target page uses.
    [System.ComponentModel.Description("Asset Group")]
    AssetGroups = AssetGroup,

    [System.ComponentModel.Description("Report")]
    Query = Report,

    [System.ComponentModel.Description("Asset Selection")]
    Assets = AssetSelection
  }

  /// <summary>
  /// The numeric value of each member is fixed, so FileCollection (0) is also the default when
  /// nothing is set.
  /// </summary>
  public enum TextAttachments
  {
    /// <summary>
    /// Standard attachments (Default)
    /// </summary>
    [System.ComponentModel.Description("FileCollection")]
    FileCollection = 0,

    /// <summary>
    /// Inline attachments (Default = cid for html)
    /// </summary>
    [System.ComponentModel.Description("Inline")]
    Inline = 1,

    /// <summary>
    /// Dragged attachments (htmlVariable = si.SystemInfo files / href no popup)
    /// </summary>
    [System.ComponentModel.Description("Dragged")]
    Dragged = 2,

    /// <summary>
    /// Global attachments (htmlVariable = si.SystemInfo files / href popup)
    /// </summary>
    [System.ComponentModel.Description("Template")]
    Template = 3,

    /// <summary>
    /// Attachment from other note
    /// </summary>
    [System.ComponentModel.Description("FromOtherNote")]
    FromOtherNote = 4
  }

  /// <summary>
  /// Undefined is -1, so a default value of 0 means Note rather than undefined.
  /// </summary>
  public enum TextType
  {
    [System.ComponentModel.Description("Undefined")]
    Undefined = -1,

    [System.ComponentModel.Description("Note")]
    Note = 0,

    /// <summary>
    /// The members after Footer take implicit values: GlobalFooter is 2, EmailTemplate 3, Template
    /// 4 and Knowledgebase 5. Inserting a member here shifts every later value.
    /// </summary>
    [System.ComponentModel.Description("Footer")]
    Footer = 1,

    [System.ComponentModel.Description("GlobalFooter")]
    GlobalFooter,

    [System.ComponentModel.Description("EmailTemplate")]
    EmailTemplate,

    [System.ComponentModel.Description("Template")]
    Template,

    [System.ComponentModel.Description("Knowledgebase")]
    Knowledgebase
  }

  /// <summary>
  /// None is -1 and the rest count up from 0. ClientAccess is therefore 0 and is what a default
  /// value gives.
  /// </summary>
  public enum TicketAccessType
  {
    None = -1,
    /// <summary>
    /// The implicit values are ClientAccess 0, AgentAccess 1, AgentInternalOnly 2, AgentViewOnly 3
    /// and ClientAndAgentInternalOnly 4. Reordering these members changes them.
    /// </summary>
    ClientAccess,
    AgentAccess,
    AgentInternalOnly,
    AgentViewOnly,
    ClientAndAgentInternalOnly
  }

  /// <summary>
  /// Website starts at 1 and the others follow implicitly: Email 2, API 3, Phone 4, InPerson 5 and
  /// Custom 6.
  /// </summary>
  public enum TicketSource
  {
    /// <summary>
    /// Client on website who created this ticket
    /// </summary>
    Website = 1,

    /// <summary>
    /// Client by email
    /// </summary>
    Email,

    /// <summary>
    /// Remote client by API
    /// </summary>
    API,

    /// <summary>
    /// Client by phone
    /// </summary>
    Phone,

    /// <summary>
    /// Client was in person
    /// </summary>
    InPerson,

    /// <summary>
    /// User/agent from website
    /// </summary>
    Custom
  }

  /// <summary>
  /// Names of translated attributes. There are no explicit values, so they count from ReplacementID
  /// = 0 in the order declared.
  /// </summary>
  public enum TranslationAttribute
  {
    ReplacementID,
    Color,
    Icon,
    TicketTypes,
    Title,
    Name,
    Email,
    Image,
    UserName,
    UserDomain,
    LabelText,
    UserID,
    Active
  }

  /// <summary>
  /// Setting areas that can change. Only Credentials is numbered (0) and each later member adds
  /// one, so new members belong at the end.
  /// </summary>
  public enum UpdateItem
  {
    [System.ComponentModel.Description("Credentials")]
    Credentials = 0,
    [System.ComponentModel.Description("License")]
    License,
    [System.ComponentModel.Description("Waittime")]
    Waittime,
    [System.ComponentModel.Description("Files")]
    Files,
    [System.ComponentModel.Description("Registry")]
    Registry,
    [System.ComponentModel.Description("Productkeys")]
    Productkeys,
    [System.ComponentModel.Description("EventsIgnore")]
    EventsIgnore,
    [System.ComponentModel.Description("EventAlert")]
    EventAlert,
    /// <summary>
    /// Mail is 8 by counting on from Credentials = 0.
    /// </summary>
    [System.ComponentModel.Description("Mail")]
    Mail,
    [System.ComponentModel.Description("Eventscan")]
    Eventscan,
    [System.ComponentModel.Description("Proxy")]
    Proxy,
    [System.ComponentModel.Description("MacBlacklist")]
    MacBlacklist,
    [System.ComponentModel.Description("ManufacturerTranslation")]
    ManufacturerTranslation,
    /// <summary>
    /// The member name and its Description share the same spelling, so the text shown matches the
    /// name exactly.
    /// </summary>
    [System.ComponentModel.Description("IpExcluxions")]
    IpExcluxions,
    [System.ComponentModel.Description("RenamedComputerDetection")]
    RenamedComputerDetection,
    [System.ComponentModel.Description("Deployment")]
    Deployment,
    [System.ComponentModel.Description("AssetTypeExclusions")]
    AssetTypeExclusions,
    [System.ComponentModel.Description("DomainExclusions")]
    DomainExclusions,
    [System.ComponentModel.Description("ScanHistory")]
    ScanHistory,
    [System.ComponentModel.Description("DomainUserScanning")]
    DomainUserScanning,
    [System.ComponentModel.Description("ScheduledComputerScanning")]
    ScheduledComputerScanning,
    [System.ComponentModel.Description("ComputerExclusions")]
    ComputerExclusions,
    [System.ComponentModel.Description("AssetGroups")]
    AssetGroups,
    [System.ComponentModel.Description("AsDomains")]
    AsDomains,
    [System.ComponentModel.Description("AsOU")]
    AsOU,
    [System.ComponentModel.Description("AssetGroupScan")]
    AssetGroupScan,
    [System.ComponentModel.Description("AsWorkgroups")]
    AsWorkgroups,
    [System.ComponentModel.Description("DoNotScan")]
    DoNotScan,
    [System.ComponentModel.Description("IpScanRanges")]
    IpScanRanges,
    [System.ComponentModel.Description("LogSchedule")]
    LogSchedule,
    [System.ComponentModel.Description("MacVendor")]
    MacVendor,
    [System.ComponentModel.Description("OidLookup")]
    OidLookup,
    [System.ComponentModel.Description("VendorOid")]
    VendorOid,
    [System.ComponentModel.Description("AsServers")]
    AsServers,
    [System.ComponentModel.Description("TsysConfig")]
    TsysConfig,
    [System.ComponentModel.Description("DomainControllers")]
    DomainControllers,
    [System.ComponentModel.Description("ASSites")]
    ASSites,
    [System.ComponentModel.Description("ModelTranslation")]
    ModelTranslation,
    [System.ComponentModel.Description("SerialTranslation")]
    SerialTranslation,
    [System.ComponentModel.Description("SystemSkuTranslation")]
    SystemSkuTranslation,
    [System.ComponentModel.Description("HelpDeskMailConfig")]
    HelpDeskMailConfig,
    [System.ComponentModel.Description("IPLocations")]
    IPLocations,
    [System.ComponentModel.Description("HelpDeskConfig")]
    HelpDeskConfig,
    [System.ComponentModel.Description("OutgoingEmailTemplates")]
    OutgoingEmailTemplates,
    [System.ComponentModel.Description("AgentOptions")]
    AgentOptions,
    [System.ComponentModel.Description("HelpDeskMailFilterConfig")]
    HelpDeskMailFilterConfig,
    [System.ComponentModel.Description("OIDTargets")]
    OIDTargets,
    [System.ComponentModel.Description("DalteLorGroup")]
    DalteLorGroup,
    [System.ComponentModel.Description("DalteLorConfig")]
    DalteLorConfig,
    [System.ComponentModel.Description("DalteLorUrl")]
    DalteLorUrl,
    [System.ComponentModel.Description("DalteLorScanOption")]
    DalteLorScanOption,
    [System.ComponentModel.Description("DalteLorTrigger")]
    DalteLorTrigger,
    [System.ComponentModel.Description("DalteLorServerConfig")]
    DalteLorServerConfig,
    [System.ComponentModel.Description("DalteLorConfiguration")]
    DalteLorConfiguration,
    [System.ComponentModel.Description("AwsScanningRegions")]
    AwsScanningRegions,
    [System.ComponentModel.Description("Office365ScanningTargets")]
    Office365ScanningTargets,
    [System.ComponentModel.Description("AzureScanningTargets")]
    AzureScanningTargets,
    [System.ComponentModel.Description("IntuneScanningTargets")]
    IntuneScanningTargets,
    /// <summary>
    /// The Description text differs from the member name here. Code that maps text back to a member
    /// must use the description text "PerformanceCounterScanningTargets".
    /// </summary>
    [System.ComponentModel.Description("PerformanceCounterScanningTargets")]
    PerformanceScanningTargets,
    [System.ComponentModel.Description("CloudConfig")]
    CloudConfig,
    [System.ComponentModel.Description("UpgradeNotification")]
    UpgradeNotification
  }

  /// <summary>
  /// Kinds of vCenter network, numbered from 1.
  /// </summary>
  public enum VCenterNetworkType
  {
    [System.ComponentModel.Description("Physical")]
    Physical = 1,

    [System.ComponentModel.Description("Virtual")]
    Virtual = 2,

    [System.ComponentModel.Description("Console")]
    Console = 3
  }

  /// <summary>
  /// Exchange has the explicit value 82; the other members are the tsysWaittime names the item wait time page checks.
  /// </summary>
  public enum WaitTimeType
  {
    Exchange = 82,
    // Numbered after the service's WaitTimeType (82-86).
    DIRSIZES = 87,
    FILES = 88,
    FILESEARCH = 89
  }

  /// <summary>
  /// This is a Flags enum, so categories combine bitwise. AssetManagement | Helpdesk is 3, and None
  /// (0) means no category.
  /// </summary>
  [Flags]
  public enum WidgetCategory
  {
    None = 0,
    AssetManagement = 1,
    Helpdesk = 2
  }

}
