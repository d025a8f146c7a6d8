/*
 * Defines the integer codes used for assets, credentials, cached items, helpdesk tickets and
 * events, feature errors, licences, languages and performance counters. Many enums give one number
 * several names: an alias member takes another member's value at compile time, so code that
 * compares or stores either name sees the same number and cannot tell them apart. Where a member
 * carries a Description attribute, that text (a label, an HTML help block, a key or a relative
 * folder path) is fetched by reflection on the member's field rather than taken from its name.
 * Every member's number is set explicitly, so reordering declarations changes nothing, but
 * renumbering a member changes every stored value that used it.
 */
using System.ComponentModel;

namespace LS.Enums
{
	/// <summary>
	/// Values jump from 3 to 20 and 30, so a range check cannot cover them and a switch must name
	/// each member; there is no 0 member, so an unset field (default 0) matches none of them.
	/// </summary>
	public enum AssetJournalCrudAction
	{
		Insert = 1,
		Update = 2,
		Delete = 3,
		FullUpdate = 20,
		BulkDelete = 30
	}

	/// <summary>
	/// An unset AssetType is 0, which is Unknown. The numbers have gaps (7, 8, 9, 14 and others); a
	/// cast such as (AssetType)7 still compiles and stores 7, but Enum.IsDefined returns false for
	/// it.
	/// </summary>
	public enum AssetType
	{
		/// <summary>
		/// Enum.GetValues sorts by unsigned value, so -1 (0xFFFFFFFF) comes after every positive
		/// member, not first.
		/// </summary>
		Windows = -1,
		Unknown = 0,
		Networkdevice = 1,
		Firewall = 2,
		NAS = 3,
		Router = 4,
		SAN = 5,
		Switch = 6,
		VoipPhone = 10,
		Linux = 11,
		Unix = 12,
		Mac = 13,
		Webserver = 15,
		Printer = 16,
		Vmwareserver = 18,
		Fibreswitch = 19,
		UPS = 20,
		WindowsCE = 22,
		Hub = 40,
		Bridge = 41,
		XenServer = 52,
		Mailserver = 53,
		FtpServer = 57,
		Location = 66,
		IOS = 68,
		VCenter = 69,
		VmwareGuest = 70,
		CitrixPool = 71,
		CitrixGuest = 72,
		/// <summary>
		/// This is the only AssetType member with a Description; for any other member a description
		/// lookup finds no attribute, and the caller has to fall back, for example to the name.
		/// </summary>
		[Description("Azure Resource Group")]
		AzureResourceGroup = 73,
		AzureVM = 74,
		AwsEc2Vpc = 76,
		AwsEc2Classic = 77,
		AwsEc2Instance = 78,
		Chromecast = 85,
		GameDevice = 86,
		SmartTv = 87,
		DvdBluray = 88,
		HomeAutomation = 89,
		MediaSystem = 90,
		WindowsPhone = 91,
		/// <summary>
		/// The jump from 91 to 200 leaves 92-199 unnamed apart from HyperVGuest, which is declared
		/// further down at 92.
		/// </summary>
		Android = 200,
		CellPhone = 201,
		iPad = 204,
		iPod = 205,
		iPhone = 206,
		Monitor = 208,
		// Same meaning as members above (aliases) or numbered from the service's AssetTypes.
		EsxHost = Vmwareserver,
		/// <summary>
		/// Differs from VCenter only in case and shares its value 69, so an Enum.Parse of either
		/// spelling, with or without ignoreCase, yields the same number.
		/// </summary>
		Vcenter = VCenter,
		XenVirtualMachine = CitrixGuest,
		SmartphoneAndroid = Android,
		Smartphone_iOS = iPhone,
		// The DalteLor assets list's lower-case names.
		windows = Windows,
		linux = Linux,
		macosx = Mac,
		/// <summary>
		/// The 209-237 block after Monitor (208) runs without gaps except for 214, which has no
		/// member.
		/// </summary>
		HyperVGuest = 92,
		Hypervisor = 209,
		Computer = 210,
		BlackBox = 211,
		XenCenter = 212,
		HyperVHost = 213,
		// The service's AssetTypes.WindowsServer (the Azure AD scan's).
		WindowsServer = 215,
		// The service's AssetTypes of the Intune scans.
		HoloLens = 216,
		Tablet = 217,
		ImacDesktop = 218,
		AppleMacVirtualMachine = 219,
		RaspberryPi = 220,
		// The recognition's types, numbered as the service's AssetTypes.
		PLC = 221,
		HVACSystem = 222,
		TelephonePhoneSet = 223,
		Beamer = 224,
		Desktop = 225,
		DVR = 226,
		HVACThermostat = 227,
		MediaSharingDevice = 228,
		DigitalBillboard = 229,
		ManagerGroup = 230,
		ManagementPackDevice = 231,
		MedicalProtocols = 232,
		// The service's AssetTypes.CommonLaptop (a Chromebook the Chrome OS scan stores).
		CommonLaptop = 233,
		// The service's AssetTypes.PrintServer (the IP scanner's Windows types).
		PrintServer = 234,
		// The service's AssetTypes.OtModule (an OT module).
		OtModule = 235,
		// The service's AssetTypes.PalmOS (a Windows (UWP) handheld the Workspace ONE save stores).
		PalmOS = 236,
		// The service's AssetTypes.Import (an imported asset the VMware guest save keeps the unique of).
		Import = 237
	}

	/// <summary>
	/// None is 0, so an unset filter means no filter. ResourceGroup adds no number, and a lookup
	/// from value to name may report either ResourceGroupName or ResourceGroup for 2.
	/// </summary>
	public enum AzureFilterType
	{
		// The service's AzureFilterType: no filter.
		None = 0,
		Subscription = 1,
		ResourceGroupName = 2,
		// The service's SubscriptionInclude (the cloud link's subscription filter).
		SubscriptionInclude = 3,
		// The IP range schedule dialog's name for ResourceGroupName.
		ResourceGroup = ResourceGroupName
	}

	/// <summary>
	/// Members are distinct numbers from 0 to 62, except the aliases at the end, which reuse 18 and
	/// 33. Anything keyed by this enum treats License, LicenseRecord, LicenseStatus, SiteLicense,
	/// LSLICENSE and license as one key. A switch cannot list two of them as cases, because
	/// duplicate case values do not compile.
	/// </summary>
	public enum CacheItem
	{
		Client = 0,
		Agent = 1,
		TicketType = 2,
		TicketState = 3,
		Priority = 4,
		Team = 5,
		EventType = 6,
		KBCategory = 7,
		News = 8,
		HDCustomField = 9,
		KBArticle = 10,
		HDReport = 11,
		HDShortcut = 12,
		HDSource = 13,
		Event = 14,
		Languages = 15,
		TemplateCategory = 16,
		Template = 17,
		License = 18,
		TicketCustomField = 19,
		Ticketdescription = 20,
		TranslationContainer = 21,
		EmailTemplate = 22,
		AutomaticClosingRule = 23,
		AgentTeams = 24,
		TeamMembers = 25,
		WebUsers = 26,
		WebRoles = 27,
		CredentialMappings = 28,
		TerminateThreads = 29,
		RefreshThreads = 30,
		SessionCount = 31,
		ConnectionString = 32,
		IsSqlServer = 33,
		SQLVersion = 34,
		SQLLogging = 35,
		WebVersion = 36,
		LoginReturn = 37,
		IISVersion = 38,
		/// <summary>
		/// The _lock members (39-62) have their own numbers, separate from the items they pair
		/// with. For example, HDReport is 11 and HDReport_lock is 39, so one never stands in for
		/// the other.
		/// </summary>
		HDReport_lock = 39,
		TicketTypes_lock = 40,
		TicketStates_lock = 41,
		Teams_lock = 42,
		Priorities_lock = 43,
		Eventtypes_lock = 44,
		KBCategories_lock = 45,
		News_lock = 46,
		HDCustomfields_lock = 47,
		KBArticles_lock = 48,
		HDShortcuts_lock = 49,
		TerminateThreads_lock = 50,
		ErrorLog_lock = 51,
		SessionCounts_lock = 52,
		TemplateCategories_lock = 53,
		Templates_lock = 54,
		ScanningMenuReports_lock = 55,
		LoginReturn_lock = 56,
		Events_lock = 57,
		HDSource_lock = 58,
		TicketCustomField_lock = 59,
		Ticketdescription_lock = 60,
		EmailTemplates_lock = 61,
		AutomaticClosingRules_lock = 62,
		// The licence under the names the newer pages read it by.
		LicenseRecord = License,
		LicenseStatus = License,
		SiteLicense = License,
		LSLICENSE = License,
		/// <summary>
		/// Differs from License only in case and shares its value 18.
		/// </summary>
		license = License,
		// SQL Server (the scanning server's database) rather than SQL CE, under the name the performance target page reads it by.
		ConnectedToScanningServer = IsSqlServer
	}

	/// <summary>
	/// Numbering starts at 1, so default(CredentialMappingType) is 0, matches no member and has no
	/// description.
	/// </summary>
	public enum CredentialMappingType
	{
		[Description("IP Address")]
		IPAddress = 1,
		[Description("IP Range")]
		IPRange = 2,
		[Description("Windows Computer")]
		WindowsComputer = 3,
		[Description("Workgroup or Domain")]
		WorkgroupOrDomain = 4,
		[Description("AWS")]
		Aws = 5,
		[Description("Office 365")]
		Office365 = 6,
		[Description("Azure")]
		Azure = 7,
		[Description("Intune")]
		Intune = 8,
		// The mappings page's AD and Computers kinds.
		AD = 9,
		Computers = 10,
		// The credential picker's Microsoft cloud targets.
		[Description("Azure Active Directory")]
		AzureAd = 11,
		[Description("Microsoft 365")]
		Office365V2 = 12,
		[Description("Intune v2")]
		IntuneV2 = 13
	}

	/// <summary>
	/// Numbers 1 and 4-9 all carry CannotValidate names. Grouping them takes two checks (== 1, or 4
	/// to 9), because LoginOK and LoginFailure sit at 2 and 3.
	/// </summary>
	public enum CredentialStatus
	{
		CannotValidate = 1,
		LoginOK = 2,
		LoginFailure = 3,
		CannotValidateLocal = 4,
		CannotValidateDomainUPN = 5,
		CannotValidateDomainSAN = 6,
		CannotValidateGuestMode = 7,
		CannotValidateLocalOrDomain = 8,
		CannotValidateUnknown = 9
	}

	/// <summary>
	/// Declaration order has no effect on the numbers: ChromeOs (14) comes after 15-19 in the
	/// source, and no member holds 20. MicrosoftGraphApi repeats Intune's Description, so either
	/// name that a value lookup returns for 13 gives the label "Intune".
	/// </summary>
	public enum CredentialType
	{
		[Description("Windows")]
		Windows = 1,
		[Description("SNMP (V1/V2)")]
		SNMP = 2,
		[Description("SSH")]
		SSH = 3,
		[Description("VMware")]
		VMware = 4,
		[Description("SNMP (v3)")]
		SNMPv3 = 5,
		[Description("SSHCertificate")]
		SSHCertificate = 6,
		[Description("VCenter")]
		VCenter = 7,
		[Description("Citrix")]
		Citrix = 8,
		[Description("Docker")]
		Docker = 9,
		[Description("AWS")]
		AWS = 10,
		[Description("Azure")]
		Azure = 11,
		[Description("Office 365")]
		Office365 = 12,
		[Description("Intune")]
		Intune = 13,
		// The Intune credential under the name the scanning-server page gives it (Intune is read through the Graph API).
		[Description("Intune")]
		MicrosoftGraphApi = Intune,
		// The kinds the credentials list leaves out of its filter, and the Any kinds of global credentials
		// (14 is ChromeOs in the service's enum).
		Unknown = 15,
		/// <summary>
		/// Unknown, VMWareHost, Regadmin, AnyToRead and AnyToWrite have no Description, so a label
		/// lookup on 15-19 finds none.
		/// </summary>
		VMWareHost = 16,
		Regadmin = 17,
		AnyToRead = 18,
		AnyToWrite = 19,
		// The service's number (PrineMex.Utilities.Credentials.CredentialType.ChromeOs).
		[Description("Chrome OS")]
		ChromeOs = 14,
		// The credential picker's kinds, at numbers the service's enum leaves free (its SCCM is 20).
		[Description("AirWatch")]
		AirWatch = 21,
		/// <summary>
		/// Meraki and the members around it take numbers above 20; the service enum's 20 is left
		/// unused here, so a value of 20 matches no member.
		/// </summary>
		[Description("Meraki")]
		Meraki = 22,
		[Description("Microsoft Cloud Service")]
		MicrosoftCloudService = 23
	}

	/// <summary>
	/// Each member has the same number as the CredentialType member of the same name (AWS 10, Azure
	/// 11, Office365 12, Intune 13), so casting a CredentialType to this enum selects its help
	/// text. Types 9, 14 to 19 and 21 to 23 have no member here and yield no text.
	/// </summary>
	public enum CredentialTypeInfo
	{
		/// <summary>
		/// Each Description is an HTML fragment with literal \r\n line breaks and indentation
		/// inside the string, so it has to be written out as markup; HTML-encoding it would show
		/// the tags as text.
		/// </summary>
		[Description("<p>Windows credentials must have administrative permissions on your computers and, for scanning domain computers and users, read-only access to Active Directory. A domain admin can be used to scan a domain, but has more permissions than required.<br/></p> \r\n                    <a href=\"https://kb.example/knowledgebase/domain-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		Windows = 1,
		[Description("<p>SNMP-enabled network devices (printers, switches and more) can be scanned using SNMP community strings. SNMP credentials must have read-only access to your devices. Keep in mind that community strings are case-sensitive.<br/></p> \r\n                    <a href=\"https://kb.example/knowledgebase/network-device-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		SNMP = 2,
		/// <summary>
		/// SSHCertificate's Description repeats this text word for word, so an edit here has to be
		/// copied there to keep both the same.
		/// </summary>
		[Description("<p>Mac and Linux computers can be scanned using SSH credentials.</p>\r\n                    <p><br/>For Mac computers, your SSH credential must be able to run the system_profiler command.<br/></p>  \r\n                    <a href=\"https://kb.example/knowledgebase/apple-mac-scanning-requirements/\" target=\"_blank\">Learn more </a>\r\n                    <p><br/>For Linux computers, your SSH credential must at a minimum be able to run the uname command. Full root access is not required, but using a credential with sudo rights is recommended.<br/></p>\r\n                    <a href=\"https://kb.example/knowledgebase/linux-and-unix-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		SSH = 3,
		[Description("<p>VMware ESXi credentials must have read-only access to your ESXi servers.<br/></p>  \r\n                    <a href=\"https://kb.example/knowledgebase/vmware-server-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		VMware = 4,
		/// <summary>
		/// Differs from SNMP's text: this one names credentials, where SNMP's names community
		/// strings and their case-sensitivity.
		/// </summary>
		[Description("<p>SNMP-enabled network devices (printers, switches and more) can be scanned using SNMP credentials. SNMP credentials must have read-only access to your devices.<br/></p>  \r\n                    <a href=\"https://kb.example/knowledgebase/network-device-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		SNMPv3 = 5,
		[Description("<p>Mac and Linux computers can be scanned using SSH credentials.</p>\r\n                    <p><br/>For Mac computers, your SSH credential must be able to run the system_profiler command.<br/></p>  \r\n                    <a href=\"https://kb.example/knowledgebase/apple-mac-scanning-requirements/\" target=\"_blank\">Learn more </a>\r\n                    <p><br/>For Linux computers, your SSH credential must at a minimum be able to run the uname command. Full root access is not required, but using a credential with sudo rights is recommended.<br/></p>\r\n                    <a href=\"https://kb.example/knowledgebase/linux-and-unix-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		SSHCertificate = 6,
		[Description("<p>VMware vCenter credentials must have read-only access to your vCenter servers.<br/></p> \r\n                    <a href=\"https://kb.example/knowledgebase/vcenter-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		VCenter = 7,
		[Description("<p>Citrix XenServer credentials must have access to XenAPI and be able to run the following command groups on your XenServers: delegating, drivers, locate, networking, processes, services, software, storage. Full root access is not required.<br/></p> \r\n                    <a href=\"https://kb.example/knowledgebase/citrix-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		Citrix = 8,
		[Description("<p>Amazon AWS credentials must have read-only programmatic access to your EC2-VPC environments.<br/></p> \r\n                    <a href=\"https://kb.example/knowledgebase/how-to-scan-an-aws-cloud-environment/\" target=\"_blank\">Learn more </a>")]
		AWS = 10,
		[Description("<p>Office 365 credentials must have administrative permissions to Office 365 to be able to inventory all contacts, mailboxes and ActiveSync devices.<br/></p>\r\n                    <a href=\"https://kb.example/knowledgebase/how-to-scan-office-365-accounts/\" target=\"_blank\">Learn more </a>")]
		Office365 = 12,
		/// <summary>
		/// Azure (11) is declared after Office365 (12); the order has no effect, and the value
		/// still matches CredentialType.Azure.
		/// </summary>
		[Description("<p>Microsoft Azure credentials must have read-only access to your Azure subscription. You must register an application in Azure Active Directory of the type Web App / API, generate a client secret for it and assign it the Reader role for your subscription. Subscription ID, directory ID, application ID and application password/secret must then be submitted in Ralvorix.<br/></p>\r\n                    <a href=\"https://kb.example/knowledgebase/how-to-scan-an-azure-cloud-environment/\" target=\"_blank\">Learn more </a>")]
		Azure = 11,
		[Description("<p>Intune credentials must have access to your Intune environment. You must register an application in Azure Active Directory of the type Native and grant it the DeviceManagementManagedDevices.Read.All permission under Microsoft Graph. Your user account must also have access to Intune.<br/></p>\r\n                    <a href=\"https://kb.example/knowledgebase/intune-scanning-requirements/\" target=\"_blank\">Learn more </a>")]
		Intune = 13
	}

	/// <summary>
	/// Numbers run from 0 to 12 with no gaps, so (CustomFieldType)n is a member exactly when n is
	/// between 0 and 12, and the default 0 is Textbox.
	/// </summary>
	public enum CustomFieldType
	{
		[Description("Textbox")]
		Textbox = 0,
		[Description("Textarea")]
		Textarea = 1,
		[Description("Date")]
		Date = 2,
		[Description("Checkbox")]
		Checkbox = 3,
		[Description("Combobox")]
		Combobox = 4,
		[Description("Radiobuttons")]
		Radiobuttons = 5,
		[Description("Hyperlink")]
		Hyperlink = 6,
		[Description("Currency")]
		Currency = 7,
		[Description("Numeric")]
		Numeric = 8,
		[Description("Time")]
		Time = 9,
		/// <summary>
		/// The label differs from the name here and for MultiSelect (a space is added), so code
		/// that shows the label must read the attribute, not ToString().
		/// </summary>
		[Description("Color Combobox")]
		ColorCombobox = 10,
		[Description("DateTime")]
		DateTime = 11,
		[Description("Multi Select")]
		MultiSelect = 12
	}

	/// <summary>
	/// Numbers run from 0 to 6, with Date as the default. The three aliases reuse 0, 2 and 5, so
	/// DateFormat == Date is true and a switch cannot hold both as case labels.
	/// </summary>
	public enum DateTimeFormats
	{
		Date = 0,
		ShortDateTime = 1,
		DateTime = 2,
		LongDateTime = 3,
		ShortTime = 4,
		Time = 5,
		LongTime = 6,
		// The names the helpdesk script checks custom date, date-time and time fields by.
		DateFormat = Date,
		DateTimeFormat = DateTime,
		TimeFormat = Time
	}

	/// <summary>
	/// Numbering starts at 1, so the default 0 is not a state. InProgress's label "In Progress" and
	/// AwaitingReply's "Awaiting Reply" differ from their names.
	/// </summary>
	public enum DefaultState
	{
		[Description("Closed")]
		Closed = 1,
		[Description("Open")]
		Open = 2,
		[Description("In Progress")]
		InProgress = 3,
		[Description("Awaiting Reply")]
		AwaitingReply = 4
	}

	/// <summary>
	/// Numbers run from 1 to 4 with no 0 member, so an unset condition type matches none.
	/// </summary>
	public enum DeploymentConditionType
	{
		File = 1,
		Registry = 2,
		OSArchitecture = 3,
		OS = 4
	}

	/// <summary>
	/// Three names share 4 (RemovedFromEvent, EventUpdated, EventAssigned) and three share 5
	/// (Deleted, EventDeleted, CalendarUpdate). Each alias repeats its target's Description, so
	/// whichever name a value-to-name lookup picks, the label is the same.
	/// </summary>
	public enum EventInfoType
	{
		[Description("Reminder")]
		Reminder = 0,
		[Description("Event created")]
		Created = 1,
		[Description("Added to event")]
		AddedToEvent = 2,
		[Description("Date altered")]
		DateAltered = 3,
		[Description("Removed from event")]
		RemovedFromEvent = 4,
		/// <summary>RemovedFromEvent under the name the main master reads it by (its script checks 4).</summary>
		[Description("Removed from event")]
		EventUpdated = RemovedFromEvent,
		[Description("Event deleted")]
		Deleted = 5,
		/// <summary>Deleted under the name the newer pages read it by.</summary>
		[Description("Event deleted")]
		EventDeleted = Deleted,
		/// <summary>Deleted and RemovedFromEvent under the names the top bar's menu (MenuNotifications) reads them by, where
		/// the older main master reads EventDeleted and EventUpdated.</summary>
		[Description("Event deleted")]
		CalendarUpdate = Deleted,
		[Description("Removed from event")]
		EventAssigned = RemovedFromEvent,
		/// <summary>
		/// Numbering resumes at 6 after the aliases and runs to 13 without gaps, so every value
		/// from 0 to 13 is defined.
		/// </summary>
		[Description("Description altered")]
		AlteredDescription = 6,
		[Description("Reminder altered")]
		AlteredReminder = 7,
		[Description("Event type altered")]
		AlteredType = 8,
		[Description("Altered agent access")]
		AlteredAccess = 9,
		[Description("Altered agents linked to event")]
		AlteredAgents = 10,
		[Description("Altered teams linked to event")]
		AlteredTeams = 11,
		[Description("Title altered")]
		AlteredTitle = 12,
		[Description("Owner altered")]
		AlteredOwner = 13
	}

	/// <summary>
	/// Descriptions are not one per member. Vcenter, Citrix and Widget share VirtualEnvironments;
	/// Aws and Azure share Cloud-Scanning; CustomOID and CustomOIDConfig share CustomOID. The text
	/// therefore cannot be mapped back to a single member.
	/// </summary>
	public enum FeatureErrorType
	{
		/// <summary>
		/// License, PercentReached95, PercentReached95Banner, AssetsLimitExceeded and
		/// AssetsLimitReached carry no Description, so a lookup on them returns none.
		/// </summary>
		License = 1,
		[Description("Credentials")]
		Credentials = 2,
		[Description("DalteLor")]
		DalteLor = 3,
		[Description("CustomOID")]
		CustomOID = 4,
		[Description("Exchange")]
		Exchange = 5,
		[Description("VirtualEnvironments")]
		Vcenter = 6,
		[Description("VirtualEnvironments")]
		Citrix = 7,
		[Description("CustomOID")]
		CustomOIDConfig = 8,
		[Description("VirtualEnvironments")]
		Widget = 9,
		PercentReached95 = 10,
		PercentReached95Banner = 11,
		[Description("VirtualEnvironments-License")]
		LicenseConfig = 12,
		[Description("CredentialConfig")]
		CredentialConfig = 13,
		[Description("CredentialMapping")]
		CredentialMap = 14,
		AssetsLimitExceeded = 15,
		AssetsLimitReached = 16,
		[Description("DalteLorConfig")]
		DalteLorConfig = 17,
		[Description("Office-365-Scanning")]
		Office365 = 18,
		[Description("Cloud-Scanning")]
		Aws = 19,
		[Description("CloudCredentials")]
		CloudCredentials = 20,
		[Description("CloudCredentialMapping")]
		CloudCredentialMap = 21,
		[Description("Cloud-Scanning")]
		Azure = 22,
		[Description("Intune-Scanning")]
		Intune = 23,
		[Description("Performance-Counter-scanning")]
		PerformanceCounters = 24,
		[Description("SQL-Server-Cluster-Scanning")]
		SqlServerCluster = 25,
		[Description("Office365CredentialMapping")]
		Office365CredentialMap = 26,
		[Description("IntuneCredentialMapping")]
		IntuneCredentialMap = 27,
		[Description("Office365Credentials")]
		Office365Credentials = 28,
		[Description("IntuneCredentials")]
		IntuneCredentials = 29,
		[Description("ExchangeWidget")]
		ExchangeWidget = 30,
		// Asset page feature errors.
		ManageEnterpriseUnsupportedHosttype = 31,
		ManageEnterpriseUnsupportedReprov = 32,
		ManageEnterpriseUnsupportedManageVms = 33,
		ManageFunctionDisabled = 34,
		DellWarrentyUnsupportedManageVms = 35,
		ActionDeviceNotRecognized = 36,
		// The feature error page's names. Same meaning as a member above (same text and link on the
		// page): an alias with that member's description.
		[Description("CustomOID")]
		CustomOid = CustomOID,
		[Description("Exchange")]
		ExchangeScanning = Exchange,
		[Description("VirtualEnvironments")]
		vCenterScanning = Vcenter,
		[Description("VirtualEnvironments")]
		VMWareVCenter = Vcenter,
		[Description("VirtualEnvironments")]
		CitrixScanning = Citrix,
		[Description("VirtualEnvironments")]
		XenServer = Citrix,
		/// <summary>
		/// Two names each alias 10, 11, 15 and 16; like their targets, these aliases have no
		/// Description.
		/// </summary>
		LimitNear = PercentReached95,
		LicenseApproachingLimit = PercentReached95,
		SVGato = PercentReached95Banner,
		LicenseReachedLimit = PercentReached95Banner,
		LimitExceeded = AssetsLimitExceeded,
		LicenseExceededLimit = AssetsLimitExceeded,
		NoAssets = AssetsLimitReached,
		LicenseReachedLimitBlock = AssetsLimitReached,
		[Description("Office-365-Scanning")]
		office365 = Office365,
		[Description("Performance-Counter-scanning")]
		PerformanceScanning = PerformanceCounters,
		[Description("SQL-Server-Cluster-Scanning")]
		ServerRolecluster = SqlServerCluster,
		// Numbered after 41, the highest number a caller links with (feature=38, 39, 41).
		Services = 42,
		FeatureDisabledByAdmin = Services,
		scanning = 43,
		Default = scanning,
		LimitOnScannings = 44,
		ActiveDirectory = 45,
		cloudscanning = 46,
		/// <summary>
		/// Differs from Exchange (5) only in case yet has its own number 47. Only a case-sensitive
		/// Enum.Parse reliably maps "exchange" to 47; with ignoreCase, either member can match.
		/// </summary>
		exchange = 47,
		CustomSoftware = 48,
		CustomOidScanning = 49,
		/// <summary>
		/// CustomOIDBool and CustomOidScanning are 49, not CustomOID's 4, despite the similar
		/// names.
		/// </summary>
		CustomOIDBool = CustomOidScanning,
		DalteLorSmall = 50,
		DalteLorProcesses = DalteLorSmall,
		/// <summary>
		/// Carries the same Description as Office365 (18) but has the number 51, so equal labels do
		/// not mean equal values; IntuneScanning (54) and Intune (23) are another such pair.
		/// </summary>
		[Description("Office-365-Scanning")]
		Office365Scanning = 51,
		AwsScanning = 52,
		AzureScanning = 53,
		[Description("Intune-Scanning")]
		IntuneScanning = 54,
		Office365Small = 55,
		IntuneSmall = 56,
		assetpage = 57,
		VirtualEnvironmentsAll = 58,
		VirtualEnvironments = 59,
		VirtualAssetsOnly = 60,
		/// <summary>
		/// Numbers 42-61 run without gaps; 37-41 have no member, so Enum.IsDefined is false for
		/// them and for anything above 61.
		/// </summary>
		AssetDetailsDalteLorSoftware = 61
	}

	/// <summary>
	/// Every value from 0 to 25 is defined. Attachments (25) comes after the aliases and is a new
	/// number, while Category, Date, LockedUsername and InclFieldStr reuse 1, 10, 7 and 8.
	/// </summary>
	public enum FilterType
	{
		[Description("State")]
		State = 0,
		[Description("Type")]
		Type = 1,
		[Description("Priority")]
		Priority = 2,
		[Description("Agent team")]
		Team = 3,
		[Description("Source")]
		Source = 4,
		/// <summary>
		/// The label differs from the name for Client (User), Team (Agent team), LastchangedDate
		/// (Changed), DateCreated (Created) and TicketDetails (Description), so UI text must come
		/// from the attribute.
		/// </summary>
		[Description("User")]
		Client = 5,
		[Description("Agent")]
		Agent = 6,
		[Description("Custom field")]
		CustomField = 7,
		[Description("Shown custom field")]
		ShownCustomField = 8,
		[Description("Changed")]
		LastchangedDate = 9,
		[Description("Created")]
		DateCreated = 10,
		[Description("SLA")]
		SLA = 11,
		[Description("Assets")]
		Assets = 12,
		[Description("Metro image")]
		MetroUsersImage = 13,
		[Description("User image")]
		UserImage = 14,
		[Description("Agent image")]
		AgentImage = 15,
		[Description("Personal")]
		Personal = 16,
		[Description("Description")]
		TicketDetails = 17,
		[Description("Follow up")]
		FollowUp = 18,
		[Description("Changed short")]
		LastchangedDateShort = 19,
		[Description("Created short")]
		DateCreatedShort = 20,
		[Description("CC users")]
		CCusers = 21,
		[Description("Last editor")]
		LastEditor = 22,
		[Description("Notes")]
		Notes = 23,
		[Description("Subject")]
		Subject = 24,
		// Names of the older helpdesk pages: the ticket type was its category, the filter rows of the value
		// (locked) fields and of the shown fields are the custom field and shown field rows.
		Category = Type,
		/// <summary>
		/// These aliases have no Description. If a value's name resolves to Date rather than
		/// DateCreated (both 10), a reflection lookup on that name finds no label.
		/// </summary>
		Date = DateCreated,
		LockedUsername = CustomField,
		InclFieldStr = ShownCustomField,
		Attachments = 25
	}

	/// <summary>
	/// Numbers run from 0 to 21 with no gaps, so there are 22 members and every value below 22 is
	/// defined.
	/// </summary>
	public enum HistoryItem
	{
		TypeID = 0,
		UserID = 1,
		TicketID = 2,
		Action = 3,
		Status = 4,
		TicketStateID = 5,
		TicketTypeID = 6,
		Priority = 7,
		TeamID = 8,
		AgentID = 9,
		AssetID = 10,
		ScheduleID = 11,
		NoteID = 12,
		FieldID = 13,
		RuleID = 14,
		UserID2 = 15,
		UserID3 = 16,
		AgentID2 = 17,
		Type = 18,
		NewValue = 19,
		Date = 20,
		LuceneAdded = 21
	}

	/// <summary>
	/// None (0) is the default; every value from 1 to 79 is defined, with no gaps and no aliases.
	/// </summary>
	public enum HistoryType
	{
		None = 0,
		StatusChanged = 1,
		TypeChanged = 2,
		PriorityChanged = 3,
		TeamChanged = 4,
		AgentAssigned = 5,
		DeadlineChanged = 6,
		AssetAdded = 7,
		TaskAdded = 8,
		Merged = 9,
		Flagged = 10,
		AddedPublicNote = 11,
		AddedInternalNote = 12,
		TicketCreated = 13,
		AssetRemoved = 14,
		TaskRemoved = 15,
		CustomfieldAdded = 16,
		CustomfieldRemoved = 17,
		CustomfieldAltered = 18,
		DispatcherRuleApplied = 19,
		DeclaredAsSpam = 20,
		NotSpam = 21,
		EditedNote = 22,
		EditedTask = 23,
		UserDataAltered = 24,
		TicketuserAltered = 25,
		TicketSLAchanged = 26,
		TicketSLAtimeincreased = 27,
		CustomSLAadded = 28,
		SLARemoved = 29,
		NoteAddedAndStateChanged = 30,
		TicketCreatedAndAgentAssigned = 31,
		SubscriberAdded = 32,
		Subscribertypealtered = 33,
		Subscriberremoved = 34,
		Unassigned = 35,
		AgentTransferClient = 36,
		AgentTransferAgent = 37,
		CreatedDuplicate = 38,
		DuplicatedFrom = 39,
		CCClientRemoved = 40,
		CCClientAdded = 41,
		SetPersonal = 42,
		UnsetPersonal = 43,
		TaskRemovedFromTicket = 44,
		UserTransfer = 45,
		TicketEdited = 46,
		TimeWorkedEdited = 47,
		TimeWorkedRemoved = 48,
		AttachmentRemoved = 49,
		InternalNoteAddedAndStateChanged = 50,
		// Written by the scanning service's helpdesk (its own names, numbered alike on both sides).
		AddedByRule = 51,
		ApprovalAdded = 52,
		ApprovalModified = 53,
		ApprovalRemoved = 54,
		ApprovalResponseAdded = 55,
		ApprovalResponseModified = 56,
		ApprovalResponseRemoved = 57,
		AutoReply = 58,
		AutoTicketCloseDeleteTicket = 59,
		AutoTicketCloseDeleteTicketMonitorOptionIsON = 60,
		AutomaticClosingSoon = 61,
		TicketComplete = 62,
		Forward = 63,
		IntermediateResponse = 64,
		PublicMessageChanged = 65,
		PublicMessageChangedToNote = 66,
		PublicMessageRemoved = 67,
		TicketClientReply = 68,
		ResolutionNoteChanged = 69,
		StatusIncident = 70,
		StatusProblem = 71,
		TicketReopened = 72,
		TicketReopenStateChangedBecauseOfAssetChange = 73,
		TicketSpecialRuleForwardClientAutoResponse = 74,
		TicketCloseRespons = 75,
		TicketUnmerged = 76,
		Waiting = 77,
		WaitingForAgent = 78,
		WaitingForUser = 79
	}

	/// <summary>
	/// Error is 99 but is declared before Info (5) and None (6). Undefined and Credential reuse 0
	/// and 5, so default(HoverType) equals both Asset and Undefined.
	/// </summary>
	public enum HoverType
	{
		Asset = 0,
		User = 1,
		HelpdeskUser = 2,
		Ticket = 3,
		Event = 4,
		Error = 99,
		Info = 5,
		// HoverAsset leaves an asset's type as the page starts it (0); the credential info hover is Info.
		Undefined = Asset,
		Credential = Info,
		None = 6
	}

	/// <summary>
	/// Each Description is a relative folder with a leading and a trailing backslash. Append it to
	/// a base path by string concatenation: Path.Combine treats a second part that starts with a
	/// backslash as rooted on Windows and drops the base.
	/// </summary>
	public enum LSFolder
	{
		[Description("\\helpdesk\\files\\")]
		HelpdeskFiles = 1,
		[Description("\\helpdesk\\templatefiles\\")]
		HelpdeskTemplateFiles = 2,
		[Description("\\Knowledgebase\\kbfiles\\")]
		KbFiles = 3,
		[Description("\\helpdesk\\logo\\")]
		HelpdeskLogo = 4,
		[Description("\\DOCS\\LICENSES\\")]
		LicenseDocs = 5
	}

	/// <summary>
	/// Numbers run from 1 to 123 with no gaps and no 0 member, so default(Language) is not a
	/// language; Eng is 1.
	/// </summary>
	public enum Language
	{
		Eng = 1,
		Sqi = 2,
		Gsw = 3,
		Amh = 4,
		Ara = 5,
		Hye = 6,
		Asm = 7,
		Aze = 8,
		Bak = 9,
		Eus = 10,
		Bel = 11,
		Bng = 12,
		Bsc = 13,
		Bre = 14,
		Bul = 15,
		Cat = 16,
		Zho = 17,
		Cos = 18,
		Hrv = 19,
		Ces = 20,
		Dan = 21,
		Prs = 22,
		Div = 23,
		Nld = 24,
		Afr = 25,
		Est = 26,
		Fao = 27,
		Fil = 28,
		Fin = 29,
		Fra = 30,
		Fry = 31,
		Glg = 32,
		Kat = 33,
		Deu = 34,
		Ell = 35,
		Kal = 36,
		Guj = 37,
		Hau = 38,
		Heb = 39,
		Hin = 40,
		Hun = 41,
		Isl = 42,
		Ibo = 43,
		Ind = 44,
		Iku = 45,
		Gle = 46,
		Xho = 47,
		Zul = 48,
		Ita = 49,
		Jpn = 50,
		Kan = 51,
		Kaz = 52,
		Khm = 53,
		Qut = 54,
		Kin = 55,
		Swa = 56,
		Kok = 57,
		Kor = 58,
		Kir = 59,
		Lao = 60,
		Lav = 61,
		Lit = 62,
		Dsb = 63,
		Ltz = 64,
		Mkd = 65,
		Msa = 66,
		Mym = 67,
		Mlt = 68,
		Mri = 69,
		Arn = 70,
		Mar = 71,
		Moh = 72,
		Mon = 73,
		Nep = 74,
		Nob = 75,
		Nno = 76,
		Oci = 77,
		Ori = 78,
		Pus = 79,
		Fas = 80,
		Pol = 81,
		Por = 82,
		Pan = 83,
		Qub = 84,
		Ron = 85,
		Roh = 86,
		Rus = 87,
		Smn = 88,
		Smj = 89,
		Smf = 90,
		Sms = 91,
		Sma = 92,
		San = 93,
		Gla = 94,
		Srn = 95,
		Nso = 96,
		Tsn = 97,
		Sin = 98,
		Slk = 99,
		Slv = 100,
		Spa = 101,
		Swe = 102,
		Syr = 103,
		Tgk = 104,
		Tzm = 105,
		Tam = 106,
		Tat = 107,
		Tel = 108,
		Tha = 109,
		Bod = 110,
		Tur = 111,
		Tuk = 112,
		Ukr = 113,
		Hsb = 114,
		Urd = 115,
		Uig = 116,
		Uzb = 117,
		Vie = 118,
		Cym = 119,
		Wol = 120,
		Sah = 121,
		Iii = 122,
		Yor = 123
	}

	/// <summary>
	/// Unlicensed is 0, the default, and its label is Freeware rather than its name; the other ten
	/// labels match their names.
	/// </summary>
	public enum LicenseType
	{
		[Description("Freeware")]
		Unlicensed = 0,
		[Description("Trial")]
		Trial = 1,
		[Description("Standard")]
		Standard = 2,
		[Description("Professional")]
		Professional = 3,
		[Description("Premium")]
		Premium = 4,
		[Description("Consultant")]
		Consultant = 5,
		[Description("Enterprise")]
		Enterprise = 6,
		[Description("NetworkSupport")]
		NetworkSupport = 7,
		[Description("Ultimate")]
		Ultimate = 8,
		[Description("Corporate")]
		Corporate = 9,
		[Description("AssetsLimited")]
		AssetsLimited = 10
	}

	/// <summary>
	/// Added is 2, between Changed (1) and Deleted (3). The aliases reuse 1 and 3, so Updated ==
	/// Changed and Removed == Deleted.
	/// </summary>
	public enum LogAction
	{
		Changed = 1,
		Added = 2,
		Deleted = 3,
		// The names the performance target page logs by.
		Updated = Changed,
		Removed = Deleted
	}

	/// <summary>
	/// Disabled is 0, the default. The numbers and labels match DalteLorGroupState's, so a cast
	/// between the two keeps the meaning of 0-2.
	/// </summary>
	public enum DalteLorAssetState
	{
		[Description("Disabled")]
		Disabled = 0,
		[Description("Enabled")]
		Enabled = 1,
		[Description("Deleted")]
		Deleted = 2,
		// The DalteLor assets list's name.
		[Description("Enabled")]
		enabled = Enabled
	}

	public enum DalteLorGroupState
	{
		[Description("Disabled")]
		Disabled = 0,
		[Description("Enabled")]
		Enabled = 1,
		[Description("Deleted")]
		Deleted = 2
	}

	/// <summary>
	/// A ulong bit set without the Flags attribute: single counters are powers of two and groups
	/// are their sums, for example PC_Memory 14 = 2 + 4 + 8 and PC_Network 112 = 16 + 32 + 64. Test
	/// a counter with (mask &amp; counter) != 0. ToString on an unnamed combination such as 3
	/// prints the number.
	/// </summary>
	public enum PerformanceMetricType : ulong
	{
		None = 0,
		Processor = 1,
		// The name the CPU chart page asks for the processor load by.
		CPUPercentUSage = Processor,
		FreePhysicalMemory = 2,
		UsedPhysicalMemory = 4,
		TotalVisibleMemorySize = 8,
		NetworkBytesTotalPerSec = 16,
		NetworkBytesReceivedPerSec = 32,
		NetworkBytesSentPerSec = 64,
		DiskUsedSpace = 128,
		DiskSize = 256,
		DiskTransfersPerSec = 512,
		DiskWritesPerSec = 1024,
		DiskReadsPerSec = 2048,
		// The names the disk and network chart pages ask for these counters by.
		LogicalDiskDiskWritesSec = DiskWritesPerSec,
		LogicalDiskDiskReadsSec = DiskReadsPerSec,
		NetworkInterfaceBytesSec = NetworkBytesTotalPerSec,
		// Counters the chart pages ask for, at the next free bits, in no group and not in All.
		LogicalDiskPercentFreeSpace = 4096,
		LogicalDiskAvgDiskQueueLength = 8192,
		FreeDiskSpaceMegabytes = 16384,
		NetworkInterfacePacketsSec = 32768,
		NetworkInterfaceRxTx = 65536,
		/// <summary>
		/// PC_CPU is 1, the same as Processor and CPUPercentUSage, so the CPU group is that single
		/// bit.
		/// </summary>
		PC_CPU = 1,
		PC_Memory = 14,
		PC_Network = 112,
		/// <summary>
		/// 3968 = 128 + 256 + 512 + 1024 + 2048, the five disk bits; All is 4095 = 1 + 14 + 112 +
		/// 3968, which covers bits 0 to 11.
		/// </summary>
		PC_Disk = 3968,
		All = 4095
	}

	/// <summary>
	/// Numbers run from 1 to 4 with no 0 member, so an unset Period matches none.
	/// </summary>
	public enum Period
	{
		Daily = 1,
		Weekly = 2,
		Monthly = 3,
		Yearly = 4
	}
}
