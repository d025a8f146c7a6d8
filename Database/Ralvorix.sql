-- The database of the console and the service (SQL Server, T-SQL; GO separates the batches).
-- The service's tables are scripted by EF Core from the DL model (070 src/Mappings); the others hold the columns that
-- the console, the BL, the Syncer and Status read and write; then the procedures they call; seed rows last.

-- ===== The service's tables: EF Core's script of the DL model (DatabaseContext over 070 src/Mappings) =====

CREATE SCHEMA [lsarchive];
GO

CREATE SCHEMA [[ApplicationDlErrors.LspDlErrorRECOGNITIONLOOKUP]]];
GO

CREATE SCHEMA [[AssetServiceStateConstants.S014561]]];
GO

CREATE SCHEMA [[AssetServiceUniConstants.S014565]]];
GO

CREATE SCHEMA [[CaTalog.CaTalog.QrHhhh]]];
GO

CREATE SCHEMA [[CiString.DbOwner]]];
GO

CREATE SCHEMA [[Constants.SchemaNames.Utilities]]];
GO

CREATE SCHEMA [[ConstMappings.SCHEMA_SQLSERVER]]];
GO

CREATE SCHEMA [[ConstSQLSystem.cSystemSchemaName]]];
GO

CREATE SCHEMA [[DbConfig.LsOnlineDb.DatabaseSchema]]];
GO

CREATE SCHEMA [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]];
GO

CREATE SCHEMA [[ElasticGpu.Resources.SchemaName]]];
GO

CREATE SCHEMA [[Global.DataLayerDB]]];
GO

CREATE SCHEMA [[IDCNames.AssetsSchema]]];
GO

CREATE SCHEMA [[Lo.NamesDl.spOT]]];
GO

CREATE SCHEMA [[MappingStrings.DriverScanningSchema]]];
GO

CREATE SCHEMA [[nameAssetSchema]]];
GO

CREATE SCHEMA [[OTConstants.SCHEMA_DBO]]];
GO

CREATE SCHEMA [[PrineMex.DL.StringResources.Domains._02IPg]]];
GO

CREATE SCHEMA [[Ralvorix.Std.s1]]];
GO

CREATE SCHEMA [[ShareConstants.S014574]]];
GO

CREATE SCHEMA [[string -2003549132]]];
GO

CREATE SCHEMA [[TableConstants.SCHEMA]]];
GO

CREATE SCHEMA [[Schemas.Lec]]];
GO

CREATE SCHEMA [[DbSchemaNames.dbo]]];
GO

CREATE SCHEMA [[TableNames.SCHEMA_DBO]]];
GO

CREATE SCHEMA [[DbDatabase.Identity.DatabaseSchema]]];
GO

CREATE SCHEMA [toolkit];
GO

CREATE SCHEMA [[Ralvorix.Features.l1545851]]];
GO

CREATE SCHEMA [AWS_EC2];
GO

CREATE SCHEMA [asset];
GO

CREATE SCHEMA [INFO];
GO

CREATE SCHEMA [Exchange];
GO

CREATE SCHEMA [cmdb];
GO

CREATE SCHEMA [AWS];
GO

CREATE SCHEMA [SSE_ASSETS];
GO

CREATE SCHEMA [AzureScanning];
GO

CREATE SCHEMA [Ralvorix];
GO

CREATE SCHEMA [[LsModule.Core.GetSchemaName]]];
GO

CREATE SCHEMA [az];
GO

CREATE SCHEMA [SchemaSls];
GO

CREATE SCHEMA [Network];
GO

CREATE SCHEMA [InstalledSoftware];
GO

CREATE SCHEMA [Catalog];
GO

CREATE SCHEMA [Live];
GO

CREATE SCHEMA [Citrix];
GO

CREATE SCHEMA [Inventory];
GO

CREATE SCHEMA [[Constants.ObjectNamespace]]];
GO

CREATE SCHEMA [V1GenCitrix];
GO

CREATE SCHEMA [LsData];
GO

CREATE SCHEMA [lec];
GO

CREATE SCHEMA [CustomVmwareInventory];
GO

CREATE SCHEMA [recognition];
GO

CREATE SCHEMA [Azure];
GO

CREATE SCHEMA [device];
GO

CREATE SCHEMA [AS_Web];
GO

CREATE SCHEMA [Ldb];
GO

CREATE SCHEMA [tblExchange];
GO

CREATE SCHEMA [po];
GO

CREATE SCHEMA [Service];
GO

CREATE SCHEMA [lspro];
GO

CREATE SCHEMA [ALSDBO];
GO

CREATE SCHEMA [zp];
GO

CREATE SCHEMA [Ability_ESXI];
GO

CREATE SCHEMA [Common];
GO

CREATE SCHEMA [assets];
GO

CREATE SCHEMA [[DomainConstants.IomtDeviceSchema]]];
GO

CREATE SCHEMA [PUBLIC];
GO

CREATE SCHEMA [glidr];
GO

CREATE SCHEMA [dtProperties];
GO

CREATE SCHEMA [Core];
GO

CREATE SCHEMA [office365];
GO

CREATE SCHEMA [Staging];
GO

CREATE SCHEMA [ScanningTarget];
GO

CREATE SCHEMA [Relations];
GO

CREATE SCHEMA [PrineMex];
GO

CREATE SCHEMA [Reports];
GO

CREATE SCHEMA [lsweservice];
GO

CREATE SCHEMA [LsContent];
GO

CREATE SCHEMA [DataAccess];
GO

CREATE SCHEMA [as2008];
GO

CREATE SCHEMA [tasks];
GO

CREATE SCHEMA [Inv];
GO

CREATE SCHEMA [assetdata];
GO

CREATE SCHEMA [custom];
GO

CREATE SCHEMA [[LSParameters.Schema]]];
GO

CREATE SCHEMA [[Constants.AppSchemaName]]];
GO

CREATE SCHEMA [system];
GO

CREATE SCHEMA [rec];
GO

CREATE SCHEMA [zaldelia];
GO

CREATE SCHEMA [Golem];
GO

CREATE SCHEMA [PrdInputLdb];
GO

CREATE SCHEMA [[DataConstants.Schema]]];
GO

CREATE SCHEMA [[Ralvorix.Features.l1545847]]];
GO

CREATE SCHEMA [[Entity.SchemaName]]];
GO

CREATE TABLE [lsarchive].[_warehouseIomtDeviceCatalog] (
    [Id] int NOT NULL,
    [Name] nvarchar(512) NULL,
    [LastUpdateTime] datetime NULL,
    [TypeId] int NOT NULL,
    [BrandId] int NOT NULL,
    [ModelCodes] nvarchar(1024) NULL,
    [IsFamily] bit NOT NULL,
    [FamilyId] int NULL,
    [ReleaseDate] datetime NULL,
    [EndOfSupportDate] datetime NULL,
    [EndOfLifeDate] datetime NULL,
    [ManualUrl] nvarchar(256) NULL,
    [FaqUrl] nvarchar(256) NULL,
    [Popularity] int NULL,
    [PriceClass] nvarchar(64) NULL,
    [ProductClass] nvarchar(64) NULL,
    [MatchScore] int NULL,
    [SmartHomeAppleHomeKit] bit NULL,
    [SmartHomeIftttHandle] nvarchar(256) NULL,
    [SmartHomeHomeAssistantHandle] nvarchar(64) NULL,
    [SmartHomeOpenHabHandle] nvarchar(64) NULL,
    [SmartHomeAmazonAlexa] bit NULL,
    [SmartHomeAmazonAlexaLanguageCodes] nvarchar(64) NULL,
    [SmartHomeGoogleAssistant] bit NULL,
    [SmartHomeGoogleAssistantLanguageCodes] nvarchar(64) NULL,
    [LastOnlineUpdateTimeUtc] datetime NOT NULL,
    CONSTRAINT [PK__warehouseIomtDeviceCatalog] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[ApplicationDlErrors.LspDlErrorRECOGNITIONLOOKUP]]].[[ApplicationDlErrors.LspDlErrorCATALOGOS]]] (
    [Id] bigint NOT NULL,
    [Name] nvarchar(128) NULL,
    [Version] nvarchar(128) NULL,
    [Build] nvarchar(128) NULL,
    [FullName] nvarchar(256) NULL,
    [LastUpdateTime] datetime2 NULL,
    [MakeId] bigint NULL,
    [ParentId] bigint NULL,
    [ReleaseDate] datetime2 NULL,
    [EndOfLifeDate] datetime2 NULL,
    [EndOfSupportDate] datetime2 NULL,
    [LogoImageUrl] nvarchar(128) NULL,
    [BannerImageUrl] nvarchar(128) NULL,
    [WikipediaId] nvarchar(64) NULL,
    [WikipediaLangCode] nvarchar(8) NULL,
    [WebsiteUrl] nvarchar(256) NULL,
    [SupportUrl] nvarchar(256) NULL,
    [SupportPhone] nvarchar(64) NULL,
    [FacebookAccount] nvarchar(64) NULL,
    [TwitterAccount] nvarchar(64) NULL,
    [LastOnlineUpdateTimeUtc] datetime2 NOT NULL,
    CONSTRAINT [PK_[ApplicationDlErrors.LspDlErrorCATALOGOS]]] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[AssetServiceStateConstants.S014561]]].[[AssetServiceStateConstants.S014560]]] (
    [[AssetServiceStateConstants.S014562]]] int NOT NULL IDENTITY,
    [State] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_[AssetServiceStateConstants.S014560]]] PRIMARY KEY ([[AssetServiceStateConstants.S014562]]])
);
GO

CREATE TABLE [[AssetServiceUniConstants.S014565]]].[[AssetServiceUniConstants.S014564]]] (
    [[AssetServiceUniConstants.S014566]]] int NOT NULL IDENTITY,
    [Caption] nvarchar(450) NULL,
    [Name] nvarchar(450) NULL,
    [PathName] nvarchar(1000) NULL,
    [StartName] nvarchar(450) NULL,
    [Hash] nvarchar(40) NOT NULL,
    [CreationDate] datetime2 NOT NULL,
    CONSTRAINT [PK_[AssetServiceUniConstants.S014564]]] PRIMARY KEY ([[AssetServiceUniConstants.S014566]]])
);
GO

CREATE TABLE [[CaTalog.CaTalog.QrHhhh]]].[[CaTalog.CaTalog.QrhhwrQQrhhQrshrwqrqsTsTshshhhw]]] (
    [[CaTalog.CaTalog.QrqWRw]]] int NOT NULL IDENTITY,
    [InstalledBy] nvarchar(350) NULL,
    CONSTRAINT [PK_[CaTalog.CaTalog.QrhhwrQQrhhQrshrwqrqsTsTshshhhw]]] PRIMARY KEY ([[CaTalog.CaTalog.QrqWRw]]])
);
GO

CREATE TABLE [[CaTalog.CaTalog.QrHhhh]]].[[CaTalog.CaTalog.QrWsws]]] (
    [[CaTalog.CaTalog.QrHqrh]]] int NOT NULL IDENTITY,
    [[CaTalog.CaTalog.QrsrhhrwrwsRq]]] bit NOT NULL,
    [WebServer] int NOT NULL,
    [ServerName] nvarchar(60) NULL,
    [LastError] nvarchar(max) NULL,
    [LastSentDate] datetime2 NULL,
    CONSTRAINT [PK_[CaTalog.CaTalog.QrWsws]]] PRIMARY KEY ([[CaTalog.CaTalog.QrHqrh]]])
);
GO

CREATE TABLE [[CiString.DbOwner]]].[[CiString.OTMainModuleTableName]]] (
    [Id] uniqueidentifier NOT NULL,
    [Name] varchar(100) NULL,
    [Mac] varchar(17) NULL,
    [IPAddress] varchar(50) NULL,
    [Manufacturer] varchar(100) NULL,
    [Model] varchar(100) NULL,
    [Route] varchar(100) NULL,
    [SerialNumber] varchar(100) NULL,
    [FirmwareVersion] varchar(100) NULL,
    CONSTRAINT [PK_[CiString.OTMainModuleTableName]]] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemRegistryTable]]] (
    [RegId] int NOT NULL IDENTITY,
    [Rootkey] nvarchar(50) NULL,
    [RegPath] nvarchar(1000) NULL,
    [Regvalue] nvarchar(200) NULL,
    [Enabled] bit NOT NULL,
    CONSTRAINT [PK_[ConstSQLSystem.cSystemRegistryTable]]] PRIMARY KEY ([RegId])
);
GO

CREATE TABLE [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemReportTable]]] (
    [Reportquery] nvarchar(200) NOT NULL,
    [Reporttitle] nvarchar(450) NULL,
    [ChangedBy] nvarchar(150) NULL,
    [Created] datetime NULL,
    [CreatedBy] nvarchar(150) NULL,
    [LastChanged] datetime NULL,
    CONSTRAINT [PK_[ConstSQLSystem.cSystemReportTable]]] PRIMARY KEY ([Reportquery])
);
GO

CREATE TABLE [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemScheduleTable]]] (
    [ScheduleId] int NOT NULL IDENTITY,
    [ScheduleName] nvarchar(50) NOT NULL,
    [StartTime] datetime NOT NULL,
    [Interval] bigint NULL,
    [WeekDays] tinyint NULL,
    [MonthDays] int NULL,
    [ExecutionMode] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_[ConstSQLSystem.cSystemScheduleTable]]] PRIMARY KEY ([ScheduleId])
);
GO

CREATE TABLE [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cTableSystemScanQueue]]] (
    [ScanId] bigint NOT NULL IDENTITY,
    [ServerName] nvarchar(60) NOT NULL,
    [Type] nvarchar(max) NOT NULL,
    [ScanTarget] nvarchar(300) NOT NULL,
    CONSTRAINT [PK_[ConstSQLSystem.cTableSystemScanQueue]]] PRIMARY KEY ([ScanId])
);
GO

CREATE TABLE [[OTConstants.SCHEMA_DBO]]].[[OTConstants.TABLE_OT_SENSOR]]] (
    [Id] uniqueidentifier NOT NULL,
    [Name] nvarchar(255) NULL,
    [Domain] nvarchar(255) NULL,
    [Status] nvarchar(50) NULL,
    CONSTRAINT [PK_[OTConstants.TABLE_OT_SENSOR]]] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[Ralvorix.Std.s1]]].[[Ralvorix.Std.s0]]] (
    [[Ralvorix.Std.s2]]] int NOT NULL IDENTITY,
    [IpAddress] nvarchar(50) NOT NULL,
    [Comment] nvarchar(150) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [AssetExclusionReasonId] int NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_[Ralvorix.Std.s0]]] PRIMARY KEY ([[Ralvorix.Std.s2]]])
);
GO

CREATE TABLE [[Ralvorix.Std.s1]]].[[Ralvorix.Std.s5]]] (
    [[Ralvorix.Std.s6]]] int NOT NULL IDENTITY,
    [AssetName] nvarchar(150) NOT NULL,
    [Comment] nvarchar(150) NULL,
    [ServerName] nvarchar(60) NULL,
    [AssetExclusionReasonId] int NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_[Ralvorix.Std.s5]]] PRIMARY KEY ([[Ralvorix.Std.s6]]])
);
GO

CREATE TABLE [[Ralvorix.Std.s1]]].[[Ralvorix.Std.s7]]] (
    [[Ralvorix.Std.s8]]] int NOT NULL IDENTITY,
    [[Ralvorix.Std.s9]]] nvarchar(100) NOT NULL,
    [EventCode] nvarchar(max) NULL,
    [Comment] nvarchar(150) NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_[Ralvorix.Std.s7]]] PRIMARY KEY ([[Ralvorix.Std.s8]]])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003371814]]] (
    [Config] datetime2 NOT NULL,
    [Credentials] datetime2 NULL,
    [License] datetime2 NULL,
    [WaitTime] datetime2 NULL,
    [Files] datetime2 NULL,
    [Registry] datetime2 NULL,
    [ProductKeys] datetime2 NULL,
    [EventsIgnore] datetime2 NULL,
    [EventAlert] datetime2 NULL,
    [Mail] datetime2 NULL,
    [EventScan] datetime2 NULL,
    [Proxy] datetime2 NOT NULL,
    [MacBlacklist] datetime2 NULL,
    [ManufacturerTranslation] datetime2 NULL,
    [[string -2003378069]]] datetime2 NOT NULL,
    [RenamedComputerDetection] datetime2 NOT NULL,
    [Deployment] datetime2 NOT NULL,
    [AssetTypeExclusions] datetime2 NOT NULL,
    [DomainExclusions] datetime2 NULL,
    [ScanHistory] datetime2 NOT NULL,
    [DomainUserScanning] datetime2 NOT NULL,
    [ScheduledComputerScanning] datetime2 NOT NULL,
    [AssetGroups] datetime2 NULL,
    [AsDomains] datetime2 NULL,
    [AsOu] datetime2 NULL,
    [AssetGroupScan] datetime2 NULL,
    [AsWorkgroups] datetime2 NULL,
    [DoNotScan] datetime2 NULL,
    [IpScanRanges] datetime2 NULL,
    [LogSchedule] datetime2 NULL,
    [MacVendor] datetime2 NULL,
    [OidLookup] datetime2 NULL,
    [VendorOid] datetime2 NULL,
    [AsServers] datetime2 NULL,
    [TsysConfig] datetime2 NULL,
    [DomainControllers] datetime2 NULL,
    [AsSites] datetime2 NULL,
    [ModelTranslation] datetime2 NULL,
    [SerialTranslation] datetime2 NULL,
    [SystemSkuTranslation] datetime2 NULL,
    [HelpDeskMailConfig] datetime2 NOT NULL,
    [IpLocations] datetime2 NULL,
    [OutgoingEmailTemplates] datetime2 NULL,
    [AgentOptions] datetime2 NULL,
    [HelpdeskConfig] datetime2 NULL,
    [HelpDeskMailFilterConfig] datetime2 NOT NULL,
    [[string -2003377622]]] datetime2 NOT NULL,
    [DalteLorAsset] datetime2 NULL,
    [DalteLorGroup] datetime2 NULL,
    [DalteLorUrl] datetime2 NULL,
    [DalteLorScanOption] datetime2 NULL,
    [DalteLorServerConfig] datetime2 NULL,
    [DalteLorConfiguration] datetime2 NULL,
    [OidTargets] datetime2 NULL,
    [PowerShellDefinition] datetime2 NULL,
    [AwsScanningRegions] datetime2 NULL,
    [Office365ScanningTargets] datetime2 NULL,
    [AzureScanningTargets] datetime2 NULL,
    [IntuneScanningTargets] datetime2 NULL,
    [PerformanceCounterScanningTargets] datetime2 NULL,
    [CloudConfig] datetime2 NULL,
    [RemoteConfiguration] datetime2 NULL,
    [ChromeOsScanningTargets] datetime2 NULL,
    [AirWatchScanningTargets] datetime2 NULL,
    [SccmScanningTargets] datetime2 NULL,
    [AssetRadarInterfaces] datetime2 NULL,
    [Office365V2ScanningTargets] datetime2 NULL,
    [IntuneV2ScanningTargets] datetime2 NULL,
    CONSTRAINT [PK_[string -2003371814]]] PRIMARY KEY ([Config])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003409209]]] (
    [[string -2003449755]]] int NOT NULL IDENTITY,
    [TenantId] uniqueidentifier NOT NULL,
    [Displayname] nvarchar(256) NULL,
    [Country] nvarchar(16) NULL,
    [City] nvarchar(500) NULL,
    [CountryName] nvarchar(500) NULL,
    [PostalCode] nvarchar(16) NULL,
    [State] nvarchar(256) NULL,
    [Street] nvarchar(256) NULL,
    [TelephoneNumber] nvarchar(50) NULL,
    [CompanyLastDirSyncTime] datetime2 NULL,
    [DirSyncEnabled] bit NULL,
    CONSTRAINT [PK_[string -2003409209]]] PRIMARY KEY ([[string -2003449755]]])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003424021]]] (
    [Id] int NOT NULL IDENTITY,
    [Name] nvarchar(250) NOT NULL,
    CONSTRAINT [PK_[string -2003424021]]] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003432490]]] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ScanDateTime] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003432490]]] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003433684]]] (
    [[string -2003433490]]] int NOT NULL IDENTITY,
    [DeviceName] nvarchar(300) NULL,
    [Description] nvarchar(400) NULL,
    [DeviceClass] nvarchar(60) NULL,
    [DriverProviderName] nvarchar(200) NULL,
    [Signer] nvarchar(200) NULL,
    [CreationDate] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003433684]]] PRIMARY KEY ([[string -2003433490]]])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003434930]]] (
    [PrinterDriverDeviceId] bigint NOT NULL IDENTITY,
    [Name] nvarchar(100) NOT NULL,
    [DeviceId] nvarchar(200) NOT NULL,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_[string -2003434930]]] PRIMARY KEY ([PrinterDriverDeviceId])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003461826]]] (
    [[string -2003461771]]] int NOT NULL IDENTITY,
    [LastScan] datetime2 NOT NULL,
    [SensorName] nvarchar(100) NULL,
    [SensorId] int NOT NULL,
    [[string -2003538372]]] int NOT NULL,
    CONSTRAINT [PK_[string -2003461826]]] PRIMARY KEY ([[string -2003461771]]])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003466232]]] (
    [InvalidWarrantySerialId] int NOT NULL IDENTITY,
    [Serialnumber] nvarchar(100) NOT NULL,
    [Added] datetime2 NOT NULL,
    [Message] nvarchar(100) NULL,
    CONSTRAINT [PK_[string -2003466232]]] PRIMARY KEY ([InvalidWarrantySerialId])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003518449]]] (
    [PoolId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [CpuCount] int NULL,
    [SocketCount] int NULL,
    [CpuVendor] nvarchar(150) NULL,
    [DefaultStorageId] int NULL,
    [CrashDumpStorageId] int NULL,
    [LivePatching] bit NULL,
    [PolicyNoVendorDevice] bit NULL,
    [RedoLog] bit NULL,
    [SuspendImageStorageId] int NULL,
    [Tags] nvarchar(300) NULL,
    [VSwitchController] nvarchar(150) NULL,
    [HighAvailability] bit NULL,
    [HighAvailabilityAllowOvercommit] bit NULL,
    [HighAvailabilityOvercommitted] bit NULL,
    [HighAvailabilityHostFailuresToTolerate] bigint NULL,
    [HighAvailabilityPlanExistsFor] bigint NULL,
    [HighAvailabilityClusterStack] nvarchar(150) NULL,
    [WorkloadBalancing] bit NULL,
    [WorkloadBalancingUrl] nvarchar(150) NULL,
    [WorkloadBalancingUsername] nvarchar(150) NULL,
    [WorkloadBalancingVerifyCert] bit NULL,
    CONSTRAINT [PK_[string -2003518449]]] PRIMARY KEY ([PoolId])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003552984]]] (
    [[string -2003552966]]] int NOT NULL IDENTITY,
    [StartMode] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_[string -2003552984]]] PRIMARY KEY ([[string -2003552966]]])
);
GO

CREATE TABLE [[TableConstants.SCHEMA]]].[[TableConstants.ASSETRELATION]]] (
    [[DatabaseConstants.ID]]] int NOT NULL IDENTITY,
    [[DatabaseConstants.PARENTASSETID]]] int NULL,
    [[DatabaseConstants.CHILDASSETID]]] int NULL,
    [[DatabaseConstants.Type]]] nvarchar(max) NULL,
    [[DatabaseConstants.COMMENTS]]] nvarchar(150) NULL,
    [[DatabaseConstants.LASTCHANGED]]] datetime2 NOT NULL,
    [[DatabaseConstants.POSX]]] int NULL,
    [[DatabaseConstants.POSY]]] int NULL,
    [[DatabaseConstants.STARTDATE]]] datetime2 NULL,
    [[DatabaseConstants.ENDDATE]]] datetime2 NULL,
    [[DatabaseConstants.CLOUDID]]] nvarchar(128) NULL,
    CONSTRAINT [PK_[TableConstants.ASSETRELATION]]] PRIMARY KEY ([[DatabaseConstants.ID]]])
);
GO

CREATE TABLE [[TableConstants.SCHEMA]]].[[TableConstants.ASSETRELATIONTYPE]]] (
    [[DatabaseConstants.ID]]] int NOT NULL,
    [[DatabaseConstants.NAME]]] nvarchar(50) NULL,
    [[DatabaseConstants.REVERSENAME]]] nvarchar(50) NULL,
    [[DatabaseConstants.Standard]]] bit NULL,
    [[DatabaseConstants.RELATIONTYPEICON10]]] nvarchar(250) NULL,
    [[DatabaseConstants.RELATIONTYPEICON16]]] nvarchar(250) NULL,
    [[DatabaseConstants.RELATIONTYPEICON48]]] nvarchar(250) NULL,
    [[DatabaseConstants.CLOUDID]]] nvarchar(128) NULL,
    CONSTRAINT [PK_[TableConstants.ASSETRELATIONTYPE]]] PRIMARY KEY ([[DatabaseConstants.ID]]])
);
GO

CREATE TABLE [[Schemas.Lec]]].[[TableNames.CloudConfigurations.TableName]]] (
    [CloudConfigurationId] int NOT NULL IDENTITY,
    [EnablePushToCloud] bit NULL,
    [IsPushToCloudEnabled] bit NOT NULL,
    [ClientName] nvarchar(2000) NULL,
    [UserName] nvarchar(255) NULL,
    [ScanningServerName] nvarchar(60) NULL,
    [UserDomain] nvarchar(255) NULL,
    [FeedbackMessage] nvarchar(255) NULL,
    [ClientKeyInternal] nvarchar(500) NULL,
    [InstallKeyInternal] nvarchar(500) NULL,
    [Status] int NOT NULL,
    [RefreshTokenInternal] nvarchar(500) NULL,
    [AccessTokenInternal] nvarchar(4000) NULL,
    [AccessTokenValidUntil] datetime2 NULL,
    [ClientIdInternal] nvarchar(4000) NULL,
    [ClientSecretInternal] nvarchar(4000) NULL,
    [CloudConfigurationDeleteAction] int NOT NULL,
    [CompanyName] nvarchar(255) NULL,
    [DigitalLicenseInfo] nvarchar(2147483647) NULL,
    [FirstGetInitialPushProgress] datetime2 NULL,
    [InitialPushPreviousStatus] nvarchar(2147483647) NULL,
    [InitialPushRetries] tinyint NOT NULL,
    [InitialPushRetryTime] datetime2 NULL,
    [InstallationDescription] nvarchar(1000) NULL,
    [InstallationName] nvarchar(40) NOT NULL,
    [IsDeleted] bit NOT NULL,
    [IsDualModeEnabled] bit NOT NULL,
    [IsInitialPushSuccessful] bit NOT NULL,
    [JournalSyncBatch] int NULL,
    [LinkStartUtc] datetime2 NULL,
    [JournalSyncInterval] int NULL,
    [LastLinkCheckWasSuccessful] bit NOT NULL,
    [LastSyncedDateTime] datetime2 NULL,
    [NumberOfChangesForNextSync] int NOT NULL,
    [NumberOfFailedAttempts] int NOT NULL,
    [NumberOfLastSyncedRecords] int NULL,
    [PushIdentifierInternal] nvarchar(500) NULL,
    [Region] nvarchar(255) NULL,
    [RetryInitialPushNow] bit NOT NULL,
    [StatusLastChanged] datetime2 NULL,
    CONSTRAINT [PK_[TableNames.CloudConfigurations.TableName]]] PRIMARY KEY ([CloudConfigurationId])
);
GO

CREATE TABLE [toolkit].[adobject] (
    [ID] int NOT NULL IDENTITY,
    [SamAccountName] nvarchar(150) NOT NULL,
    CONSTRAINT [PK_adobject] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [toolkit].[adproperty] (
    [ID] int NOT NULL IDENTITY,
    [TypeId] int NOT NULL,
    [AdObjectId] int NOT NULL,
    [Value] nvarchar(1024) NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_adproperty] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [toolkit].[aduser] (
    [ID] int NOT NULL IDENTITY,
    [AdObjectId] int NULL,
    [Username] nvarchar(150) NOT NULL,
    [Userdomain] nvarchar(150) NOT NULL,
    [LastSeen] datetime NOT NULL,
    CONSTRAINT [PK_aduser] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [[Ralvorix.Features.l1545851]]].[AixVitalProductData] (
    [AixVitalProductDataId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] nvarchar(128) NOT NULL,
    [RecordName] nvarchar(50) NULL,
    [FlagField] nvarchar(50) NULL,
    [LocationCode] nvarchar(128) NULL,
    [SerialNumber] nvarchar(50) NULL,
    [FruNumber] nvarchar(50) NULL,
    [PartNumber] nvarchar(50) NULL,
    [CustomerCardIdNumber] nvarchar(50) NULL,
    [Version] nvarchar(50) NULL,
    [SizeInMb] int NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_AixVitalProductData] PRIMARY KEY ([AixVitalProductDataId])
);
GO

CREATE TABLE [AWS_EC2].[AMIs] (
    [Id] int NOT NULL IDENTITY,
    [HA_ID] nvarchar(50) NOT NULL,
    [Architecture] nvarchar(50) NULL,
    [CreationDate] datetime2 NULL,
    [Description] nvarchar(255) NULL,
    [EnaSupport] bit NULL,
    [ImageLocation] nvarchar(255) NULL,
    [ImageOwnerAlias] nvarchar(50) NULL,
    [ImageType] nvarchar(50) NULL,
    [Name] nvarchar(255) NULL,
    [OwnerId] nvarchar(50) NULL,
    [Public] bit NULL,
    [State] nvarchar(50) NULL,
    [StateReason] nvarchar(255) NULL,
    [RootDeviceName] nvarchar(50) NULL,
    [RootDeviceType] nvarchar(50) NULL,
    [VirtualizationType] nvarchar(255) NULL,
    [SriovNetSupport] nvarchar(50) NULL,
    [Platform] nvarchar(50) NULL,
    [Hypervisor] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_AMIs] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [Dbo].[AMQDefinition] (
    [AMQId] uniqueidentifier NOT NULL,
    [LastUpdateDate] datetime NOT NULL,
    [Title] varchar(255) NULL,
    [PrerequisiteSql] varchar(4000) NULL,
    [Sql] varchar(4000) NOT NULL,
    [Data] varchar(2147483647) NULL,
    [Description] varchar(1000) NULL,
    [RequirementCountSql] varchar(4000) NULL,
    [RequireAssetExplorerPremium] bit NOT NULL DEFAULT 0,
    [RequireAssetDataPlatform] bit NOT NULL DEFAULT 0,
    [RequireAssetInsights] bit NOT NULL DEFAULT 0,
    [RequireCmdbFeature] bit NOT NULL DEFAULT 0,
    [RequireApFeature] bit NOT NULL DEFAULT 0,
    [RequireKiosk] bit NOT NULL DEFAULT 0,
    [RequireHyperV] bit NOT NULL DEFAULT 0,
    [RequireVmWare] bit NOT NULL DEFAULT 0,
    [RequireXenServer] bit NOT NULL DEFAULT 0,
    CONSTRAINT [PK_AMQDefinition] PRIMARY KEY ([AMQId])
);
GO

CREATE TABLE [dbo].[AssetChangeLog] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [FieldId] int NOT NULL,
    [ChangedBy] int NOT NULL,
    [ChangedAt] datetime NOT NULL,
    CONSTRAINT [PK_AssetChangeLog] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AssetError] (
    [Teller] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Errortype] int NOT NULL,
    [ErrorText] nvarchar(2000) NULL,
    [CFGname] nvarchar(20) NULL,
    CONSTRAINT [PK_AssetError] PRIMARY KEY ([Teller])
);
GO

CREATE TABLE [dbo].[AssetExclusion_WorkgroupOrDomainExclusion] (
    [Id] int NOT NULL IDENTITY,
    [DomainName] nvarchar(200) NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [Comment] nvarchar(150) NULL,
    [AssetExclusionReasonId] int NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_AssetExclusion_WorkgroupOrDomainExclusion] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AssetExclusionReason] (
    [AssetExclusionReasonID] int NOT NULL IDENTITY,
    [AssetExclusionReasonText] nvarchar(4000) NOT NULL,
    CONSTRAINT [PK_AssetExclusionReason] PRIMARY KEY ([AssetExclusionReasonID])
);
GO

CREATE TABLE [dbo].[AssetGroups] (
    [AssetGroupId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Builtin] bit NOT NULL,
    [Dynamic] bit NULL,
    [CloudStatus] nvarchar(max) NOT NULL,
    [ActOnAssetType] nvarchar(max) NULL,
    [Sequence] nvarchar(max) NULL,
    CONSTRAINT [PK_AssetGroups] PRIMARY KEY ([AssetGroupId])
);
GO

CREATE TABLE [AssetNetwork] (
    [Id] int NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [Databasepath] nvarchar(500) NULL,
    [DefaultIPGateway] nvarchar(500) NULL,
    [Description] nvarchar(450) NULL,
    [DHCPenabled] nvarchar(max) NULL,
    [DHCPserver] nvarchar(50) NULL,
    [DNSDomain] nvarchar(450) NULL,
    [DNSDomainSuffixSearchOrder] nvarchar(1000) NULL,
    [DNSEnabledForWinsResolution] nvarchar(max) NULL,
    [DNSHostname] nvarchar(300) NULL,
    [DNSServerSearchOrder] nvarchar(500) NULL,
    [DomainDNSRegistrationEnabled] bit NOT NULL,
    [FullDNSRegistrationEnabled] bit NOT NULL,
    [GatewayCostMetric] nvarchar(500) NULL,
    [IPAddress] nvarchar(1000) NULL,
    [IPConnectionMetric] int NOT NULL,
    [IPEnabled] bit NOT NULL,
    [IPFiltersecurityEnabled] bit NOT NULL,
    [IPPortSecurityEnabled] bit NOT NULL,
    [IPSecPermitIPProtocols] nvarchar(200) NULL,
    [IPSecPermitTCPPorts] nvarchar(200) NULL,
    [IPSubnet] nvarchar(1000) NULL,
    [MACaddress] nvarchar(20) NULL,
    [ServiceName] nvarchar(900) NULL,
    [TcpipNetbiosOptions] nvarchar(max) NULL,
    [WINSEnableLMHostsLookup] nvarchar(max) NULL,
    [WINSPrimaryserver] nvarchar(50) NULL,
    [WINSScopeID] nvarchar(50) NULL,
    [WINSSecondaryserver] nvarchar(50) NULL,
    [Lastchanged] nvarchar(max) NOT NULL,
    [Index] int NOT NULL,
    CONSTRAINT [PK_AssetNetwork] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AssetRadar_Devices] (
    [DeviceId] uniqueidentifier NOT NULL,
    [MacAddress] nvarchar(20) NULL,
    [DeviceName] nvarchar(150) NULL,
    [DomainName] nvarchar(150) NULL,
    [Ipv4Address] nvarchar(30) NULL,
    [Ipv6Address] nvarchar(50) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [ScanServer] nvarchar(150) NULL,
    [FirstSeen] datetime NOT NULL,
    [LastSeen] datetime NOT NULL,
    [PacketsCaptured] bigint NOT NULL,
    [CaptureProtocol] nvarchar(max) NULL,
    [IpSubnet] nvarchar(30) NULL,
    [DefaultGateway] nvarchar(50) NULL,
    [PingTtl] nvarchar(10) NULL,
    [Rtt] nvarchar(10) NULL,
    [DetectedDuringFreshInstall] bit NOT NULL,
    CONSTRAINT [PK_AssetRadar_Devices] PRIMARY KEY ([DeviceId])
);
GO

CREATE TABLE [ASSETS] (
    [AssetID] int NOT NULL IDENTITY,
    [AssetUnique] nvarchar(150) NULL,
    [Domain] nvarchar(150) NULL,
    [Username] nvarchar(150) NULL,
    [Userdomain] nvarchar(150) NULL,
    [FQDN] nvarchar(512) NULL,
    [IPAddress] varchar(100) NULL,
    [IPNumeric] numeric(18,0) NULL,
    [SiteID] numeric(18,0) NULL,
    [Scanserver] nvarchar(150) NULL,
    [OScode] varchar(50) NULL,
    [SP] numeric(18,0) NULL,
    [Description] nvarchar(450) NULL,
    [Descriptionlock] bit NULL,
    [Assettype] int NOT NULL,
    [AssetTypeLock] bit NULL,
    [AssetName] nvarchar(200) NOT NULL,
    [AssetNameLock] bit NULL,
    [Mac] varchar(20) NULL,
    [Firstseen] datetime NULL,
    [Lastseen] datetime NULL,
    [Lasttried] datetime NULL,
    [Lasttriggered] datetime NULL,
    [LastScheduled] datetime NULL,
    [LastActiveScan] datetime NULL,
    [LastIPScan] datetime NULL,
    [LastBriviVel] datetime NULL,
    [LastSaved] datetime NULL,
    [LastPerformanceScan] datetime NULL,
    [Uptime] numeric(18,0) NULL,
    [Memory] numeric(18,0) NULL,
    [NrProcessors] numeric(18,0) NULL,
    [Processor] nvarchar(255) NULL,
    [ServiceVersion] nvarchar(50) NULL,
    [BriviVelVersion] nvarchar(50) NULL,
    [lastWorkgroupScan] datetime NULL,
    [LocationID] int NOT NULL,
    [ManualMAC] bit NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [LastLsFallBack] datetime NULL,
    [BuildNumber] nvarchar(20) NULL,
    [Version] nvarchar(20) NULL,
    [DalteLorVersion] nvarchar(50) NULL,
    [LastDalteLor] datetime NULL,
    [HostTypeEnum] int NULL,
    [CloudId] nvarchar(128) NULL,
    [CreatedBy] nvarchar(max) NOT NULL,
    [DalteLorVersionDirect] nvarchar(50) NULL,
    [DalteLorVersionThroughRelay] nvarchar(50) NULL,
    [LastAssetRadarScan] datetime NULL,
    [LastDalteLorDirect] datetime NULL,
    [LastDalteLorThroughRelay] datetime NULL,
    [LastSccmScan] datetime NULL,
    [LastseenCredentials] nvarchar NULL,
    [LasttriedCredentials] nvarchar NULL,
    [LasttriggeredCredentials] nvarchar NULL,
    [RecognitionDeviceId] uniqueidentifier NULL,
    [ScannedBy] int NOT NULL,
    CONSTRAINT [PK_ASSETS] PRIMARY KEY ([AssetID])
);
GO

CREATE TABLE [dbo].[AutorunLoc] (
    [AutorunLocID] int NOT NULL IDENTITY,
    [Location] nvarchar(400) NULL,
    CONSTRAINT [PK_AutorunLoc] PRIMARY KEY ([AutorunLocID])
);
GO

CREATE TABLE [dbo].[AutoUpdateConfig] (
    [AutoUpdateId] int NOT NULL IDENTITY,
    [AvailableUpdateInstallationTimeFrameStart] datetime2 NOT NULL,
    [AutoUpdateType] int NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    [IsAutoUpdateTriggeredByUser] bit NOT NULL,
    [IsAutoUpdateInstalling] bit NOT NULL,
    [LastTimeCheckedForUpdates] datetime2 NULL,
    [IsFetcherCheckingForUpdates] bit NOT NULL,
    [PrimaryServer] nvarchar(60) NULL,
    [Days] nvarchar(7) NOT NULL,
    CONSTRAINT [PK_AutoUpdateConfig] PRIMARY KEY ([AutoUpdateId])
);
GO

CREATE TABLE [dbo].[AwsRegion] (
    [AwsRegionId] int NOT NULL IDENTITY,
    [Code] nvarchar(max) NOT NULL,
    [Name] nvarchar(max) NOT NULL,
    [Icon] nvarchar(max) NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_AwsRegion] PRIMARY KEY ([AwsRegionId])
);
GO

CREATE TABLE [AzureScanning].[AzCtrnrs] (
    [ContainerId] int NOT NULL IDENTITY,
    [TenantId] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_AzCtrnrs] PRIMARY KEY ([ContainerId])
);
GO

CREATE TABLE [dbo].[BootConfigurationUni] (
    [ID] int NOT NULL IDENTITY,
    [BootDirectory] nvarchar(500) NULL,
    [Caption] nvarchar(500) NULL,
    [ConfigurationPath] nvarchar(500) NULL,
    [ScratchDirectory] nvarchar(500) NULL,
    [TempDirectory] nvarchar(500) NULL,
    [Hash] nvarchar(40) NOT NULL,
    [CreationDate] datetime NOT NULL,
    CONSTRAINT [PK_BootConfigurationUni] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [Catalog].[CatalogModel] (
    [Id] bigint NOT NULL,
    [Name] nvarchar(512) NULL,
    [LastUpdateTime] datetime NULL,
    [TypeId] bigint NOT NULL,
    [BrandId] bigint NOT NULL,
    [ModelCodes] nvarchar(1024) NULL,
    [IsFamily] bit NOT NULL,
    [FamilyId] bigint NULL,
    [ReleaseDate] datetime NULL,
    [EndOfLifeDate] datetime NULL,
    [EndOfSupportDate] datetime NULL,
    [ManualUrl] nvarchar(256) NULL,
    [FaqUrl] nvarchar(256) NULL,
    [Popularity] tinyint NULL,
    [PriceClass] nvarchar(64) NULL,
    [ProductClass] nvarchar(64) NULL,
    [MatchScore] tinyint NULL,
    [SmartHomeAppleHomeKit] bit NULL,
    [SmartHomeIftttHandle] nvarchar(256) NULL,
    [SmartHomeHomeAssistantHandle] nvarchar(64) NULL,
    [SmartHomeOpenHabHandle] nvarchar(64) NULL,
    [SmartHomeAmazonAlexa] bit NULL,
    [SmartHomeAmazonAlexaLanguageCodes] nvarchar(64) NULL,
    [SmartHomeGoogleAssistant] bit NULL,
    [SmartHomeGoogleAssistantLanguageCodes] nvarchar(64) NULL,
    [LastOnlineUpdateTimeUtc] datetime NOT NULL,
    CONSTRAINT [PK_CatalogModel] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[CertificateScanCertificate] (
    [CertificateId] bigint NOT NULL IDENTITY,
    [Thumbprint] char(40) NOT NULL,
    [Serial] char(100) NOT NULL,
    [Subject] varchar(500) NULL,
    [SubjectName] varchar(100) NULL,
    [SubjectAlternativeName] text NULL,
    [Issuer] varchar(250) NULL,
    [IssuerName] varchar(100) NULL,
    [FriendlyName] varchar(100) NULL,
    [StartDate] datetime NOT NULL,
    [ExpirationDate] datetime NOT NULL,
    [IsArchived] bit NOT NULL,
    [HasPrivateKey] bit NOT NULL,
    [Version] nvarchar(max) NOT NULL,
    [SignatureAlgorithm] varchar(20) NULL,
    [DnsNameList] varchar(200) NULL,
    [Template] varchar(200) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_CertificateScanCertificate] PRIMARY KEY ([CertificateId])
);
GO

CREATE TABLE [dbo].[cleanupConfig] (
    [Id] int NOT NULL IDENTITY,
    [CleanupServer] nvarchar(255) NOT NULL,
    [AzureActiveDirectory] int NOT NULL,
    [AdUser] int NOT NULL,
    [AdGroup] int NOT NULL,
    [DuplicateAdComputers] int NOT NULL,
    [RemoveMachinesNotInAd] int NOT NULL,
    [RefreshMachineAdInformation] int NOT NULL,
    [InactivateMachinesNotInAd] int NOT NULL,
    [InactivateUnusedMachines] int NOT NULL,
    [RemoveMachinesDisabledInAd] int NOT NULL,
    [InactivateMachinesDisabledInAd] int NOT NULL,
    [DeleteOldHistory] int NOT NULL,
    [RemoveOldEventLogs] int NOT NULL,
    [DeleteSccmAssets] int NOT NULL,
    [RemoveMachinesNotSeenForLong] int NOT NULL,
    [RemoveOldEvents] int NOT NULL,
    [RemoveRedundantNtLogMessages] int NOT NULL,
    [RemoveOldErrors] int NOT NULL,
    [RemoveUserLogonHistory] int NOT NULL,
    [RemoveUpTimeHistory] int NOT NULL,
    [RemoveConfigLogs] int NOT NULL,
    [RemoveLoginLogs] int NOT NULL,
    [RemovePerformanceCounters] int NOT NULL,
    [RemoveWindowsClusterLogs] int NOT NULL,
    [RemoveHyperVLogs] int NOT NULL,
    [DeleteAssetRadarLogs] int NOT NULL,
    [UniTableHistory] int NOT NULL,
    [AssetRadar] int NOT NULL,
    [DeleteExpiredLaps] int NOT NULL,
    [SqlServer] int NOT NULL,
    [RemoveOldAssetChangeLogs] int NOT NULL,
    [RemoveOldScanHistory] int NOT NULL,
    [RemoveCheckedNotifications] int NOT NULL,
    [RemoveCheckedEvents] int NOT NULL,
    [RemoveOldNotifications] int NOT NULL,
    [RemoveOldRecognitionData] int NOT NULL,
    [RemoveOldLocalInstallationNotifications] int NOT NULL,
    [RemoveOldCloudReferenceData] int NOT NULL,
    [ExtendedDisplays] int NOT NULL,
    CONSTRAINT [PK_cleanupConfig] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [LsData].[CloudPrerequisitesCheck] (
    [CloudPrerequisitesCheckId] int NOT NULL IDENTITY,
    [ServerName] nvarchar(60) NOT NULL,
    [HasServiceTls1Dot2] int NOT NULL,
    [HasServiceInternetAccess] int NOT NULL,
    [HasMinimumRalvorixVersion] int NOT NULL,
    [MinimumRalvorixVersion] nvarchar(50) NULL,
    [HasWebsiteTls1Dot2] int NOT NULL,
    [HasWebsiteInternetAccess] int NOT NULL,
    [IsServiceUp] int NOT NULL,
    [HasValidRalvorixLicense] int NOT NULL,
    [HasCorrectDatabaseRights] int NOT NULL,
    [HasEnoughDiskSpace] int NOT NULL,
    [HasItAssetDataPlatformEnoughCapacity] int NOT NULL,
    [CheckStarted] datetime2 NOT NULL,
    [IsDatabaseHostedOnWindows] int NOT NULL,
    [CheckEnded] datetime2 NULL,
    [MetricsSent] datetime2 NULL,
    [AutoFixTls] bit NULL,
    CONSTRAINT [PK_CloudPrerequisitesCheck] PRIMARY KEY ([CloudPrerequisitesCheckId])
);
GO

CREATE TABLE [lec].[CloudSiteInstallation] (
    [CloudSiteInstallationId] int NOT NULL IDENTITY,
    [SiteId] UniqueIdentifier NOT NULL,
    [InstallKey] UniqueIdentifier NOT NULL,
    [Status] NVarChar(50) NOT NULL,
    [DisplayName] NVarChar(40) NOT NULL,
    [Description] NVarChar(1000) NOT NULL,
    [Type] NVarChar(50) NOT NULL,
    [License] NVarChar(2000) NULL,
    [Fqdn] NVarChar(512) NULL,
    [LastChangedUtc] DateTime NOT NULL,
    [CloudId] nvarchar(max) NULL,
    CONSTRAINT [PK_CloudSiteInstallation] PRIMARY KEY ([CloudSiteInstallationId])
);
GO

CREATE TABLE [dbo].[ComputerSystem] (
    [ComputerSystemId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [DomainRole] int NULL,
    CONSTRAINT [PK_ComputerSystem] PRIMARY KEY ([ComputerSystemId])
);
GO

CREATE TABLE [dbo].[Credentials] (
    [ID] int NOT NULL IDENTITY,
    [Name] nvarchar(100) NOT NULL,
    [Username] nvarchar(255) NULL,
    [Password] nvarchar(500) NOT NULL,
    [Credtype] int NOT NULL,
    [Blank] bit NOT NULL,
    [Flags] tinyint NOT NULL,
    [Password2] nvarchar(500) NULL,
    [GlobalKey] bit NOT NULL,
    [SshKey] nvarchar(max) NULL,
    [KeyHash] int NULL,
    [AzureApplicationId] uniqueidentifier NULL,
    [IntuneApplicationId] uniqueidentifier NULL,
    [JsonKey] nvarchar(max) NULL,
    [ApiURL] nvarchar(150) NULL,
    [ApiKey] nvarchar(200) NULL,
    [CloudId] nvarchar(128) NULL,
    [Context] nvarchar(100) NULL,
    [KeyHashValid] bit NOT NULL,
    [LastChanged] datetime NULL,
    [SccmServer] nvarchar(256) NULL,
    [SshSubType] int NULL,
    [credencode] int NULL,
    [credentialtype] nvarchar(max) NULL,
    [CertificateThumbprint] nvarchar(128) NULL,
    [PrivacyProtocol] int NOT NULL DEFAULT 0,
    [AuthenticationDigest] int NOT NULL DEFAULT 0,
    CONSTRAINT [PK_Credentials] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [[string -2003549132]]].[csw_SystemConfig] (
    [Config] varchar(50) NOT NULL,
    [Licensekey] varchar(max) NULL,
    [Datefrom] varchar(8) NULL,
    [Dateto] varchar(8) NULL,
    [Wolcommand] nvarchar(500) NULL,
    [Wolremovepoint] bit NULL,
    [Actionpath] nvarchar(400) NULL,
    [Trialdateto] varchar(8) NULL,
    [Schemaversion] int NULL,
    [Trialmode] bit NULL,
    [Firstrun] bit NOT NULL,
    [Reportrefresh] int NOT NULL,
    [AssetDashboard] bit NOT NULL,
    [UpdateCheck] bit NOT NULL,
    [LastUpdateCheck] datetime2 NOT NULL,
    [Qrcodehostname] nvarchar(300) NULL,
    [MassEditInfo] bit NOT NULL,
    [RenameWorkgroupCredential] bit NOT NULL,
    [Wolport] int NOT NULL,
    [DefaultPackageShare] nvarchar(4000) NULL,
    [LatestBrivivelVersion] nvarchar(20) NULL,
    [DefaultShareUsername] nvarchar(100) NULL,
    [DefaultSharePassword] nvarchar(1000) NULL,
    [AssetState] nvarchar(200) NULL,
    [DeploymentRunMode] int NULL,
    [DoNotShrinkLogFiles] bit NOT NULL,
    [ForceHttps] bit NULL,
    [Showbanner] bit NULL,
    [Banner] nvarchar(100) NULL,
    [Adminlogin] bit NULL,
    [Agentstrialmode] int NULL,
    [Agentstrialdateto] nvarchar(8) NULL,
    [WebsiteAccess] nvarchar(4000) NULL,
    [Showrolechanges] bit NOT NULL,
    [DefaultShareKeyHash] int NULL,
    [DefaultLanguage] int NOT NULL,
    [LanguageUpdate] int NULL,
    [ServerCurrentlyUpdating] nvarchar(60) NULL,
    [RebuildTicketIndex] bit NULL,
    [RebuildKbIndex] bit NULL,
    [UseFileEncryption] bit NOT NULL,
    [LatestDalteLorClientVersion] nvarchar(20) NULL,
    [AdminPassword] nvarchar(1000) NULL,
    [AdminPasswordHash] nvarchar(max) NULL,
    [AdminUserName] nvarchar(150) NULL,
    [NegotiatedTerms] nvarchar(max) NULL,
    [InstallStatus] int NOT NULL,
    [BlockInOnPrem] int NOT NULL,
    CONSTRAINT [PK_csw_SystemConfig] PRIMARY KEY ([Config])
);
GO

CREATE TABLE [Ralvorix].[DbObjects] (
    [DbObjName] nvarchar(75) NOT NULL,
    [Query] nvarchar(max) NOT NULL,
    [Comment] varchar(300) NOT NULL,
    [DisplayName] nvarchar(300) NOT NULL,
    [HdOverseerOnly] bit NULL,
    CONSTRAINT [PK_DbObjects] PRIMARY KEY ([DbObjName])
);
GO

CREATE TABLE [recognition].[DEVICE_RECOGNITION] (
    [Id] int NOT NULL IDENTITY,
    [MacAddress] nvarchar(20) NOT NULL,
    [RecognitionDate] datetime NOT NULL,
    [Rank] int NULL,
    [RecogType] nvarchar(64) NULL,
    [MacVendor] nvarchar(64) NULL,
    [Model] nvarchar(64) NULL,
    [OsName] nvarchar(64) NULL,
    [OsBuild] nvarchar(64) NULL,
    [OsVersion] nvarchar(64) NULL,
    [Brand] nvarchar(64) NULL,
    [Type] nvarchar(max) NOT NULL,
    [TypeName] nvarchar(64) NULL,
    [TypeGroupName] nvarchar(64) NULL,
    [Serial] nvarchar(100) NULL,
    [TypeId] bigint NULL,
    [BrandId] bigint NULL,
    [ModelId] bigint NULL,
    [OsId] bigint NULL,
    [HwCpe] nvarchar(255) NULL,
    [FwCpe] nvarchar(255) NULL,
    [OsCpe] nvarchar(255) NULL,
    [SpecificType] nvarchar(64) NULL,
    [SpecificTypeName] nvarchar(64) NULL,
    [OperationModes] nvarchar(max) NULL,
    CONSTRAINT [PK_DEVICE_RECOGNITION] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [Recognition].[DeviceFingerPrint] (
    [Id] int NOT NULL IDENTITY,
    [MacAddress] VARCHAR(20) NOT NULL,
    [Protocol] int NOT NULL,
    [MessageType] int NOT NULL,
    [Data] VARCHAR(20) NOT NULL,
    [IsDirty] bit NOT NULL,
    [LastChanged] DATETIME2(0) NOT NULL,
    [DeviceId] uniqueidentifier NULL,
    CONSTRAINT [PK_DeviceFingerPrint] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[AssetFingerPrint] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [MacAddress] VARCHAR(20) NULL,
    [Protocol] int NOT NULL,
    [MessageType] int NOT NULL,
    [Data] nvarchar(max) NOT NULL,
    [IsDirty] bit NOT NULL,
    [LastChanged] DATETIME2(0) NOT NULL,
    CONSTRAINT [PK_AssetFingerPrint] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[dtAssetStatenames] (
    [AssetStateID] int NOT NULL,
    [Assetstatename] nvarchar(300) NOT NULL,
    [dblLastChanged] datetime NOT NULL,
    [RalvorixUserId] nvarchar(128) NULL,
    [PreserveOnRescanBIT] bit NOT NULL,
    CONSTRAINT [PK_dtAssetStatenames] PRIMARY KEY ([AssetStateID])
);
GO

CREATE TABLE [dbo].[dtAssettypes] (
    [AssetTypeID] int NOT NULL,
    [AssetTypename] NVARCHAR(100) NOT NULL,
    [AssetTypeIcon10] NVARCHAR(250) NULL,
    [AssetTypeIcon16] NVARCHAR(250) NULL,
    [AssetTypeIcon48] NVARCHAR(250) NULL,
    [LastChanged] datetime NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_dtAssettypes] PRIMARY KEY ([AssetTypeID])
);
GO

CREATE TABLE [dbo].[dtsl_AutorunUni] (
    [AssetAutorunUniId] int NOT NULL IDENTITY,
    [Caption] nvarchar(max) NULL,
    [Command] nvarchar(max) NULL,
    [CreationDate] datetime NOT NULL,
    CONSTRAINT [PK_dtsl_AutorunUni] PRIMARY KEY ([AssetAutorunUniId])
);
GO

CREATE TABLE [EchoUrl] (
    [echourlid] UNIQUEIDENTIFIER NOT NULL,
    [Url] VARCHAR(256) NOT NULL,
    CONSTRAINT [PK_EchoUrl] PRIMARY KEY ([echourlid])
);
GO

CREATE TABLE [Error] (
    [ErrorId] int NOT NULL IDENTITY,
    [ErrorType] int NOT NULL,
    [Errormsg] VARCHAR(4000) NULL,
    [Scanserver] VARCHAR(300) NULL,
    CONSTRAINT [PK_Error] PRIMARY KEY ([ErrorId])
);
GO

CREATE TABLE [po].[ExtendedDisplayUni] (
    [id] int NOT NULL IDENTITY,
    [sizeInInch] decimal(9,1) NULL,
    [maxResolution] varchar(20) NULL,
    [aspectRatio] varchar(20) NULL,
    [responseTimeInMs] decimal(9,1) NULL,
    [HDType] varchar(50) NULL,
    [displayTech] varchar(50) NULL,
    [refreshRate] decimal(9,1) NOT NULL,
    [panel] varchar(50) NULL,
    [heightInCm] decimal(9,1) NULL,
    [widthInCm] decimal(9,1) NULL,
    [diagonalInCm] decimal(9,1) NULL,
    [hasSpeakers] bit NULL,
    [hasCamera] bit NULL,
    [hasUsbHub] bit NULL,
    [usbUpstream] varchar(50) NULL,
    [nrOfUsbUpstream] int NULL,
    [usbTypeADownstream] nvarchar(max) NULL,
    [nrOfVGA] int NULL,
    [nrOfDVI] int NULL,
    [nrOfHdmi] int NULL,
    [HDMIVersion] varchar(50) NULL,
    [numberOfDisplayPorts] int NULL,
    [displayPortVersion] varchar(50) NULL,
    [energyClass] varchar(20) NULL,
    [SDRPer1000u] decimal(9,1) NULL,
    [averageWattUsage] decimal(9,1) NULL,
    [standByWattUsage] decimal(9,1) NULL,
    [maxWattUsage] decimal(9,1) NULL,
    [wattUsageWhenOff] decimal(9,1) NULL,
    [wattPowerSave] decimal(9,1) NULL,
    [ACVoltage] varchar(50) NULL,
    [ACFreqInHz] varchar(50) NULL,
    [currentInA] decimal(9,1) NULL,
    [creationDate] datetime NOT NULL,
    [model] varchar(250) NOT NULL,
    [manufacturer] varchar(250) NOT NULL,
    CONSTRAINT [PK_ExtendedDisplayUni] PRIMARY KEY ([id])
);
GO

CREATE TABLE [dbo].[ExternalResource] (
    [ExternalResourceId] bigint NOT NULL IDENTITY,
    [ResourceFileHash] varchar(256) NOT NULL,
    [ResourceFile] varbinary(max) NOT NULL,
    [Type] int NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_ExternalResource] PRIMARY KEY ([ExternalResourceId])
);
GO

CREATE TABLE [Service].[FeatureUni] (
    [FeatureUniID] int NOT NULL IDENTITY,
    [FeatureName] nchar(300) NULL,
    [FeatureCaption] nchar(150) NULL,
    [AddedDate] datetime NOT NULL,
    CONSTRAINT [PK_FeatureUni] PRIMARY KEY ([FeatureUniID])
);
GO

CREATE TABLE [lspro].[GatedMigrations] (
    [Id] int NOT NULL IDENTITY,
    [FeatureToggle] varchar(50) NOT NULL,
    CONSTRAINT [PK_GatedMigrations] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [zp].[helpdeskEmailAccounts] (
    [AccountId] int NOT NULL IDENTITY,
    [SMTPServer] varchar(250) NOT NULL,
    [Server] varchar(250) NOT NULL,
    [Address] varchar(250) NOT NULL,
    [DisplayName] varchar(250) NOT NULL,
    [SslIncoming] int NULL,
    [SslOutgoing] int NULL,
    [AuthenticationIncoming] bit NULL,
    [AuthenticationOutgoing] bit NULL,
    [UsernameIncoming] varchar(50) NULL,
    [UsernameOutgoing] varchar(50) NULL,
    [PasswordIncoming] varchar(1000) NULL,
    [PasswordOutgoing] varchar(1000) NULL,
    [Port] int NOT NULL,
    [PortIncoming] int NOT NULL,
    [Default] bit NULL,
    [ProtocolIncoming] tinyint NOT NULL,
    [InboxFolders] varchar(500) NULL,
    [ArchiveFolder] varchar(500) NOT NULL,
    [TrashFolder] varchar(500) NOT NULL,
    [LastChanged] datetime NOT NULL,
    [LastIncomingError] tinyint NULL,
    [LastOutgoingError] tinyint NULL,
    [LastTried] datetime NULL,
    [PasswordKeyHash] int NULL,
    [NoIncoming] bit NOT NULL,
    [NoOutgoing] bit NOT NULL,
    [ProtocolOutgoing] tinyint NOT NULL,
    [ClientIdIncoming] uniqueidentifier NULL,
    [TenantIdIncoming] uniqueidentifier NULL,
    [ClientSecretIncoming] varchar(200) NULL,
    [ClientIdOutgoing] uniqueidentifier NULL,
    [TenantIdOutgoing] uniqueidentifier NULL,
    [ClientSecretOutgoing] varchar(200) NULL,
    [GraphEndpointIncoming] int NULL,
    [GraphEndpointOutgoing] int NULL,
    CONSTRAINT [PK_helpdeskEmailAccounts] PRIMARY KEY ([AccountId])
);
GO

CREATE TABLE [Network].[HubLink] (
    [Id] int NOT NULL IDENTITY,
    [HubId] uniqueidentifier NOT NULL,
    [HubName] nvarchar(255) NOT NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [LinkApprovalDate] datetime2 NULL,
    [LinkRequestDate] datetime2 NULL,
    [ApprovalStatus] int NOT NULL,
    [Approver] nvarchar(50) NULL,
    [LastSynced] datetime2 NULL,
    [TotalOTAssets] int NOT NULL,
    [SecurityOptions] nvarchar(8000) NULL,
    CONSTRAINT [PK_HubLink] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [Common].[IntuneContainer] (
    [Id] int NOT NULL IDENTITY,
    [IntuneAccount] nvarchar(255) NULL,
    [AppId] nvarchar(50) NULL,
    [TenantId] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_IntuneContainer] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[IomtDeviceCatalogBrand] (
    [Id] int NOT NULL,
    [Name] nvarchar(256) NULL,
    [CountryCode] nvarchar(10) NULL,
    [Classes] nvarchar(128) NULL,
    [LastUpdateTime] datetime2 NULL,
    [LogoImageUrl] nvarchar(128) NULL,
    [BannerImageUrl] nvarchar(128) NULL,
    [WikipediaId] nvarchar(64) NULL,
    [WikipediaLangCode] nvarchar(8) NULL,
    [WebsiteUrl] nvarchar(256) NULL,
    [SupportUrl] nvarchar(256) NULL,
    [SupportPhone] nvarchar(64) NULL,
    [FacebookAccount] nvarchar(64) NULL,
    [TwitterAccount] nvarchar(64) NULL,
    [InstagramAccount] nvarchar(64) NULL,
    [PinterestAccount] nvarchar(64) NULL,
    [YoutubeAccount] nvarchar(64) NULL,
    [LinkedInAccount] nvarchar(64) NULL,
    [WarrantyUrl] nvarchar(256) NULL,
    [WarrantyDirectUrl] nvarchar(256) NULL,
    [CommunityUrl] nvarchar(256) NULL,
    [MatchScore] int NULL,
    [LastOnlineUpdateTimeUtc] datetime2 NOT NULL,
    CONSTRAINT [PK_IomtDeviceCatalogBrand] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [assets].[IomtDeviceCatalogOs] (
    [Id] int NOT NULL,
    [Name] varchar(128) NULL,
    [Version] varchar(128) NULL,
    [Build] varchar(128) NULL,
    [FullName] varchar(256) NULL,
    [LastUpdateTime] datetime NULL,
    [MakeId] int NULL,
    [ParentId] int NULL,
    [ReleaseDate] datetime NULL,
    [EndOfSupportDate] datetime NULL,
    [EndOfLifeDate] datetime NULL,
    [LogoImageUrl] varchar(128) NULL,
    [BannerImageUrl] varchar(128) NULL,
    [WikipediaId] varchar(64) NULL,
    [WikipediaLangCode] varchar(8) NULL,
    [WebsiteUrl] varchar(256) NULL,
    [SupportUrl] varchar(256) NULL,
    [SupportPhone] varchar(64) NULL,
    [FacebookAccount] varchar(64) NULL,
    [TwitterAccount] varchar(64) NULL,
    [MatchScore] int NULL,
    [LastOnlineUpdateTimeUtc] datetime NOT NULL,
    CONSTRAINT [PK_IomtDeviceCatalogOs] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [[DomainConstants.IomtDeviceSchema]]].[IomtDeviceExtendedInformation] (
    [Id] uniqueidentifier NOT NULL,
    [[ColumnName.IomtDeviceId]]] int NOT NULL,
    [Key] nvarchar(100) NOT NULL,
    [Value] nvarchar(100) NULL,
    CONSTRAINT [PK_IomtDeviceExtendedInformation] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[IomtDevices] (
    [IomtDeviceId] uniqueidentifier NOT NULL,
    [DeviceUnique] varchar(150) NOT NULL,
    [ScanServer] varchar(100) NOT NULL,
    [IPAddress] varchar(100) NOT NULL,
    [DeviceName] varchar(100) NULL,
    [MacAddress] varchar(20) NULL,
    [RecognitionDate] datetime NOT NULL,
    [Rank] int NULL,
    [RecogType] varchar(64) NULL,
    [MacVendor] varchar(64) NULL,
    [Model] varchar(64) NULL,
    [OsName] varchar(64) NULL,
    [OsBuild] varchar(64) NULL,
    [OsVersion] varchar(64) NULL,
    [Brand] varchar(64) NULL,
    [Type] varchar(64) NULL,
    [TypeName] varchar(64) NULL,
    [TypeGroupName] varchar(64) NULL,
    [Serial] varchar(100) NULL,
    [TypeId] bigint NULL,
    [BrandId] bigint NULL,
    [ModelId] bigint NULL,
    [OsId] bigint NULL,
    [HwCpe] varchar(200) NULL,
    [FwCpe] varchar(200) NULL,
    [OsCpe] varchar(200) NULL,
    [SpecificType] varchar(64) NULL,
    [SpecificTypeName] varchar(64) NULL,
    [AssetId] int NULL,
    CONSTRAINT [PK_IomtDevices] PRIMARY KEY ([IomtDeviceId])
);
GO

CREATE TABLE [dbo].[IomtOperationMode] (
    [Id] uniqueidentifier NOT NULL,
    [IomtDeviceId] int NOT NULL,
    [OperationModeId] int NOT NULL,
    [Value] nvarchar(64) NULL,
    [Description] nvarchar(256) NULL,
    CONSTRAINT [PK_IomtOperationMode] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[IomtScannedBy] (
    [IomtScannedById] int NOT NULL IDENTITY,
    [IomtDeviceId] int NOT NULL,
    [LastScan] datetime2 NOT NULL,
    [SensorName] nvarchar(50) NULL,
    [SensorId] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_IomtScannedBy] PRIMARY KEY ([IomtScannedById])
);
GO

CREATE TABLE [dbo].[IomtScannedByPassiveProtocol] (
    [IomtScannedByPassiveProtocolId] int NOT NULL IDENTITY,
    [PassiveProtocolType] nvarchar(max) NOT NULL,
    [IomtDeviceId] int NOT NULL,
    CONSTRAINT [PK_IomtScannedByPassiveProtocol] PRIMARY KEY ([IomtScannedByPassiveProtocolId])
);
GO

CREATE TABLE [dbo].[IpLocation] (
    [ipID] int NOT NULL IDENTITY,
    [StartIp] decimal(18,0) NOT NULL,
    [EndIp] decimal(18,0) NOT NULL,
    [IPLocation] nvarchar(200) NOT NULL,
    [RealStart] varchar(20) NOT NULL,
    [RealEnd] varchar(20) NOT NULL,
    [PackageShare] nvarchar(2000) NULL,
    [ShareUsername] nvarchar(100) NULL,
    [SharePassword] nvarchar(1000) NULL,
    [ShareKeyHash] int NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_IpLocation] PRIMARY KEY ([ipID])
);
GO

CREATE TABLE [dbo].[Keyboard] (
    [win32KeyboardID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ConfigManagerErrorCode] decimal(18,0) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [Description] nvarchar(450) NULL,
    [Layout] nvarchar(50) NULL,
    [NumberOfFunctionKeys] decimal(18,0) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_Keyboard] PRIMARY KEY ([win32KeyboardID])
);
GO

CREATE TABLE [dbo].[KeyboardLayouts] (
    [KeyboardLayoutId] int NOT NULL IDENTITY,
    [DisplayName] varchar(100) NOT NULL,
    [Identifier] varchar(16) NOT NULL,
    [FileName] varchar(16) NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_KeyboardLayouts] PRIMARY KEY ([KeyboardLayoutId])
);
GO

CREATE TABLE [dbo].[LapsResults] (
    [LapsResultID] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [CredentialDisplayName] varchar(100) NOT NULL,
    [Domain] varchar(150) NOT NULL,
    [ComputerName] varchar(200) NOT NULL,
    [UserName] varchar(200) NOT NULL,
    [Password] varchar(4000) NOT NULL,
    [KeyHash] int NULL,
    [ExpirationUtc] datetime NOT NULL,
    [LastChangedUtc] datetime NOT NULL,
    CONSTRAINT [PK_LapsResults] PRIMARY KEY ([LapsResultID])
);
GO

CREATE TABLE [Dbo].[LastscanPowershell] (
    [LastscanId] int NOT NULL IDENTITY,
    [PowershellDefinitionId] int NOT NULL,
    [AssetId] int NOT NULL,
    [Scantime] decimal(38,17) NOT NULL,
    [Lasttime] datetime NOT NULL,
    CONSTRAINT [PK_LastscanPowershell] PRIMARY KEY ([LastscanId])
);
GO

CREATE TABLE [dbo].[LastScans] (
    [AssetID] int NOT NULL,
    [CFGcode] int NOT NULL,
    [Lasttime] datetime NOT NULL,
    [Scantime] decimal(18,0) NOT NULL,
    CONSTRAINT [PK_LastScans] PRIMARY KEY ([AssetID], [CFGcode])
);
GO

CREATE TABLE [dbo].[LinuxFileScanning] (
    [Id] int NOT NULL IDENTITY,
    [FilePath] nvarchar(1000) NOT NULL,
    [Enabled] bit NOT NULL,
    CONSTRAINT [PK_LinuxFileScanning] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[LocalInstallationNotification] (
    [Id] int NOT NULL IDENTITY,
    [Criticality] nvarchar(max) NOT NULL,
    [Category] nvarchar(max) NOT NULL,
    [Icon] varchar(50) NOT NULL,
    [Title] varchar(250) NOT NULL,
    [MenuUrl] varchar(250) NULL,
    [KbUrl] varchar(250) NULL,
    [Description] varchar(MAX) NOT NULL,
    [PermissionId] int NULL,
    [DateValidUntil] datetime2 NULL,
    [IsDismissable] bit NOT NULL,
    [EventDateToShow] datetime2 NULL,
    CONSTRAINT [PK_LocalInstallationNotification] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[LoginPopup] (
    [LoginPopupId] int NOT NULL IDENTITY,
    [Title] varchar(150) NOT NULL,
    [Description] varchar(250) NOT NULL,
    [PermissionId] int NOT NULL,
    [Type] nvarchar(max) NOT NULL,
    [WhenToShowUtc] datetime2 NOT NULL,
    [LastChangedUtc] datetime2 NOT NULL,
    CONSTRAINT [PK_LoginPopup] PRIMARY KEY ([LoginPopupId])
);
GO

CREATE TABLE [dbo].[LogonInfo] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Username] varchar(2147483647) NULL,
    [Domain] varchar(300) NULL,
    [IpAddress] nvarchar(15) NULL,
    [LogonTime] datetime NULL,
    CONSTRAINT [PK_LogonInfo] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [glidr].[ls_as_autoupdate] (
    [autoupdate_id] int NOT NULL IDENTITY,
    [autoupdate_version] nvarchar(20) NOT NULL,
    [severity] int NOT NULL,
    [space_required_mb] decimal(18,2) NOT NULL,
    [description] nvarchar(max) NULL,
    [manual_installation_required] bit NOT NULL,
    [file_hash] nvarchar(128) NULL,
    [zip_file] varbinary(max) NULL,
    [is_valid] bit NOT NULL,
    [pending] bit NOT NULL DEFAULT 0,
    CONSTRAINT [PK_ls_as_autoupdate] PRIMARY KEY ([autoupdate_id])
);
GO

CREATE TABLE [glidr].[ls_as_autoupdater] (
    [autoupdater_id] int NOT NULL IDENTITY,
    [autoupdater_status] int NOT NULL,
    [date_installation] datetime2 NOT NULL,
    [scanservername] nvarchar(60) NOT NULL,
    [autoupdate_id] int NOT NULL,
    CONSTRAINT [PK_ls_as_autoupdater] PRIMARY KEY ([autoupdater_id])
);
GO

CREATE TABLE [glidr].[ls_as_autoupdater_error] (
    [autoupdater_error_id] int NOT NULL IDENTITY,
    [autoupdate_version] nvarchar(20) NOT NULL,
    [autoupdate_previous_version] nvarchar(20) NULL,
    [error_message] nvarchar(max) NOT NULL,
    [sent_to_api] bit NOT NULL,
    [date_occurred] datetime2 NOT NULL,
    CONSTRAINT [PK_ls_as_autoupdater_error] PRIMARY KEY ([autoupdater_error_id])
);
GO

CREATE TABLE [glidr].[ls_as_autoupdater_history] (
    [autoupdater_history_id] int NOT NULL IDENTITY,
    [date_installation] datetime2 NOT NULL,
    [autoupdater_status] int NOT NULL,
    [scanservername] nvarchar(60) NOT NULL,
    [description] nvarchar(max) NOT NULL,
    [autoupdate_version] nvarchar(20) NOT NULL,
    [autoupdate_previous_version] nvarchar(20) NULL,
    [sent_to_api] bit NOT NULL,
    [os_build_number] nvarchar(200) NULL,
    [installation_feedback_message] varbinary(max) NULL,
    CONSTRAINT [PK_ls_as_autoupdater_history] PRIMARY KEY ([autoupdater_history_id])
);
GO

CREATE TABLE [dbo].[MacOsInfo] (
    [id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SystemVersion] varchar(50) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_MacOsInfo] PRIMARY KEY ([id])
);
GO

CREATE TABLE [Core].[MailConfig] (
    [ConfigId] int NOT NULL IDENTITY,
    [ServerName] nvarchar(60) NULL,
    [SmtpServer] nvarchar(250) NULL,
    [SmtpPort] int NULL,
    [SmtpFrom] nvarchar(250) NULL,
    [SmtpFromDisplay] nvarchar(250) NULL,
    [SmtpAuthenticate] nvarchar(max) NULL,
    [SmtpUsername] nvarchar(255) NULL,
    [SmtpPassword] nvarchar(4000) NULL,
    [SendAlertReports] bit NULL,
    [SendEventAlerts] bit NULL,
    [SmtpUseSsl] nvarchar(max) NULL,
    [MailNow] bit NULL,
    [LastMailed] datetime NULL,
    [SmtpPasswordKeyHash] int NULL,
    [SmtpSsl] nvarchar(max) NULL,
    [Error] nvarchar(max) NULL,
    [ErrorText] nvarchar(4000) NULL,
    [LastTried] datetime NULL,
    [Protocol] nvarchar(max) NULL,
    [ClientId] uniqueidentifier NULL,
    [TenantId] uniqueidentifier NULL,
    [ClientSecret] nvarchar(200) NULL,
    [GraphEndpoint] nvarchar(max) NULL,
    CONSTRAINT [PK_MailConfig] PRIMARY KEY ([ConfigId])
);
GO

CREATE TABLE [dbo].[NewFeature] (
    [NewFeatureId] int NOT NULL IDENTITY,
    [Name] nvarchar(250) NOT NULL,
    [Description] nvarchar(250) NULL,
    [Icon] nvarchar(50) NOT NULL,
    [Link] nvarchar(250) NOT NULL,
    [Version] nvarchar(50) NOT NULL,
    [IsGated] bit NOT NULL,
    [PermissionId] int NULL,
    [MenuLink] nvarchar(250) NULL,
    CONSTRAINT [PK_NewFeature] PRIMARY KEY ([NewFeatureId])
);
GO

CREATE TABLE [dbo].[NotificationCategory] (
    [Id] int NOT NULL,
    [Name] nvarchar(250) NOT NULL,
    [IsSelected] bit NOT NULL,
    CONSTRAINT [PK_NotificationCategory] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [NtlogMessage] (
    [Id] int NOT NULL IDENTITY,
    [Hash] nvarchar(max) NULL,
    [Message] nvarchar(max) NULL,
    CONSTRAINT [PK_NtlogMessage] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[PackageLog] (
    [PackageLogId] int NOT NULL IDENTITY,
    [AssetId] int NULL,
    [PackageId] int NOT NULL,
    [Success] bit NOT NULL,
    [Errorcode] VARCHAR(300) NULL,
    [Destination] VARCHAR(300) NULL,
    [Errormessage] VARCHAR(1000) NULL,
    [LastStepId] int NULL,
    [Added] DateTime NOT NULL,
    [TypeId] int NOT NULL,
    [ServerName] VARCHAR(60) NULL,
    [Ipaddress] VARCHAR(50) NULL,
    [Guid] VARCHAR(50) NULL,
    [Version] VARCHAR(50) NULL,
    [Executor] VARCHAR(100) NULL,
    [PackageScheduleId] int NULL,
    [RunMode] nvarchar(max) NULL,
    CONSTRAINT [PK_PackageLog] PRIMARY KEY ([PackageLogId])
);
GO

CREATE TABLE [Ralvorix].[PackageStepConditions] (
    [ConditionId] int NOT NULL IDENTITY,
    [PackageStepId] int NULL,
    [ConditionTypeId] int NOT NULL,
    [SpecificationOne] nvarchar(1000) NULL,
    [SpecificationTwo] nvarchar(1000) NULL,
    [ConditionNameId] int NULL,
    [Value] nvarchar(1000) NULL,
    CONSTRAINT [PK_PackageStepConditions] PRIMARY KEY ([ConditionId])
);
GO

CREATE TABLE [dbo].[PCH_SystemDriversPnpEntity] (
    [SystemDriverPnpEntityId] bigint NOT NULL IDENTITY,
    [Name] varchar(100) NOT NULL,
    [DeviceId] varchar(200) NOT NULL,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_PCH_SystemDriversPnpEntity] PRIMARY KEY ([SystemDriverPnpEntityId])
);
GO

CREATE TABLE [dbo].[PCH_SystemDriversUni] (
    [SystemDriversUniId] int NOT NULL IDENTITY,
    [Name] nvarchar(200) NOT NULL,
    [Description] nvarchar(1000) NULL,
    [Caption] nvarchar(100) NULL,
    [DisplayName] nvarchar(256) NULL,
    [CreationDate] datetime NOT NULL,
    CONSTRAINT [PK_PCH_SystemDriversUni] PRIMARY KEY ([SystemDriversUniId])
);
GO

CREATE TABLE [dbo].[Permissions] (
    [ID] int NOT NULL IDENTITY,
    [Name] ntext NULL,
    [Icon] ntext NULL,
    CONSTRAINT [PK_Permissions] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [dbo].[PowershellCategories] (
    [CategoryId] int NOT NULL IDENTITY,
    [Name] ntext NOT NULL,
    [Icon] ntext NULL,
    CONSTRAINT [PK_PowershellCategories] PRIMARY KEY ([CategoryId])
);
GO

CREATE TABLE [dbo].[PRINTER_DRIVER_UNI] (
    [pdu_id] int NOT NULL IDENTITY,
    [Name] nvarchar(200) NOT NULL,
    [Manufacturer] nvarchar(200) NULL,
    [Provider] nvarchar(200) NULL,
    [SupportedPlatform] nvarchar(40) NULL,
    [CreationDate] datetime2 NOT NULL,
    CONSTRAINT [PK_PRINTER_DRIVER_UNI] PRIMARY KEY ([pdu_id])
);
GO

CREATE TABLE [QuickFixEngineeringUni] (
    [Id] int NOT NULL IDENTITY,
    [HotFixId] nvarchar(max) NULL,
    [LastSeenDate] datetime2 NOT NULL,
    [QuickFixEngineeringUniId] int NULL,
    CONSTRAINT [PK_QuickFixEngineeringUni] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[RalvoRixCloudEncryption] (
    [CloudEncryptionId] int NOT NULL IDENTITY,
    [CurrentKeys] nvarchar(2147483647) NOT NULL,
    [PreviousKeys] nvarchar(2147483647) NULL,
    CONSTRAINT [PK_RalvoRixCloudEncryption] PRIMARY KEY ([CloudEncryptionId])
);
GO

CREATE TABLE [PrineMex].[recognitionConfiguration] (
    [Id] int NOT NULL IDENTITY,
    [Environment] int NOT NULL,
    [Token] nvarchar(MAX) NOT NULL,
    [LastChanged] datetime2(7) NOT NULL,
    [LastCatalogBrandModelOsUpdate] datetime2(7) NULL,
    [LastCatalogSoftwareUpdate] datetime2(7) NULL,
    [HasInternetAccess] bit NOT NULL,
    [LastInternetAccessCheck] datetime2 NOT NULL,
    CONSTRAINT [PK_recognitionConfiguration] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [PrineMex].[recognitionLicenseTokens] (
    [Id] int NOT NULL IDENTITY,
    [Environment] nvarchar(max) NOT NULL,
    [TokenType] nvarchar(max) NOT NULL,
    [Token] nvarchar(MAX) NOT NULL,
    [LastChanged] datetime2(7) NOT NULL,
    CONSTRAINT [PK_recognitionLicenseTokens] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [PrineMex].[recognitionPrerequisites] (
    [Id] int NOT NULL IDENTITY,
    [ServerName] nvarchar(MAX) NOT NULL,
    [IsServiceUp] bit NOT NULL,
    [HasInternetAccess] int NOT NULL,
    [HasValidRalvorixLicense] bit NOT NULL,
    [CheckStarted] datetime2(7) NOT NULL,
    CONSTRAINT [PK_recognitionPrerequisites] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [cmdb].[Remote_Configurations] (
    [Id] int NOT NULL IDENTITY,
    [Category] int NOT NULL,
    [Environment] nvarchar(max) NOT NULL,
    [ConfigurationKey] nvarchar(50) NOT NULL,
    [ConfigurationValue] nvarchar(4000) NOT NULL,
    [LastChanged] smalldatetime NULL,
    CONSTRAINT [PK_Remote_Configurations] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [Reports].[RiskInsightDataInformation] (
    [RiskInsightDataInformationId] int NOT NULL IDENTITY,
    [FirmwareRiskInsights] nvarchar(max) NOT NULL,
    [HardwareRiskInsights] nvarchar(max) NOT NULL,
    [OperatingSystemRiskInsights] nvarchar(max) NOT NULL,
    [SoftwareRiskInsights] nvarchar(max) NOT NULL,
    [TotalRiskInsights] int NOT NULL,
    [LastSyncedUtc] datetimeoffset NOT NULL,
    CONSTRAINT [PK_RiskInsightDataInformation] PRIMARY KEY ([RiskInsightDataInformationId])
);
GO

CREATE TABLE [Reports].[RiskInsights] (
    [RiskInsightId] int NOT NULL IDENTITY,
    [AttackComplexity] nvarchar(max) NOT NULL,
    [AttackVector] nvarchar(max) NOT NULL,
    [Severity] int NOT NULL,
    [CPEType] int NOT NULL,
    [CVE] nvarchar(100) NOT NULL,
    CONSTRAINT [PK_RiskInsights] PRIMARY KEY ([RiskInsightId])
);
GO

CREATE TABLE [lsweservice].[ScannedItemIntervals] (
    [ScannedItemIntervalID] int NOT NULL,
    [WaitDays] int NOT NULL,
    [Mode] int NOT NULL,
    CONSTRAINT [PK_ScannedItemIntervals] PRIMARY KEY ([ScannedItemIntervalID])
);
GO

CREATE TABLE [lsweservice].[ScanSchedules] (
    [ScanScheduleID] int NOT NULL IDENTITY,
    [Day1] bit NOT NULL,
    [Day1Time] datetime NOT NULL,
    [Day2] bit NOT NULL,
    [Day2Time] datetime NOT NULL,
    [Day3] bit NOT NULL,
    [Day3Time] datetime NOT NULL,
    [Day4] bit NOT NULL,
    [Day4Time] datetime NOT NULL,
    [Day5] bit NOT NULL,
    [Day5Time] datetime NOT NULL,
    [Day6] bit NOT NULL,
    [Day6Time] datetime NOT NULL,
    [Day7] bit NOT NULL,
    [Day7Time] datetime NOT NULL,
    [Recurring] bit NOT NULL,
    [Waittime] int NOT NULL,
    [Minutes] bit NOT NULL,
    CONSTRAINT [PK_ScanSchedules] PRIMARY KEY ([ScanScheduleID])
);
GO

CREATE TABLE [assetdata].[shareuni] (
    [id] int NOT NULL IDENTITY,
    [Caption] nvarchar(450) NULL,
    [Name] nvarchar(450) NULL,
    [Path] nvarchar(1000) NULL,
    [Type] bigint NULL,
    [Hash] char(40) NOT NULL,
    [CreationDate] datetime2 NOT NULL,
    CONSTRAINT [PK_shareuni] PRIMARY KEY ([id])
);
GO

CREATE TABLE [assetdata].[snmparp] (
    [SNMPArpID] bigint NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [IfIndex] int NOT NULL,
    [IpAddress] nvarchar(50) NOT NULL,
    [MacAddress] nvarchar(50) NOT NULL,
    [ArpType] nvarchar(max) NULL,
    [Lastchanged] datetime2 NOT NULL,
    CONSTRAINT [PK_snmparp] PRIMARY KEY ([SNMPArpID])
);
GO

CREATE TABLE [dbo].[SNMPCiscoAP] (
    [SNMPCiscoAPID] bigint NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [ApMacAddress] varchar(50) NOT NULL,
    [ApName] nvarchar(255) NULL,
    [ApLocation] nvarchar(255) NULL,
    [EthernetMac] varchar(50) NULL,
    [ClientCount] int NULL,
    [Lastchanged] datetime NOT NULL,
    CONSTRAINT [PK_SNMPCiscoAP] PRIMARY KEY ([SNMPCiscoAPID])
);
GO

CREATE TABLE [dbo].[SNMPCiscoWirelessClient] (
    [SNMPCiscoWirelessClientID] bigint NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [ApMacAddress] varchar(50) NULL,
    [ClientMacAddress] varchar(50) NOT NULL,
    [Ssid] nvarchar(255) NULL,
    [RadioType] nvarchar(50) NULL,
    [Status] nvarchar(50) NULL,
    [AuthMode] nvarchar(50) NULL,
    [IpAddress] varchar(50) NULL,
    [Ipv6Address] varchar(100) NULL,
    [ApName] nvarchar(255) NULL,
    [ApLocation] nvarchar(255) NULL,
    [Username] nvarchar(255) NULL,
    [Channel] int NULL,
    [Uptime] nvarchar(50) NULL,
    [Lastchanged] datetime NOT NULL,
    CONSTRAINT [PK_SNMPCiscoWirelessClient] PRIMARY KEY ([SNMPCiscoWirelessClientID])
);
GO

CREATE TABLE [custom].[SoftwareUni] (
    [SoftwareUniID] int NOT NULL IDENTITY,
    [SoftwareName] nvarchar(300) NULL,
    [SoftwarePublisher] nvarchar(256) NULL,
    [Approved] int NOT NULL,
    [OSType] int NOT NULL,
    [Added] datetime2 NOT NULL,
    [ApplicationId] nvarchar(200) NULL,
    CONSTRAINT [PK_SoftwareUni] PRIMARY KEY ([SoftwareUniID])
);
GO

CREATE TABLE [SqlServerCluster] (
    [Id] int NOT NULL IDENTITY,
    [Name] nvarchar(max) NULL,
    CONSTRAINT [PK_SqlServerCluster] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [Core].[ssp_GroupUnis] (
    [GroupUniId] int NOT NULL IDENTITY,
    [Name] nvarchar(300) NULL,
    [SID] nvarchar(300) NULL,
    [CreationDate] datetime2 NOT NULL,
    CONSTRAINT [PK_ssp_GroupUnis] PRIMARY KEY ([GroupUniId])
);
GO

CREATE TABLE [custom].[SysAntivirus] (
    [ID] int NOT NULL IDENTITY,
    [Software] nvarchar(300) NOT NULL,
    CONSTRAINT [PK_SysAntivirus] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [dbo].[System_Initial_NetworkInterface] (
    [Id] int NOT NULL IDENTITY,
    [Name] nvarchar(300) NULL,
    [Description] nvarchar(450) NULL,
    [IpStart] nvarchar(50) NULL,
    [IpEnd] nvarchar(50) NULL,
    [IpSubnet] nvarchar(50) NULL,
    [IpMachine] nvarchar(50) NULL,
    [SystemInterfaceId] nvarchar(50) NULL,
    [MacAddress] nvarchar(20) NULL,
    [EnabledForAssetRadar] nvarchar(max) NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    [ScanServer] nvarchar(150) NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_System_Initial_NetworkInterface] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[System_LastCloudSyncDates] (
    [Id] int NOT NULL IDENTITY,
    [LastScanSyncDate] datetime2 NULL,
    CONSTRAINT [PK_System_LastCloudSyncDates] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[SYSTEM_SERIALS] (
    [Product] nvarchar(255) NOT NULL,
    [Regkey] nvarchar(400) NOT NULL,
    [Enabled] bit NOT NULL,
    [SerialId] numeric(18,0) NOT NULL,
    [Value] varchar(300) NOT NULL,
    [Variations] bit NOT NULL,
    CONSTRAINT [PK_SYSTEM_SERIALS] PRIMARY KEY ([Product])
);
GO

CREATE TABLE [dbo].[SystemFileVersions] (
    [VersionId] int NOT NULL IDENTITY,
    [Searchfile] nvarchar(1000) NOT NULL,
    [Enabled] bit NOT NULL,
    CONSTRAINT [PK_SystemFileVersions] PRIMARY KEY ([VersionId])
);
GO

CREATE TABLE [SYSTEMPACKAGES] (
    [ID] int NOT NULL IDENTITY,
    [PACKAGENAME] varchar(255) NOT NULL,
    [DESCRIPTION] varchar(1000) NULL,
    [CREATED] datetime NOT NULL,
    [LASTCHANGED] datetime NULL,
    [CREATEDBY] varchar(255) NULL,
    [CHANGEDBY] varchar(255) NULL,
    [ENABLED] bit NOT NULL,
    [SHUTDOWNOPTION] nvarchar(max) NULL,
    [SHUTDOWNTIME] datetime2 NULL,
    [TIMEOUT] int NOT NULL,
    [RESCAN] bit NOT NULL,
    [RUNMODE] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_SYSTEMPACKAGES] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [[LSParameters.Schema]]].[SystemPackageSchedule] (
    [@SYSTEMPACKAGESCHEDULE_ID] int NOT NULL IDENTITY,
    [@LINKTYPE] int NULL,
    [@SCHEDULEID] int NULL,
    [@CREATION_DATE] datetime NULL,
    [@MODIFICATION_DATE] datetime NULL,
    [@EXECUTOR] varchar(100) NULL,
    [@CREATOR] varchar(100) NULL,
    [@MODIFIER] varchar(100) NULL,
    [@RUN_NOW] bit NULL,
    [@PACKAGE_ID] int NULL,
    [@REPORTQUERY] varchar(200) NULL,
    [@ASSETGROUPID] int NULL,
    [@ENABLED] bit NOT NULL,
    [@VISIBLE] bit NOT NULL,
    [@WOL] bit NULL,
    [@WOL_TIME] datetime2 NULL,
    [@REPORT_PARAMS] varchar(200) NULL,
    [@RETRY_DATE] datetime NULL,
    [@RETRY_TIME] datetime2 NULL,
    [@DEPLOY_AFTER_SCAN] bit NULL,
    [@RUN_MODE] nvarchar(max) NULL,
    [@PACKAGESCHEDULEREFERENCE] nvarchar(max) NULL,
    [@FILTERS] varchar(2000) NULL,
    [@HAS_CHANGED] datetime2 NOT NULL,
    CONSTRAINT [PK_SystemPackageSchedule] PRIMARY KEY ([@SYSTEMPACKAGESCHEDULE_ID])
);
GO

CREATE TABLE [T_Assets_table_USP_WebsiteClicks] (
    [ID] int NOT NULL IDENTITY,
    [WebsiteSection] nvarchar(100) NOT NULL,
    [ClickType] nvarchar(50) NOT NULL,
    [Added] smalldatetime NOT NULL,
    [AddedUtc] smalldatetime NOT NULL,
    CONSTRAINT [PK_T_Assets_table_USP_WebsiteClicks] PRIMARY KEY ([ID])
);
GO

CREATE TABLE [T_Import_table_WEB_Tabs] (
    [TabId] int NOT NULL IDENTITY,
    [TabName] nvarchar(255) NULL,
    [PageId] int NOT NULL,
    [TemplateId] int NOT NULL,
    [Sortorder] int NOT NULL,
    [GlobalTabs] bit NOT NULL,
    [Helpdesk] bit NULL,
    CONSTRAINT [PK_T_Import_table_WEB_Tabs] PRIMARY KEY ([TabId])
);
GO

CREATE TABLE [T_Import_table_WEB_Users] (
    [PageId] int NOT NULL IDENTITY,
    [UserName] nvarchar(150) NULL,
    CONSTRAINT [PK_T_Import_table_WEB_Users] PRIMARY KEY ([PageId])
);
GO

CREATE TABLE [tbl_Catalog_Software] (
    [Id] bigint NOT NULL IDENTITY,
    [RawHash] char(64) NOT NULL,
    [NreHash] char(64) NOT NULL,
    [Type] char(64) NULL,
    [Category] char(64) NULL,
    [Brand] char(128) NULL,
    [Name] char(256) NOT NULL,
    [Version] char(64) NULL,
    [MarketVersion] char(64) NULL,
    [Build] char(64) NULL,
    [Edition] char(64) NULL,
    [Architecture] char(32) NULL,
    [Language] char(128) NULL,
    [Cpe] char(128) NULL,
    [BrandId] bigint NULL,
    [AssetType] int NOT NULL,
    [LastOnlineUpdateTimeUtc] datetime NOT NULL,
    CONSTRAINT [PK_tbl_Catalog_Software] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[tblADBitLockerRecoveryKey] (
    [idADBitLockerRecoveryKey] int NOT NULL IDENTITY,
    [AdObjectId] int NOT NULL,
    [RecoveryKey] varchar(256) NOT NULL,
    CONSTRAINT [PK_tblADBitLockerRecoveryKey] PRIMARY KEY ([idADBitLockerRecoveryKey])
);
GO

CREATE TABLE [dbo].[tblADLDAPConfiguration] (
    [LdapId] int NOT NULL IDENTITY,
    [Description] varchar(4000) NULL,
    [Dns] varchar(150) NULL,
    [Netbios] varchar(15) NULL,
    [LdapPort] int NULL,
    [LdapsPort] int NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_tblADLDAPConfiguration] PRIMARY KEY ([LdapId])
);
GO

-- The software catalog (the recognition service's normalized software) and the software rows linked to it
-- (ICatalogSoftwareRelation): what the cloud unlink's catalog reset (CatalogSoftwareRepository.ClearAndResetCatalogSoftware) names.
CREATE TABLE [dbo].[CatalogSoftware] (
    [Id] int NOT NULL IDENTITY,
    [RawHash] nvarchar(max) NULL,
    [NreHash] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Category] nvarchar(max) NULL,
    [Brand] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [MarketVersion] nvarchar(max) NULL,
    [Build] nvarchar(max) NULL,
    [Edition] nvarchar(max) NULL,
    [Architecture] nvarchar(max) NULL,
    [Language] nvarchar(max) NULL,
    [Cpe] nvarchar(max) NULL,
    [BrandId] int NULL,
    [AssetType] int NOT NULL,
    [LastOnlineUpdateTimeUtc] datetime2 NOT NULL,
    CONSTRAINT [PK_CatalogSoftware] PRIMARY KEY ([Id])
);
GO
CREATE TABLE [dbo].[CatalogSoftwareAssets] ([Id] int NOT NULL IDENTITY, [SoftwareId] int NOT NULL, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_CatalogSoftwareAssets] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[InventoryWindowsRegistrySoftware] ([Id] int NOT NULL IDENTITY, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_InventoryWindowsRegistrySoftware] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[InventorySoftware] ([Id] int NOT NULL IDENTITY, [SoftwareId] int NULL, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_InventorySoftware] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[CatalogSoftwareMacOsSoftwareItems] ([Id] int NOT NULL IDENTITY, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_CatalogSoftwareMacOsSoftwareItems] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[OperatingSystemLinuxPackage] ([Id] int NOT NULL IDENTITY, [OperatingSystemLinuxPackageId] int NULL, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_OperatingSystemLinuxPackage] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[CatalogSoftwareLinuxPackages] ([Id] int NOT NULL IDENTITY, [AssetId] int NOT NULL, [CatalogSoftwareId] bigint NULL, [LastNormalizationAttempt] datetime NULL, CONSTRAINT [PK_CatalogSoftwareLinuxPackages] PRIMARY KEY ([Id]));
GO
CREATE TABLE [dbo].[tblAssetComments] (
    [CommentID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Comment] nvarchar(max) NULL,
    [AddedBy] nvarchar(max) NULL,
    [comp] nvarchar(max) NULL,
    CONSTRAINT [PK_tblAssetComments] PRIMARY KEY ([CommentID])
);
GO

CREATE TABLE [tblAssetJournal] (
    [Id] int NOT NULL IDENTITY,
    [EntityId] nvarchar(max) NULL,
    [EntityTable] nvarchar(max) NULL,
    [ChangedBy] nvarchar(max) NULL,
    [CreatedOn] datetime2 NOT NULL,
    [Action] int NOT NULL,
    [Object] nvarchar(max) NULL,
    [Query] nvarchar(max) NULL,
    [UserID] int NULL,
    [Username] nvarchar(max) NULL,
    CONSTRAINT [PK_tblAssetJournal] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[tblAssets_ServerConfig] (
    [Servername] nvarchar(60) NOT NULL,
    [ActiveScanning] bit NOT NULL,
    [Listenport] int NOT NULL,
    [ConcurrentThreads] int NOT NULL,
    [IpScanThreads] int NOT NULL,
    [RmadComp] bit NOT NULL,
    [NaadComp] bit NOT NULL,
    [RmadUser] bit NOT NULL,
    [Makeactive] bit NOT NULL,
    [DelHist] bit NOT NULL,
    [DelHistDays] int NOT NULL,
    [DelComp] bit NOT NULL,
    [DelCompDays] int NOT NULL,
    [NaComp] bit NOT NULL,
    [NaCompDays] int NOT NULL,
    [DelEventDays] int NOT NULL,
    [DelSysLogDays] int NOT NULL,
    [RefRadComp] bit NOT NULL,
    [RefRadUsers] bit NOT NULL,
    [SendAlertreports] bit NOT NULL,
    [SendEventAlerts] bit NOT NULL,
    [Mailnow] bit NOT NULL,
    [IpScannow] bit NOT NULL,
    [Day1rep] bit NOT NULL,
    [Day2rep] bit NOT NULL,
    [Day3rep] bit NOT NULL,
    [Day4rep] bit NOT NULL,
    [Day5rep] bit NOT NULL,
    [Day6rep] bit NOT NULL,
    [Day7rep] bit NOT NULL,
    [Day1timerep] datetime NOT NULL,
    [Day2timerep] datetime NOT NULL,
    [Day3timerep] datetime NOT NULL,
    [Day4timerep] datetime NOT NULL,
    [Day5timerep] datetime NOT NULL,
    [Day6timerep] datetime NOT NULL,
    [Day7timerep] datetime NOT NULL,
    [RmdiUser] bit NOT NULL,
    [RmdiComp] bit NOT NULL,
    [NadiComp] bit NOT NULL,
    [EvInfo] bit NOT NULL,
    [EvSuccess] bit NOT NULL,
    [EvUptime] bit NOT NULL,
    [DelUptimeDays] int NOT NULL,
    [EvWarning] bit NOT NULL,
    [EvFailure] bit NOT NULL,
    [DelLogonInfo] int NOT NULL,
    [IsDomain] bit NOT NULL,
    [DNSName] nvarchar(300) NULL,
    [SmtpUseSsl] bit NOT NULL,
    [EnableProxy] bit NOT NULL,
    [EnableProxyAuth] bit NOT NULL,
    [EnableWarrantyScanning] bit NOT NULL,
    [CurrentUser] nvarchar(500) NOT NULL,
    [RenamedComputerDetection] bit NOT NULL,
    [LastActiveScan] datetime NOT NULL,
    [DelDeploymentLogDays] int NOT NULL,
    [ScanHistoryDays] int NOT NULL,
    [ActiveScanningMaxRescanTime] int NOT NULL,
    [ActiveScanningMinRescanTime] int NOT NULL,
    [ActiveScanningInterval] int NOT NULL,
    [ClearQueue] bit NOT NULL,
    [Mailserver] bit NOT NULL,
    [Delconfigurationlogdays] int NOT NULL,
    [Delloginlogdays] int NOT NULL,
    [ProxyTimeout] int NOT NULL,
    [DoFallbackScanning] bit NOT NULL,
    [IsPerformanceCounterTargetCreated] bit NOT NULL,
    [DelWindowsClusterLogsDays] int NOT NULL,
    [AllowBriviVelConfigDownload] bit NOT NULL,
    [AssetRadarCompatibleLastScanned] datetime NULL,
    [CheckAssetRadarCompatibilityNow] bit NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [CreateAssetsFromForwardedPackets] bit NOT NULL,
    [DelAssetRadarComp] bit NOT NULL,
    [DelAssetRadarCompUnknownOnly] bit NOT NULL,
    [DelAssetRadarDays] int NOT NULL,
    [DelAssetRadarLogDays] int NOT NULL,
    [DelHyperVLogsDays] int NOT NULL,
    [DelPerformanceCounterDays] int NOT NULL,
    [DelSccmComp] bit NOT NULL,
    [DelSccmDataDays] int NOT NULL,
    [EnableAssetRecognition] bit NULL,
    [HideIndirectlyConnectedDevices] bit NOT NULL,
    [IgnoreNonWindowsForComputerPaths] bit NOT NULL,
    [InstallAssetRadarDriverNow] bit NOT NULL,
    [IomtCleanup] bit NOT NULL,
    [IomtCleanupDays] int NOT NULL,
    [IsAssetRadarCompatible] bit NOT NULL,
    [IsAssetRadarEnabled] int NOT NULL,
    [MakeactiveIndirect] bit NOT NULL,
    [MaxDeploymentThreads] int NULL,
    [NumberOfDevicesToSetInterfaceAsUplink] int NULL,
    [ProxyDomain] nvarchar(255) NULL,
    [ProxyLogin] nvarchar(255) NULL,
    [ProxyName] nvarchar(100) NULL,
    [ProxyPassword] nvarchar(1000) NULL,
    [ProxyPasswordKeyHash] int NULL,
    [ProxyPort] int NULL,
    [RenamedComputerDetectionWithoutMac] bit NULL,
    [SaddComp] bit NOT NULL,
    [SaddUser] bit NOT NULL,
    [ScanLastLogon] bit NOT NULL,
    [ScanSecurityGroups] bit NOT NULL,
    [SetLastSeenForIndirectScans] int NULL,
    [SupportDhcpRelay] bit NOT NULL,
    [SupportErspan] bit NOT NULL,
    [SupportUdpTunnel] bit NOT NULL,
    [TriggerIpScanForForwardedPackets] bit NOT NULL,
    [UniTableCleanupDays] int NOT NULL,
    [Version] varchar(50) NULL,
    [NonActiveAssetRadarComp] bit NOT NULL,
    [NonActiveAssetRadarCompDays] int NOT NULL,
    [NonActiveAssetRadarCompUnknownOnly] bit NOT NULL,
    [NonActiveAssetRadarCompUnknownOnlyDays] int NOT NULL,
    [DelAssetRadarCompUnknownOnlyDays] int NOT NULL,
    [ShouldCleanAssetServiceUnis] bit NOT NULL,
    [ShouldCleanBootConfigurationUnis] bit NOT NULL,
    [ShouldCleanExtendedDisplayUnis] bit NOT NULL,
    [ShouldCleanFeatureUnis] bit NOT NULL,
    [ShouldCleanGroupUnis] bit NOT NULL,
    [ShouldCleanQuickFixEngineeringUnis] bit NOT NULL,
    [ShouldCleanShareUnis] bit NOT NULL,
    [ShouldCleanSoftwareUnis] bit NOT NULL,
    [ShouldCleanAutorunUnis] bit NOT NULL,
    [ShouldCleanDriverUnis] bit NOT NULL,
    [SkipCrossDomainADRelations] bit NOT NULL,
    [SkipUnknownDomainADRelations] bit NOT NULL,
    [AutoUpdateType] int NOT NULL DEFAULT 0,
    [IsAutoUpdateFetcher] bit NOT NULL DEFAULT 0,
    [IsAutoUpdateTriggeredByUser] bit NOT NULL DEFAULT 0,
    [IsCheckForUpdatesTriggeredByUser] bit NOT NULL DEFAULT 0,
    [AutoUpdateTriggered] bit NOT NULL DEFAULT 0,
    [AutoUpdateCheckTriggered] bit NOT NULL DEFAULT 0,
    [TriggerAutoUpdateJobs] bit NOT NULL DEFAULT 0,
    [IsFetcherCheckingForUpdates] bit NOT NULL DEFAULT 0,
    [LastTimeCheckedForUpdates] datetime2 NULL,
    [AvailableUpdateInstallationTimeFrameStart] datetime2 NULL,
    [AvailableUpdateInstallationTimeFrameEnd] datetime2 NULL,
    [AutoUpdateFeedbackMessage] nvarchar(max) NULL,
    [InitialDone] bit NOT NULL DEFAULT 0,
    [TotalQueries] int NOT NULL DEFAULT 0,
    [QueriesDone] int NOT NULL DEFAULT 0,
    [UnresolvedQueries] int NOT NULL DEFAULT 0,
    [PhCount] int NOT NULL DEFAULT 0,
    [RecentLinksCount] int NOT NULL DEFAULT 0,
    [CountHReceivedLast6H] int NOT NULL DEFAULT 0,
    [CountHReceivedLas24H] int NOT NULL DEFAULT 0,
    [AccHReceivedLast6H] int NOT NULL DEFAULT 0,
    [AccHReceivedLas24H] int NOT NULL DEFAULT 0,
    [CountCImported] int NOT NULL DEFAULT 0,
    [CountCName] int NOT NULL DEFAULT 0,
    [CountCDomain] int NOT NULL DEFAULT 0,
    [CountCIP] int NOT NULL DEFAULT 0,
    [CountCTelemetry] int NOT NULL DEFAULT 0,
    [CountCOwner] int NOT NULL DEFAULT 0,
    [CountCOS] int NOT NULL DEFAULT 0,
    [CountCMAC] int NOT NULL DEFAULT 0,
    [TelemetryTotalCpuCores] int NOT NULL DEFAULT 0,
    [TelemetryCountCpuCores] int NOT NULL DEFAULT 0,
    [TelemetryCountRam] int NOT NULL DEFAULT 0,
    [TelemetryCountDiskSpace] int NOT NULL DEFAULT 0,
    [TelemetryTotalRam] bigint NOT NULL DEFAULT 0,
    [TelemetryTotalDiskSpace] bigint NOT NULL DEFAULT 0,
    [TelemetryAverageUsedCpuPercentage] float NOT NULL DEFAULT 0,
    [TelemetryAverageUsedRamPercentage] float NOT NULL DEFAULT 0,
    [TelemetryAverageUsedDiskSpacePercentage] float NOT NULL DEFAULT 0,
    CONSTRAINT [PK_tblAssets_ServerConfig] PRIMARY KEY ([Servername])
);
GO

CREATE TABLE [tblAssetsRecognition] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [MacAddress] nvarchar(50) NULL,
    [RecognitionDate] datetime2 NOT NULL,
    [Rank] int NULL,
    [RecogType] nvarchar(50) NULL,
    [MacVendor] nvarchar(100) NULL,
    [Model] nvarchar(100) NULL,
    [OsName] nvarchar(100) NULL,
    [OsBuild] nvarchar(50) NULL,
    [OsVersion] nvarchar(50) NULL,
    [Brand] nvarchar(100) NULL,
    [Type] nvarchar(max) NOT NULL,
    [TypeName] nvarchar(100) NULL,
    [TypeGroupName] nvarchar(100) NULL,
    [Serial] nvarchar(100) NULL,
    [TypeId] bigint NULL,
    [BrandId] bigint NULL,
    [ModelId] bigint NULL,
    [OsId] bigint NULL,
    [HwCpe] nvarchar(500) NULL,
    [FwCpe] nvarchar(500) NULL,
    [OsCpe] nvarchar(500) NULL,
    [SpecificType] nvarchar(64) NULL,
    [SpecificTypeName] nvarchar(64) NULL,
    [OperationModes] nvarchar(max) NULL,
    CONSTRAINT [PK_tblAssetsRecognition] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [system].[tblAwsEC2Hosts] (
    [Id] int NOT NULL IDENTITY,
    [HostId] nvarchar(50) NOT NULL,
    [AutoPlacement] bit NULL,
    [AvailabilityZone] nvarchar(15) NULL,
    [AvailableVCpus] int NULL,
    [Cores] int NULL,
    [InstanceType] nvarchar(25) NULL,
    [Sockets] int NULL,
    [TotalVCpus] int NULL,
    [ReleaseTime] datetime2 NULL,
    [AvailableCapacity] int NULL,
    [TotalCapacity] int NULL,
    [State] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_tblAwsEC2Hosts] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [lec].[tblNetworkDiscoveryMigration] (
    [NetworkDiscoveryMigrationId] uniqueidentifier NOT NULL,
    [CloudLinkingToken] varchar NOT NULL,
    [OnPremVersion] varchar NULL,
    [NetworkDiscoveryVersion] varchar NULL,
    [Status] varchar NULL,
    [Started] datetime NOT NULL,
    [Ended] datetime NOT NULL,
    [Progress] int NOT NULL,
    CONSTRAINT [PK_tblNetworkDiscoveryMigration] PRIMARY KEY ([NetworkDiscoveryMigrationId])
);
GO

CREATE TABLE [rec].[tblRecognitionBrands] (
    [Id] int NOT NULL,
    [Name] nvarchar(256) NULL,
    [CountryCode] nvarchar(10) NULL,
    [Classes] nvarchar(128) NULL,
    [LastUpdateTime] datetime2 NULL,
    [LogoImageUrl] nvarchar(128) NULL,
    [BannerImageUrl] nvarchar(128) NULL,
    [WikipediaId] nvarchar(64) NULL,
    [WikipediaLangCode] nvarchar(8) NULL,
    [WebsiteUrl] nvarchar(256) NULL,
    [SupportUrl] nvarchar(256) NULL,
    [SupportPhone] nvarchar(64) NULL,
    [FacebookAccount] nvarchar(64) NULL,
    [TwitterAccount] nvarchar(64) NULL,
    [InstagramAccount] nvarchar(64) NULL,
    [PinterestAccount] nvarchar(64) NULL,
    [YoutubeAccount] nvarchar(64) NULL,
    [LinkedInAccount] nvarchar(64) NULL,
    [WarrantyUrl] nvarchar(256) NULL,
    [WarrantyDirectUrl] nvarchar(256) NULL,
    [CommunityUrl] nvarchar(256) NULL,
    [MatchScore] smallint NULL,
    [LastOnlineUpdateTimeUtc] datetime2 NOT NULL,
    CONSTRAINT [PK_tblRecognitionBrands] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[tblSAD_ExchangeServers] (
    [SERVERID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] varchar(256) NOT NULL,
    [DataPath] varchar(1024) NULL,
    [Edition] varchar(256) NULL,
    [ExchangeLegacyDN] varchar(1024) NULL,
    [ExchangeLegacyServerRole] nvarchar(max) NULL,
    [CustomerFeedbackEnabled] bit NULL,
    [InternetWebProxy] varchar(1024) NULL,
    [IsHubTransportServer] bit NULL,
    [IsClientAccessServer] bit NULL,
    [IsExchange2007OrLater] bit NULL,
    [IsEdgeServer] bit NULL,
    [IsMailboxServer] bit NULL,
    [IsE14OrLater] bit NULL,
    [IsE15OrLater] bit NULL,
    [IsProvisionedServer] bit NULL,
    [IsUnifiedMessagingServer] bit NULL,
    [IsFrontendTransportServer] bit NULL,
    [NetworkAddress] varchar(1024) NULL,
    [OrganizationalUnit] varchar(300) NULL,
    [AdminDisplayVersion] varchar(256) NULL,
    [Site] varchar(300) NULL,
    [ServerRole] varchar(100) NULL,
    [ErrorReportingEnabled] bit NULL,
    [StaticDomainControllers] varchar(1024) NULL,
    [StaticGlobalCatalogs] varchar(1024) NULL,
    [StaticConfigDomainController] varchar(256) NULL,
    [StaticExcludedDomainControllers] varchar(1024) NULL,
    [MonitoringGroup] varchar(256) NULL,
    [CurrentDomainControllers] varchar(1024) NULL,
    [CurrentGlobalCatalogs] varchar(1024) NULL,
    [CurrentConfigDomainController] varchar(256) NULL,
    [ProductId] varchar(50) NULL,
    [IsExchangeTrialEdition] bit NULL,
    [IsExpiredExchangeTrialEdition] bit NULL,
    [MailboxProvisioningAttributes] varchar(300) NULL,
    [RemainingTrialPeriod] varchar(50) NULL,
    [Identity] varchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] varchar(256) NULL,
    [DistinguishedName] varchar(1024) NULL,
    [Guid] uniqueidentifier NULL,
    [WhenChangedUTC] datetime NULL,
    [WhenCreatedUTC] datetime NULL,
    [OrganizationId] varchar(256) NULL,
    [OriginatingServer] varchar(256) NULL,
    [LastScanned] datetime NULL,
    CONSTRAINT [PK_tblSAD_ExchangeServers] PRIMARY KEY ([SERVERID])
);
GO

CREATE TABLE [lec].[tblScanningQueue] (
    [ScanningRequestId] int NOT NULL IDENTITY,
    [Target] varchar(150) NOT NULL,
    [ScanServer] varchar(60) NOT NULL,
    [Priority] int NOT NULL,
    [ScanType] int NOT NULL,
    [IpAddress] varchar(50) NULL,
    CONSTRAINT [PK_tblScanningQueue] PRIMARY KEY ([ScanningRequestId])
);
GO

CREATE TABLE [[DataConstants.Schema]]].[VMwareWorkspaceOneUemOrganizationGroups] (
    [Id] int NOT NULL IDENTITY,
    [Name] text NOT NULL,
    [OrganizationGroupId] int NOT NULL,
    [LocationGroupType] text NULL,
    [Country] text NULL,
    [Locale] text NULL,
    [CreatedOn] text NOT NULL,
    [Users] nvarchar(max) NOT NULL,
    [Admins] nvarchar(max) NOT NULL,
    [Devices] nvarchar(max) NOT NULL,
    [LgLevel] int NOT NULL,
    [Uuid] text NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_VMwareWorkspaceOneUemOrganizationGroups] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[vSYS_SystemWarrantyQueue] (
    [AssetId] int NOT NULL,
    [TimeStamp] datetime NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_vSYS_SystemWarrantyQueue] PRIMARY KEY ([AssetId])
);
GO

CREATE TABLE [dbo].[Warranty] (
    [WarrantyId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [LastWarrantyTry] datetime NOT NULL,
    [LastWarrantySuccess] datetime NULL,
    [PurchaseCountry] nvarchar(255) NULL,
    [ShipDate] datetime NULL,
    [ForceUpdate] bit NOT NULL,
    [Error] nvarchar(1024) NULL,
    CONSTRAINT [PK_Warranty] PRIMARY KEY ([WarrantyId])
);
GO

CREATE TABLE [dbo].[WarrantyApiKeys] (
    [WarrantyApiKeyId] int NOT NULL IDENTITY,
    [Type] nvarchar(100) NOT NULL,
    [Key] nvarchar(256) NULL,
    [Secret] nvarchar(256) NULL,
    [KeyHash] int NULL,
    [SecretHash] nvarchar(max) NULL,
    [Triggered] bit NULL,
    [Status] nvarchar(255) NULL,
    [LastChanged] datetime NULL,
    [LastScan] datetime NULL,
    [Requests] int NULL,
    [ScanInterval] bit NULL,
    [ScheduleId] int NULL,
    [Error] bit NULL,
    [Fallback] bit NOT NULL,
    CONSTRAINT [PK_WarrantyApiKeys] PRIMARY KEY ([WarrantyApiKeyId])
);
GO

CREATE TABLE [dbo].[WarrantyPrerequisitesCheck] (
    [WarrantyPrerequisitesCheckId] int NOT NULL IDENTITY,
    [ServerName] nvarchar(60) NOT NULL,
    [HasInternetAccess] int NOT NULL,
    [CheckStarted] datetime NOT NULL,
    CONSTRAINT [PK_WarrantyPrerequisitesCheck] PRIMARY KEY ([WarrantyPrerequisitesCheckId])
);
GO

CREATE TABLE [[Ralvorix.Features.l1545847]]].[WebsiteAdGroup] (
    [GroupId] int NOT NULL IDENTITY,
    [GroupName] nvarchar(70) NULL,
    [UacIssues] nvarchar(max) NOT NULL,
    [WebsiteAccess] nvarchar(max) NOT NULL,
    [FoundDuringLastScan] datetime2 NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    [LastSeen] datetime2 NULL,
    CONSTRAINT [PK_WebsiteAdGroup] PRIMARY KEY ([GroupId])
);
GO

CREATE TABLE [dbo].[WebTabControl] (
    [webTabControlId] int NOT NULL IDENTITY,
    [TabId] int NOT NULL,
    [ControlId] int NOT NULL,
    [RowId] int NOT NULL,
    [ColumnId] int NOT NULL,
    [State] xml NULL,
    [isIframeReach] bit NULL,
    CONSTRAINT [PK_WebTabControl] PRIMARY KEY ([webTabControlId])
);
GO

CREATE TABLE [dbo].[WindowsCluster] (
    [Id] int NOT NULL IDENTITY,
    [Name] varchar(255) NOT NULL,
    [Fqdn] varchar(255) NOT NULL,
    [IpAddress] varchar(255) NULL,
    CONSTRAINT [PK_WindowsCluster] PRIMARY KEY ([Id])
);
GO

CREATE TABLE [dbo].[WindowsOs] (
    [OsCode] nvarchar(50) NOT NULL,
    [OsName] nvarchar(200) NOT NULL,
    [Image] nvarchar(50) NOT NULL,
    [SortOrder] int NOT NULL,
    [OsCodeNumeric] bigint NULL,
    CONSTRAINT [PK_WindowsOs] PRIMARY KEY ([OsCode])
);
GO

CREATE TABLE [[OTConstants.SCHEMA_DBO]]].[[OTConstants.TABLE_OT_SCANNEDBY]]] (
    [Id] uniqueidentifier NOT NULL,
    [Port] int NOT NULL,
    [NetworkProtocol] nvarchar(max) NOT NULL,
    [LastTried] datetime NOT NULL,
    [LastScan] datetime NOT NULL,
    [ProtocolName] nvarchar(50) NULL,
    [ProtocolId] uniqueidentifier NOT NULL,
    [ScanTargetName] nvarchar(50) NULL,
    [ScanTargetId] uniqueidentifier NOT NULL,
    [SensorName] nvarchar(50) NULL,
    [SensorId] uniqueidentifier NOT NULL,
    [MainModuleId] uniqueidentifier NOT NULL,
    CONSTRAINT [PK_[OTConstants.TABLE_OT_SCANNEDBY]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[OTConstants.TABLE_OT_SCANNEDBY]]_[CiString.OTMainModuleTableName]]_MainModuleId] FOREIGN KEY ([MainModuleId]) REFERENCES [[CiString.DbOwner]]].[[CiString.OTMainModuleTableName]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Ldb].[EchoGroup] (
    [EchoGroupID] uniqueidentifier NOT NULL,
    [Default] bit NOT NULL,
    [Created] datetime NULL,
    [LastChanged] datetime NOT NULL,
    [ScheduleId] int NULL,
    [Status] int NOT NULL,
    [Name] nvarchar NOT NULL,
    [AllowPerformanceScanning] bit NULL,
    [IsExclusive] bit NULL,
    [ScanserverUpdate] bit NULL,
    CONSTRAINT [PK_EchoGroup] PRIMARY KEY ([EchoGroupID]),
    CONSTRAINT [FK_EchoGroup_[ConstSQLSystem.cSystemScheduleTable]]_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemScheduleTable]]] ([ScheduleId])
);
GO

CREATE TABLE [dbo].[Office365ActiveSyncDevices] (
    [Id] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [ClientType] VARCHAR(150) NULL,
    [DeviceAccessControlRule] VARCHAR(150) NULL,
    [DeviceAccessState] VARCHAR(150) NULL,
    [DeviceAccessStateReason] VARCHAR(256) NULL,
    [DeviceActiveSyncVersion] VARCHAR(150) NULL,
    [DeviceFriendlyName] VARCHAR(256) NULL,
    [Name] VARCHAR(256) NULL,
    [DeviceId] VARCHAR(100) NULL,
    [DeviceModel] VARCHAR(256) NULL,
    [DeviceOs] VARCHAR(256) NULL,
    [DevicePolicyApplicationStatus] VARCHAR(150) NULL,
    [DeviceType] VARCHAR(256) NULL,
    [DeviceUserAgent] VARCHAR(500) NULL,
    [DeviceWipeRequestTime] DATETIME NULL,
    [DeviceWipeSentTime] DATETIME NULL,
    [DeviceWipeAckTime] DATETIME NULL,
    [FirstSyncTime] DATETIME NULL,
    [Guid] UNIQUEIDENTIFIER NULL,
    [Identity] VARCHAR(256) NULL,
    [LastPolicyUpdateTime] DATETIME NULL,
    [LastSyncAttemptTime] DATETIME NULL,
    [LastSuccessSync] DATETIME NULL,
    [LastDeviceWipeRequestor] VARCHAR(256) NULL,
    [Mailbox] VARCHAR(256) NULL,
    [DeviceImei] VARCHAR(20) NULL,
    [DeviceOSLanguage] VARCHAR(50) NULL,
    [DevicePhoneNumber] VARCHAR(50) NULL,
    [DeviceMobileOperator] VARCHAR(100) NULL,
    [NumberOfFoldersSynced] int NULL,
    CONSTRAINT [PK_Office365ActiveSyncDevices] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Office365ActiveSyncDevices_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [office365].[Office365Contact] (
    [Office365ContactId] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [DisplayName] nvarchar(256) NOT NULL,
    [Mail] nvarchar(256) NULL,
    CONSTRAINT [PK_Office365Contact] PRIMARY KEY ([Office365ContactId]),
    CONSTRAINT [FK_Office365Contact_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [office365].[Office365Domain] (
    [Office365DomainId] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [DomainName] nvarchar(256) NOT NULL,
    [AuthenticationType] nvarchar(32) NULL,
    [IsAdminManaged] bit NULL,
    [IsDefault] bit NULL,
    [IsInitial] bit NULL,
    [IsRoot] bit NULL,
    [IsVerified] bit NULL,
    [SupportedServices] nvarchar(512) NULL,
    [State] nvarchar(256) NULL,
    [AvailabilityStatus] nvarchar(150) NULL,
    CONSTRAINT [PK_Office365Domain] PRIMARY KEY ([Office365DomainId]),
    CONSTRAINT [FK_Office365Domain_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[Office365Groups] (
    [ID] int NOT NULL IDENTITY,
    [ObjectID] uniqueidentifier NOT NULL,
    [OrganizationId] int NOT NULL,
    [DisplayName] nvarchar(256) NULL,
    [Description] nvarchar(4000) NULL,
    [MailEnabled] bit NOT NULL,
    [SecurityEnabled] bit NOT NULL,
    [Mail] nvarchar(256) NULL,
    [MailNickname] nvarchar(256) NULL,
    [ProxyAddresses] nvarchar(4000) NULL,
    CONSTRAINT [PK_Office365Groups] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_Office365Groups_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[Office365Licenses] (
    [ID] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [SkuID] uniqueidentifier NOT NULL,
    [ConsumedUnits] int NOT NULL,
    [PrepaidUnitsEnabled] int NOT NULL,
    [PrepaidUnitsSuspended] int NOT NULL,
    [PrepaidUnitsWarning] int NOT NULL,
    [SkuPartNumber] nvarchar(150) NOT NULL,
    [AppliesTo] nvarchar(32) NULL,
    [CapabilityStatus] nvarchar(128) NOT NULL,
    CONSTRAINT [PK_Office365Licenses] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_Office365Licenses_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [Staging].[Office365Users] (
    [Id] int NOT NULL IDENTITY,
    [ObjectId] uniqueidentifier NOT NULL,
    [OrganizationId] int NOT NULL,
    [UserPrincipalName] nvarchar(256) NULL,
    [DisplayName] nvarchar(256) NULL,
    [Mail] nvarchar(256) NULL,
    [AccountEnabled] bit NULL,
    [AgeGroup] nvarchar(50) NULL,
    [City] nvarchar(500) NULL,
    [Company] nvarchar(500) NULL,
    [ConsentProvidedForMinor] nvarchar(50) NULL,
    [CreationType] nvarchar(150) NULL,
    [Department] nvarchar(500) NULL,
    [DirSyncEnabled] bit NULL,
    [FacsimileTelephoneNumber] nvarchar(256) NULL,
    [GivenName] nvarchar(500) NULL,
    [IsCompromised] bit NULL,
    [ImmutableId] nvarchar(250) NULL,
    [IsGlobalAdministrator] bit NULL,
    [IsLicensed] bit NULL,
    [JobTitle] nvarchar(500) NULL,
    [LastDirSyncTime] datetime NULL,
    [LegalAgeGroupClassification] nvarchar(256) NULL,
    [MailNickName] nvarchar(256) NULL,
    [Mobile] nvarchar(50) NULL,
    [OnPremisesSecurityIdentifier] nvarchar(256) NULL,
    [OtherMails] nvarchar(500) NULL,
    [PasswordPolicies] nvarchar(256) NULL,
    [PasswordProfile] nvarchar(256) NULL,
    [PhysicalDeliveryOfficeName] nvarchar(500) NULL,
    [PostalCode] nvarchar(40) NULL,
    [PreferredLanguage] nvarchar(150) NULL,
    [RefreshTokensValidFromDateTime] datetime NULL,
    [State] nvarchar(300) NULL,
    [Street] nvarchar(500) NULL,
    [Surname] nvarchar(256) NULL,
    [TelephoneNumber] nvarchar(50) NULL,
    [UsageLocation] nvarchar(256) NULL,
    [UserType] nvarchar(150) NULL,
    [ManagerUpn] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(500) NULL,
    [ResetPasswordOnNextLogon] bit NULL,
    [Name] nvarchar(500) NULL,
    CONSTRAINT [PK_Office365Users] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Office365Users_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tblOffice365Mailboxes] (
    [MailboxId] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [DisplayName] varchar(256) NULL,
    [PrimaryEmail] varchar(256) NULL,
    [EmailAddresses] varchar(4000) NULL,
    [Alias] varchar(256) NULL,
    [RecipientType] varchar(100) NULL,
    [RecipientTypeDetails] varchar(100) NULL,
    [UserPrincipalName] varchar(256) NULL,
    [Identity] varchar(256) NULL,
    CONSTRAINT [PK_tblOffice365Mailboxes] PRIMARY KEY ([MailboxId]),
    CONSTRAINT [FK_tblOffice365Mailboxes_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003423909]]] (
    [Id] int NOT NULL IDENTITY,
    [[string -2003423717]]] int NULL,
    [Metric] bigint NOT NULL,
    [Value] decimal(38,17) NOT NULL,
    [PerformanceCountersScanId] int NOT NULL,
    CONSTRAINT [PK_[string -2003423909]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[string -2003423909]]_[string -2003424021]]_[string -2003423717]]] FOREIGN KEY ([[string -2003423717]]]) REFERENCES [[string -2003549132]]].[[string -2003424021]]] ([Id]),
    CONSTRAINT [FK_[string -2003423909]]_[string -2003432490]]_PerformanceCountersScanId] FOREIGN KEY ([PerformanceCountersScanId]) REFERENCES [[string -2003549132]]].[[string -2003432490]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixAppliance] (
    [ApplianceId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    CONSTRAINT [PK_CitrixAppliance] PRIMARY KEY ([ApplianceId]),
    CONSTRAINT [FK_CitrixAppliance_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2] (
    [ConfigId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Key] ntext NOT NULL,
    [Value] ntext NULL,
    [IsCustomField] bit NOT NULL,
    CONSTRAINT [PK_CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2] PRIMARY KEY ([ConfigId]),
    CONSTRAINT [FK_CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixDataWarehouse_CitrixPoolPatches] (
    [PatchId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Name] ntext NOT NULL,
    [Description] ntext NULL,
    [Size] bigint NOT NULL,
    [Version] ntext NULL,
    [AfterApplyGuidance] ntext NULL,
    [Applied] bit NOT NULL,
    CONSTRAINT [PK_CitrixDataWarehouse_CitrixPoolPatches] PRIMARY KEY ([PatchId]),
    CONSTRAINT [FK_CitrixDataWarehouse_CitrixPoolPatches_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixDataWarehouse_CitrixPoolRestrictions] (
    [RestrictionId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Key] ntext NOT NULL,
    [Value] ntext NULL,
    CONSTRAINT [PK_CitrixDataWarehouse_CitrixPoolRestrictions] PRIMARY KEY ([RestrictionId]),
    CONSTRAINT [FK_CitrixDataWarehouse_CitrixPoolRestrictions_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Constants.ObjectNamespace]]].[CitrixNetwork] (
    [NetworkId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [Bridge] nvarchar(100) NULL,
    [Mtu] bigint NULL,
    [Tags] nvarchar(300) NULL,
    CONSTRAINT [PK_CitrixNetwork] PRIMARY KEY ([NetworkId]),
    CONSTRAINT [FK_CitrixNetwork_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [V1GenCitrix].[CitrixPhysicalInterface] (
    [InterfaceId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [DeviceName] VARCHAR(150) NOT NULL,
    [Mac] VARCHAR(50) NOT NULL,
    [Mtu] BIGINT NULL,
    [Dns] VARCHAR(50) NULL,
    [Ip] VARCHAR(50) NULL,
    [Netmask] VARCHAR(50) NULL,
    [Gateway] VARCHAR(50) NULL,
    [Vendor] VARCHAR(50) NULL,
    [Speed] BIGINT NULL,
    [LastUpdated] DATETIME NULL,
    [CurrentlyAttached] bit NULL,
    [DisallowUnplug] bit NULL,
    [IpV6] VARCHAR(50) NULL,
    [Device] VARCHAR(50) NULL,
    [IpConfigurationMode] VARCHAR(100) NULL,
    [IpV6ConfigurationMode] VARCHAR(100) NULL,
    [IpV6Gateway] VARCHAR(50) NULL,
    [Managed] bit NULL,
    [Management] bit NULL,
    [Physical] bit NULL,
    [PrimaryAddressType] VARCHAR(50) NULL,
    [Carier] bit NULL,
    [Duplex] bit NULL,
    [DeviceId] VARCHAR(50) NULL,
    [PciBusPath] VARCHAR(50) NULL,
    [VendorId] VARCHAR(50) NULL,
    [VendorName] VARCHAR(150) NULL,
    CONSTRAINT [PK_CitrixPhysicalInterface] PRIMARY KEY ([InterfaceId]),
    CONSTRAINT [FK_CitrixPhysicalInterface_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [citrix].[CitrixTemplate] (
    [TemplateId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Name] varchar(150) NOT NULL,
    CONSTRAINT [PK_CitrixTemplate] PRIMARY KEY ([TemplateId]),
    CONSTRAINT [FK_CitrixTemplate_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [asset].[CitrixUsers] (
    [UserId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Name] varchar(150) NOT NULL,
    [ShortName] varchar(150) NOT NULL,
    CONSTRAINT [PK_CitrixUsers] PRIMARY KEY ([UserId]),
    CONSTRAINT [FK_CitrixUsers_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixVirtualInterface] (
    [InterfaceId] int NOT NULL IDENTITY,
    [PoolId] int NOT NULL,
    [Device] nvarchar(150) NOT NULL,
    [Mac] nvarchar(50) NOT NULL,
    [MacAutoGenerated] bit NULL,
    [Gateway] nvarchar(50) NULL,
    [Mtu] bigint NULL,
    [StatusCode] bigint NULL,
    [StatusDetails] nvarchar(150) NULL,
    [CurrentlyAttached] bit NULL,
    [QosAlgorithmType] nvarchar(50) NULL,
    [QosAlgorithms] nvarchar(150) NULL,
    [LockingMode] nvarchar(50) NULL,
    CONSTRAINT [PK_CitrixVirtualInterface] PRIMARY KEY ([InterfaceId]),
    CONSTRAINT [FK_CitrixVirtualInterface_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId]) ON DELETE CASCADE
);
GO

CREATE TABLE [XA_Host] (
    [HostId] int NOT NULL IDENTITY,
    [PoolId] int NULL,
    [AssetId] int NOT NULL,
    [Hostname] varchar(150) NOT NULL,
    [Name] varchar(150) NOT NULL,
    [Description] varchar(150) NULL,
    [IsMaster] bit NOT NULL,
    [Address] varchar(150) NULL,
    [CrashDumpStorageId] int NULL,
    [Edition] varchar(150) NULL,
    [Enabled] bit NULL,
    [ExternalAuthenticationServiceName] varchar(50) NULL,
    [ExternalAuthenticationType] varchar(50) NULL,
    [LocalCacheStorageId] int NULL,
    [MemoryOverhead] bigint NULL,
    [PowerOnMode] varchar(50) NULL,
    [SchedulerPolicy] varchar(150) NULL,
    [SslLegacy] bit NULL,
    [SuspendImageStorageId] int NULL,
    [Tags] varchar(300) NULL,
    [Display] varchar(100) NULL,
    [LastUpdated] DateTime NULL,
    [Live] bit NULL,
    [MemoryFree] bigint NULL,
    [MemoryTotal] bigint NULL,
    CONSTRAINT [PK_XA_Host] PRIMARY KEY ([HostId]),
    CONSTRAINT [FK_XA_Host_[string -2003518449]]_PoolId] FOREIGN KEY ([PoolId]) REFERENCES [[string -2003549132]]].[[string -2003518449]]] ([PoolId])
);
GO

CREATE TABLE [toolkit].[adgroup] (
    [ID] int NOT NULL IDENTITY,
    [AdObjectId] int NOT NULL,
    [ManagerAdObjectId] int NULL,
    [GroupType] nvarchar(max) NULL,
    [Name] nvarchar(500) NULL,
    [Description] nvarchar(500) NULL,
    CONSTRAINT [PK_adgroup] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_adgroup_adobject_AdObjectId] FOREIGN KEY ([AdObjectId]) REFERENCES [toolkit].[adobject] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[DbDatabase.Identity.DatabaseSchema]]].[Computer] (
    [Id] int NOT NULL IDENTITY,
    [AdObjectId] int NOT NULL,
    [AssetId] int NOT NULL,
    [Ou] varchar(450) NULL,
    CONSTRAINT [PK_Computer] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Computer_adobject_AdObjectId] FOREIGN KEY ([AdObjectId]) REFERENCES [toolkit].[adobject] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AssetGroupFilters] (
    [FilterId] int NOT NULL IDENTITY,
    [AssetGroupId] int NOT NULL,
    [Compare] int NOT NULL,
    [Operator] int NOT NULL,
    [Comparevalue] nvarchar(2000) NULL,
    [VersionCompareValue] nvarchar(200) NULL,
    CONSTRAINT [PK_AssetGroupFilters] PRIMARY KEY ([FilterId]),
    CONSTRAINT [FK_AssetGroupFilters_AssetGroups_AssetGroupId] FOREIGN KEY ([AssetGroupId]) REFERENCES [dbo].[AssetGroups] ([AssetGroupId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Service].[PerformanceCounterTarget] (
    [Id] int NOT NULL IDENTITY,
    [Enabled] bit NOT NULL,
    [IntervalMinutes] int NOT NULL,
    [Name] nvarchar(200) NOT NULL,
    [TargetGroupType] int NOT NULL,
    [ReportQuery] nvarchar(200) NULL,
    [AssetGroupId] int NULL,
    [Metrics] bigint NULL,
    CONSTRAINT [PK_PerformanceCounterTarget] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_PerformanceCounterTarget_AssetGroups_AssetGroupId] FOREIGN KEY ([AssetGroupId]) REFERENCES [dbo].[AssetGroups] ([AssetGroupId]),
    CONSTRAINT [FK_PerformanceCounterTarget_[ConstSQLSystem.cSystemReportTable]]_ReportQuery] FOREIGN KEY ([ReportQuery]) REFERENCES [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemReportTable]]] ([Reportquery])
);
GO

CREATE TABLE [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [UserId] int NOT NULL,
    [GroupId] int NOT NULL,
    [Type] nvarchar(20) NOT NULL,
    [UserName] nvarchar(50) NOT NULL,
    [Comment] nvarchar(500) NULL,
    [HomeDirectory] nvarchar(max) NULL,
    [LoginShell] nvarchar(max) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[IDCNames.LinuxUsersTable]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[IDCNames.LinuxUsersTable]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]] (
    [[nameTblAssetsLnxOpticalDrivesColId]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Vendor] nvarchar(50) NULL,
    [Path] nvarchar(256) NULL,
    [Product] nvarchar(50) NULL,
    [Bus] nvarchar(20) NULL,
    [BusType] nvarchar(50) NULL,
    [Mount] nvarchar(256) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]] PRIMARY KEY ([[nameTblAssetsLnxOpticalDrivesColId]]]),
    CONSTRAINT [FK_[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]] (
    [[nameTblAssetsLnxPciCardsColId]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] nvarchar(200) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [Type] nvarchar(200) NULL,
    [DeviceId] nvarchar(200) NULL,
    [LastChanged] datetime2 NOT NULL,
    [SubsystemName] nvarchar(200) NULL,
    [SubsystemManufacturer] nvarchar(200) NULL,
    CONSTRAINT [PK_[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]] PRIMARY KEY ([[nameTblAssetsLnxPciCardsColId]]]),
    CONSTRAINT [FK_[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003455039]]] (
    [[string -2003454959]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [[string -2003454981]]] nvarchar(300) NULL,
    [[string -2003523271]]] nvarchar(50) NULL,
    [Type] nvarchar(200) NULL,
    [DeviceId] nvarchar(200) NULL,
    [SubsystemName] nvarchar(200) NULL,
    [SubsystemManufacturer] nvarchar(200) NULL,
    [Parent] nvarchar(100) NULL,
    [LastChanged] datetime2 NOT NULL,
    [Handle] nvarchar(max) NULL,
    CONSTRAINT [PK_[string -2003455039]]] PRIMARY KEY ([[string -2003454959]]]),
    CONSTRAINT [FK_[string -2003455039]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003456086]]] (
    [[string -2003456001]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ProductName] nvarchar(50) NULL,
    [Manufacturer] nvarchar(50) NULL,
    [Version] nvarchar(50) NULL,
    [SerialNumber] nvarchar(50) NULL,
    [LocationInChassis] nvarchar(50) NULL,
    [Type] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003456086]]] PRIMARY KEY ([[string -2003456001]]]),
    CONSTRAINT [FK_[string -2003456086]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003456332]]] (
    [[string -2003456158]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Version] nvarchar(150) NULL,
    [ReleaseDate] nvarchar(150) NULL,
    [Address] nvarchar(150) NULL,
    [Vendor] nvarchar(150) NULL,
    [RuntimeSize] nvarchar(150) NULL,
    [RomSize] nvarchar(150) NULL,
    [LastChanged] datetime2 NOT NULL,
    [ReleaseDateUtc] datetime2 NULL,
    CONSTRAINT [PK_[string -2003456332]]] PRIMARY KEY ([[string -2003456158]]]),
    CONSTRAINT [FK_[string -2003456332]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003552887]]] (
    [[string -2003552363]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ServiceUniqueId] int NOT NULL,
    [AcceptPause] bit NULL,
    [AcceptStop] bit NULL,
    [DesktopInteract] nvarchar(max) NULL,
    [Started] bit NOT NULL,
    [StartId] int NULL,
    [StateId] int NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003552887]]] PRIMARY KEY ([[string -2003552363]]]),
    CONSTRAINT [FK_[string -2003552887]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_[string -2003552887]]_[AssetServiceStateConstants.S014560]]_StateId] FOREIGN KEY ([StateId]) REFERENCES [[AssetServiceStateConstants.S014561]]].[[AssetServiceStateConstants.S014560]]] ([[AssetServiceStateConstants.S014562]]]),
    CONSTRAINT [FK_[string -2003552887]]_[AssetServiceUniConstants.S014564]]_ServiceUniqueId] FOREIGN KEY ([ServiceUniqueId]) REFERENCES [[AssetServiceUniConstants.S014565]]].[[AssetServiceUniConstants.S014564]]] ([[AssetServiceUniConstants.S014566]]]) ON DELETE CASCADE,
    CONSTRAINT [FK_[string -2003552887]]_[string -2003552984]]_StartId] FOREIGN KEY ([StartId]) REFERENCES [[string -2003549132]]].[[string -2003552984]]] ([[string -2003552966]]])
);
GO

CREATE TABLE [asset].[antiviruses] (
    [id] int NOT NULL IDENTITY,
    [DisplayName] nvarchar(300) NULL,
    [onAccessScanningEnabled] bit NULL,
    [productUpToDate] datetime2 NULL,
    [LastChanged] datetime2(0) NOT NULL,
    [ProductState] nvarchar(max) NULL,
    [AssetID] int NOT NULL,
    CONSTRAINT [PK_antiviruses] PRIMARY KEY ([id]),
    CONSTRAINT [FK_antiviruses_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [AssetGroup_Asset] (
    [AssetGroupId] int NOT NULL,
    [AssetsId] int NOT NULL,
    CONSTRAINT [PK_AssetGroup_Asset] PRIMARY KEY ([AssetGroupId], [AssetsId]),
    CONSTRAINT [FK_AssetGroup_Asset_ASSETS_AssetsId] FOREIGN KEY ([AssetsId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_AssetGroup_Asset_AssetGroups_AssetGroupId] FOREIGN KEY ([AssetGroupId]) REFERENCES [dbo].[AssetGroups] ([AssetGroupId]) ON DELETE CASCADE
);
GO

CREATE TABLE [INFO].[ASSETUSER] (
    [ID] int NOT NULL IDENTITY,
    [USERNAME] nvarchar(150) NULL,
    [DOMAIN] nvarchar(150) NULL,
    [ASSETID] int NULL,
    [TYPE] nvarchar(max) NULL,
    [COMMENTS] nvarchar(150) NULL,
    [LASTCHANGED] DATETIME NOT NULL,
    [STARTDATE] DATETIME NULL,
    [ENDDATE] DATETIME NULL,
    [OU] nvarchar(500) NULL,
    [ADOBJECTID] int NULL,
    [ISLOCALUSER] bit NOT NULL,
    [CLOUD_ID] nvarchar(128) NULL,
    CONSTRAINT [PK_ASSETUSER] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_ASSETUSER_ASSETS_ASSETID] FOREIGN KEY ([ASSETID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AwsAsset] (
    [AwsAssetId] int NOT NULL IDENTITY,
    [TopAssetId] int NOT NULL,
    [AwsType] nvarchar(max) NOT NULL,
    [AwsIsDefault] bit NULL,
    [AwsState] nvarchar(max) NULL,
    [AwsVpcId] nvarchar(max) NULL,
    [AwsRegion] nvarchar(max) NULL,
    [AwsRegionCode] nvarchar(max) NULL,
    [AwsInstanceTenancy] nvarchar(max) NULL,
    [AwsLastChanged] datetime NOT NULL,
    CONSTRAINT [PK_AwsAsset] PRIMARY KEY ([AwsAssetId]),
    CONSTRAINT [FK_AwsAsset_ASSETS_TopAssetId] FOREIGN KEY ([TopAssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [SchemaSls].[AzureResourceGroups] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SubscriptionId] nvarchar(36) NOT NULL,
    [LastChanged] datetime2 NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    CONSTRAINT [PK_AzureResourceGroups] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureResourceGroups_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [InstalledSoftware].[C_LinuxProcessor] (
    [C_LinuxProcessorID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Socket] nvarchar(200) NULL,
    [Type] nvarchar(200) NULL,
    [Family] nvarchar(200) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [ID] nvarchar(200) NULL,
    [Version] nvarchar(200) NULL,
    [Voltage] nvarchar(200) NULL,
    [ExternalClock] nvarchar(200) NULL,
    [MaxSpeed] nvarchar(200) NULL,
    [CurrentSpeed] nvarchar(200) NULL,
    [Status] nvarchar(200) NULL,
    [SerialNumber] nvarchar(200) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_C_LinuxProcessor] PRIMARY KEY ([C_LinuxProcessorID]),
    CONSTRAINT [FK_C_LinuxProcessor_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[EF_VMWARE_VCENTER] (
    [EF_VMWARE_VCENTER_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_EF_VMWARE_VCENTER] PRIMARY KEY ([EF_VMWARE_VCENTER_ID]),
    CONSTRAINT [FK_EF_VMWARE_VCENTER_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [lspro].[Fileversion] (
    [fileversionid] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Found] bit NULL,
    [FilePathfull] varchar(1000) NULL,
    [fileversion] varchar(100) NULL,
    [CompanyName] varchar(300) NULL,
    [Filesize] numeric(17,4) NULL,
    [LastChanged] DateTime2 NOT NULL,
    [CreationDate] DateTime2 NULL,
    [LastAccessed] DateTime2 NULL,
    [LastModified] DateTime2 NULL,
    CONSTRAINT [PK_Fileversion] PRIMARY KEY ([fileversionid]),
    CONSTRAINT [FK_Fileversion_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [ALSDBO].[FO_HYPERV_GUEST] (
    [GUEST_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] NVARCHAR(255) NULL,
    [EnabledState] int NULL,
    [HealthState] int NULL,
    [LastChanged] DATE NOT NULL,
    [Memory] int NULL,
    [InstanceId] NVARCHAR(50) NULL,
    [GuestAssetId] int NULL,
    CONSTRAINT [PK_FO_HYPERV_GUEST] PRIMARY KEY ([GUEST_ID]),
    CONSTRAINT [FK_FO_HYPERV_GUEST_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Common].[IndirectScan] (
    [IndirectScanId] int NOT NULL IDENTITY,
    [ScannedById] int NOT NULL,
    [LastChanged] datetime NOT NULL,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_IndirectScan] PRIMARY KEY ([IndirectScanId]),
    CONSTRAINT [FK_IndirectScan_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[linux_physical_processors] (
    [id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ModelName] nvarchar(500) NULL,
    [ModelType] nvarchar(500) NULL,
    [Stepping] int NULL,
    [Manufacturer] nvarchar(500) NULL,
    [Family] nvarchar(500) NULL,
    [Architecture] nvarchar(500) NULL,
    [OpModes] nvarchar(500) NULL,
    [NumberOfPhysicalCores] int NULL,
    [ThreadsPerPhysicalCore] nvarchar(max) NULL,
    [NumberOfLogicalCores] int NULL,
    [Sockets] int NULL,
    [CurrentClockSpeed] nvarchar(500) NULL,
    [MinimumClockSpeed] nvarchar(500) NULL,
    [MaximumClockSpeed] nvarchar(500) NULL,
    [BogoMips] nvarchar(500) NULL,
    [L1dCacheSize] nvarchar(500) NULL,
    [L1iCacheSize] nvarchar(500) NULL,
    [L2CacheSize] nvarchar(500) NULL,
    [L3CacheSize] nvarchar(500) NULL,
    [ByteOrder] nvarchar(500) NULL,
    [AddressSizes] nvarchar(500) NULL,
    [Virtualization] nvarchar(500) NULL,
    [HypervisorVendor] nvarchar(500) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_linux_physical_processors] PRIMARY KEY ([id]),
    CONSTRAINT [FK_linux_physical_processors_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [linuxEnclosure_lsdata] (
    [sysID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ChassisTypes] numeric(18,0) NULL,
    [LockPresent] bit NULL,
    [Manufacturer] varchar(450) NULL,
    [SecurityStatus] numeric(18,0) NULL,
    [Serial] varchar(300) NULL,
    [SmBiosAssetTag] varchar(300) NULL,
    [Version] varchar(300) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_linuxEnclosure_lsdata] PRIMARY KEY ([sysID]),
    CONSTRAINT [FK_linuxEnclosure_lsdata_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [linuxFileInfo_lsdata] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [FilePath] varchar(1000) NOT NULL,
    [Owner] varchar(500) NULL,
    [Type] varchar(100) NULL,
    [Size] bigint NULL,
    [Found] bit NOT NULL,
    [LastAccessed] datetime NULL,
    [LastModified] datetime NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_linuxFileInfo_lsdata] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_linuxFileInfo_lsdata_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxGraphicsCard] (
    [GraphicCardId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] nvarchar(200) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [Type] nvarchar(200) NULL,
    [DeviceId] nvarchar(200) NULL,
    [LastChanged] datetime NOT NULL,
    [SubsystemName] nvarchar(200) NULL,
    [SubsystemManufacturer] nvarchar(200) NULL,
    [PciSlot] nvarchar(200) NULL,
    CONSTRAINT [PK_LinuxGraphicsCard] PRIMARY KEY ([GraphicCardId]),
    CONSTRAINT [FK_LinuxGraphicsCard_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxGroup] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [GroupId] int NOT NULL,
    [Name] nvarchar(50) NOT NULL,
    [Type] nvarchar(20) NOT NULL,
    [LastChanged] datetime NOT NULL,
    [UserNames] nvarchar(max) NULL,
    CONSTRAINT [PK_LinuxGroup] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_LinuxGroup_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxMemoryController] (
    [id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SupportedInterleave] varchar(50) NULL,
    [CurrentInterleave] varchar(50) NULL,
    [MaxMemoryModuleSize] varchar(20) NULL,
    [MaxTotalMemorySize] varchar(20) NULL,
    [SupportedSpeeds] varchar(100) NULL,
    [SupportedMemTypes] varchar(100) NULL,
    [MemoryModuleVoltage] varchar(10) NULL,
    [NumberOfSlots] varchar(10) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_LinuxMemoryController] PRIMARY KEY ([id]),
    CONSTRAINT [FK_LinuxMemoryController_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxMemoryDevice] (
    [ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [TotalWidth] nvarchar(20) NULL,
    [DataWidth] nvarchar(20) NULL,
    [Size] nvarchar(20) NULL,
    [FormFactor] nvarchar(20) NULL,
    [Set] nvarchar(20) NULL,
    [Locator] nvarchar(20) NULL,
    [BankLocator] nvarchar(40) NULL,
    [Type] nvarchar(20) NULL,
    [TypeDetail] nvarchar(60) NULL,
    [Speed] nvarchar(20) NULL,
    [Manufacturer] nvarchar(40) NULL,
    [SerialNumber] nvarchar(20) NULL,
    [LastChanged] datetime NOT NULL,
    [DeviceName] nvarchar(max) NULL,
    CONSTRAINT [PK_LinuxMemoryDevice] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_LinuxMemoryDevice_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [PUBLIC].[LinuxVolumeGroups] (
    [VolumeGroup_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] varchar(500) NULL,
    [Uuid] varchar(500) NULL,
    [Size] bigint NULL,
    [Free] bigint NULL,
    [Access] varchar(500) NULL,
    [Status] varchar(500) NULL,
    [Format] varchar(500) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_LinuxVolumeGroups] PRIMARY KEY ([VolumeGroup_ID]),
    CONSTRAINT [FK_LinuxVolumeGroups_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [PUBLIC].[LinuxVolumes] (
    [Volume_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Type] varchar(20) NULL,
    [Size] varchar(30) NULL,
    [Mounted] varchar(20) NULL,
    [Path] varchar(50) NULL,
    [MountPoint] varchar(50) NULL,
    [Label] varchar(50) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_LinuxVolumes] PRIMARY KEY ([Volume_ID]),
    CONSTRAINT [FK_LinuxVolumes_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Lsx_Linux] (
    [Lsx_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Manufacturer] varchar(150) NULL,
    [Lsx_Model] varchar(150) NULL,
    [Version] varchar(150) NULL,
    [Serial] varchar(150) NULL,
    [Uuid] varchar(150) NULL,
    [WakeupTime] varchar(150) NULL,
    [BootStatus] varchar(150) NULL,
    [NetworkNodeHostname] varchar(150) NULL,
    [KernelName] varchar(150) NULL,
    [KernelRelease] varchar(150) NULL,
    [KernelVersion] varchar(150) NULL,
    [MachineHardwareName] varchar(150) NULL,
    [ProcessorType] varchar(150) NULL,
    [HardwarePlatform] varchar(150) NULL,
    [OperatingSystem] varchar(150) NULL,
    [OsRelease] varchar(150) NULL,
    [SystemSku] varchar(150) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_Lsx_Linux] PRIMARY KEY ([Lsx_ID]),
    CONSTRAINT [FK_Lsx_Linux_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dtProperties].[MAC_ADDRESS] (
    [MacID] bigint NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [Mac] nvarchar(50) NOT NULL,
    [LastChanged] datetime NOT NULL DEFAULT GETDATE(),
    [FoundByLastScanTypeBitmask] int NOT NULL,
    [IsSvi] bit NOT NULL,
    CONSTRAINT [PK_MAC_ADDRESS] PRIMARY KEY ([MacID]),
    CONSTRAINT [FK_MAC_ADDRESS_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Relations].[PnpSignedDriver] (
    [PnpId] bigint NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [DriverUniId] int NOT NULL,
    [DeviceId] varchar(200) NOT NULL,
    [CompatId] varchar(150) NULL,
    [DevLoader] varchar(20) NULL,
    [DriverName] varchar(40) NULL,
    [FriendlyName] varchar(150) NULL,
    [DriverDate] datetime NULL,
    [DriverVersion] varchar(100) NULL,
    [HardwareId] varchar(150) NULL,
    [InfName] varchar(50) NULL,
    [IsSigned] bit NOT NULL,
    [Location] varchar(200) NULL,
    [Pdo] varchar(100) NULL,
    [Manufacturer] varchar(100) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_PnpSignedDriver] PRIMARY KEY ([PnpId]),
    CONSTRAINT [FK_PnpSignedDriver_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_PnpSignedDriver_[string -2003433684]]_DriverUniId] FOREIGN KEY ([DriverUniId]) REFERENCES [[string -2003549132]]].[[string -2003433684]]] ([[string -2003433490]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[Sccm_Servers] (
    [Sccm_ServerID] int NOT NULL IDENTITY,
    [AssetID] int NULL,
    [LastScanDate] datetime NULL,
    [ServerName] varchar(60) NOT NULL,
    [Domain] varchar(60) NOT NULL,
    CONSTRAINT [PK_Sccm_Servers] PRIMARY KEY ([Sccm_ServerID]),
    CONSTRAINT [FK_Sccm_Servers_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID])
);
GO

CREATE TABLE [dbo].[Snmpinfo] (
    [SnmpInfoID] BigInt NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [IfIndex] int NULL,
    [IfDescription] VarChar(255) NULL,
    [IfType] decimal(18,0) NULL,
    [IfMtu] decimal(18,0) NULL,
    [IfSpeed] decimal(18,0) NULL,
    [IfIpAddress] VarChar(100) NULL,
    [IfMask] VarChar(100) NULL,
    [IfMacaddress] VarChar(50) NULL,
    [IfAdminstatus] int NULL,
    [IfOperstatus] int NULL,
    [Lastchanged] DateTime NOT NULL,
    [Uplink] bit NOT NULL,
    [Portname] VarChar(50) NULL,
    [Vlan] VarChar(2048) NULL,
    [IfName] VarChar(255) NULL,
    [IfAlias] VarChar(255) NULL,
    [DefaultGateway] VarChar(50) NULL,
    CONSTRAINT [PK_Snmpinfo] PRIMARY KEY ([SnmpInfoID]),
    CONSTRAINT [FK_Snmpinfo_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[SoftwaresHistory] (
    [TrackerCode] nvarchar(450) NOT NULL,
    [Action] float(18) NULL,
    [SoftwareVersion] nvarchar(100) NULL,
    [AssetId] int NOT NULL,
    [CurrentUser] nvarchar(max) NULL,
    [InstallDate] datetime NULL,
    [LastChanged] datetime NOT NULL,
    [Is32Bit] nvarchar(max) NULL,
    [MSI] nvarchar(max) NULL,
    [MsStore] bit NOT NULL,
    [Software] int NULL,
    CONSTRAINT [PK_SoftwaresHistory] PRIMARY KEY ([TrackerCode]),
    CONSTRAINT [FK_SoftwaresHistory_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [TablePrefix_ChromeOses] (
    [[DatabaseConstants.PrimaryKey]]] int NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [AnnotatedAssetID] nvarchar(200) NULL,
    [AnnotatedLocation] nvarchar(200) NULL,
    [AnnotatedUser] nvarchar(100) NULL,
    [BootMode] nvarchar(50) NULL,
    [DeviceId] nvarchar(100) NOT NULL,
    [EthernetMacAddress] nvarchar(20) NULL,
    [FirmwareVersion] nvarchar(50) NULL,
    [LastEnrollmentTime] datetime NULL,
    [LastSync] datetime NULL,
    [MacAddress] nvarchar(20) NULL,
    [Meid] nvarchar(15) NULL,
    [Model] nvarchar(100) NULL,
    [Notes] nvarchar(500) NULL,
    [OrderNumber] nvarchar(200) NULL,
    [OrgUnitPath] nvarchar(500) NULL,
    [OsVersion] nvarchar(50) NULL,
    [PlatformVersion] nvarchar(100) NULL,
    [SerialNumber] nvarchar(50) NULL,
    [Status] nvarchar(50) NULL,
    [SupportEndDate] datetime NULL,
    [SystemRamTotal] bigint NULL,
    [WillAutoRenew] bit NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_TablePrefix_ChromeOses] PRIMARY KEY ([[DatabaseConstants.PrimaryKey]]]),
    CONSTRAINT [FK_TablePrefix_ChromeOses_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_AssetLinuxMemoryModule] (
    [tbl_AssetLinuxMemoryModule_PK] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Socket] varchar(20) NULL,
    [BankConnections] varchar(20) NULL,
    [CurrentSpeed] varchar(20) NULL,
    [Type] varchar(20) NULL,
    [InstalledSize] varchar(50) NULL,
    [EnabledSize] varchar(50) NULL,
    [ErrorStatus] varchar(20) NULL,
    [Datelog] datetime NOT NULL,
    [Locator] nvarchar(max) NULL,
    CONSTRAINT [PK_tbl_AssetLinuxMemoryModule] PRIMARY KEY ([tbl_AssetLinuxMemoryModule_PK]),
    CONSTRAINT [FK_tbl_AssetLinuxMemoryModule_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_Linux_HardDisk] (
    [Linux_HardDisk_Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Filesystem] varchar(400) NULL,
    [Type] varchar(100) NULL,
    [Size] varchar(30) NULL,
    [Used] varchar(30) NULL,
    [Available] varchar(30) NULL,
    [Percentage] varchar(10) NULL,
    [MountedOn] varchar(300) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_tbl_Linux_HardDisk] PRIMARY KEY ([Linux_HardDisk_Id]),
    CONSTRAINT [FK_tbl_Linux_HardDisk_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tblLinuxHardDisks] (
    [fldID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] nvarchar(500) NULL,
    [Size] bigint NULL,
    [State] nvarchar(500) NULL,
    [Hctl] nvarchar(500) NULL,
    [MajMin] nvarchar(500) NULL,
    [Hotplug] bit NULL,
    [Model] nvarchar(500) NULL,
    [Serial] nvarchar(500) NULL,
    [Vendor] nvarchar(500) NULL,
    [Rev] nvarchar(500) NULL,
    [LastChanged] datetime NOT NULL,
    [HardDiskID] int NULL,
    CONSTRAINT [PK_tblLinuxHardDisks] PRIMARY KEY ([fldID]),
    CONSTRAINT [FK_tblLinuxHardDisks_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tblOperatingSystem] (
    [Osid] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [BuildType] varchar(450) NULL,
    [Caption] varchar(450) NULL,
    [Codeset] varchar(50) NULL,
    [Countrycode] varchar(50) NULL,
    [Currenttimezone] decimal(18,0) NULL,
    [DataExecutionPrevention_32BitApplications] bit NULL,
    [DataExecutionPrevention_Available] bit NULL,
    [DataExecutionPrevention_Drivers] bit NULL,
    [DataExecutionPrevention_SupportPolicy] decimal(18,0) NULL,
    [Debug] bit NULL,
    [EncryptionLevel] decimal(18,0) NULL,
    [ForegroundApplicationBoost] int NULL,
    [InstallDate] datetime NULL,
    [LargeSystemCache] bit NULL,
    [MaxProcessMemorySize] decimal(18,0) NULL,
    [NumberOfLicensedUsers] decimal(18,0) NULL,
    [Organization] varchar(450) NULL,
    [OsLanguage] decimal(18,0) NULL,
    [OsProductSuite] decimal(18,0) NULL,
    [OsType] decimal(18,0) NULL,
    [OtherTypeDescription] varchar(50) NULL,
    [PlusProductId] varchar(50) NULL,
    [PlusVersionNumber] varchar(50) NULL,
    [ProductType] decimal(18,0) NULL,
    [RegisteredUser] varchar(450) NULL,
    [SerialNumber] varchar(50) NULL,
    [ServicePackMajorVersion] decimal(18,0) NULL,
    [ServicePackMinorVersion] decimal(18,0) NULL,
    [SizeStoredInPagingFiles] decimal(18,0) NULL,
    [Suitemask] decimal(18,0) NULL,
    [SystemDevice] varchar(450) NULL,
    [SystemDrive] varchar(50) NULL,
    [TotalVirtualMemorysize] decimal(18,0) NULL,
    [TotalVisibleMemorySize] decimal(18,0) NULL,
    [Version] varchar(50) NULL,
    [WindowsDirectory] varchar(300) NULL,
    [Lastchanged] datetime NOT NULL,
    CONSTRAINT [PK_tblOperatingSystem] PRIMARY KEY ([Osid]),
    CONSTRAINT [FK_tblOperatingSystem_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [tLnLinuxNetworkDetection] (
    [LinuxNetworkDetectionID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Name] varchar(200) NULL,
    [LinkEncap] varchar(200) NULL,
    [Mac] varchar(200) NULL,
    [IP4] varchar(200) NULL,
    [IP6] varchar(200) NULL,
    [Broadcast] varchar(200) NULL,
    [Netmask] varchar(200) NULL,
    [Scope] varchar(200) NULL,
    [LastChanged] datetime2 NOT NULL,
    [Gateway] varchar(200) NULL,
    [QDisc] varchar(200) NULL,
    [Master] varchar(200) NULL,
    [Mtu] int NULL,
    [Group] varchar(200) NULL,
    [State] varchar(200) NULL,
    CONSTRAINT [PK_tLnLinuxNetworkDetection] PRIMARY KEY ([LinuxNetworkDetectionID]),
    CONSTRAINT [FK_tLnLinuxNetworkDetection_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AzureAdObject] (
    [AzureAdObjectId] int NOT NULL IDENTITY,
    [AzureAdContainerId] int NOT NULL,
    [AzureAdObjectType] int NOT NULL,
    CONSTRAINT [PK_AzureAdObject] PRIMARY KEY ([AzureAdObjectId]),
    CONSTRAINT [FK_AzureAdObject_AzCtrnrs_AzureAdContainerId] FOREIGN KEY ([AzureAdContainerId]) REFERENCES [AzureScanning].[AzCtrnrs] ([ContainerId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AzureAdOrganization] (
    [Id] int NOT NULL,
    [BusinessPhone] nvarchar(50) NULL,
    [City] nvarchar(500) NULL,
    [CompanyLastDirSyncTime] datetime2 NULL,
    [Country] nvarchar(500) NULL,
    [CountryLetterCode] nvarchar(16) NULL,
    [DirSyncEnabled] bit NULL,
    [Displayname] nvarchar(256) NULL,
    [PostalCode] nvarchar(60) NULL,
    [State] nvarchar(256) NULL,
    [Street] nvarchar(256) NULL,
    CONSTRAINT [PK_AzureAdOrganization] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureAdOrganization_AzCtrnrs_Id] FOREIGN KEY ([Id]) REFERENCES [AzureScanning].[AzCtrnrs] ([ContainerId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[BootConfiguration] (
    [ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [BootConfigurationUniId] int NOT NULL,
    [LastChanged] smalldatetime NOT NULL,
    CONSTRAINT [PK_BootConfiguration] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_BootConfiguration_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_BootConfiguration_BootConfigurationUni_BootConfigurationUniId] FOREIGN KEY ([BootConfigurationUniId]) REFERENCES [dbo].[BootConfigurationUni] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_CertificateEnhancedKeyUsages] (
    [EnhancedKeyUsageId] bigint NOT NULL IDENTITY,
    [CertificateId] bigint NOT NULL,
    [OidName] nvarchar(200) NULL,
    [OidValue] nvarchar(200) NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_tbl_CertificateEnhancedKeyUsages] PRIMARY KEY ([EnhancedKeyUsageId]),
    CONSTRAINT [FK_tbl_CertificateEnhancedKeyUsages_CertificateScanCertificate_CertificateId] FOREIGN KEY ([CertificateId]) REFERENCES [dbo].[CertificateScanCertificate] ([CertificateId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_CertificateKeyUsages] (
    [KeyUsageId] bigint NOT NULL IDENTITY,
    [CertificateId] bigint NOT NULL,
    [KeyUsageTypeId] int NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_tbl_CertificateKeyUsages] PRIMARY KEY ([KeyUsageId]),
    CONSTRAINT [FK_tbl_CertificateKeyUsages_CertificateScanCertificate_CertificateId] FOREIGN KEY ([CertificateId]) REFERENCES [dbo].[CertificateScanCertificate] ([CertificateId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_CertificateLocation] (
    [CertificateLocationId] bigint NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Store] nvarchar(330) NOT NULL,
    [Folder] nvarchar(50) NOT NULL,
    [CertificateId] bigint NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_tbl_CertificateLocation] PRIMARY KEY ([CertificateLocationId]),
    CONSTRAINT [FK_tbl_CertificateLocation_CertificateScanCertificate_CertificateId] FOREIGN KEY ([CertificateId]) REFERENCES [dbo].[CertificateScanCertificate] ([CertificateId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[RalvoRixCloudPrerequisitesReason] (
    [ReasonId] int NOT NULL IDENTITY,
    [CloudPrerequisitesCheckId] int NOT NULL,
    [PrerequisiteType] int NOT NULL,
    [Reason] nvarchar(500) NOT NULL,
    CONSTRAINT [PK_RalvoRixCloudPrerequisitesReason] PRIMARY KEY ([ReasonId]),
    CONSTRAINT [FK_RalvoRixCloudPrerequisitesReason_CloudPrerequisitesCheck_CloudPrerequisitesCheckId] FOREIGN KEY ([CloudPrerequisitesCheckId]) REFERENCES [LsData].[CloudPrerequisitesCheck] ([CloudPrerequisitesCheckId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Global.DataLayerDB]]].[[Global.DataLayerTableAlter]]UI$U$IP_CREDENTIALS] (
    [ID] int NOT NULL IDENTITY,
    [Priority] int NOT NULL,
    [IpAddress] VARCHAR(15) NOT NULL,
    [CredId] int NOT NULL,
    [CloudId] VARCHAR(128) NULL,
    CONSTRAINT [PK_[Global.DataLayerTableAlter]]UI$U$IP_CREDENTIALS] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_[Global.DataLayerTableAlter]]UI$U$IP_CREDENTIALS_Credentials_CredId] FOREIGN KEY ([CredId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Global.DataLayerDB]]].[[Global.DataLayerTableAlter]]UW$U$WIN_CREDENTIALS] (
    [ID] int NOT NULL IDENTITY,
    [AssetUnique] VARCHAR(300) NOT NULL,
    [CredId] int NOT NULL,
    [CloudId] VARCHAR(128) NULL,
    CONSTRAINT [PK_[Global.DataLayerTableAlter]]UW$U$WIN_CREDENTIALS] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_[Global.DataLayerTableAlter]]UW$U$WIN_CREDENTIALS_Credentials_CredId] FOREIGN KEY ([CredId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [LsContent].[ScanningTarget_DomainCredential] (
    [Id] bigint NOT NULL IDENTITY,
    [DomainName] nvarchar(150) NOT NULL,
    [CredId] int NOT NULL,
    [IsWorkgroup] bit NOT NULL,
    [Priority] int NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_ScanningTarget_DomainCredential] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ScanningTarget_DomainCredential_Credentials_CredId] FOREIGN KEY ([CredId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AssetExclusion] (
    [ID] int NOT NULL IDENTITY,
    [AssetTypeID] int NOT NULL,
    [Servername] nvarchar(60) NOT NULL,
    [Comment] nvarchar(150) NULL,
    [AssetExclusionReasonID] int NULL,
    [CloudID] nvarchar(128) NULL,
    CONSTRAINT [PK_AssetExclusion] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_AssetExclusion_AssetExclusionReason_AssetExclusionReasonID] FOREIGN KEY ([AssetExclusionReasonID]) REFERENCES [dbo].[AssetExclusionReason] ([AssetExclusionReasonID]),
    CONSTRAINT [FK_AssetExclusion_dtAssettypes_AssetTypeID] FOREIGN KEY ([AssetTypeID]) REFERENCES [dbo].[dtAssettypes] ([AssetTypeID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[PowershellDefinitions] (
    [PowershellDefinitionId] int NOT NULL IDENTITY,
    [AssetTypeId] int NOT NULL,
    [CategoryId] int NOT NULL,
    [Name] ntext NULL,
    [Content] ntext NULL,
    [Enabled] bit NOT NULL,
    [SystemDefault] bit NOT NULL,
    CONSTRAINT [PK_PowershellDefinitions] PRIMARY KEY ([PowershellDefinitionId]),
    CONSTRAINT [FK_PowershellDefinitions_dtAssettypes_AssetTypeId] FOREIGN KEY ([AssetTypeId]) REFERENCES [dbo].[dtAssettypes] ([AssetTypeID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[dtsl_Autorun] (
    [LsAutorunId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [AssetAutorunUniId] int NOT NULL,
    [AssetAutorunLocationId] int NOT NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_dtsl_Autorun] PRIMARY KEY ([LsAutorunId]),
    CONSTRAINT [FK_dtsl_Autorun_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_dtsl_Autorun_AutorunLoc_AssetAutorunLocationId] FOREIGN KEY ([AssetAutorunLocationId]) REFERENCES [dbo].[AutorunLoc] ([AutorunLocID]) ON DELETE CASCADE,
    CONSTRAINT [FK_dtsl_Autorun_dtsl_AutorunUni_AssetAutorunUniId] FOREIGN KEY ([AssetAutorunUniId]) REFERENCES [dbo].[dtsl_AutorunUni] ([AssetAutorunUniId]) ON DELETE CASCADE
);
GO

-- The cloud status of an asset as the cloud link's asset handler records it (AssetRepository.UpsertCloudStatus).
CREATE TABLE [dbo].[tblAssetCloudStatus] (
    [AssetID] int NOT NULL,
    [CloudStatus] int NOT NULL,
    CONSTRAINT [PK_tblAssetCloudStatus] PRIMARY KEY ([AssetID])
);
GO

CREATE TABLE [dbo].[tblAssetCustom] (
    [AssetID] int NOT NULL,
    [State] int NOT NULL,
    [PurchaseDate] datetime NULL,
    [Warrantydate] datetime NULL,
    [LastPatched] datetime NULL,
    [LastFullbackup] datetime NULL,
    [LastFullimage] datetime NULL,
    [OrderNumber] nvarchar(50) NULL,
    [Comments] nvarchar(max) NULL,
    [Location] nvarchar(300) NULL,
    [LocationLock] bit NULL,
    [Building] nvarchar(300) NULL,
    [Department] nvarchar(300) NULL,
    [Branchoffice] nvarchar(50) NULL,
    [BarCode] nvarchar(100) NULL,
    [Manufacturer] nvarchar(200) NULL,
    [ManufacturerLock] bit NULL,
    [Contact] nvarchar(300) NULL,
    [ContactLock] bit NULL,
    [Model] nvarchar(200) NULL,
    [ModelLock] bit NULL,
    [HttpTitle] nvarchar(1000) NULL,
    [HttpServer] nvarchar(500) NULL,
    [HttpsServer] nvarchar(500) NULL,
    [SnmpOid] nvarchar(150) NULL,
    [SmtPheader] nvarchar(500) NULL,
    [FtPheader] nvarchar(500) NULL,
    [Lastchanged] datetime NOT NULL,
    [Serialnumber] nvarchar(100) NULL,
    [SerialnumberLock] bit NULL,
    [Printedpages] numeric(18,0) NULL,
    [Printerstatus] nvarchar(100) NULL,
    [Custom1] nvarchar(255) NULL,
    [Custom2] nvarchar(255) NULL,
    [Custom3] nvarchar(255) NULL,
    [Custom4] nvarchar(255) NULL,
    [Custom5] nvarchar(255) NULL,
    [Custom6] nvarchar(255) NULL,
    [Custom7] nvarchar(255) NULL,
    [Custom8] nvarchar(255) NULL,
    [Custom9] nvarchar(255) NULL,
    [Custom10] nvarchar(255) NULL,
    [Custom11] nvarchar(255) NULL,
    [Custom12] nvarchar(255) NULL,
    [Custom13] nvarchar(255) NULL,
    [Custom14] nvarchar(255) NULL,
    [Custom15] nvarchar(255) NULL,
    [Custom16] nvarchar(255) NULL,
    [Custom17] nvarchar(255) NULL,
    [Custom18] nvarchar(255) NULL,
    [Custom19] nvarchar(255) NULL,
    [Custom20] nvarchar(255) NULL,
    [DnsName] nvarchar(500) NULL,
    [SshServer] nvarchar(255) NULL,
    [PurchaseDateLock] bit NULL,
    [WarrantyDateLock] bit NULL,
    [SystemSku] nvarchar(200) NULL,
    [PreventCleanup] bit NULL,
    [LockSystemSku] bit NULL,
    [DmidecodeError] bit NOT NULL,
    [CouldScanNtLogEvent] nvarchar(max) NULL,
    [ExtendedDisplayUniId] int NULL,
    [FirmwareVersion] nvarchar(50) NULL,
    [SerialNumberScanned] nvarchar(100) NULL,
    [VesaManufacturerCode] nvarchar(3) NULL,
    [CustID] int NULL,
    [customtext20] nvarchar(max) NULL,
    [customtext21] nvarchar(max) NULL,
    [customtext22] nvarchar(max) NULL,
    [customtext23] nvarchar(max) NULL,
    [customtext24] nvarchar(max) NULL,
    [customtext25] nvarchar(max) NULL,
    [customtext26] nvarchar(max) NULL,
    [customtext27] nvarchar(max) NULL,
    [customtext28] nvarchar(max) NULL,
    [customtext29] nvarchar(max) NULL,
    [ID] int NULL,
    [IpAddress] nvarchar(max) NULL,
    [NetbiosDomain] nvarchar(max) NULL,
    [NetbiosName] nvarchar(max) NULL,
    [plugindate1custom] nvarchar(max) NULL,
    [plugindate2custom] nvarchar(max) NULL,
    [plugindate3custom] nvarchar(max) NULL,
    [plugindate4custom] nvarchar(max) NULL,
    [remarks] nvarchar(max) NULL,
    [siteid] int NULL,
    CONSTRAINT [PK_tblAssetCustom] PRIMARY KEY ([AssetID]),
    CONSTRAINT [FK_tblAssetCustom_ExtendedDisplayUni_ExtendedDisplayUniId] FOREIGN KEY ([ExtendedDisplayUniId]) REFERENCES [po].[ExtendedDisplayUni] ([id])
);
GO

CREATE TABLE [Service].[Feature] (
    [FeatureID] int NOT NULL IDENTITY,
    [AssetID] int NOT NULL,
    [FeatureUniID] int NOT NULL,
    [Lastchanged] datetime NOT NULL,
    CONSTRAINT [PK_Feature] PRIMARY KEY ([FeatureID]),
    CONSTRAINT [FK_Feature_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Feature_FeatureUni_FeatureUniID] FOREIGN KEY ([FeatureUniID]) REFERENCES [Service].[FeatureUni] ([FeatureUniID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Common].[IntuneApplication] (
    [Id] int NOT NULL IDENTITY,
    [IntuneId] nvarchar(100) NOT NULL,
    [IntuneContainerId] int NOT NULL,
    [DisplayName] nvarchar(255) NOT NULL,
    [Version] nvarchar(100) NULL,
    [SizeInByte] bigint NULL,
    [DeviceCount] int NULL,
    CONSTRAINT [PK_IntuneApplication] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_IntuneApplication_IntuneContainer_IntuneContainerId] FOREIGN KEY ([IntuneContainerId]) REFERENCES [Common].[IntuneContainer] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[IntuneDevices] (
    [Id] int NOT NULL IDENTITY,
    [IntuneContainerId] int NOT NULL,
    [AssetId] int NOT NULL,
    [IntuneId] varchar(100) NOT NULL,
    [RemoteAssistanceSessionErrorDetails] varchar(255) NULL,
    [IsEncrypted] bit NULL,
    [UserPrincipalName] varchar(255) NULL,
    [Model] varchar(100) NULL,
    [Manufacturer] varchar(100) NULL,
    [Imei] varchar(150) NULL,
    [ComplianceGracePeriodExpirationDateTime] datetime NULL,
    [SerialNumber] varchar(20) NULL,
    [PhoneNumber] varchar(150) NULL,
    [AndroidSecurityPatchLevel] varchar(20) NULL,
    [UserDisplayName] varchar(100) NULL,
    [WiFiMacAddress] varchar(20) NULL,
    [SubscriberCarrier] varchar(50) NULL,
    [Meid] varchar(150) NULL,
    [TotalStorageSpaceInBytes] bigint NULL,
    [FreeStorageSpaceInBytes] bigint NULL,
    [ManagedDeviceName] varchar(100) NULL,
    [PartnerReportedThreatState] varchar(20) NULL,
    [RemoteAssistanceSessionUrl] varchar(50) NULL,
    [ExchangeAccessStateReason] varchar(50) NULL,
    [ExchangeAccessState] varchar(50) NULL,
    [ExchangeLastSuccessfulSyncDateTime] datetime NULL,
    [UserId] varchar(50) NULL,
    [DeviceName] varchar(255) NULL,
    [ManagedDeviceOwnerType] varchar(20) NULL,
    [EnrolledDateTime] datetime NULL,
    [LastSyncDateTime] datetime NULL,
    [OperatingSystem] varchar(50) NULL,
    [ComplianceState] varchar(20) NULL,
    [JailBroken] varchar(50) NULL,
    [ManagementAgent] varchar(50) NULL,
    [OsVersion] varchar(50) NULL,
    [EasDeviceId] varchar(50) NULL,
    [EasActivationDateTime] datetime NULL,
    [IsAzureADRegistered] bit NULL,
    [DeviceEnrollmentType] varchar(50) NULL,
    [ActivationLockBypassCode] varchar(50) NULL,
    [EmailAddress] varchar(100) NULL,
    [AzureADDeviceId] varchar(50) NULL,
    [DeviceRegistrationState] varchar(50) NULL,
    [IsSupervised] bit NULL,
    [IsEasActivated] bit NULL,
    [HasFeatureInventory] bit NULL,
    [HasFeatureModernApps] bit NULL,
    [HasFeatureResourceAccess] bit NULL,
    [HasFeatureDeviceConfiguration] bit NULL,
    [HasFeatureCompliancePolicy] bit NULL,
    [HasFeatureWindowsUpdateForBusiness] bit NULL,
    [HealthStatusMismatchInfo] varchar(50) NULL,
    [OperatingSystemRevListInfo] varchar(50) NULL,
    [BootRevisionListInfo] varchar(50) NULL,
    [CodeIntegrityPolicy] varchar(50) NULL,
    [SecureBootConfigurationPolicyFingerPrint] varchar(50) NULL,
    [Pcr0] varchar(50) NULL,
    [TpmVersion] varchar(50) NULL,
    [BootManagerSecurityVersion] varchar(50) NULL,
    [BootAppSecurityVersion] varchar(50) NULL,
    [PcrHashAlgorithm] varchar(50) NULL,
    [VirtualSecureMode] varchar(50) NULL,
    [EarlyLaunchAntiMalwareDriverProtection] varchar(50) NULL,
    [WindowsPE] varchar(50) NULL,
    [SafeMode] varchar(50) NULL,
    [TestSigning] varchar(50) NULL,
    [CodeIntegrity] varchar(50) NULL,
    [OperatingSystemKernelDebugging] varchar(50) NULL,
    [LastUpdateDateTime] varchar(50) NULL,
    [ContentNamespaceUrl] varchar(50) NULL,
    [DeviceHealthAttestationStatus] varchar(50) NULL,
    [ContentVersion] varchar(50) NULL,
    [IssuedDateTime] datetime NULL,
    [AttestationIdentityKey] varchar(50) NULL,
    [HealthAttestationSupportedStatus] varchar(50) NULL,
    [ResetCount] bigint NULL,
    [DataExcutionPolicy] varchar(50) NULL,
    [BitLockerStatus] varchar(50) NULL,
    [BootManagerVersion] varchar(50) NULL,
    [CodeIntegrityCheckVersion] varchar(50) NULL,
    [SecureBoot] varchar(50) NULL,
    [BootDebugging] varchar(50) NULL,
    [RestartCount] bigint NULL,
    [DeviceCategoryId] varchar(50) NULL,
    [DeviceCategoryDisplayName] varchar(50) NULL,
    [DeviceCategoryDescription] varchar(50) NULL,
    [LastChanged] datetime NULL,
    [LastUpdateDateTimeUtc] datetime NULL,
    CONSTRAINT [PK_IntuneDevices] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_IntuneDevices_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_IntuneDevices_IntuneContainer_IntuneContainerId] FOREIGN KEY ([IntuneContainerId]) REFERENCES [Common].[IntuneContainer] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[Notification] (
    [Id] uniqueidentifier NOT NULL,
    [Content] nvarchar(max) NOT NULL,
    [ExpirationDate] datetime2 NOT NULL,
    [NotificationCategoryId] int NOT NULL,
    CONSTRAINT [PK_Notification] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Notification_NotificationCategory_NotificationCategoryId] FOREIGN KEY ([NotificationCategoryId]) REFERENCES [dbo].[NotificationCategory] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Ralvorix].[SystemDrivers] (
    [Id] BIGINT NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [DriverUniId] int NOT NULL,
    [AcceptPause] bit NOT NULL,
    [AcceptStop] bit NOT NULL,
    [DesktopInteract] nvarchar(max) NOT NULL,
    [Started] bit NOT NULL,
    [StartMode] VARCHAR(10) NOT NULL,
    [StartName] VARCHAR(50) NULL,
    [State] VARCHAR(20) NULL,
    [Status] VARCHAR(10) NULL,
    [PathName] VARCHAR(250) NULL,
    [ErrorControl] VARCHAR(20) NULL,
    [ServiceType] VARCHAR(20) NULL,
    [ExitCode] BIGINT NULL,
    [ServiceSpecificExitCode] BIGINT NULL,
    [TagId] BIGINT NULL,
    [LastChanged] date NOT NULL,
    CONSTRAINT [PK_SystemDrivers] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SystemDrivers_PCH_SystemDriversUni_DriverUniId] FOREIGN KEY ([DriverUniId]) REFERENCES [dbo].[PCH_SystemDriversUni] ([SystemDriversUniId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[MappingStrings.DriverScanningSchema]]].[[MappingStrings.PrinterDriverTable]]] (
    [[MappingStrings.IdColumnName]]] bigint NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [[MappingStrings.DriverUniIdColumnName]]] int NOT NULL,
    [Version] nvarchar(max) NULL,
    [DriverVersion] nvarchar(20) NULL,
    [DriverDate] datetime NULL,
    [ConfigFile] nvarchar(250) NULL,
    [DataFile] nvarchar(250) NULL,
    [DriverPath] nvarchar(250) NULL,
    [FilePath] nvarchar(250) NULL,
    [HelpFile] nvarchar(250) NULL,
    [InfPath] nvarchar(250) NULL,
    [HardwareId] nvarchar(50) NULL,
    [PrintProcessor] nvarchar(50) NULL,
    [PrinterEnvironment] nvarchar(50) NULL,
    [DefaultDataType] nvarchar(50) NULL,
    [MonitorName] nvarchar(100) NULL,
    [OemUrl] nvarchar(200) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_[MappingStrings.PrinterDriverTable]]] PRIMARY KEY ([[MappingStrings.IdColumnName]]]),
    CONSTRAINT [FK_[MappingStrings.PrinterDriverTable]]_PRINTER_DRIVER_UNI_[MappingStrings.DriverUniIdColumnName]]] FOREIGN KEY ([[MappingStrings.DriverUniIdColumnName]]]) REFERENCES [dbo].[PRINTER_DRIVER_UNI] ([pdu_id]) ON DELETE CASCADE
);
GO

CREATE TABLE [QuickFixEngineering] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [QuickFixEngineeringUniId] int NOT NULL,
    [InstalledById] int NULL,
    CONSTRAINT [PK_QuickFixEngineering] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_QuickFixEngineering_QuickFixEngineeringUni_QuickFixEngineeringUniId] FOREIGN KEY ([QuickFixEngineeringUniId]) REFERENCES [QuickFixEngineeringUni] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_QuickFixEngineering_[CaTalog.CaTalog.QrhhwrQQrhhQrshrwqrqsTsTshshhhw]]_InstalledById] FOREIGN KEY ([InstalledById]) REFERENCES [[CaTalog.CaTalog.QrHhhh]]].[[CaTalog.CaTalog.QrhhwrQQrhhQrshrwqrqsTsTshshhhw]]] ([[CaTalog.CaTalog.QrqWRw]]])
);
GO

CREATE TABLE [Reports].[RiskInsightDevices] (
    [RiskInsightDeviceId] int NOT NULL IDENTITY,
    [RiskInsightId] int NOT NULL,
    [AssetId] int NOT NULL,
    [LastChangedUtc] datetimeoffset NOT NULL,
    CONSTRAINT [PK_RiskInsightDevices] PRIMARY KEY ([RiskInsightDeviceId]),
    CONSTRAINT [FK_RiskInsightDevices_RiskInsights_RiskInsightId] FOREIGN KEY ([RiskInsightId]) REFERENCES [Reports].[RiskInsights] ([RiskInsightId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003507411]]] (
    [[string -2003516783]]] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [Enabled] bit NOT NULL,
    [Lastscanned] datetime2 NULL,
    [ScanNow] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ErrorText] nvarchar(500) NULL,
    [Servername] nvarchar(max) NULL,
    [Name] nvarchar(100) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_[string -2003507411]]] PRIMARY KEY ([[string -2003516783]]]),
    CONSTRAINT [FK_[string -2003507411]]_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [AwsScanningRegion] (
    [Id] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [RegionId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL,
    [CloudId] nvarchar(max) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(max) NULL,
    [ScanScheduleId] int NULL,
    CONSTRAINT [PK_AwsScanningRegion] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AwsScanningRegion_AwsRegion_RegionId] FOREIGN KEY ([RegionId]) REFERENCES [dbo].[AwsRegion] ([AwsRegionId]) ON DELETE CASCADE,
    CONSTRAINT [FK_AwsScanningRegion_ScanSchedules_ScanScheduleId] FOREIGN KEY ([ScanScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID])
);
GO

CREATE TABLE [Ralvorix].[AzureAdScanningTargets] (
    [AzureAdScanningTargetId] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] smalldatetime NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_AzureAdScanningTargets] PRIMARY KEY ([AzureAdScanningTargetId]),
    CONSTRAINT [FK_AzureAdScanningTargets_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[ChromeOsScanningTargets] (
    [ID] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] varchar(1000) NULL,
    [ServerName] varchar(60) NOT NULL,
    [CloudId] varchar(128) NULL,
    [LastScanned] datetime NULL,
    [ErrorText] varchar(500) NULL,
    CONSTRAINT [PK_ChromeOsScanningTargets] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_ChromeOsScanningTargets_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [IntuneComputer] (
    [Id] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] NVARCHAR(1000) NULL,
    [ServerName] VARCHAR(60) NOT NULL,
    [CloudId] NVARCHAR(128) NULL,
    [LastScanned] DateTime NULL,
    [ErrorText] VARCHAR(500) NULL,
    CONSTRAINT [PK_IntuneComputer] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_IntuneComputer_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[IntuneV2ScanningTargets] (
    [Id] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [AlwaysIncludeAllIntuneRecords] bit NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_IntuneV2ScanningTargets] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_IntuneV2ScanningTargets_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Office365Scans] (
    [ID] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_Office365Scans] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_Office365Scans_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [ScanningTarget].[Office365V2] (
    [ScanningTargetID] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [Name] nvarchar(100) NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_Office365V2] PRIMARY KEY ([ScanningTargetID]),
    CONSTRAINT [FK_Office365V2_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [DataAccess].[ScanningTargets] (
    [Id] int NOT NULL IDENTITY,
    [Name] nvarchar(100) NOT NULL,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_ScanningTargets] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ScanningTargets_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [zaldelia].[tblVMwareWorkspaceOneUemScanningTargets] (
    [ScanningTargetId] int NOT NULL IDENTITY,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_tblVMwareWorkspaceOneUemScanningTargets] PRIMARY KEY ([ScanningTargetId]),
    CONSTRAINT [FK_tblVMwareWorkspaceOneUemScanningTargets_ScanSchedules_ScheduleId] FOREIGN KEY ([ScheduleId]) REFERENCES [lsweservice].[ScanSchedules] ([ScanScheduleID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[ShareConstants.S014574]]].[[ShareConstants.S014573]]] (
    [[ShareConstants.S014575]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ShareUniqueId] int NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[ShareConstants.S014573]]] PRIMARY KEY ([[ShareConstants.S014575]]]),
    CONSTRAINT [FK_[ShareConstants.S014573]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_[ShareConstants.S014573]]_shareuni_ShareUniqueId] FOREIGN KEY ([ShareUniqueId]) REFERENCES [assetdata].[shareuni] ([id]) ON DELETE CASCADE
);
GO

CREATE TABLE [qrySqlServer] (
    [SqlServerId] bigint NOT NULL IDENTITY,
    [AuthenticationMode] int NOT NULL,
    [AssetId] int NOT NULL,
    [ClusterId] int NULL,
    [DataPath] nvarchar(1024) NULL,
    [FileVersion] nvarchar(100) NULL,
    [InstallPath] nvarchar(1024) NULL,
    [IsWow64] int NULL,
    [Language] int NULL,
    [SkuName] nvarchar(255) NULL,
    [SpLevel] int NULL,
    [Version] nvarchar(255) NULL,
    [DisplayVersion] nvarchar(255) NULL,
    [LastChanged] datetime NULL,
    [ServiceName] nvarchar(255) NOT NULL,
    [IsClustered] bit NOT NULL,
    [InstanceId] nvarchar(255) NULL,
    [InstanceName] nvarchar(255) NULL,
    CONSTRAINT [PK_qrySqlServer] PRIMARY KEY ([SqlServerId]),
    CONSTRAINT [FK_qrySqlServer_SqlServerCluster_ClusterId] FOREIGN KEY ([ClusterId]) REFERENCES [SqlServerCluster] ([Id])
);
GO

CREATE TABLE [SqlServerClusterNode] (
    [Id] int NOT NULL IDENTITY,
    [Name] nvarchar(max) NULL,
    [ClusterId] int NOT NULL,
    CONSTRAINT [PK_SqlServerClusterNode] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SqlServerClusterNode_SqlServerCluster_ClusterId] FOREIGN KEY ([ClusterId]) REFERENCES [SqlServerCluster] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [lspro].[Group] (
    [GroupId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [groupuniid] int NOT NULL,
    [LastChanged] DateTime2 NOT NULL,
    CONSTRAINT [PK_Group] PRIMARY KEY ([GroupId]),
    CONSTRAINT [FK_Group_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Group_ssp_GroupUnis_groupuniid] FOREIGN KEY ([groupuniid]) REFERENCES [Core].[ssp_GroupUnis] ([GroupUniId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxSoftware] (
    [LinuxSoftwareID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SoftwareUniId] int NOT NULL,
    [Version] NVARCHAR(100) NULL,
    [Description] NVARCHAR(500) NULL,
    [Release] NVARCHAR(50) NULL,
    [Architecture] NVARCHAR(255) NULL,
    [Desired] NVARCHAR(20) NULL,
    [Status] NVARCHAR(20) NULL,
    [Error] NVARCHAR(20) NULL,
    [InstallDate] NVARCHAR(100) NULL,
    [InstallDateUtc] DATETIME2 NULL,
    [LastChanged] DATETIME2 NOT NULL,
    [Type] nvarchar(max) NOT NULL,
    [Size] BIGINT NULL,
    [Path] NVARCHAR(1000) NULL,
    [CatalogSoftwareId] BIGINT NULL,
    [LastNormalizationAttempt] DATETIME2 NULL,
    [CatalogSoftwareId1] bigint NULL,
    CONSTRAINT [PK_LinuxSoftware] PRIMARY KEY ([LinuxSoftwareID]),
    CONSTRAINT [FK_LinuxSoftware_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_LinuxSoftware_SoftwareUni_SoftwareUniId] FOREIGN KEY ([SoftwareUniId]) REFERENCES [custom].[SoftwareUni] ([SoftwareUniID]) ON DELETE CASCADE,
    CONSTRAINT [FK_LinuxSoftware_tbl_Catalog_Software_CatalogSoftwareId1] FOREIGN KEY ([CatalogSoftwareId1]) REFERENCES [tbl_Catalog_Software] ([Id])
);
GO

CREATE TABLE [dbo].[MacApplications] (
    [MacApplicationId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SoftwareUniMacAppId] int NOT NULL,
    [Version] nvarchar(200) NULL,
    [InstallDate] datetime2 NULL,
    [LastChanged] datetime2 NOT NULL,
    [Description] nvarchar(500) NULL,
    [Path] nvarchar(1000) NULL,
    [RuntimeEnvironment] nvarchar(100) NULL,
    [Has64BitIntelCode] nvarchar(max) NULL,
    [CatalogSoftwareId] int NULL,
    [LastNormalizationAttempt] datetime2 NULL,
    CONSTRAINT [PK_MacApplications] PRIMARY KEY ([MacApplicationId]),
    CONSTRAINT [FK_MacApplications_SoftwareUni_SoftwareUniMacAppId] FOREIGN KEY ([SoftwareUniMacAppId]) REFERENCES [custom].[SoftwareUni] ([SoftwareUniID]) ON DELETE CASCADE,
    CONSTRAINT [FK_MacApplications_tbl_Catalog_Software_CatalogSoftwareId] FOREIGN KEY ([CatalogSoftwareId]) REFERENCES [tbl_Catalog_Software] ([Id])
);
GO

CREATE TABLE [Software] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [SoftwareUniId] int NOT NULL,
    [SoftwareVersion] nvarchar(max) NULL,
    [InstallDate] datetime2 NULL,
    [LastChanged] datetime2 NOT NULL,
    [CurrentUser] bit NULL,
    [MSI] bit NULL,
    [MsStore] bit NOT NULL,
    [InstallLocation] nvarchar(max) NULL,
    [Is32Bit] bit NULL,
    [CatalogSoftwareId] bigint NULL,
    [LastNormalizationAttempt] datetime2 NULL,
    [CatalogSoftwareId1] bigint NULL,
    CONSTRAINT [PK_Software] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Software_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Software_SoftwareUni_SoftwareUniId] FOREIGN KEY ([SoftwareUniId]) REFERENCES [custom].[SoftwareUni] ([SoftwareUniID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Software_tbl_Catalog_Software_CatalogSoftwareId1] FOREIGN KEY ([CatalogSoftwareId1]) REFERENCES [tbl_Catalog_Software] ([Id])
);
GO

CREATE TABLE [dbo].[tblADLDAPConfigurationServer] (
    [LdapServerId] int NOT NULL IDENTITY,
    [LdapId] int NOT NULL,
    [ServerName] varchar(60) NOT NULL,
    [LdapStatus] int NOT NULL,
    [LdapError] varchar(4000) NULL,
    [LdapsStatus] int NOT NULL,
    [LdapsError] varchar(4000) NULL,
    [LastStatusCheck] datetime NULL,
    CONSTRAINT [PK_tblADLDAPConfigurationServer] PRIMARY KEY ([LdapServerId]),
    CONSTRAINT [FK_tblADLDAPConfigurationServer_tblADLDAPConfiguration_LdapId] FOREIGN KEY ([LdapId]) REFERENCES [dbo].[tblADLDAPConfiguration] ([LdapId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[TableNames.SCHEMA_DBO]]].[[TableNames.TABLE_AD_USER_PATH]]] (
    [[TableNames.TABLE_AD_USER_PATH]]_Id] int NOT NULL IDENTITY,
    [[TableNames.TABLE_AD_USER_PATH]]_Scantarget] varchar(1024) NOT NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_Netbiosdomain] varchar(150) NOT NULL,
    [Day1] bit NOT NULL,
    [Day1Time] datetime NOT NULL,
    [Day2] bit NOT NULL,
    [Day2Time] datetime NOT NULL,
    [Day3] bit NOT NULL,
    [Day3Time] datetime NOT NULL,
    [Day4] bit NOT NULL,
    [Day4Time] datetime NOT NULL,
    [Day5] bit NOT NULL,
    [Day5Time] datetime NOT NULL,
    [Day6] bit NOT NULL,
    [Day6Time] datetime NOT NULL,
    [Day7] bit NOT NULL,
    [Day7Time] datetime NOT NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_ScanNow] bit NOT NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_Enabled] bit NOT NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_Description] varchar(1000) NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_ServerName] varchar(60) NOT NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_CloudId] varchar(128) NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_LastScanned] datetime NULL,
    [[TableNames.TABLE_AD_USER_PATH]]_ErrorText] varchar(250) NULL,
    CONSTRAINT [PK_[TableNames.TABLE_AD_USER_PATH]]] PRIMARY KEY ([[TableNames.TABLE_AD_USER_PATH]]_Id]),
    CONSTRAINT [FK_[TableNames.TABLE_AD_USER_PATH]]_tblAssets_ServerConfig_[TableNames.TABLE_AD_USER_PATH]]_ServerName] FOREIGN KEY ([[TableNames.TABLE_AD_USER_PATH]]_ServerName]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[Ad_domain_scanningTypes] (
    [ad_domain_scanning_type_id] int NOT NULL IDENTITY,
    [domainname] nvarchar(380) NOT NULL,
    [netbiosname] nvarchar(50) NOT NULL,
    [timeInSeconds] int NOT NULL,
    [min_rescan_time_in_seconds] int NOT NULL,
    [max_rescan_time_in_seconds] int NOT NULL,
    [ad_domain_scanning_type_SCAN_NOW] bit NOT NULL,
    [ad_domain_scanning_type_ENABLED] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [server_name] nvarchar(60) NOT NULL,
    [cloud_id] nvarchar(128) NULL,
    [ad_domain_scanning_type_LAST_SCANNED] datetime NULL,
    [ad_domain_scanning_type_ERROR_TEXT] nvarchar(250) NULL,
    CONSTRAINT [PK_Ad_domain_scanningTypes] PRIMARY KEY ([ad_domain_scanning_type_id]),
    CONSTRAINT [FK_Ad_domain_scanningTypes_tblAssets_ServerConfig_server_name] FOREIGN KEY ([server_name]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername]) ON DELETE CASCADE
);
GO

CREATE TABLE [AS_Web].[ECHO_RELAYS] (
    [ID] uniqueidentifier NOT NULL,
    [Enabled] bit NOT NULL,
    [RetrySendAttempts] int NOT NULL,
    [RetrySendTime] int NOT NULL,
    [Created] datetime NOT NULL,
    [LastChanged] datetime NOT NULL,
    [RelayKey] uniqueidentifier NULL,
    [SCANSERVER] nvarchar(60) NULL,
    [LastDataSync] datetime NULL,
    [LastConfigSync] datetime NULL,
    [AgentKey] uniqueidentifier NULL,
    [RequestValidation] bit NOT NULL,
    [RequestOverride] bit NOT NULL,
    [OverrideAvailable] bit NOT NULL,
    [RequestDisable] bit NOT NULL,
    [RelayErrorMessage] ntext NULL,
    [RELAY_SECRET] varchar(1000) NULL,
    [RELAY_SECRET_KEYHASH] int NULL,
    CONSTRAINT [PK_ECHO_RELAYS] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_ECHO_RELAYS_tblAssets_ServerConfig_SCANSERVER] FOREIGN KEY ([SCANSERVER]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername])
);
GO

CREATE TABLE [dbo].[NETWORKSCANREGEXP] (
    [iprangeid] int NOT NULL IDENTITY,
    [IPSTART] varchar(50) NOT NULL,
    [IPEND] varchar(50) NOT NULL,
    [PING_TIMEOUT] int NOT NULL,
    [IPIGNOREWINDOWS] bit NOT NULL,
    [DONTPING] bit NOT NULL,
    [LASTIPSCAN] datetime NULL,
    [NOSSH] bit NOT NULL,
    [SSHPORT] int NULL,
    [SAVEPINGEDIP] bit NOT NULL,
    [IPIGNOREKNOWNWINDOWS] bit NOT NULL,
    [SIPPORT] int NOT NULL,
    [Day1] bit NOT NULL,
    [Day1Time] datetime NOT NULL,
    [Day2] bit NOT NULL,
    [Day2Time] datetime NOT NULL,
    [Day3] bit NOT NULL,
    [Day3Time] datetime NOT NULL,
    [Day4] bit NOT NULL,
    [Day4Time] datetime NOT NULL,
    [Day5] bit NOT NULL,
    [Day5Time] datetime NOT NULL,
    [Day6] bit NOT NULL,
    [Day6Time] datetime NOT NULL,
    [Day7] bit NOT NULL,
    [Day7Time] datetime NOT NULL,
    [Minutes] bit NOT NULL,
    [Recurring] bit NOT NULL,
    [Waittime] int NOT NULL,
    [SCANNOW] bit NOT NULL,
    [enabled] bit NOT NULL,
    [DESCRIPTION] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NULL,
    [IdInCloud] nvarchar(128) NULL,
    CONSTRAINT [PK_NETWORKSCANREGEXP] PRIMARY KEY ([iprangeid]),
    CONSTRAINT [FK_NETWORKSCANREGEXP_tblAssets_ServerConfig_ServerName] FOREIGN KEY ([ServerName]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername])
);
GO

CREATE TABLE [as2008].[ScanningTargetWorkgroup] (
    [as_scant_id] int NOT NULL IDENTITY,
    [as_workgroup] nvarchar(50) NOT NULL,
    [as_scan_now] bit NOT NULL,
    [as_enable] bit NOT NULL,
    [as_descr] nvarchar(1000) NULL,
    [as_server] nvarchar(60) NOT NULL,
    [as_cloud_id] nvarchar(128) NULL,
    [as_last_scan] datetime NULL,
    [as_error_text] nvarchar(250) NULL,
    CONSTRAINT [PK_ScanningTargetWorkgroup] PRIMARY KEY ([as_scant_id]),
    CONSTRAINT [FK_ScanningTargetWorkgroup_tblAssets_ServerConfig_as_server] FOREIGN KEY ([as_server]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername]) ON DELETE CASCADE
);
GO

CREATE TABLE [tasks].[scantasks] (
    [Id] int NOT NULL IDENTITY,
    [scantype] decimal(18,0) NOT NULL,
    [scantarget] nvarchar(1024) NOT NULL,
    [netbiosdomain] nvarchar(150) NOT NULL,
    [everyXvalue] decimal(18,0) NOT NULL,
    [everyX] varchar(1) NOT NULL,
    [ScanNow] bit NOT NULL,
    [enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [server] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(250) NULL,
    CONSTRAINT [PK_scantasks] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_scantasks_tblAssets_ServerConfig_server] FOREIGN KEY ([server]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Constants.AppSchemaName]]].[tbl_AssetTypeScanningTarget] (
    [Nr] int NOT NULL IDENTITY,
    [AssetTypeID] nvarchar(max) NULL,
    [AssetType] nvarchar(max) NULL,
    [LSscanned] DATETIME NULL,
    [getDNSsuffixes] nvarchar(max) NULL,
    [Report] nvarchar(200) NULL,
    [AssetGroupId] int NOT NULL,
    [Day1] bit NOT NULL,
    [Day1Time] datetime NOT NULL,
    [Day2] bit NOT NULL,
    [Day2Time] datetime NOT NULL,
    [Day3] bit NOT NULL,
    [Day3Time] datetime NOT NULL,
    [Day4] bit NOT NULL,
    [Day4Time] datetime NOT NULL,
    [Day5] bit NOT NULL,
    [Day5Time] datetime NOT NULL,
    [Day6] bit NOT NULL,
    [Day6Time] datetime NOT NULL,
    [Day7] bit NOT NULL,
    [Day7Time] datetime NOT NULL,
    [Minutes] bit NOT NULL,
    [Recurring] bit NOT NULL,
    [Waittime] int NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enable] bit NOT NULL,
    [AssetDescription] VARCHAR(MAX) NULL,
    [ServerName] nvarchar(60) NULL,
    [Cloudassetid] VARCHAR(MAX) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(max) NULL,
    CONSTRAINT [PK_tbl_AssetTypeScanningTarget] PRIMARY KEY ([Nr]),
    CONSTRAINT [FK_tbl_AssetTypeScanningTarget_AssetGroups_AssetGroupId] FOREIGN KEY ([AssetGroupId]) REFERENCES [dbo].[AssetGroups] ([AssetGroupId]) ON DELETE CASCADE,
    CONSTRAINT [FK_tbl_AssetTypeScanningTarget_[ConstSQLSystem.cSystemReportTable]]_Report] FOREIGN KEY ([Report]) REFERENCES [[ConstSQLSystem.cSystemSchemaName]]].[[ConstSQLSystem.cSystemReportTable]]] ([Reportquery]),
    CONSTRAINT [FK_tbl_AssetTypeScanningTarget_tblAssets_ServerConfig_ServerName] FOREIGN KEY ([ServerName]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername])
);
GO

CREATE TABLE [[Entity.SchemaName]]].[WindowsComputerBaseScanningTarget] (
    [Id] int NOT NULL IDENTITY,
    [Scantype] nvarchar(max) NOT NULL,
    [Scantarget] nvarchar(1024) NOT NULL,
    [Netbiosdomain] nvarchar(150) NOT NULL,
    [Day1] bit NOT NULL,
    [Day1Time] datetime NOT NULL,
    [Day2] bit NOT NULL,
    [Day2Time] datetime NOT NULL,
    [Day3] bit NOT NULL,
    [Day3Time] datetime NOT NULL,
    [Day4] bit NOT NULL,
    [Day4Time] datetime NOT NULL,
    [Day5] bit NOT NULL,
    [Day5Time] datetime NOT NULL,
    [Day6] bit NOT NULL,
    [Day6Time] datetime NOT NULL,
    [Day7] bit NOT NULL,
    [Day7Time] datetime NOT NULL,
    [ScanNow] bit NOT NULL,
    [Enabled] bit NOT NULL,
    [Description] nvarchar(1000) NULL,
    [ServerName] nvarchar(60) NOT NULL,
    [CloudId] nvarchar(128) NULL,
    [LastScanned] datetime2 NULL,
    [ErrorText] nvarchar(250) NULL,
    CONSTRAINT [PK_WindowsComputerBaseScanningTarget] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_WindowsComputerBaseScanningTarget_tblAssets_ServerConfig_ServerName] FOREIGN KEY ([ServerName]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername]) ON DELETE CASCADE
);
GO

CREATE TABLE [lec].[NetworkDiscoveryMigrationHistory] (
    [NetworkDiscoveryMigrationHistoryId] int NOT NULL IDENTITY,
    [NetworkDiscoveryMigrationId] UniqueIdentifier NOT NULL,
    [Description] NVarChar NOT NULL,
    [HostName] NVarChar NOT NULL,
    [Timestamp] DateTime NOT NULL,
    [Status] NVarChar NOT NULL,
    [Progress] int NOT NULL,
    [SentToCloud] bit NOT NULL,
    [SentRetryCount] int NOT NULL,
    CONSTRAINT [PK_NetworkDiscoveryMigrationHistory] PRIMARY KEY ([NetworkDiscoveryMigrationHistoryId]),
    CONSTRAINT [FK_NetworkDiscoveryMigrationHistory_tblNetworkDiscoveryMigration_NetworkDiscoveryMigrationId] FOREIGN KEY ([NetworkDiscoveryMigrationId]) REFERENCES [lec].[tblNetworkDiscoveryMigration] ([NetworkDiscoveryMigrationId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003444261]]] (
    [[string -2003519900]]] int NOT NULL IDENTITY,
    [ServerId] int NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [SamAccountName] nvarchar(256) NULL,
    [IsSecurityPrincipal] bit NULL,
    [Sid] nvarchar(256) NULL,
    [SidHistory] nvarchar(256) NULL,
    [UserPrincipalName] nvarchar(1024) NULL,
    [ResetPasswordOnNextLogon] bit NULL,
    [CertificateSubject] nvarchar(1024) NULL,
    [RemotePowerShellEnabled] bit NULL,
    [MicrosoftOnlineServicesId] nvarchar(256) NULL,
    [UserAccountControl] nvarchar(1024) NULL,
    [OrganizationalUnit] nvarchar(300) NULL,
    [IsLinked] bit NULL,
    [LinkedMasterAccount] nvarchar(256) NULL,
    [IsSoftDeletedByRemove] bit NULL,
    [IsSoftDeletedByDisable] bit NULL,
    [WhenSoftDeleted] datetime2 NULL,
    [LegacyExchangeDN] nvarchar(256) NULL,
    [AccountDisabled] bit NULL,
    [AuthenticationPolicy] nvarchar(256) NULL,
    [MailboxLocations] nvarchar(1024) NULL,
    [AdministrativeUnits] nvarchar(1024) NULL,
    [AssistantName] nvarchar(256) NULL,
    [City] nvarchar(256) NULL,
    [Company] nvarchar(256) NULL,
    [CountryOrRegion] nvarchar(256) NULL,
    [Department] nvarchar(256) NULL,
    [DirectReports] nvarchar(max) NULL,
    [DisplayName] nvarchar(1024) NULL,
    [Fax] nvarchar(256) NULL,
    [FirstName] nvarchar(256) NULL,
    [LastName] nvarchar(256) NULL,
    [GeoCoordinates] nvarchar(50) NULL,
    [HomePhone] nvarchar(256) NULL,
    [Initials] nvarchar(50) NULL,
    [IsDirSynced] bit NULL,
    [Manager] nvarchar(256) NULL,
    [MobilePhone] nvarchar(256) NULL,
    [Notes] nvarchar(4000) NULL,
    [Office] nvarchar(256) NULL,
    [OtherFax] nvarchar(256) NULL,
    [OtherHomePhone] nvarchar(256) NULL,
    [OtherTelephone] nvarchar(256) NULL,
    [Pager] nvarchar(256) NULL,
    [Phone] nvarchar(256) NULL,
    [PhoneticDisplayName] nvarchar(256) NULL,
    [PostalCode] nvarchar(40) NULL,
    [PostOfficeBox] nvarchar(256) NULL,
    [RecipientType] nvarchar(50) NULL,
    [RecipientTypeDetails] nvarchar(256) NULL,
    [SimpleDisplayName] nvarchar(256) NULL,
    [StateOrProvince] nvarchar(256) NULL,
    [StreetAddress] nvarchar(1024) NULL,
    [Title] nvarchar(256) NULL,
    [UMDialPlan] nvarchar(256) NULL,
    [UMDtmfMap] nvarchar(1024) NULL,
    [AllowUMCallsFromNonUsers] nvarchar(256) NULL,
    [WebPage] nvarchar(500) NULL,
    [TelephoneAssistant] nvarchar(256) NULL,
    [WindowsEmailAddress] nvarchar(256) NULL,
    [UMCallingLineIds] nvarchar(256) NULL,
    [SeniorityIndex] nvarchar(16) NULL,
    [VoiceMailSettings] nvarchar(1024) NULL,
    [Identity] nvarchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(1024) NULL,
    [Guid] uniqueidentifier NULL,
    [WhenChangedUTC] datetime2 NULL,
    [WhenCreatedUTC] datetime2 NULL,
    CONSTRAINT [PK_[string -2003444261]]] PRIMARY KEY ([[string -2003519900]]]),
    CONSTRAINT [FK_[string -2003444261]]_tblSAD_ExchangeServers_ServerId] FOREIGN KEY ([ServerId]) REFERENCES [dbo].[tblSAD_ExchangeServers] ([SERVERID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003496432]]] (
    [[string -2003495413]]] int NOT NULL IDENTITY,
    [ServerId] int NOT NULL,
    [Name] nvarchar(256) NOT NULL,
    [DisplayName] nvarchar(256) NULL,
    [GroupType] nvarchar(256) NULL,
    [SamAccountName] nvarchar(256) NULL,
    [Sid] nvarchar(256) NULL,
    [SidHistory] nvarchar(256) NULL,
    [SimpleDisplayName] nvarchar(256) NULL,
    [RecipientType] nvarchar(256) NULL,
    [RecipientTypeDetails] nvarchar(256) NULL,
    [WindowsEmailAddress] nvarchar(256) NULL,
    [Notes] nvarchar(1024) NULL,
    [PhoneticDisplayName] nvarchar(256) NULL,
    [OrganizationalUnit] nvarchar(256) NULL,
    [SeniorityIndex] nvarchar(16) NULL,
    [IsHierarchicalGroup] bit NULL,
    [IsDirSynced] bit NULL,
    [Identity] nvarchar(256) NULL,
    [IsValid] bit NULL,
    [ExchangeVersion] nvarchar(256) NULL,
    [DistinguishedName] nvarchar(1024) NULL,
    [Guid] uniqueidentifier NULL,
    [WhenChangedUTC] datetime2 NULL,
    [WhenCreatedUTC] datetime2 NULL,
    CONSTRAINT [PK_[string -2003496432]]] PRIMARY KEY ([[string -2003495413]]]),
    CONSTRAINT [FK_[string -2003496432]]_tblSAD_ExchangeServers_ServerId] FOREIGN KEY ([ServerId]) REFERENCES [dbo].[tblSAD_ExchangeServers] ([SERVERID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[DbSchemaNames.dbo]]].[[TableNames.ExchangeMailboxes]]] (
    [[ColumnNames.Id]]] int NOT NULL IDENTITY,
    [ServerId] int NOT NULL,
    [DisplayName] varchar(256) NOT NULL,
    [Identity] varchar(256) NULL,
    [Database] varchar(256) NULL,
    [MessageCopyForSentAsEnabled] bit NULL,
    [MessageCopyForSendOnBehalfEnabled] bit NULL,
    [MailboxProvisioningPreferences] varchar(1024) NULL,
    [UseDatabaseRetentionDefaults] bit NULL,
    [RetainDeletedItemsUntilBackup] nvarchar(max) NULL,
    [DeliverToMailboxAndForward] nvarchar(max) NULL,
    [IsExcludedFromServingHierarchy] bit NULL,
    [IsHierarchyReady] bit NULL,
    [IsHierarchySyncEnabled] bit NULL,
    [LitigationHoldEnabled] bit NULL,
    [SingleItemRecoveryEnabled] bit NULL,
    [RetentionHoldEnabled] bit NULL,
    [EndDateForRetentionHold] datetime NULL,
    [StartDateForRetentionHold] datetime NULL,
    [RetentionComment] varchar(1024) NULL,
    [RetentionUrl] varchar(500) NULL,
    [LitigationHoldDate] datetime NULL,
    [LitigationHoldOwner] varchar(256) NULL,
    [LitigationHoldDuration] varchar(50) NULL,
    [ManagedFolderMailboxPolicy] varchar(256) NULL,
    [RetentionPolicy] varchar(256) NULL,
    [AddressBookPolicy] varchar(256) NULL,
    [CalendarRepairDisabled] bit NULL,
    [ExchangeSecurityDescriptor] varchar(256) NULL,
    [ExchangeUserAccountControl] varchar(256) NULL,
    [MessageTrackingReadStatusEnabled] bit NULL,
    [ExternalOofOptions] varchar(256) NULL,
    [ForwardingAddress] varchar(256) NULL,
    [RetainDeletedItemsFor] varchar(256) NULL,
    [IsMailboxEnabled] bit NULL,
    [Languages] varchar(100) NULL,
    [OfflineAddressBook] varchar(256) NULL,
    [ProhibitSendQuota] varchar(50) NULL,
    [ProhibitSendReceiveQuota] varchar(50) NULL,
    [RecoverableItemsQuota] varchar(50) NULL,
    [RecoverableItemsWarningQuota] varchar(50) NULL,
    [DowngradeHighPriorityMessagesEnabled] bit NULL,
    [ProtocolSettings] varchar(256) NULL,
    [RecipientLimits] varchar(50) NULL,
    [IsResource] bit NULL,
    [IsLinked] bit NULL,
    [IsShared] bit NULL,
    [LinkedMasterAccount] varchar(256) NULL,
    [ResetPasswordOnNextLogon] nvarchar(max) NULL,
    [ResourceCapacity] int NULL,
    [ResourceCustom] varchar(256) NULL,
    [ResourceType] varchar(100) NULL,
    [SCLDeleteThreshold] int NULL,
    [SCLDeleteEnabled] bit NULL,
    [SCLRejectThreshold] int NULL,
    [SCLRejectEnabled] bit NULL,
    [SCLQuarantineThreshold] int NULL,
    [SCLQuarantineEnabled] bit NULL,
    [SCLJunkThreshold] int NULL,
    [SCLJunkEnabled] bit NULL,
    [AntispamBypassEnabled] bit NULL,
    [UseDatabaseQuotaDefaults] bit NULL,
    [IssueWarningQuota] varchar(50) NULL,
    [RulesQuota] varchar(50) NULL,
    [Office] varchar(256) NULL,
    [UMEnabled] bit NULL,
    [MaxSafeSenders] int NULL,
    [MaxBlockedSenders] int NULL,
    [ThrottlingPolicy] varchar(256) NULL,
    [RoleAssignmentPolicy] varchar(100) NULL,
    [SharingPolicy] varchar(256) NULL,
    [MailboxPlan] varchar(256) NULL,
    [ArchiveGuid] uniqueidentifier NULL,
    [ArchiveName] varchar(256) NULL,
    [ArchiveQuota] varchar(50) NULL,
    [ArchiveWarningQuota] varchar(50) NULL,
    [IsPersonToPersonTextMessagingEnabled] bit NULL,
    [IsMachineToPersonTextMessagingEnabled] bit NULL,
    [UserSMimeCertificate] varchar(1024) NULL,
    [CalendarVersionStoreDisabled] bit NULL,
    [ImmutableId] varchar(256) NULL,
    [WhenMailboxCreated] datetime NULL,
    [IsSoftDeletedByRemove] bit NULL,
    [IsSoftDeletedByDisable] bit NULL,
    [IsInactiveMailbox] bit NULL,
    [WhenSoftDeleted] datetime NULL,
    [Alias] varchar(256) NULL,
    [LegacyExchangeDN] varchar(256) NULL,
    [MaxSendSize] varchar(50) NULL,
    [MaxReceiveSize] varchar(50) NULL,
    [PoliciesIncluded] varchar(256) NULL,
    [PoliciesExcluded] varchar(256) NULL,
    [EmailAddressPolicyEnabled] bit NULL,
    [PrimarySmtpAddress] varchar(256) NULL,
    [RecipientType] varchar(50) NULL,
    [RecipientTypeDetails] varchar(256) NULL,
    [OWAEnabled] bit NULL,
    [JournalRecipient] varchar(256) NULL,
    [ActiveSyncEnabled] bit NULL,
    CONSTRAINT [PK_[TableNames.ExchangeMailboxes]]] PRIMARY KEY ([[ColumnNames.Id]]]),
    CONSTRAINT [FK_[TableNames.ExchangeMailboxes]]_tblSAD_ExchangeServers_ServerId] FOREIGN KEY ([ServerId]) REFERENCES [dbo].[tblSAD_ExchangeServers] ([SERVERID]) ON DELETE CASCADE
);
GO

CREATE TABLE [tblExchange].[ExchangeActiveSyncDevice] (
    [ExchangeActiveSyncDeviceID] int NOT NULL IDENTITY,
    [ServerId] int NOT NULL,
    [ClientType] nvarchar(150) NULL,
    [DeviceAccessControlRule] nvarchar(150) NULL,
    [DeviceAccessState] nvarchar(150) NULL,
    [DeviceAccessStateReason] nvarchar(256) NULL,
    [DeviceActiveSyncVersion] nvarchar(150) NULL,
    [DeviceFriendlyName] nvarchar(256) NULL,
    [Name] nvarchar(256) NULL,
    [DeviceId] nvarchar(100) NULL,
    [DeviceModel] nvarchar(256) NULL,
    [DeviceOs] nvarchar(256) NULL,
    [DevicePolicyApplicationStatus] nvarchar(150) NULL,
    [DeviceType] nvarchar(256) NULL,
    [DeviceUserAgent] nvarchar(500) NULL,
    [DeviceWipeRequestTime] datetime NULL,
    [DeviceWipeSentTime] datetime NULL,
    [DeviceWipeAckTime] datetime NULL,
    [FirstSyncTime] datetime NULL,
    [Guid] uniqueidentifier NULL,
    [Identity] nvarchar(256) NULL,
    [LastPolicyUpdateTime] datetime NULL,
    [LastSyncAttemptTime] datetime NULL,
    [LastSuccessSync] datetime NULL,
    [LastDeviceWipeRequestor] nvarchar(256) NULL,
    [Mailbox] nvarchar(256) NULL,
    [DeviceImei] nvarchar(20) NULL,
    [DeviceOSLanguage] nvarchar(50) NULL,
    [DevicePhoneNumber] nvarchar(50) NULL,
    [DeviceMobileOperator] nvarchar(100) NULL,
    [NumberOfFoldersSynced] int NULL,
    CONSTRAINT [PK_ExchangeActiveSyncDevice] PRIMARY KEY ([ExchangeActiveSyncDeviceID]),
    CONSTRAINT [FK_ExchangeActiveSyncDevice_tblSAD_ExchangeServers_ServerId] FOREIGN KEY ([ServerId]) REFERENCES [dbo].[tblSAD_ExchangeServers] ([SERVERID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Exchange].[ExchangeLicense] (
    [Id] int NOT NULL IDENTITY,
    [ServerId] int NOT NULL,
    [ProductName] varchar(256) NOT NULL,
    [UnitLabel] varchar(50) NOT NULL,
    [LicenseName] varchar(256) NOT NULL,
    CONSTRAINT [PK_ExchangeLicense] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ExchangeLicense_tblSAD_ExchangeServers_ServerId] FOREIGN KEY ([ServerId]) REFERENCES [dbo].[tblSAD_ExchangeServers] ([SERVERID]) ON DELETE CASCADE
);
GO

CREATE TABLE [PrdInputLdb].[VMwareWorkspaceOneUemDevice] (
    [VMwareWorkspaceOneUemDeviceId] int NOT NULL IDENTITY,
    [VMwareWorkspaceOneUemOrganizationGroupId] int NOT NULL,
    [DeviceId] int NOT NULL,
    [VMwareWorkspaceOneUemUserId] int NULL,
    [AssetId] int NOT NULL,
    [Udid] nvarchar(50) NULL,
    [SerialNumber] nvarchar(200) NULL,
    [Imei] nvarchar(200) NULL,
    [AssetNumber] nvarchar(200) NOT NULL,
    [EasId] nvarchar(50) NULL,
    [DeviceFriendlyName] nvarchar(200) NULL,
    [Uuid] nvarchar(200) NOT NULL,
    [LocationGroupName] nvarchar(200) NULL,
    [UserName] nvarchar(200) NULL,
    [UserEmailAddress] nvarchar(200) NULL,
    [Ownership] nvarchar(200) NULL,
    [Platform] nvarchar(200) NULL,
    [Model] nvarchar(200) NULL,
    [OsVersion] nvarchar(200) NULL,
    [PhoneNumber] nvarchar(200) NULL,
    [LastSeen] datetime NULL,
    [EnrollmentStatus] nvarchar(200) NULL,
    [ComplianceStatus] nvarchar(200) NULL,
    [CompromisedStatus] nvarchar(max) NULL,
    [LastEnrolledOn] datetime NULL,
    [LastComplianceCheckOn] datetime NULL,
    [LastCompromisedCheckOn] datetime NULL,
    [IsSupervised] bit NULL,
    [SimMcc] nvarchar(max) NULL,
    [CurrentMcc] nvarchar(max) NULL,
    [VirtualMemory] nvarchar(max) NULL,
    [IsDeviceDndEnabled] bit NULL,
    [IsDeviceLocatorEnabled] bit NULL,
    [IsCloudBackupEnabled] bit NULL,
    [IsActivationLockEnabled] bit NULL,
    [IsNetworkTethered] bit NULL,
    [BatteryLevel] nvarchar(20) NULL,
    [MacAddress] nvarchar(50) NULL,
    [IpAddress] nvarchar(45) NULL,
    [IsRoaming] bit NULL,
    [SystemIntegrityProtectionEnabled] bit NULL,
    [ProcessorArchitecture] nvarchar(max) NULL,
    [TotalPhysicalMemory] bigint NULL,
    [AvailablePhysicalMemory] nvarchar(max) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_VMwareWorkspaceOneUemDevice] PRIMARY KEY ([VMwareWorkspaceOneUemDeviceId]),
    CONSTRAINT [FK_VMwareWorkspaceOneUemDevice_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_VMwareWorkspaceOneUemDevice_VMwareWorkspaceOneUemOrganizationGroups_VMwareWorkspaceOneUemOrganizationGroupId] FOREIGN KEY ([VMwareWorkspaceOneUemOrganizationGroupId]) REFERENCES [[DataConstants.Schema]]].[VMwareWorkspaceOneUemOrganizationGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [VMwareWorkspaceOneUemUser] (
    [Id] int NOT NULL IDENTITY,
    [Uuid] nvarchar(max) NULL,
    [VMwareWorkspaceOneUemOrganizationGroupId] int NOT NULL,
    CONSTRAINT [PK_VMwareWorkspaceOneUemUser] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_VMwareWorkspaceOneUemUser_VMwareWorkspaceOneUemOrganizationGroups_VMwareWorkspaceOneUemOrganizationGroupId] FOREIGN KEY ([VMwareWorkspaceOneUemOrganizationGroupId]) REFERENCES [[DataConstants.Schema]]].[VMwareWorkspaceOneUemOrganizationGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[WindowsClusterNode] (
    [Id] int NOT NULL IDENTITY,
    [WindowsClusterId] int NOT NULL,
    [AssetId] int NULL,
    [LastChanged] datetime NOT NULL,
    [AssetName] varchar(200) NULL,
    CONSTRAINT [PK_WindowsClusterNode] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_WindowsClusterNode_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_WindowsClusterNode_WindowsCluster_WindowsClusterId] FOREIGN KEY ([WindowsClusterId]) REFERENCES [dbo].[WindowsCluster] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [AS_Web].[ECHO_GROUP_URL] (
    [ID] uniqueidentifier NOT NULL,
    [ECHO_GROUP_ID] uniqueidentifier NOT NULL,
    [SCANSERVER] nvarchar(60) NULL,
    [SortOrder] int NOT NULL,
    CONSTRAINT [PK_ECHO_GROUP_URL] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_ECHO_GROUP_URL_EchoGroup_ECHO_GROUP_ID] FOREIGN KEY ([ECHO_GROUP_ID]) REFERENCES [Ldb].[EchoGroup] ([EchoGroupID]) ON DELETE CASCADE,
    CONSTRAINT [FK_ECHO_GROUP_URL_tblAssets_ServerConfig_SCANSERVER] FOREIGN KEY ([SCANSERVER]) REFERENCES [dbo].[tblAssets_ServerConfig] ([Servername])
);
GO

CREATE TABLE [Ldb].[EchoAsset] (
    [ID] uniqueidentifier NOT NULL,
    [Status] int NOT NULL,
    [ComputerUnique] nvarchar(500) NULL,
    [Created] datetime NOT NULL,
    [LastChanged] datetime NOT NULL,
    [DeletedDate] datetime NULL,
    [EchoGroupID] uniqueidentifier NOT NULL,
    [AssetID] int NULL,
    CONSTRAINT [PK_EchoAsset] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_EchoAsset_ASSETS_AssetID] FOREIGN KEY ([AssetID]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_EchoAsset_EchoGroup_EchoGroupID] FOREIGN KEY ([EchoGroupID]) REFERENCES [Ldb].[EchoGroup] ([EchoGroupID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[DbConfig.LsOnlineDb.DatabaseSchema]]].[[CoreEntityName Office365ServicePlan]]] (
    [[ColumnName LicenseId]]] int NOT NULL IDENTITY,
    [ServicePlanId] varchar(36) NOT NULL,
    [LicenseId] int NOT NULL,
    [ServicePlanName] varchar(50) NULL,
    [ProvisioningStatus] varchar(50) NULL,
    [AppliesTo] varchar(32) NULL,
    CONSTRAINT [PK_[CoreEntityName Office365ServicePlan]]] PRIMARY KEY ([[ColumnName LicenseId]]]),
    CONSTRAINT [FK_[CoreEntityName Office365ServicePlan]]_Office365Licenses_LicenseId] FOREIGN KEY ([LicenseId]) REFERENCES [dbo].[Office365Licenses] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [office365].[Office365AssignedPlan] (
    [Office365AssignedPlanId] int NOT NULL IDENTITY,
    [OrganizationId] int NOT NULL,
    [UserId] int NULL,
    [ServicePlanId] uniqueidentifier NOT NULL,
    [Service] nvarchar(256) NOT NULL,
    [CapabilityStatus] nvarchar(32) NOT NULL,
    [AssignedTimeStamp] datetime2 NOT NULL,
    CONSTRAINT [PK_Office365AssignedPlan] PRIMARY KEY ([Office365AssignedPlanId]),
    CONSTRAINT [FK_Office365AssignedPlan_Office365Users_UserId] FOREIGN KEY ([UserId]) REFERENCES [Staging].[Office365Users] ([Id]),
    CONSTRAINT [FK_Office365AssignedPlan_[string -2003409209]]_OrganizationId] FOREIGN KEY ([OrganizationId]) REFERENCES [[string -2003549132]]].[[string -2003409209]]] ([[string -2003449755]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [Office365GroupUsers] (
    [Office365GroupId] int NOT NULL,
    [UsersId] int NOT NULL,
    CONSTRAINT [PK_Office365GroupUsers] PRIMARY KEY ([Office365GroupId], [UsersId]),
    CONSTRAINT [FK_Office365GroupUsers_Office365Groups_Office365GroupId] FOREIGN KEY ([Office365GroupId]) REFERENCES [dbo].[Office365Groups] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Office365GroupUsers_Office365Users_UsersId] FOREIGN KEY ([UsersId]) REFERENCES [Staging].[Office365Users] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Office365LicenseUsers] (
    [Office365LicenseId] int NOT NULL,
    [UsersId] int NOT NULL,
    CONSTRAINT [PK_Office365LicenseUsers] PRIMARY KEY ([Office365LicenseId], [UsersId]),
    CONSTRAINT [FK_Office365LicenseUsers_Office365Licenses_Office365LicenseId] FOREIGN KEY ([Office365LicenseId]) REFERENCES [dbo].[Office365Licenses] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Office365LicenseUsers_Office365Users_UsersId] FOREIGN KEY ([UsersId]) REFERENCES [Staging].[Office365Users] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [CitrixNetworkPhysicalInterface] (
    [NetworkId] int NOT NULL,
    [PhysicalInterfaceId] int NOT NULL,
    CONSTRAINT [PK_CitrixNetworkPhysicalInterface] PRIMARY KEY ([NetworkId], [PhysicalInterfaceId]),
    CONSTRAINT [FK_CitrixNetworkPhysicalInterface_CitrixNetwork_NetworkId] FOREIGN KEY ([NetworkId]) REFERENCES [[Constants.ObjectNamespace]]].[CitrixNetwork] ([NetworkId]) ON DELETE CASCADE,
    CONSTRAINT [FK_CitrixNetworkPhysicalInterface_CitrixPhysicalInterface_PhysicalInterfaceId] FOREIGN KEY ([PhysicalInterfaceId]) REFERENCES [V1GenCitrix].[CitrixPhysicalInterface] ([InterfaceId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Citrix_VirtualInterfaceAddress] (
    [AddressId] int NOT NULL IDENTITY,
    [InterfaceId] int NOT NULL,
    [IpVersion] int NOT NULL,
    [Ip] nvarchar(50) NOT NULL,
    CONSTRAINT [PK_Citrix_VirtualInterfaceAddress] PRIMARY KEY ([AddressId]),
    CONSTRAINT [FK_Citrix_VirtualInterfaceAddress_CitrixVirtualInterface_InterfaceId] FOREIGN KEY ([InterfaceId]) REFERENCES [dbo].[CitrixVirtualInterface] ([InterfaceId]) ON DELETE CASCADE
);
GO

CREATE TABLE [CitrixNetworkVirtualInterface] (
    [NetworkId] int NOT NULL,
    [VirtualInterfaceId] int NOT NULL,
    CONSTRAINT [PK_CitrixNetworkVirtualInterface] PRIMARY KEY ([NetworkId], [VirtualInterfaceId]),
    CONSTRAINT [FK_CitrixNetworkVirtualInterface_CitrixNetwork_NetworkId] FOREIGN KEY ([NetworkId]) REFERENCES [[Constants.ObjectNamespace]]].[CitrixNetwork] ([NetworkId]) ON DELETE CASCADE,
    CONSTRAINT [FK_CitrixNetworkVirtualInterface_CitrixVirtualInterface_VirtualInterfaceId] FOREIGN KEY ([VirtualInterfaceId]) REFERENCES [dbo].[CitrixVirtualInterface] ([InterfaceId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Live].[CITRIX_HCRASHDUMP] (
    [DumpId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [Size] bigint NOT NULL,
    [Timestamp] datetime NOT NULL,
    CONSTRAINT [PK_CITRIX_HCRASHDUMP] PRIMARY KEY ([DumpId]),
    CONSTRAINT [FK_CITRIX_HCRASHDUMP_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Live].[CITRIX_HEXTRAINFO] (
    [InfoId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [InfoTypeId] int NOT NULL,
    [Key] nvarchar(150) NULL,
    [Value] nvarchar(300) NULL,
    CONSTRAINT [PK_CITRIX_HEXTRAINFO] PRIMARY KEY ([InfoId]),
    CONSTRAINT [FK_CITRIX_HEXTRAINFO_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Citrix].[CitrixGuestTable] (
    [GuestId] int NOT NULL IDENTITY,
    [HostId] int NULL,
    [AssetId] int NOT NULL,
    [ApplianceId] int NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [Memory] bigint NULL,
    [CpuCount] bigint NULL,
    [State] nvarchar(50) NULL,
    [Live] bit NULL,
    [LastUpdated] datetime NULL,
    [HvmBootPolicy] nvarchar(100) NULL,
    [HvmShadowMultiplier] float NULL,
    [PciBus] nvarchar(100) NULL,
    [PvArguments] nvarchar(100) NULL,
    [PvBootloader] nvarchar(100) NULL,
    [PvBootloaderArguments] nvarchar(100) NULL,
    [PvKernel] nvarchar(100) NULL,
    [PvLegacyArguments] nvarchar(100) NULL,
    [PvRamdisk] nvarchar(100) NULL,
    [ActionsAfterCrash] nvarchar(100) NULL,
    [ActionsAfterReboot] nvarchar(100) NULL,
    [ActionsAfterShutdown] nvarchar(100) NULL,
    [HaAlwaysRun] bit NULL,
    [HaRestartPriority] nvarchar(100) NULL,
    [HardwarePlatformVersion] bigint NULL,
    [LastBootedRecord] nvarchar(100) NULL,
    [MemoryDynamicMax] bigint NULL,
    [MemoryDynamicMin] bigint NULL,
    [MemoryOverhead] bigint NULL,
    [MemoryStaticMax] bigint NULL,
    [MemoryStaticMin] bigint NULL,
    [MemoryTarget] bigint NULL,
    [Order] bigint NULL,
    [PowerState] nvarchar(100) NULL,
    [ShutdownDelay] bigint NULL,
    [StartDelay] bigint NULL,
    [Tags] nvarchar(300) NULL,
    [UserVersion] bigint NULL,
    [Version] bigint NULL,
    [InstallTime] datetime NULL,
    [StartTime] datetime NULL,
    [LastChanged] datetime NULL,
    CONSTRAINT [PK_CitrixGuestTable] PRIMARY KEY ([GuestId]),
    CONSTRAINT [FK_CitrixGuestTable_CitrixAppliance_ApplianceId] FOREIGN KEY ([ApplianceId]) REFERENCES [dbo].[CitrixAppliance] ([ApplianceId]),
    CONSTRAINT [FK_CitrixGuestTable_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId])
);
GO

CREATE TABLE [Inventory].[CitrixHostPatch] (
    [PatchId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [Name] NVARCHAR(150) NOT NULL,
    [Description] NVARCHAR(150) NULL,
    [Size] BIGINT NOT NULL,
    [Applied] DATETIME NULL,
    [Version] NVARCHAR(30) NULL,
    CONSTRAINT [PK_CitrixHostPatch] PRIMARY KEY ([PatchId]),
    CONSTRAINT [FK_CitrixHostPatch_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Inventory].[CitrixHostPhysicalCpu] (
    [CpuId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [Family] BIGINT NOT NULL,
    [Features] NVARCHAR(300) NULL,
    [Flags] NVARCHAR(300) NULL,
    [Model] BIGINT NOT NULL,
    [ModelName] NVARCHAR(150) NULL,
    [NumberOfCpus] BIGINT NOT NULL,
    [Speed] BIGINT NOT NULL,
    [Stepping] NVARCHAR(150) NULL,
    [Vendor] NVARCHAR(150) NULL,
    CONSTRAINT [PK_CitrixHostPhysicalCpu] PRIMARY KEY ([CpuId]),
    CONSTRAINT [FK_CitrixHostPhysicalCpu_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Constants.ObjectNamespace]]].[CitrixPci] (
    [PciId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [ClassName] nvarchar(150) NOT NULL,
    [DeviceName] nvarchar(150) NULL,
    [SubsystemDeviceName] nvarchar(150) NULL,
    [SubsystemVendorName] nvarchar(150) NULL,
    [VendorName] nvarchar(150) NULL,
    CONSTRAINT [PK_CitrixPci] PRIMARY KEY ([PciId]),
    CONSTRAINT [FK_CitrixPci_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [citrix].[CitrixStorage] (
    [StorageId] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [Name] varchar(150) NOT NULL,
    [Description] varchar(150) NULL,
    [PhysicalSize] bigint NULL,
    [PhysicalUtilization] bigint NULL,
    [Type] varchar(15) NULL,
    [ContentType] varchar(15) NULL,
    [Clustered] bit NULL,
    [IsToolsStorage] bit NULL,
    [LocalCache] bit NULL,
    [Shared] bit NULL,
    [Tags] varchar(300) NULL,
    [VirtualAllocation] bigint NULL,
    CONSTRAINT [PK_CitrixStorage] PRIMARY KEY ([StorageId]),
    CONSTRAINT [FK_CitrixStorage_XA_Host_HostId] FOREIGN KEY ([HostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [XA_HostToPhysicalInterface] (
    [HostsHostId] int NOT NULL,
    [PhysicalInterfacesInterfaceId] int NOT NULL,
    CONSTRAINT [PK_XA_HostToPhysicalInterface] PRIMARY KEY ([HostsHostId], [PhysicalInterfacesInterfaceId]),
    CONSTRAINT [FK_XA_HostToPhysicalInterface_CitrixPhysicalInterface_PhysicalInterfacesInterfaceId] FOREIGN KEY ([PhysicalInterfacesInterfaceId]) REFERENCES [V1GenCitrix].[CitrixPhysicalInterface] ([InterfaceId]) ON DELETE CASCADE,
    CONSTRAINT [FK_XA_HostToPhysicalInterface_XA_Host_HostsHostId] FOREIGN KEY ([HostsHostId]) REFERENCES [XA_Host] ([HostId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003432324]]] (
    [Id] int NOT NULL IDENTITY,
    [PerformanceCounterTargetId] int NOT NULL,
    [ScanServer] nvarchar(150) NOT NULL,
    [Lastscanned] datetime2 NULL,
    [ErrorText] nvarchar(500) NULL,
    CONSTRAINT [PK_[string -2003432324]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[string -2003432324]]_PerformanceCounterTarget_PerformanceCounterTargetId] FOREIGN KEY ([PerformanceCounterTargetId]) REFERENCES [Service].[PerformanceCounterTarget] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Service].[PerformanceCounterTargetAsset] (
    [Id] int NOT NULL IDENTITY,
    [PerformanceCounterTargetId] int NOT NULL,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_PerformanceCounterTargetAsset] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_PerformanceCounterTargetAsset_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_PerformanceCounterTargetAsset_PerformanceCounterTarget_PerformanceCounterTargetId] FOREIGN KEY ([PerformanceCounterTargetId]) REFERENCES [Service].[PerformanceCounterTarget] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[LinuxUserLogons] (
    [Id] int NOT NULL,
    [Port] varchar(40) NOT NULL,
    [IpAddress] varchar(45) NOT NULL,
    [LogonTime] DateTime NOT NULL,
    [LastChanged] DateTime NOT NULL,
    [UserName] nvarchar(max) NULL,
    CONSTRAINT [PK_LinuxUserLogons] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_LinuxUserLogons_[IDCNames.LinuxUsersTable]]_Id] FOREIGN KEY ([Id]) REFERENCES [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AWS_EC2_Subnets] (
    [ID] int NOT NULL IDENTITY,
    [AwsContainerID] int NOT NULL,
    [SubnetID] nvarchar(50) NOT NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [AvailableIpAddressCount] int NULL,
    [CidrBlock] nvarchar(50) NULL,
    [IsDefaultForAz] bit NULL,
    [IsMapPublicIpOnLaunch] bit NULL,
    [State] nvarchar(50) NULL,
    [VpcID] nvarchar(50) NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_AWS_EC2_Subnets] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_AWS_EC2_Subnets_AwsAsset_AwsContainerID] FOREIGN KEY ([AwsContainerID]) REFERENCES [dbo].[AwsAsset] ([AwsAssetId]) ON DELETE CASCADE
);
GO

CREATE TABLE [SecurityGroup] (
    [Id] int NOT NULL IDENTITY,
    [AwsContainerId] int NULL,
    [GroupId] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [OwnerId] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [LastChanged] datetime2 NOT NULL,
    [VpcId] nvarchar(max) NULL,
    CONSTRAINT [PK_SecurityGroup] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SecurityGroup_AwsAsset_AwsContainerId] FOREIGN KEY ([AwsContainerId]) REFERENCES [dbo].[AwsAsset] ([AwsAssetId])
);
GO

CREATE TABLE [az].[AzureNetwork] (
    [Id] int NOT NULL IDENTITY,
    [AzureResourceGroupFK] int NOT NULL,
    [IsDdosProtectionEnabled] bit NOT NULL,
    [IsVmProtectionEnabled] bit NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    CONSTRAINT [PK_AzureNetwork] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureNetwork_AzureResourceGroups_AzureResourceGroupFK] FOREIGN KEY ([AzureResourceGroupFK]) REFERENCES [SchemaSls].[AzureResourceGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [az].[AzureNetworkSecurityGroup] (
    [Id] int NOT NULL IDENTITY,
    [AzureResourceGroupFK] int NOT NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    CONSTRAINT [PK_AzureNetworkSecurityGroup] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureNetworkSecurityGroup_AzureResourceGroups_AzureResourceGroupFK] FOREIGN KEY ([AzureResourceGroupFK]) REFERENCES [SchemaSls].[AzureResourceGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Azure].[Disks] (
    [Id] int NOT NULL IDENTITY,
    [azure_resource_group_id] int NOT NULL,
    [CreationMethod] nvarchar(25) NULL,
    [DiskSizeGb] int NULL,
    [StorageAccountType] nvarchar(25) NULL,
    [OsType] nvarchar(25) NULL,
    [CreationSourceType] nvarchar(25) NULL,
    [TimeCreated] datetime2(7) NULL,
    [AzureZones] nvarchar(100) NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    CONSTRAINT [PK_Disks] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Disks_AzureResourceGroups_azure_resource_group_id] FOREIGN KEY ([azure_resource_group_id]) REFERENCES [SchemaSls].[AzureResourceGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [ResourceGroupKey] int NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] varchar(255) NOT NULL,
    [Region] varchar(50) NULL,
    [Tags] varchar(2000) NULL,
    [ProvisioningState] varchar(50) NULL,
    [BootDiagnosticsStorageUri] varchar(255) NULL,
    [IsBootDiagnosticsEnabled] bit NOT NULL,
    [IsManagedDiskEnabled] bit NOT NULL,
    [IsManagedServiceIdentityEnabled] bit NOT NULL,
    [LicenseType] varchar(50) NULL,
    [PowerState] varchar(50) NULL,
    [Size] varchar(50) NULL,
    [MaxDataDiskCount] int NOT NULL,
    [MemoryInMb] int NOT NULL,
    [NumberOfCores] int NOT NULL,
    [OsDiskSizeInMb] int NOT NULL,
    [ResourceDiskSizeInMb] int NOT NULL,
    [ManagedServiceIdentityType] varchar(50) NULL,
    [OsType] varchar(20) NULL,
    [OsName] varchar(50) NULL,
    [OsVersion] varchar(100) NULL,
    [DiskImageOffer] varchar(100) NULL,
    [DiskImagePublisher] varchar(256) NULL,
    [DiskImageSku] varchar(100) NULL,
    [DiskImageVersion] varchar(25) NULL,
    [LastChanged] datetime2 NULL,
    CONSTRAINT [PK_T_STG_AZURE_VIRTUAL_MACHINE] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_T_STG_AZURE_VIRTUAL_MACHINE_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_T_STG_AZURE_VIRTUAL_MACHINE_AzureResourceGroups_ResourceGroupKey] FOREIGN KEY ([ResourceGroupKey]) REFERENCES [SchemaSls].[AzureResourceGroups] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [CustomVmwareInventory].[DataCenters] (
    [Id] int NOT NULL IDENTITY,
    [InternalKey] nvarchar(256) NULL,
    [Name] nvarchar(255) NOT NULL,
    [VcenterId] int NOT NULL,
    CONSTRAINT [PK_DataCenters] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_DataCenters_EF_VMWARE_VCENTER_VcenterId] FOREIGN KEY ([VcenterId]) REFERENCES [dbo].[EF_VMWARE_VCENTER] ([EF_VMWARE_VCENTER_ID]) ON DELETE NO ACTION
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003441609]]] (
    [[string -2003440796]]] int NOT NULL IDENTITY,
    [HyperVHostScannedId] int NULL,
    [HyperVHostSourceId] int NULL,
    [HyperVHostDestinationId] int NULL,
    [HyperVGuestId] int NULL,
    [Action] int NULL,
    [EventTimeCreated] datetime2 NOT NULL,
    [EventId] int NOT NULL,
    [EventLevelId] int NOT NULL,
    [EventMessageId] int NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003441609]]] PRIMARY KEY ([[string -2003440796]]]),
    CONSTRAINT [FK_[string -2003441609]]_ASSETS_HyperVHostDestinationId] FOREIGN KEY ([HyperVHostDestinationId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_[string -2003441609]]_ASSETS_HyperVHostScannedId] FOREIGN KEY ([HyperVHostScannedId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_[string -2003441609]]_ASSETS_HyperVHostSourceId] FOREIGN KEY ([HyperVHostSourceId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_[string -2003441609]]_FO_HYPERV_GUEST_HyperVGuestId] FOREIGN KEY ([HyperVGuestId]) REFERENCES [ALSDBO].[FO_HYPERV_GUEST] ([GUEST_ID]),
    CONSTRAINT [FK_[string -2003441609]]_NtlogMessage_EventMessageId] FOREIGN KEY ([EventMessageId]) REFERENCES [NtlogMessage] ([Id])
);
GO

CREATE TABLE [dbo].[LinuxUserGroupMemberships] (
    [Id] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [MemberUserId] int NOT NULL,
    [MemberGroupId] int NOT NULL,
    CONSTRAINT [PK_LinuxUserGroupMemberships] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_LinuxUserGroupMemberships_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_LinuxUserGroupMemberships_LinuxGroup_MemberGroupId] FOREIGN KEY ([MemberGroupId]) REFERENCES [dbo].[LinuxGroup] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_LinuxUserGroupMemberships_[IDCNames.LinuxUsersTable]]_MemberUserId] FOREIGN KEY ([MemberUserId]) REFERENCES [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[tbl_Linux_LogicalVolume] (
    [Linux_LogicalVolume_Id] int NOT NULL IDENTITY,
    [VolumeGroupId] int NOT NULL,
    [Name] varchar(500) NULL,
    [Uuid] varchar(500) NULL,
    [DeviceMapperPath] varchar(500) NULL,
    [Size] bigint NULL,
    [BlockDevice] varchar(500) NULL,
    [CreationTime] datetime NULL,
    [LastChanged] datetime NOT NULL,
    [LinuxVolumeGroupId] int NULL,
    CONSTRAINT [PK_tbl_Linux_LogicalVolume] PRIMARY KEY ([Linux_LogicalVolume_Id]),
    CONSTRAINT [FK_tbl_Linux_LogicalVolume_LinuxVolumeGroups_LinuxVolumeGroupId] FOREIGN KEY ([LinuxVolumeGroupId]) REFERENCES [PUBLIC].[LinuxVolumeGroups] ([VolumeGroup_ID])
);
GO

CREATE TABLE [dbo].[tblAssetLinPhysicalVolume] (
    [AutoID] int NOT NULL IDENTITY,
    [VolumeGroupId] int NOT NULL,
    [Name] nvarchar(500) NULL,
    [Uuid] nvarchar(500) NULL,
    [Size] bigint NULL,
    [Free] bigint NULL,
    [Used] bigint NULL,
    [InUse] nvarchar(500) NULL,
    [LastChanged] datetime NOT NULL,
    [LinuxVolumeGroupId] int NULL,
    CONSTRAINT [PK_tblAssetLinPhysicalVolume] PRIMARY KEY ([AutoID]),
    CONSTRAINT [FK_tblAssetLinPhysicalVolume_LinuxVolumeGroups_LinuxVolumeGroupId] FOREIGN KEY ([LinuxVolumeGroupId]) REFERENCES [PUBLIC].[LinuxVolumeGroups] ([VolumeGroup_ID])
);
GO

CREATE TABLE [dbo].[Sccm_Sites] (
    [Sccm_SiteID] int NOT NULL IDENTITY,
    [Sccm_ServerID] int NOT NULL,
    [Code] varchar(25) NOT NULL,
    [Name] varchar(100) NOT NULL,
    [Version] varchar(25) NULL,
    [BuildNumber] int NULL,
    [Status] varchar(20) NOT NULL,
    CONSTRAINT [PK_Sccm_Sites] PRIMARY KEY ([Sccm_SiteID]),
    CONSTRAINT [FK_Sccm_Sites_Sccm_Servers_Sccm_ServerID] FOREIGN KEY ([Sccm_ServerID]) REFERENCES [dbo].[Sccm_Servers] ([Sccm_ServerID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[ChromeOsActiveTimeRanges] (
    [Id] int NOT NULL IDENTITY,
    [ChromeOsId] int NOT NULL,
    [ActiveTime] int NULL,
    [Date] date NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_ChromeOsActiveTimeRanges] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ChromeOsActiveTimeRanges_TablePrefix_ChromeOses_ChromeOsId] FOREIGN KEY ([ChromeOsId]) REFERENCES [TablePrefix_ChromeOses] ([[DatabaseConstants.PrimaryKey]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[ChromeOsRecentUsers] (
    [ID] int NOT NULL IDENTITY,
    [ChromeOsID] int NOT NULL,
    [Email] varchar(100) NULL,
    [Type] varchar(100) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_ChromeOsRecentUsers] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_ChromeOsRecentUsers_TablePrefix_ChromeOses_ChromeOsID] FOREIGN KEY ([ChromeOsID]) REFERENCES [TablePrefix_ChromeOses] ([[DatabaseConstants.PrimaryKey]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[ChromeOsTpm] (
    [Id] int NOT NULL IDENTITY,
    [ChromeOsId] int NOT NULL,
    [Family] nvarchar(100) NULL,
    [FirmwareVersion] nvarchar(100) NULL,
    [ManufacturerCode] nvarchar(100) NULL,
    [SpecLevel] nvarchar(100) NULL,
    [ModelNumber] nvarchar(100) NULL,
    [VendorSpecific] nvarchar(100) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_ChromeOsTpm] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ChromeOsTpm_TablePrefix_ChromeOses_ChromeOsId] FOREIGN KEY ([ChromeOsId]) REFERENCES [TablePrefix_ChromeOses] ([[DatabaseConstants.PrimaryKey]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[ChromeOsVolume] (
    [Id] int NOT NULL IDENTITY,
    [ChromeOsId] int NOT NULL,
    [VolumeId] nvarchar(100) NOT NULL,
    [StorageFree] bigint NULL,
    [StorageTotal] bigint NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_ChromeOsVolume] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ChromeOsVolume_TablePrefix_ChromeOses_ChromeOsId] FOREIGN KEY ([ChromeOsId]) REFERENCES [TablePrefix_ChromeOses] ([[DatabaseConstants.PrimaryKey]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Constants.SchemaNames.Utilities]]].[[Constants.AzureAd.GroupsTableName]]] (
    [ID] int NOT NULL,
    [AzureId] uniqueidentifier NOT NULL,
    [CreatedDateTime] datetime NULL,
    [DeletedDateTime] datetime NULL,
    [Description] nvarchar(max) NULL,
    [DisplayName] nvarchar(max) NULL,
    [ExpirationDateTime] datetime NULL,
    [Mail] nvarchar(max) NULL,
    [MailEnabled] bit NULL,
    [MailNickname] nvarchar(max) NULL,
    [OnPremisesDomainName] nvarchar(max) NULL,
    [OnPremisesLastSyncDateTime] datetime NULL,
    [OnPremisesNetBiosName] nvarchar(max) NULL,
    [OnPremisesSamAccountName] nvarchar(max) NULL,
    [OnPremisesSecurityIdentifier] nvarchar(max) NULL,
    [OnPremisesSyncEnabled] bit NULL,
    [ProxyAddresses] nvarchar(max) NULL,
    [RenewedDateTime] datetime NULL,
    [SecurityEnabled] bit NULL,
    [SecurityIdentifier] nvarchar(max) NULL,
    [Visibility] nvarchar(max) NULL,
    CONSTRAINT [PK_[Constants.AzureAd.GroupsTableName]]] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_[Constants.AzureAd.GroupsTableName]]_AzureAdObject_ID] FOREIGN KEY ([ID]) REFERENCES [dbo].[AzureAdObject] ([AzureAdObjectId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003510672]]] (
    [[string -2003509824]]] int NOT NULL,
    [AzureId] uniqueidentifier NOT NULL,
    [AccountEnabled] bit NOT NULL,
    [DeviceId] uniqueidentifier NOT NULL,
    [DisplayName] nvarchar(500) NOT NULL,
    [IsCompliant] bit NULL,
    [IsManaged] bit NULL,
    [MdmAppId] nvarchar(500) NULL,
    [OnPremisesLastSyncDateTime] datetime2 NULL,
    [OnPremisesSyncEnabled] bit NULL,
    [OperatingSystem] nvarchar(500) NOT NULL,
    [OperatingSystemVersion] nvarchar(500) NOT NULL,
    [ProfileType] nvarchar(500) NULL,
    [RegisteredOwnerId] uniqueidentifier NULL,
    [TrustType] nvarchar(500) NULL,
    [LastChanged] datetime2 NULL,
    [AssetId] int NULL,
    CONSTRAINT [PK_[string -2003510672]]] PRIMARY KEY ([[string -2003509824]]]),
    CONSTRAINT [FK_[string -2003510672]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_[string -2003510672]]_AzureAdObject_[string -2003509824]]] FOREIGN KEY ([[string -2003509824]]]) REFERENCES [dbo].[AzureAdObject] ([AzureAdObjectId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AZURE_AD_GROUP_MEMBERSHIP] (
    [ID] int NOT NULL IDENTITY,
    [AzureAdChildObjectId] int NOT NULL,
    [AzureAdParentObjectId] int NOT NULL,
    [AzureAdContainerId] int NOT NULL,
    CONSTRAINT [PK_AZURE_AD_GROUP_MEMBERSHIP] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_AZURE_AD_GROUP_MEMBERSHIP_AzCtrnrs_AzureAdContainerId] FOREIGN KEY ([AzureAdContainerId]) REFERENCES [AzureScanning].[AzCtrnrs] ([ContainerId]) ON DELETE CASCADE,
    CONSTRAINT [FK_AZURE_AD_GROUP_MEMBERSHIP_AzureAdObject_AzureAdChildObjectId] FOREIGN KEY ([AzureAdChildObjectId]) REFERENCES [dbo].[AzureAdObject] ([AzureAdObjectId]) ON DELETE CASCADE,
    CONSTRAINT [FK_AZURE_AD_GROUP_MEMBERSHIP_AzureAdObject_AzureAdParentObjectId] FOREIGN KEY ([AzureAdParentObjectId]) REFERENCES [dbo].[AzureAdObject] ([AzureAdObjectId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[LsModule.Core.GetSchemaName]]].[AzureAdUser] (
    [Id] int NOT NULL,
    [AzureId] uniqueidentifier NOT NULL,
    [AccountEnabled] bit NOT NULL,
    [BusinessPhones] nvarchar(500) NULL,
    [CreatedDateTime] datetime2(3) NULL,
    [City] nvarchar(500) NULL,
    [CompanyName] nvarchar(500) NULL,
    [Country] nvarchar(100) NULL,
    [DeletedDateTime] datetime2(3) NULL,
    [Department] nvarchar(500) NULL,
    [DisplayName] nvarchar(500) NULL,
    [EmployeeId] nvarchar(500) NULL,
    [EmployeeType] nvarchar(500) NULL,
    [FaxNumber] nvarchar(50) NULL,
    [GivenName] nvarchar(500) NULL,
    [ImAddresses] nvarchar(500) NULL,
    [JobTitle] nvarchar(500) NULL,
    [LastChanged] datetime2(3) NOT NULL,
    [LastPasswordChangeDateTime] datetime2(3) NULL,
    [LastLogon] datetime2(3) NULL,
    [Mail] nvarchar(500) NULL,
    [ManagerUpn] nvarchar(500) NULL,
    [MobilePhone] nvarchar(50) NULL,
    [OfficeLocation] nvarchar(500) NULL,
    [OnPremisesDomainName] nvarchar(500) NULL,
    [OnPremisesOu] nvarchar(500) NULL,
    [OnPremisesLastSyncDateTime] datetime2(3) NULL,
    [OnPremisesDistinguishedName] nvarchar(500) NULL,
    [OnPremisesImmutableId] nvarchar(500) NULL,
    [OnPremisesSamAccountName] nvarchar(500) NULL,
    [OnPremisesSecurityIdentifier] nvarchar(500) NULL,
    [OnPremisesSyncEnabled] bit NULL,
    [OnPremisesUserPrincipalName] nvarchar(500) NULL,
    [OtherMails] nvarchar(4000) NULL,
    [PasswordPolicies] nvarchar(500) NULL,
    [PasswordProfile] nvarchar(500) NULL,
    [PostalCode] nvarchar(50) NULL,
    [ProxyAddresses] nvarchar(4000) NULL,
    [StreetAddress] nvarchar(500) NULL,
    [Surname] nvarchar(500) NULL,
    [State] nvarchar(500) NULL,
    [UserPrincipalName] nvarchar(500) NULL,
    CONSTRAINT [PK_AzureAdUser] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureAdUser_AzureAdObject_Id] FOREIGN KEY ([Id]) REFERENCES [dbo].[AzureAdObject] ([AzureAdObjectId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[PowershellColumnDefinitions] (
    [PowershellColumnDefinitionId] int NOT NULL IDENTITY,
    [PowershellDefinitionId] int NOT NULL,
    [Name] ntext NOT NULL,
    [Type] ntext NULL,
    CONSTRAINT [PK_PowershellColumnDefinitions] PRIMARY KEY ([PowershellColumnDefinitionId]),
    CONSTRAINT [FK_PowershellColumnDefinitions_PowershellDefinitions_PowershellDefinitionId] FOREIGN KEY ([PowershellDefinitionId]) REFERENCES [dbo].[PowershellDefinitions] ([PowershellDefinitionId]) ON DELETE CASCADE
);
GO

CREATE TABLE [DeviceActionResult] (
    [Id] int NOT NULL IDENTITY,
    [IntuneDeviceId] int NOT NULL,
    [ActionName] nvarchar(max) NULL,
    [ActionState] nvarchar(max) NULL,
    [StartDateTime] datetime2 NULL,
    [LastUpdatedDateTime] datetime2 NULL,
    CONSTRAINT [PK_DeviceActionResult] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_DeviceActionResult_IntuneDevices_IntuneDeviceId] FOREIGN KEY ([IntuneDeviceId]) REFERENCES [dbo].[IntuneDevices] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [IntuneDeviceIntuneApplications] (
    [IntuneApplicationsId] int NOT NULL,
    [IntuneDeviceId] int NOT NULL,
    CONSTRAINT [PK_IntuneDeviceIntuneApplications] PRIMARY KEY ([IntuneApplicationsId], [IntuneDeviceId]),
    CONSTRAINT [FK_IntuneDeviceIntuneApplications_IntuneApplication_IntuneApplicationsId] FOREIGN KEY ([IntuneApplicationsId]) REFERENCES [Common].[IntuneApplication] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_IntuneDeviceIntuneApplications_IntuneDevices_IntuneDeviceId] FOREIGN KEY ([IntuneDeviceId]) REFERENCES [dbo].[IntuneDevices] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[NotificationUser] (
    [Id] int NOT NULL IDENTITY,
    [NotificationId] uniqueidentifier NOT NULL,
    [UserId] int NOT NULL,
    [IsRead] bit NOT NULL,
    CONSTRAINT [PK_NotificationUser] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_NotificationUser_Notification_NotificationId] FOREIGN KEY ([NotificationId]) REFERENCES [dbo].[Notification] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[Azure_Scanning_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_Azure_Scanning_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Azure_Scanning_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Azure_Scanning_Target_Credentials_[string -2003507411]]_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [[string -2003549132]]].[[string -2003507411]]] ([[string -2003516783]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[dtsl_AzureScanningFilter] (
    [Id] int NOT NULL IDENTITY,
    [ScanningTargetId] int NOT NULL,
    [Filter] nvarchar(max) NOT NULL,
    [AsFil_type] int NOT NULL,
    CONSTRAINT [PK_dtsl_AzureScanningFilter] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_dtsl_AzureScanningFilter_[string -2003507411]]_ScanningTargetId] FOREIGN KEY ([ScanningTargetId]) REFERENCES [[string -2003549132]]].[[string -2003507411]]] ([[string -2003516783]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[AWS_Scanning_Region_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [AwsRegionId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_AWS_Scanning_Region_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AWS_Scanning_Region_Credentials_AwsScanningRegion_AwsRegionId] FOREIGN KEY ([AwsRegionId]) REFERENCES [AwsScanningRegion] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_AWS_Scanning_Region_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[AzureAD_Scanning_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_AzureAD_Scanning_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzureAD_Scanning_Target_Credentials_AzureAdScanningTargets_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [Ralvorix].[AzureAdScanningTargets] ([AzureAdScanningTargetId]) ON DELETE CASCADE,
    CONSTRAINT [FK_AzureAD_Scanning_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[ChromeOS_Scanning_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_ChromeOS_Scanning_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ChromeOS_Scanning_Credentials_ChromeOsScanningTargets_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [dbo].[ChromeOsScanningTargets] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_ChromeOS_Scanning_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[Intune_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_Intune_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Intune_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Intune_Target_Credentials_IntuneComputer_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [IntuneComputer] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[IntuneV2_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_IntuneV2_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_IntuneV2_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_IntuneV2_Target_Credentials_IntuneV2ScanningTargets_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [dbo].[IntuneV2ScanningTargets] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[Office365_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_Office365_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Office365_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Office365_Target_Credentials_Office365Scans_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [Office365Scans] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[Office365V2_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_Office365V2_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Office365V2_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_Office365V2_Target_Credentials_Office365V2_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [ScanningTarget].[Office365V2] ([ScanningTargetID]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[SCCM_Target_Credential] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_SCCM_Target_Credential] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SCCM_Target_Credential_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_SCCM_Target_Credential_ScanningTargets_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [DataAccess].[ScanningTargets] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [cmdb].[VMwareWorkspaceOne_Target_Credentials] (
    [Id] int NOT NULL IDENTITY,
    [CredentialId] int NOT NULL,
    [TargetId] int NOT NULL,
    [AccountNo] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_VMwareWorkspaceOne_Target_Credentials] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_VMwareWorkspaceOne_Target_Credentials_Credentials_CredentialId] FOREIGN KEY ([CredentialId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_VMwareWorkspaceOne_Target_Credentials_tblVMwareWorkspaceOneUemScanningTargets_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [zaldelia].[tblVMwareWorkspaceOneUemScanningTargets] ([ScanningTargetId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[ConstMappings.SCHEMA_SQLSERVER]]].[[ConstMappings.TABLE_SQLSERVERSERVICE]]] (
    [Id] int NOT NULL IDENTITY,
    [SqlServerId] int NOT NULL,
    [State] int NULL,
    [StartupType] int NULL,
    [Name] varchar(255) NULL,
    CONSTRAINT [PK_[ConstMappings.TABLE_SQLSERVERSERVICE]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[ConstMappings.TABLE_SQLSERVERSERVICE]]_qrySqlServer_SqlServerId] FOREIGN KEY ([SqlServerId]) REFERENCES [qrySqlServer] ([SqlServerId]) ON DELETE CASCADE
);
GO

CREATE TABLE [SQLServer_Databases] (
    [SqlDatabaseId] INT NOT NULL IDENTITY,
    [SqlServerId] INT NOT NULL,
    [DataFilesSizeKb] INT NULL,
    [LogFilesSizeKb] INT NULL,
    [LogFilesUsedSizeKb] INT NULL,
    [Name] NVARCHAR(255) NULL,
    [Lastchanged] DATETIME NULL,
    CONSTRAINT [PK_SQLServer_Databases] PRIMARY KEY ([SqlDatabaseId]),
    CONSTRAINT [FK_SQLServer_Databases_qrySqlServer_SqlServerId] FOREIGN KEY ([SqlServerId]) REFERENCES [qrySqlServer] ([SqlServerId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[DbDatabase.Identity.DatabaseSchema]]].[AdDomain_Ou] (
    [Id] int NOT NULL IDENTITY,
    [AdDomainId] int NOT NULL,
    [OuPath] varchar(380) NOT NULL,
    CONSTRAINT [PK_AdDomain_Ou] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AdDomain_Ou_Ad_domain_scanningTypes_AdDomainId] FOREIGN KEY ([AdDomainId]) REFERENCES [dbo].[Ad_domain_scanningTypes] ([ad_domain_scanning_type_id]) ON DELETE CASCADE
);
GO

CREATE TABLE [[DbDatabase.Identity.DatabaseSchema]]].[AdDomain_Sites] (
    [SiteId] int NOT NULL IDENTITY,
    [AdDomainId] int NOT NULL,
    [SiteName] varchar(300) NOT NULL,
    CONSTRAINT [PK_AdDomain_Sites] PRIMARY KEY ([SiteId]),
    CONSTRAINT [FK_AdDomain_Sites_Ad_domain_scanningTypes_AdDomainId] FOREIGN KEY ([AdDomainId]) REFERENCES [dbo].[Ad_domain_scanningTypes] ([ad_domain_scanning_type_id]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003403860]]] (
    [[string -2003403579]]] int NOT NULL IDENTITY,
    [[string -2003403786]]] int NOT NULL,
    [Manufacturer] nvarchar(150) NULL,
    [Model] nvarchar(150) NULL,
    [Enabled] bit NOT NULL,
    [DeleteOnRescan] bit NOT NULL,
    [Description] nvarchar(250) NULL,
    [AssetId] int NULL,
    [AssetType] int NULL,
    [AssetGroupId] int NULL,
    [IprangeId] int NULL,
    [Reportquery] nvarchar(200) NULL,
    CONSTRAINT [PK_[string -2003403860]]] PRIMARY KEY ([[string -2003403579]]]),
    CONSTRAINT [FK_[string -2003403860]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_[string -2003403860]]_AssetGroups_AssetGroupId] FOREIGN KEY ([AssetGroupId]) REFERENCES [dbo].[AssetGroups] ([AssetGroupId]),
    CONSTRAINT [FK_[string -2003403860]]_NETWORKSCANREGEXP_IprangeId] FOREIGN KEY ([IprangeId]) REFERENCES [dbo].[NETWORKSCANREGEXP] ([iprangeid])
);
GO

CREATE TABLE [LsContent].[ScanningTarget_IpRangeCredential] (
    [Id] bigint NOT NULL IDENTITY,
    [Priority] int NOT NULL,
    [ScanningTargetId] int NOT NULL,
    [CredId] int NOT NULL,
    [CloudId] nvarchar(128) NULL,
    CONSTRAINT [PK_ScanningTarget_IpRangeCredential] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ScanningTarget_IpRangeCredential_Credentials_CredId] FOREIGN KEY ([CredId]) REFERENCES [dbo].[Credentials] ([ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_ScanningTarget_IpRangeCredential_NETWORKSCANREGEXP_ScanningTargetId] FOREIGN KEY ([ScanningTargetId]) REFERENCES [dbo].[NETWORKSCANREGEXP] ([iprangeid]) ON DELETE CASCADE
);
GO

CREATE TABLE [Exchange].[ExchangeGroupMember] (
    [Id] int NOT NULL IDENTITY,
    [GroupId] int NOT NULL,
    [UserId] int NULL,
    [ChildGroupId] int NULL,
    CONSTRAINT [PK_ExchangeGroupMember] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ExchangeGroupMember_[string -2003444261]]_UserId] FOREIGN KEY ([UserId]) REFERENCES [[string -2003549132]]].[[string -2003444261]]] ([[string -2003519900]]]),
    CONSTRAINT [FK_ExchangeGroupMember_[string -2003496432]]_ChildGroupId] FOREIGN KEY ([ChildGroupId]) REFERENCES [[string -2003549132]]].[[string -2003496432]]] ([[string -2003495413]]]),
    CONSTRAINT [FK_ExchangeGroupMember_[string -2003496432]]_GroupId] FOREIGN KEY ([GroupId]) REFERENCES [[string -2003549132]]].[[string -2003496432]]] ([[string -2003495413]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [Exchange].[ExchangeMailboxAddress] (
    [Id] int NOT NULL IDENTITY,
    [MailboxId] int NOT NULL,
    [Address] varchar(256) NULL,
    CONSTRAINT [PK_ExchangeMailboxAddress] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ExchangeMailboxAddress_[TableNames.ExchangeMailboxes]]_MailboxId] FOREIGN KEY ([MailboxId]) REFERENCES [[DbSchemaNames.dbo]]].[[TableNames.ExchangeMailboxes]]] ([[ColumnNames.Id]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [ExchangeMailboxStatistics] (
    [Id] int NOT NULL IDENTITY,
    [MailboxId] int NOT NULL,
    [ItemCount] int NULL,
    [AssociatedItemCount] int NULL,
    [DeletedItemCount] int NULL,
    [TotalDeletedItemSize] nvarchar(50) NULL,
    [TotalItemSize] nvarchar(50) NULL,
    [MessageTableTotalSize] nvarchar(50) NULL,
    [MessageTableAvailableSize] nvarchar(50) NULL,
    [AttachmentTableTotalSize] nvarchar(50) NULL,
    [AttachmentTableAvailableSize] nvarchar(50) NULL,
    [OtherTablesTotalSize] nvarchar(50) NULL,
    [OtherTablesAvailableSize] nvarchar(50) NULL,
    [IsEncrypted] bit NULL,
    [DisconnectDate] datetime NULL,
    [DisconnectReason] nvarchar(256) NULL,
    [LastLoggedOnUserAccount] nvarchar(256) NULL,
    [LastLogoffTime] datetime NULL,
    [LastLogonTime] datetime NULL,
    [IsDatabaseCopyActive] bit NULL,
    [IsClutterEnabled] bit NULL,
    [IsQuarantined] bit NULL,
    [TotalBytes] bigint NULL,
    CONSTRAINT [PK_ExchangeMailboxStatistics] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ExchangeMailboxStatistics_[TableNames.ExchangeMailboxes]]_MailboxId] FOREIGN KEY ([MailboxId]) REFERENCES [[DbSchemaNames.dbo]]].[[TableNames.ExchangeMailboxes]]] ([[ColumnNames.Id]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [Exchange].[AssignedLicense] (
    [Id] int NOT NULL IDENTITY,
    [UserId] int NOT NULL,
    [ExchangeLicenseId] int NOT NULL,
    CONSTRAINT [PK_AssignedLicense] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AssignedLicense_ExchangeLicense_ExchangeLicenseId] FOREIGN KEY ([ExchangeLicenseId]) REFERENCES [Exchange].[ExchangeLicense] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_AssignedLicense_[string -2003444261]]_UserId] FOREIGN KEY ([UserId]) REFERENCES [[string -2003549132]]].[[string -2003444261]]] ([[string -2003519900]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[VMWareWorkspaceOneUemApplications] (
    [Id] int NOT NULL IDENTITY,
    [VMWareWorkspaceOneUemDeviceId] int NOT NULL,
    [Name] varchar(200) NOT NULL,
    [Version] varchar(200) NULL,
    [BuildVersion] varchar(200) NULL,
    [Status] varchar(200) NULL,
    [Size] bigint NULL,
    [ApplicationIdentifier] varchar(200) NOT NULL,
    [Type] varchar(200) NULL,
    [IsManaged] bit NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_VMWareWorkspaceOneUemApplications] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_VMWareWorkspaceOneUemApplications_VMwareWorkspaceOneUemDevice_VMWareWorkspaceOneUemDeviceId] FOREIGN KEY ([VMWareWorkspaceOneUemDeviceId]) REFERENCES [PrdInputLdb].[VMwareWorkspaceOneUemDevice] ([VMwareWorkspaceOneUemDeviceId]) ON DELETE CASCADE
);
GO

CREATE TABLE [WindowsClusterLog] (
    [Id] int NOT NULL IDENTITY,
    [WindowsClusterId] int NOT NULL,
    [WindowsClusterNodeScannedId] int NULL,
    [WindowsClusterNodeSourceId] int NULL,
    [WindowsClusterNodeDestinationId] int NULL,
    [HyperVGuestId] int NULL,
    [Action] int NULL,
    [EventTimeCreated] datetime NOT NULL,
    [EventId] int NOT NULL,
    [EventLevelId] int NOT NULL,
    [EventMessageId] int NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_WindowsClusterLog] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_WindowsClusterLog_FO_HYPERV_GUEST_HyperVGuestId] FOREIGN KEY ([HyperVGuestId]) REFERENCES [ALSDBO].[FO_HYPERV_GUEST] ([GUEST_ID]),
    CONSTRAINT [FK_WindowsClusterLog_NtlogMessage_EventMessageId] FOREIGN KEY ([EventMessageId]) REFERENCES [NtlogMessage] ([Id]),
    CONSTRAINT [FK_WindowsClusterLog_WindowsClusterNode_WindowsClusterNodeDestinationId] FOREIGN KEY ([WindowsClusterNodeDestinationId]) REFERENCES [dbo].[WindowsClusterNode] ([Id]),
    CONSTRAINT [FK_WindowsClusterLog_WindowsClusterNode_WindowsClusterNodeScannedId] FOREIGN KEY ([WindowsClusterNodeScannedId]) REFERENCES [dbo].[WindowsClusterNode] ([Id]),
    CONSTRAINT [FK_WindowsClusterLog_WindowsClusterNode_WindowsClusterNodeSourceId] FOREIGN KEY ([WindowsClusterNodeSourceId]) REFERENCES [dbo].[WindowsClusterNode] ([Id]),
    CONSTRAINT [FK_WindowsClusterLog_WindowsCluster_WindowsClusterId] FOREIGN KEY ([WindowsClusterId]) REFERENCES [dbo].[WindowsCluster] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [CitrixGuestCitrixVirtualInterface] (
    [GuestsGuestId] int NOT NULL,
    [VirtualInterfacesInterfaceId] int NOT NULL,
    CONSTRAINT [PK_CitrixGuestCitrixVirtualInterface] PRIMARY KEY ([GuestsGuestId], [VirtualInterfacesInterfaceId]),
    CONSTRAINT [FK_CitrixGuestCitrixVirtualInterface_CitrixGuestTable_GuestsGuestId] FOREIGN KEY ([GuestsGuestId]) REFERENCES [Citrix].[CitrixGuestTable] ([GuestId]) ON DELETE CASCADE,
    CONSTRAINT [FK_CitrixGuestCitrixVirtualInterface_CitrixVirtualInterface_VirtualInterfacesInterfaceId] FOREIGN KEY ([VirtualInterfacesInterfaceId]) REFERENCES [dbo].[CitrixVirtualInterface] ([InterfaceId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[CitrixGuestExtraInfo] (
    [InfoId] int NOT NULL IDENTITY,
    [GuestId] int NOT NULL,
    [InfoTypeId] int NOT NULL,
    [Key] nvarchar(150) NULL,
    [Value] nvarchar(150) NULL,
    CONSTRAINT [PK_CitrixGuestExtraInfo] PRIMARY KEY ([InfoId]),
    CONSTRAINT [FK_CitrixGuestExtraInfo_CitrixGuestTable_GuestId] FOREIGN KEY ([GuestId]) REFERENCES [Citrix].[CitrixGuestTable] ([GuestId]) ON DELETE CASCADE
);
GO

CREATE TABLE [asset].[CitrixVirtualBlockDevices] (
    [DeviceId] int NOT NULL IDENTITY,
    [GuestId] int NOT NULL,
    [DiskImageId] int NULL,
    [Bootable] bit NULL,
    [CurrentlyAttached] bit NULL,
    [Device] varchar(50) NULL,
    [Empty] bit NULL,
    [Mode] varchar(50) NULL,
    [QosAlgorithmParameters] varchar(300) NULL,
    [QosAlgorithmType] varchar(100) NULL,
    [QosSupportedAlgorithms] varchar(300) NULL,
    [RuntimeProperties] varchar(300) NULL,
    [StatusCode] bigint NULL,
    [StatusDetails] varchar(300) NULL,
    [StorageLock] bit NULL,
    [Type] varchar(50) NULL,
    [Unpluggable] bit NULL,
    [UserDevice] varchar(150) NULL,
    CONSTRAINT [PK_CitrixVirtualBlockDevices] PRIMARY KEY ([DeviceId]),
    CONSTRAINT [FK_CitrixVirtualBlockDevices_CitrixGuestTable_GuestId] FOREIGN KEY ([GuestId]) REFERENCES [Citrix].[CitrixGuestTable] ([GuestId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Citrix_VirtualDiskImage] (
    [DiskImageId] int NOT NULL IDENTITY,
    [StorageId] int NOT NULL,
    [Name] nvarchar(150) NOT NULL,
    [Description] nvarchar(150) NULL,
    [AllowCaching] bit NULL,
    [IsASnapshot] bit NULL,
    [Location] nvarchar(150) NULL,
    [Managed] bit NULL,
    [MetadataLatest] bit NULL,
    [Missing] bit NULL,
    [OnBoot] nvarchar(50) NULL,
    [PhysicalUtilisation] bigint NULL,
    [ReadOnly] bit NULL,
    [Sharable] bit NULL,
    [StorageLock] bit NULL,
    [Tags] nvarchar(300) NULL,
    [Type] nvarchar(50) NULL,
    [VirtualSize] bigint NULL,
    CONSTRAINT [PK_Citrix_VirtualDiskImage] PRIMARY KEY ([DiskImageId]),
    CONSTRAINT [FK_Citrix_VirtualDiskImage_CitrixStorage_StorageId] FOREIGN KEY ([StorageId]) REFERENCES [citrix].[CitrixStorage] ([StorageId]) ON DELETE CASCADE
);
GO

CREATE TABLE [CitrixPhysicalBlockDevice] (
    [DeviceId] int NOT NULL IDENTITY,
    [StorageId] int NOT NULL,
    [CurrentlyAttached] bit NOT NULL,
    [Location] varchar(150) NULL,
    [Username] varchar(150) NULL,
    [Type] varchar(50) NULL,
    [Version] varchar(30) NULL,
    CONSTRAINT [PK_CitrixPhysicalBlockDevice] PRIMARY KEY ([DeviceId]),
    CONSTRAINT [FK_CitrixPhysicalBlockDevice_CitrixStorage_StorageId] FOREIGN KEY ([StorageId]) REFERENCES [citrix].[CitrixStorage] ([StorageId]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AWS_EC2_Instance] (
    [AWS_EC2_Instance_ID] int NOT NULL IDENTITY,
    [Asset_ID] int NOT NULL,
    [AWS_Container_ID] int NOT NULL,
    [HostId] int NULL,
    [AWS_Subnet_ID] int NULL,
    [AMI_ID] int NULL,
    [InstanceId] nvarchar(50) NOT NULL,
    [State] nvarchar(50) NULL,
    [Platform] nvarchar(50) NOT NULL,
    [Kernel] nvarchar(50) NULL,
    [Name] nvarchar(255) NULL,
    [Environment] nvarchar(50) NULL,
    [KeyPairName] nvarchar(255) NULL,
    [VirtualizationType] nvarchar(50) NULL,
    [PublicDnsName] nvarchar(255) NULL,
    [PublicIpAddress] nvarchar(50) NULL,
    [Hypervisor] nvarchar(50) NULL,
    [Architecture] nvarchar(50) NULL,
    [InstanceProfileId] nvarchar(50) NULL,
    [InstanceProfileArn] nvarchar(255) NULL,
    [RootDeviceName] nvarchar(50) NULL,
    [RootDeviceType] nvarchar(50) NULL,
    [CpuCredits] nvarchar(50) NULL,
    [Region] nvarchar(50) NOT NULL,
    [RegionCode] nvarchar(50) NOT NULL,
    [AvailabilityZone] nvarchar(50) NULL,
    [GroupName] nvarchar(50) NULL,
    [LifeCycle] nvarchar(50) NULL,
    [CoreCount] int NULL,
    [ThreadsPerCore] int NULL,
    [LastChanged] datetime NOT NULL,
    [ImageId] nvarchar(50) NOT NULL,
    [InstanceType] nvarchar(50) NULL,
    [PrivateDnsName] nvarchar(255) NULL,
    [PrivateIpAddress] nvarchar(50) NULL,
    [RamdiskId] nvarchar(50) NULL,
    [SourceDestCheck] bit NULL,
    [SriovNetSupport] nvarchar(50) NULL,
    [StateTransitionReason] nvarchar(255) NULL,
    [StateReason] nvarchar(500) NULL,
    [EnaSupport] bit NULL,
    [LaunchTime] datetime NULL,
    CONSTRAINT [PK_AWS_EC2_Instance] PRIMARY KEY ([AWS_EC2_Instance_ID]),
    CONSTRAINT [FK_AWS_EC2_Instance_AMIs_AMI_ID] FOREIGN KEY ([AMI_ID]) REFERENCES [AWS_EC2].[AMIs] ([Id]),
    CONSTRAINT [FK_AWS_EC2_Instance_ASSETS_Asset_ID] FOREIGN KEY ([Asset_ID]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_AWS_EC2_Instance_AWS_EC2_Subnets_AWS_Subnet_ID] FOREIGN KEY ([AWS_Subnet_ID]) REFERENCES [dbo].[AWS_EC2_Subnets] ([ID]),
    CONSTRAINT [FK_AWS_EC2_Instance_AwsAsset_AWS_Container_ID] FOREIGN KEY ([AWS_Container_ID]) REFERENCES [dbo].[AwsAsset] ([AwsAssetId]) ON DELETE CASCADE,
    CONSTRAINT [FK_AWS_EC2_Instance_tblAwsEC2Hosts_HostId] FOREIGN KEY ([HostId]) REFERENCES [system].[tblAwsEC2Hosts] ([Id])
);
GO

CREATE TABLE [AWS].[AwsSubnetIpv6Cidr] (
    [AwsSubnetIpv6CidrId] int NOT NULL IDENTITY,
    [AwsSubnetId] int NOT NULL,
    [Ipv6CidrBlock] nvarchar(50) NULL,
    [State] nvarchar(50) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_AwsSubnetIpv6Cidr] PRIMARY KEY ([AwsSubnetIpv6CidrId]),
    CONSTRAINT [FK_AwsSubnetIpv6Cidr_AWS_EC2_Subnets_AwsSubnetId] FOREIGN KEY ([AwsSubnetId]) REFERENCES [dbo].[AWS_EC2_Subnets] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [AWS].[AwsSecurityGroupPermission] (
    [AwsSecurityGroupPermissionId] int NOT NULL IDENTITY,
    [AwsSecurityGroupId] int NOT NULL,
    [FromPort] int NULL,
    [ToPort] int NULL,
    [IpProtocol] nvarchar(50) NULL,
    [IsInbound] bit NULL,
    [LastChanged] datetime2 NOT NULL,
    [SecurityGroupId] int NULL,
    CONSTRAINT [PK_AwsSecurityGroupPermission] PRIMARY KEY ([AwsSecurityGroupPermissionId]),
    CONSTRAINT [FK_AwsSecurityGroupPermission_SecurityGroup_SecurityGroupId] FOREIGN KEY ([SecurityGroupId]) REFERENCES [SecurityGroup] ([Id])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003420169]]] (
    [Id] int NOT NULL IDENTITY,
    [[string -2003412791]]] int NOT NULL,
    [RuleType] nvarchar(20) NOT NULL,
    [Access] nvarchar(50) NULL,
    [Description] nvarchar(255) NULL,
    [Direction] nvarchar(50) NULL,
    [Protocol] nvarchar(20) NULL,
    [Priority] int NOT NULL,
    [DestinationPortRange] nvarchar(255) NULL,
    [SourcePortRange] nvarchar(255) NULL,
    [DestinationAddressPrefix] nvarchar(100) NULL,
    [SourceAddressPrefix] nvarchar(100) NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [ProvisioningState] nvarchar(50) NULL,
    CONSTRAINT [PK_[string -2003420169]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[string -2003420169]]_AzureNetworkSecurityGroup_[string -2003412791]]] FOREIGN KEY ([[string -2003412791]]]) REFERENCES [az].[AzureNetworkSecurityGroup] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [AzureScanning].[AzSubnets] (
    [Id] int NOT NULL IDENTITY,
    [AzNetworkId] int NOT NULL,
    [AddressPrefix] varchar(25) NULL,
    [AzNetworkSecurityGroupId] int NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] varchar(255) NOT NULL,
    [Region] varchar(50) NULL,
    [ProvisioningState] varchar(50) NULL,
    CONSTRAINT [PK_AzSubnets] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzSubnets_AzureNetworkSecurityGroup_AzNetworkSecurityGroupId] FOREIGN KEY ([AzNetworkSecurityGroupId]) REFERENCES [az].[AzureNetworkSecurityGroup] ([Id]),
    CONSTRAINT [FK_AzSubnets_AzureNetwork_AzNetworkId] FOREIGN KEY ([AzNetworkId]) REFERENCES [az].[AzureNetwork] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[az_tblDataDisks] (
    [Id] int NOT NULL IDENTITY,
    [AzureVirtualMachineId] int NOT NULL,
    [diskId] int NULL,
    [DiskType] VARCHAR(20) NOT NULL,
    [Lun] int NULL,
    [VhdUri] VARCHAR(1024) NULL,
    [ImageUri] VARCHAR(1024) NULL,
    [CachingType] VARCHAR(20) NOT NULL,
    [IsWriteAcceleratorEnabled] bit NOT NULL,
    [IsDiskEncryptionEnabled] bit NOT NULL,
    CONSTRAINT [PK_az_tblDataDisks] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_az_tblDataDisks_Disks_diskId] FOREIGN KEY ([diskId]) REFERENCES [Azure].[Disks] ([Id]),
    CONSTRAINT [FK_az_tblDataDisks_T_STG_AZURE_VIRTUAL_MACHINE_AzureVirtualMachineId] FOREIGN KEY ([AzureVirtualMachineId]) REFERENCES [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [AzureScanning].[AzVmExtensions] (
    [Id] int NOT NULL IDENTITY,
    [AzureVirtualMachineId] int NOT NULL,
    [Name] varchar(255) NULL,
    [Type] varchar(255) NULL,
    [TypeHandlerVersion] varchar(255) NULL,
    CONSTRAINT [PK_AzVmExtensions] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_AzVmExtensions_T_STG_AZURE_VIRTUAL_MACHINE_AzureVirtualMachineId] FOREIGN KEY ([AzureVirtualMachineId]) REFERENCES [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Golem].[tNetworkInterfaces] (
    [Id] int NOT NULL IDENTITY,
    [ResourceGroupIdFk] int NOT NULL,
    [AzureVirtualMachineId] int NULL,
    [AzureId] nvarchar(500) NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Region] nvarchar(50) NULL,
    [Tags] nvarchar(2000) NULL,
    [ProvisioningState] nvarchar(50) NULL,
    [MacAddress] nvarchar(20) NULL,
    [IsPrimaryNetworkInterface] bit NOT NULL,
    [IsAcceleratedNetworkingEnabled] bit NOT NULL,
    [IsIpForwardingEnabled] bit NOT NULL,
    [InternalDnsNameLabel] nvarchar(100) NULL,
    [InternalFqdn] nvarchar(100) NULL,
    [InternalDomainNameSuffix] nvarchar(100) NULL,
    [NetworkSecurityGroupIdFk] int NULL,
    [DnsServers] nvarchar(500) NULL,
    [AppliedDnsServers] nvarchar(500) NULL,
    CONSTRAINT [PK_tNetworkInterfaces] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_tNetworkInterfaces_AzureNetworkSecurityGroup_NetworkSecurityGroupIdFk] FOREIGN KEY ([NetworkSecurityGroupIdFk]) REFERENCES [az].[AzureNetworkSecurityGroup] ([Id]),
    CONSTRAINT [FK_tNetworkInterfaces_AzureResourceGroups_ResourceGroupIdFk] FOREIGN KEY ([ResourceGroupIdFk]) REFERENCES [SchemaSls].[AzureResourceGroups] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_tNetworkInterfaces_T_STG_AZURE_VIRTUAL_MACHINE_AzureVirtualMachineId] FOREIGN KEY ([AzureVirtualMachineId]) REFERENCES [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] ([Id])
);
GO

CREATE TABLE [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]].[[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] (
    [[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]]] int NOT NULL IDENTITY,
    [DatacenterId] int NOT NULL,
    [InternalKey] nvarchar(256) NULL,
    [Name] nvarchar(255) NOT NULL,
    [Capacity] bigint NOT NULL,
    [FreeSpace] bigint NOT NULL,
    [[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.CLUSTER_DS_STORAGE_DRS_ENABLED]]] bit NULL,
    [IoLoadBalanceEnabled] bit NULL,
    [DefaultVmBehaviour] nvarchar(50) NULL,
    [LoadBalanceInterval] int NULL,
    [DefaultIntraVmAffinity] bit NULL,
    [SpaceUtilizationThreshold] int NULL,
    [MinSpaceUtilizationDifference] int NULL,
    [IoLatencyThreshold] int NULL,
    [IoLoadImbalanceThreshold] int NULL,
    CONSTRAINT [PK_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] PRIMARY KEY ([[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]]]),
    CONSTRAINT [FK_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]_DataCenters_DatacenterId] FOREIGN KEY ([DatacenterId]) REFERENCES [CustomVmwareInventory].[DataCenters] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Ability_ESXI].[Ic_Esxi_Clusters] (
    [Id] int NOT NULL IDENTITY,
    [DatacenterId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [TotalCpu] int NULL,
    [TotalMemory] bigint NULL,
    [NumCpuCores] int NULL,
    [NumCpuThreads] int NULL,
    [EffectiveCpu] int NULL,
    [EffectiveMemory] bigint NULL,
    [NumHosts] int NULL,
    [NumEffectiveHosts] int NULL,
    [OverallStatus] nvarchar(50) NULL,
    [DefaultVmBehavior] nvarchar(20) NULL,
    [DrsEnabled] bit NULL,
    [HaEnabled] bit NULL,
    [NumVmotions] nvarchar(max) NULL,
    CONSTRAINT [PK_Ic_Esxi_Clusters] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Ic_Esxi_Clusters_DataCenters_DatacenterId] FOREIGN KEY ([DatacenterId]) REFERENCES [CustomVmwareInventory].[DataCenters] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [Inv].[SccmAsset] (
    [SccmAssetId] int NOT NULL IDENTITY,
    [SccmSiteId] int NOT NULL,
    [AssetId] int NULL,
    [ResourceId] bigint NOT NULL,
    [Name] nvarchar(25) NOT NULL,
    [OperatingSystemNameandVersion] nvarchar(100) NULL,
    [ResourceDomainORWorkgroup] nvarchar(100) NULL,
    [FullDomainName] nvarchar(100) NULL,
    [PcManufacturer] nvarchar(100) NULL,
    [PcModel] nvarchar(100) NULL,
    [NumberOfProcessors] int NULL,
    [TotalPhysicalMemory] bigint NULL,
    [BiosSerialNumber] nvarchar(100) NULL,
    [OsCaption] nvarchar(100) NULL,
    [OsName] nvarchar(100) NULL,
    [CsdVersion] nvarchar(100) NULL,
    [OsManufacturer] nvarchar(100) NULL,
    [OsSerialNumber] nvarchar(100) NULL,
    [OsVersion] nvarchar(100) NULL,
    [NormSpeed] int NULL,
    [NumberOfCores] int NULL,
    [CpuManufacturer] nvarchar(100) NULL,
    [LastScanDate] datetime2 NOT NULL,
    [IpAddress] nvarchar(100) NULL,
    [IpNumeric] decimal(18,0) NULL,
    [SccmAssetTypeId] int NOT NULL,
    [HasClient] bit NOT NULL,
    [SccmClientEditionUn] int NULL,
    [ClientVersion] nvarchar(100) NULL,
    [CreationDate] datetime2 NULL,
    [CpuType] nvarchar(100) NULL,
    CONSTRAINT [PK_SccmAsset] PRIMARY KEY ([SccmAssetId]),
    CONSTRAINT [FK_SccmAsset_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]),
    CONSTRAINT [FK_SccmAsset_Sccm_Sites_SccmSiteId] FOREIGN KEY ([SccmSiteId]) REFERENCES [dbo].[Sccm_Sites] ([Sccm_SiteID]) ON DELETE CASCADE
);
GO

CREATE TABLE [Dbo].[PowershellResult] (
    [PowershellResultId] int NOT NULL IDENTITY,
    [PowershellColumnDefinitionId] int NOT NULL,
    [AssetId] int NOT NULL,
    [RowIndex] int NOT NULL,
    [Value] varchar(4000) NULL,
    CONSTRAINT [PK_PowershellResult] PRIMARY KEY ([PowershellResultId]),
    CONSTRAINT [FK_PowershellResult_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_PowershellResult_PowershellColumnDefinitions_PowershellColumnDefinitionId] FOREIGN KEY ([PowershellColumnDefinitionId]) REFERENCES [dbo].[PowershellColumnDefinitions] ([PowershellColumnDefinitionId]) ON DELETE CASCADE
);
GO

CREATE TABLE [Core].[OidData] (
    [OidDataId] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [TargetId] int NOT NULL,
    [Label] varchar(max) NULL,
    [Key] varchar(max) NOT NULL,
    [Data] nvarchar(max) NULL,
    [LastChanged] datetime NOT NULL,
    CONSTRAINT [PK_OidData] PRIMARY KEY ([OidDataId]),
    CONSTRAINT [FK_OidData_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_OidData_[string -2003403860]]_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [[string -2003549132]]].[[string -2003403860]]] ([[string -2003403579]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [Core].[OidKey] (
    [OidKeyId] int NOT NULL IDENTITY,
    [TargetId] int NOT NULL,
    [Label] varchar(max) NULL,
    [Key] varchar(max) NOT NULL,
    CONSTRAINT [PK_OidKey] PRIMARY KEY ([OidKeyId]),
    CONSTRAINT [FK_OidKey_[string -2003403860]]_TargetId] FOREIGN KEY ([TargetId]) REFERENCES [[string -2003549132]]].[[string -2003403860]]] ([[string -2003403579]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [[ElasticGpu.Resources.SchemaName]]].[[ElasticGpu.Resources.TableName]]] (
    [[ElasticGpu.Resources.Id]]] int NOT NULL IDENTITY,
    [[ElasticGpu.Resources.AwsInstanceId]]] int NOT NULL,
    [[ElasticGpu.Resources.ElasticGpuId]]] nvarchar(50) NOT NULL,
    [[ElasticGpu.Resources.Health]]] nvarchar(50) NULL,
    [[ElasticGpu.Resources.State]]] nvarchar(50) NOT NULL,
    [[ElasticGpu.Resources.Type]]] nvarchar(50) NULL,
    [[ElasticGpu.Resources.AvailabilityZone]]] nvarchar(50) NULL,
    [[ElasticGpu.Resources.LastChanged]]] datetime2 NOT NULL,
    CONSTRAINT [PK_[ElasticGpu.Resources.TableName]]] PRIMARY KEY ([[ElasticGpu.Resources.Id]]]),
    CONSTRAINT [FK_[ElasticGpu.Resources.TableName]]_AWS_EC2_Instance_[ElasticGpu.Resources.AwsInstanceId]]] FOREIGN KEY ([[ElasticGpu.Resources.AwsInstanceId]]]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [AWS_EC2_Instance_AWS_EC2_SecurityGroup] (
    [InstancesId] int NOT NULL,
    [SecurityGroupsId] int NOT NULL,
    CONSTRAINT [PK_AWS_EC2_Instance_AWS_EC2_SecurityGroup] PRIMARY KEY ([InstancesId], [SecurityGroupsId]),
    CONSTRAINT [FK_AWS_EC2_Instance_AWS_EC2_SecurityGroup_AWS_EC2_Instance_InstancesId] FOREIGN KEY ([InstancesId]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE,
    CONSTRAINT [FK_AWS_EC2_Instance_AWS_EC2_SecurityGroup_SecurityGroup_SecurityGroupsId] FOREIGN KEY ([SecurityGroupsId]) REFERENCES [SecurityGroup] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AWS_EC2_Tags] (
    [ID] int NOT NULL IDENTITY,
    [AwsInstanceId] int NOT NULL,
    [Key] nvarchar(127) NOT NULL,
    [Value] nvarchar(255) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_AWS_EC2_Tags] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_AWS_EC2_Tags_AWS_EC2_Instance_AwsInstanceId] FOREIGN KEY ([AwsInstanceId]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[AwsNetworkInterface] (
    [ID] int NOT NULL IDENTITY,
    [awsInstanceId] int NOT NULL,
    [networkInterfaceID] nvarchar(50) NOT NULL,
    [privateIPAddress] nvarchar(50) NULL,
    [privateDNSName] nvarchar(255) NULL,
    [macAddress] nvarchar(50) NULL,
    [ownerID] nvarchar(50) NULL,
    [subnetID] nvarchar(50) NULL,
    [isSourceDestChecked] bit NULL,
    [status] nvarchar(50) NULL,
    [attachTime] datetime NULL,
    [description] nvarchar(255) NULL,
    [interfaceType] nvarchar(50) NULL,
    [requesterID] nvarchar(50) NULL,
    [isRequesterManaged] bit NULL,
    [availabilityZone] nvarchar(50) NULL,
    [isDeleteOnTermination] bit NULL,
    [lastChanged] datetime NOT NULL,
    CONSTRAINT [PK_AwsNetworkInterface] PRIMARY KEY ([ID]),
    CONSTRAINT [FK_AwsNetworkInterface_AWS_EC2_Instance_awsInstanceId] FOREIGN KEY ([awsInstanceId]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [device].[ec2_volume] (
    [volumeid] int NOT NULL IDENTITY,
    [instanceid] int NOT NULL,
    [size] int NULL,
    [created] date NULL,
    [state] varchar(50) NULL,
    [tag1] varchar(50) NOT NULL,
    [encrypted] bit NULL,
    [tag2] varchar(50) NULL,
    [tag3] varchar(50) NULL,
    [deleteontermination] bit NULL,
    [provisionediops] int NULL,
    [zone] varchar(50) NULL,
    [kmskeyid] varchar(150) NULL,
    [attachmentlabel] varchar(50) NULL,
    [devicename] varchar(50) NULL,
    [attachtime] date NULL,
    [lastchanged] date NOT NULL,
    CONSTRAINT [PK_ec2_volume] PRIMARY KEY ([volumeid]),
    CONSTRAINT [FK_ec2_volume_AWS_EC2_Instance_instanceid] FOREIGN KEY ([instanceid]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [ProductCode] (
    [Id] int NOT NULL IDENTITY,
    [AwsInstanceId] int NOT NULL,
    [ProductCodeId] nvarchar(max) NULL,
    [ProductCodeType] nvarchar(max) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_ProductCode] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ProductCode_AWS_EC2_Instance_AwsInstanceId] FOREIGN KEY ([AwsInstanceId]) REFERENCES [dbo].[AWS_EC2_Instance] ([AWS_EC2_Instance_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [SecurityGroupPermissionIpRange] (
    [Id] int NOT NULL IDENTITY,
    [AwsSecurityGroupPermissionId] int NOT NULL,
    [CidrIp] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_SecurityGroupPermissionIpRange] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SecurityGroupPermissionIpRange_AwsSecurityGroupPermission_AwsSecurityGroupPermissionId] FOREIGN KEY ([AwsSecurityGroupPermissionId]) REFERENCES [AWS].[AwsSecurityGroupPermission] ([AwsSecurityGroupPermissionId]) ON DELETE CASCADE
);
GO

CREATE TABLE [SSE_ASSETS].[az_cloud_subnet_ip_configuration] (
    [Id] int NOT NULL IDENTITY,
    [snet_id] int NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] varchar(255) NOT NULL,
    [ProvisioningState] varchar(50) NULL,
    [PrivateIpAddress] varchar(45) NULL,
    [PrivateIpAddressVersion] varchar(5) NULL,
    [PrivateIpAllocationMethod] varchar(10) NULL,
    [PublicIpAddress] varchar(45) NULL,
    [PublicIpAddressVersion] varchar(5) NULL,
    [PublicIpAllocationMethod] varchar(10) NULL,
    [Fqdn] varchar(100) NULL,
    [ReverseFqdn] varchar(100) NULL,
    [LeafDomainLabel] varchar(100) NULL,
    [IsPrimary] bit NOT NULL,
    [IdleTimeoutInMinutes] int NOT NULL,
    [HasAssignedLoadBalancer] bit NOT NULL,
    CONSTRAINT [PK_az_cloud_subnet_ip_configuration] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_az_cloud_subnet_ip_configuration_AzSubnets_snet_id] FOREIGN KEY ([snet_id]) REFERENCES [AzureScanning].[AzSubnets] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [AzureScanning].[NetworkInterfaceIpConfiguration] (
    [Id] int NOT NULL IDENTITY,
    [NetworkInterfaceAzureId] int NOT NULL,
    [AzureId] varchar(500) NOT NULL,
    [Name] varchar(255) NOT NULL,
    [ProvisioningState] varchar(50) NULL,
    [PrivateIpAddress] varchar(45) NULL,
    [PrivateIpAddressVersion] varchar(5) NULL,
    [PrivateIpAllocationMethod] varchar(10) NULL,
    [PublicIpAddress] varchar(45) NULL,
    [PublicIpAddressVersion] varchar(5) NULL,
    [PublicIpAllocationMethod] varchar(10) NULL,
    [Fqdn] varchar(100) NULL,
    [ReverseFqdn] varchar(100) NULL,
    [LeafDomainLabel] varchar(100) NULL,
    [IsPrimary] bit NOT NULL,
    [IdleTimeoutInMinutes] int NOT NULL,
    [HasAssignedLoadBalancer] bit NOT NULL,
    CONSTRAINT [PK_NetworkInterfaceIpConfiguration] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_NetworkInterfaceIpConfiguration_tNetworkInterfaces_NetworkInterfaceAzureId] FOREIGN KEY ([NetworkInterfaceAzureId]) REFERENCES [Golem].[tNetworkInterfaces] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [CustomVmwareInventory].[DatastoreClusterDrsPodConfigRules] (
    [Id] int NOT NULL IDENTITY,
    [DatastoreClusterId] int NOT NULL,
    [Name] nvarchar(255) NOT NULL,
    [Enabled] bit NULL,
    [Type] int NULL,
    CONSTRAINT [PK_DatastoreClusterDrsPodConfigRules] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_DatastoreClusterDrsPodConfigRules_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]_DatastoreClusterId] FOREIGN KEY ([DatastoreClusterId]) REFERENCES [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]].[[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] ([[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [CustomVmwareInventory].[DatastoreClusterDrsVMOverrides] (
    [Id] int NOT NULL IDENTITY,
    [DatastoreClusterId] int NOT NULL,
    [Enabled] bit NULL,
    [Behaviour] nvarchar(100) NULL,
    [IntraVmAffinity] bit NULL,
    [IntraVmAntiAffinity] nvarchar(100) NULL,
    CONSTRAINT [PK_DatastoreClusterDrsVMOverrides] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_DatastoreClusterDrsVMOverrides_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]_DatastoreClusterId] FOREIGN KEY ([DatastoreClusterId]) REFERENCES [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]].[[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] ([[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [ESXi] (
    [ESXi_ID] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [Hostname] varchar(255) NULL,
    [Version] varchar(400) NULL,
    [DatacenterId] int NULL,
    [EsxiClusterId] int NULL,
    [InternalKey] varchar(256) NULL,
    [AdminDisabled] bit NULL,
    [DnsAddresses] varchar(1024) NULL,
    [DefaultGateway] varchar(50) NULL,
    [DomainName] varchar(255) NULL,
    [Dhcp] bit NULL,
    [ConnectionState] varchar(50) NULL,
    [PowerState] varchar(50) NULL,
    [BootTime] datetime NULL,
    [UpTime] bigint NULL,
    [HostMaxVirtualDiskCapacity] bigint NULL,
    [IpAddress] varchar(50) NULL,
    [Port] int NULL,
    [SslThumbprint] varchar(255) NULL,
    [ManagementServerIp] varchar(50) NULL,
    [Vendor] varchar(255) NULL,
    [Model] varchar(255) NULL,
    [Uuid] varchar(36) NULL,
    [MemorySize] bigint NULL,
    [CpuModel] varchar(255) NULL,
    [CpuMhz] int NULL,
    [NumCpuPackages] int NULL,
    [CpuPackagesDescriptions] varchar(1024) NULL,
    [NumCpuCores] int NULL,
    [NumCpuThreads] int NULL,
    [NumNics] int NULL,
    [NumHbas] int NULL,
    [BiosVersion] varchar(255) NULL,
    [BiosDate] datetime NULL,
    [Serial] varchar(100) NULL,
    [HTActive] bit NULL,
    [HTAvailable] nvarchar(max) NULL,
    [NumCoresPerSocket] nvarchar(max) NULL,
    [NumCpu] nvarchar(max) NULL,
    CONSTRAINT [PK_ESXi] PRIMARY KEY ([ESXi_ID]),
    CONSTRAINT [FK_ESXi_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_ESXi_DataCenters_DatacenterId] FOREIGN KEY ([DatacenterId]) REFERENCES [CustomVmwareInventory].[DataCenters] ([Id]),
    CONSTRAINT [FK_ESXi_Ic_Esxi_Clusters_EsxiClusterId] FOREIGN KEY ([EsxiClusterId]) REFERENCES [Ability_ESXI].[Ic_Esxi_Clusters] ([Id])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003426917]]] (
    [[string -2003426745]]] int NOT NULL IDENTITY,
    [[string -2003426753]]] int NOT NULL,
    [[string -2003538415]]] nvarchar(500) NOT NULL,
    [[string -2003545053]]] nvarchar(100) NULL,
    [[string -2003426815]]] nvarchar(256) NULL,
    [[string -2003454413]]] datetime2 NULL,
    [[string -2003426772]]] nvarchar(max) NOT NULL,
    CONSTRAINT [PK_[string -2003426917]]] PRIMARY KEY ([[string -2003426745]]]),
    CONSTRAINT [FK_[string -2003426917]]_SccmAsset_[string -2003426753]]] FOREIGN KEY ([[string -2003426753]]]) REFERENCES [Inv].[SccmAsset] ([SccmAssetId]) ON DELETE CASCADE
);
GO

CREATE TABLE [DataAccess].[SccmNetworkAdapters] (
    [Id] int NOT NULL IDENTITY,
    [SccmAssetId] int NOT NULL,
    [IpAddress] nvarchar(25) NULL,
    [IpSubnet] nvarchar(25) NULL,
    [MacAddress] nvarchar(25) NULL,
    [ServiceName] nvarchar(100) NULL,
    [Index] int NOT NULL,
    CONSTRAINT [PK_SccmNetworkAdapters] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_SccmNetworkAdapters_SccmAsset_SccmAssetId] FOREIGN KEY ([SccmAssetId]) REFERENCES [Inv].[SccmAsset] ([SccmAssetId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003468069]]] (
    [[string -2003467905]]] int NOT NULL IDENTITY,
    [[string -2003515366]]] int NOT NULL,
    [[string -2003526775]]] nvarchar(50) NOT NULL,
    [[string -2003551315]]] nvarchar(50) NOT NULL,
    [[string -2003542534]]] datetime2 NOT NULL,
    CONSTRAINT [PK_[string -2003468069]]] PRIMARY KEY ([[string -2003467905]]]),
    CONSTRAINT [FK_[string -2003468069]]_AwsNetworkInterface_[string -2003515366]]] FOREIGN KEY ([[string -2003515366]]]) REFERENCES [dbo].[AwsNetworkInterface] ([ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] (
    [[PrineMex.DL.StringResources.Domains._02nMg]]] int NOT NULL IDENTITY,
    [AssetId] int NOT NULL,
    [HostId] int NULL,
    [InternalKey] nvarchar(256) NULL,
    [EsxiKey] nvarchar(50) NULL,
    [BootTime] datetime2 NULL,
    [[PrineMex.DL.StringResources.Domains._02WLM]]] nvarchar(255) NULL,
    [GuestFullName] nvarchar(255) NULL,
    [HostName] nvarchar(255) NULL,
    [Version] nvarchar(50) NULL,
    [Ipv4Address] nvarchar(50) NULL,
    [[PrineMex.DL.StringResources.Domains._02LMg]]] nvarchar(255) NOT NULL,
    [[PrineMex.DL.StringResources.Domains._02NKW]]] decimal(18,0) NULL,
    [[PrineMex.DL.StringResources.Domains._02GLi]]] int NULL,
    [NumEthernetCards] int NULL,
    [NumVirtualDisks] int NULL,
    [Uuid] nvarchar(36) NULL,
    [InstanceUuid] nvarchar(36) NULL,
    [UnsharedStorage] bigint NULL,
    [IsRunning] nvarchar(50) NULL,
    [ToolsVersion] nvarchar(50) NULL,
    [ToolsStatus] tinyint NOT NULL,
    [ToolsVersionStatus] tinyint NOT NULL,
    [ToolsRunningStatus] tinyint NOT NULL,
    [DatastoreClusterDrsVmOverrideId] int NULL,
    [MacAddress] nvarchar(50) NULL,
    [AssetType] int NULL,
    [[PrineMex.DL.StringResources.Domains._02MLB]]] tinyint NULL,
    [ToolsStatusAsByte] tinyint NULL,
    [ToolsVersionStatusAsByte] tinyint NULL,
    CONSTRAINT [PK_[PrineMex.DL.StringResources.Domains._02AAf]]] PRIMARY KEY ([[PrineMex.DL.StringResources.Domains._02nMg]]]),
    CONSTRAINT [FK_[PrineMex.DL.StringResources.Domains._02AAf]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID]) ON DELETE CASCADE,
    CONSTRAINT [FK_[PrineMex.DL.StringResources.Domains._02AAf]]_DatastoreClusterDrsVMOverrides_DatastoreClusterDrsVmOverrideId] FOREIGN KEY ([DatastoreClusterDrsVmOverrideId]) REFERENCES [CustomVmwareInventory].[DatastoreClusterDrsVMOverrides] ([Id]) ON DELETE NO ACTION,
    CONSTRAINT [FK_[PrineMex.DL.StringResources.Domains._02AAf]]_ESXi_HostId] FOREIGN KEY ([HostId]) REFERENCES [ESXi] ([ESXi_ID])
);
GO

CREATE TABLE [[string -2003549132]]].[[string -2003396178]]] (
    [[string -2003395523]]] int NOT NULL IDENTITY,
    [Name] nvarchar(255) NOT NULL,
    [ApiType] nvarchar(255) NULL,
    [ApiVersion] nvarchar(50) NULL,
    [Build] nvarchar(50) NOT NULL,
    [FullName] nvarchar(255) NOT NULL,
    [InstanceUuid] nvarchar(36) NULL,
    [LicenseProductName] nvarchar(255) NULL,
    [LicenseProductVersion] nvarchar(50) NULL,
    [LocaleBuild] nvarchar(50) NULL,
    [LocaleVersion] nvarchar(50) NULL,
    [OsType] nvarchar(50) NOT NULL,
    [ProductLineId] nvarchar(50) NULL,
    [Vendor] nvarchar(255) NOT NULL,
    [Version] nvarchar(50) NULL,
    [[string -2003395948]]] int NULL,
    [[string -2003527709]]] int NULL,
    CONSTRAINT [PK_[string -2003396178]]] PRIMARY KEY ([[string -2003395523]]]),
    CONSTRAINT [FK_[string -2003396178]]_EF_VMWARE_VCENTER_[string -2003395948]]] FOREIGN KEY ([[string -2003395948]]]) REFERENCES [dbo].[EF_VMWARE_VCENTER] ([EF_VMWARE_VCENTER_ID]) ON DELETE NO ACTION,
    CONSTRAINT [FK_[string -2003396178]]_ESXi_[string -2003527709]]] FOREIGN KEY ([[string -2003527709]]]) REFERENCES [ESXi] ([ESXi_ID]) ON DELETE NO ACTION
);
GO

CREATE TABLE [datastore] (
    [DatastoreId] int NOT NULL IDENTITY,
    [HostId] int NULL,
    [InternalKey] varchar(256) NULL,
    [DatacenterId] int NULL,
    [DatastoreClusterId] int NULL,
    [Uncommitted] bigint NULL,
    [Accessible] bit NULL,
    [MultipleHostAccess] bit NULL,
    [Type] varchar(50) NULL,
    [MaintenanceMode] varchar(50) NULL,
    [MaxPhysicalRdmFileSize] bigint NULL,
    [MaxVirtualRdmFileSize] bigint NULL,
    [MaxFileSize] bigint NULL,
    [MaxVirtualDiskCapacity] bigint NULL,
    [MaxMemoryFileSize] bigint NULL,
    [Timestamp] datetime NULL,
    CONSTRAINT [PK_datastore] PRIMARY KEY ([DatastoreId]),
    CONSTRAINT [FK_datastore_DataCenters_DatacenterId] FOREIGN KEY ([DatacenterId]) REFERENCES [CustomVmwareInventory].[DataCenters] ([Id]),
    CONSTRAINT [FK_datastore_ESXi_HostId] FOREIGN KEY ([HostId]) REFERENCES [ESXi] ([ESXi_ID]),
    CONSTRAINT [FK_datastore_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]_DatastoreClusterId] FOREIGN KEY ([DatastoreClusterId]) REFERENCES [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]].[[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] ([[dbGUIDs.FieldComplexReference.FromVMWareDatastoreClusterAttribute.ID]]])
);
GO

CREATE TABLE [dbo].[VmwareNetwork] (
    [id_vmwarenetwork] int NOT NULL IDENTITY,
    [HostId] int NOT NULL,
    [AssetId] int NULL,
    [InternalKey] nvarchar(256) NULL,
    [Name] nvarchar(255) NULL,
    [NetworkType] int NULL,
    [Ipv6Addresses] nvarchar(1024) NULL,
    [Speed] int NULL,
    [Mtu] int NULL,
    [Mac] nvarchar(50) NULL,
    [IpAddress] nvarchar(50) NULL,
    [subnet_mask] nvarchar(50) NULL,
    CONSTRAINT [PK_VmwareNetwork] PRIMARY KEY ([id_vmwarenetwork]),
    CONSTRAINT [FK_VmwareNetwork_ESXi_HostId] FOREIGN KEY ([HostId]) REFERENCES [ESXi] ([ESXi_ID]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[EF_VMWARE_SNAPSHOT] (
    [EF_VMWARE_SNAPSHOT_ID] int NOT NULL IDENTITY,
    [GuestId] int NOT NULL,
    [InternalKey] VARCHAR(256) NULL,
    [Name] VARCHAR(255) NOT NULL,
    [CreateTime] DATETIME NOT NULL,
    CONSTRAINT [PK_EF_VMWARE_SNAPSHOT] PRIMARY KEY ([EF_VMWARE_SNAPSHOT_ID]),
    CONSTRAINT [FK_EF_VMWARE_SNAPSHOT_[PrineMex.DL.StringResources.Domains._02AAf]]_GuestId] FOREIGN KEY ([GuestId]) REFERENCES [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] ([[PrineMex.DL.StringResources.Domains._02nMg]]]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[VmwareGuestNetwork] (
    [id_vmwareguestnetwork] int NOT NULL IDENTITY,
    [id_virtualmachine] int NOT NULL,
    [Name] nvarchar(255) NULL,
    [DnsAddresses] nvarchar(1024) NULL,
    [DomainName] nvarchar(255) NULL,
    [Ipv4DhcpEnabled] bit NULL,
    [Ipv6DhcpEnabled] bit NULL,
    [Ipv6Addresses] nvarchar(1024) NULL,
    [IsConnected] bit NULL,
    [MAC] nvarchar(50) NULL,
    [IpAddress] nvarchar(50) NULL,
    [SubnetMask] nvarchar(50) NULL,
    CONSTRAINT [PK_VmwareGuestNetwork] PRIMARY KEY ([id_vmwareguestnetwork]),
    CONSTRAINT [FK_VmwareGuestNetwork_[PrineMex.DL.StringResources.Domains._02AAf]]_id_virtualmachine] FOREIGN KEY ([id_virtualmachine]) REFERENCES [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] ([[PrineMex.DL.StringResources.Domains._02nMg]]]) ON DELETE NO ACTION
);
GO

CREATE TABLE [dbo].[EF_VMWARE_DISKS] (
    [EF_VMWARE_DISKS_ID] BIGINT NOT NULL IDENTITY,
    [AssetId] int NULL,
    [DatastoreId] int NOT NULL,
    [Name] VARCHAR(255) NULL,
    [Url] VARCHAR(1024) NULL,
    [TotalSpace] BIGINT NULL,
    [FreeSpace] BIGINT NULL,
    CONSTRAINT [PK_EF_VMWARE_DISKS] PRIMARY KEY ([EF_VMWARE_DISKS_ID]),
    CONSTRAINT [FK_EF_VMWARE_DISKS_datastore_DatastoreId] FOREIGN KEY ([DatastoreId]) REFERENCES [datastore] ([DatastoreId]) ON DELETE CASCADE
);
GO

CREATE TABLE [[CiString.DbOwner]]].[[CiString.OTModuleExtendedInformationTableName]]] (
    [Id] int NOT NULL IDENTITY,
    [ModuleId] uniqueidentifier NOT NULL,
    [Key] varchar(100) NOT NULL,
    [Value] varchar(100) NULL,
    [MainModuleId] uniqueidentifier NOT NULL,
    [Name] nvarchar(max) NULL,
    [SpaceType] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    CONSTRAINT [PK_[CiString.OTModuleExtendedInformationTableName]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[CiString.OTModuleExtendedInformationTableName]]_[CiString.OTMainModuleTableName]]_MainModuleId] FOREIGN KEY ([MainModuleId]) REFERENCES [[CiString.DbOwner]]].[[CiString.OTMainModuleTableName]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] (
    [Id] uniqueidentifier NOT NULL,
    [AssetId] int NULL,
    [BusConfigId] uniqueidentifier NULL,
    [ComponentType] nvarchar(max) NULL,
    [Firmware] nvarchar(100) NULL,
    [Mac] nvarchar(17) NULL,
    [Manufacturer] nvarchar(100) NULL,
    [Model] nvarchar(100) NULL,
    [Name] nvarchar(100) NULL,
    [Route] nvarchar(100) NULL,
    [SerialNumber] nvarchar(100) NULL,
    [PositionInBusConfig] nvarchar(max) NULL,
    [Width] int NULL,
    [Type] nvarchar(100) NULL,
    [PartNumber] nvarchar(50) NULL,
    [IpAddress] nvarchar(max) NULL,
    [IsNetworkNode] bit NOT NULL,
    CONSTRAINT [PK_[Lo.NamesDl.tvMODULE]]] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_[Lo.NamesDl.tvMODULE]]_ASSETS_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [ASSETS] ([AssetID])
);
GO

CREATE TABLE [Network].[BusConfig] (
    [Id] uniqueidentifier NOT NULL,
    [ModuleId] uniqueidentifier NULL,
    [MainModuleId] uniqueidentifier NULL,
    [Index] int NOT NULL,
    [Name] nvarchar(50) NULL,
    [Type] nvarchar(max) NULL,
    [MaxSize] int NOT NULL,
    [ModuleStartIndex] int NOT NULL,
    CONSTRAINT [PK_BusConfig] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_BusConfig_[CiString.OTMainModuleTableName]]_MainModuleId] FOREIGN KEY ([MainModuleId]) REFERENCES [[CiString.DbOwner]]].[[CiString.OTMainModuleTableName]]] ([Id]),
    CONSTRAINT [FK_BusConfig_[Lo.NamesDl.tvMODULE]]_ModuleId] FOREIGN KEY ([ModuleId]) REFERENCES [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE TABLE [dbo].[OTModuleFirmwareHistory] (
    [Id] uniqueidentifier NOT NULL,
    [Firmware] nvarchar(100) NOT NULL,
    [From] datetime NULL,
    [Until] datetime NOT NULL,
    [MainModuleId] uniqueidentifier NOT NULL,
    [ModuleId] uniqueidentifier NOT NULL,
    [Name] nvarchar(max) NULL,
    [SpaceType] nvarchar(max) NULL,
    [DateApplied] datetime2 NULL,
    CONSTRAINT [PK_OTModuleFirmwareHistory] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_OTModuleFirmwareHistory_[CiString.OTMainModuleTableName]]_MainModuleId] FOREIGN KEY ([MainModuleId]) REFERENCES [[CiString.DbOwner]]].[[CiString.OTMainModuleTableName]]] ([Id]) ON DELETE CASCADE,
    CONSTRAINT [FK_OTModuleFirmwareHistory_[Lo.NamesDl.tvMODULE]]_ModuleId] FOREIGN KEY ([ModuleId]) REFERENCES [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ([Id]) ON DELETE CASCADE
);
GO

CREATE INDEX [IX_[CiString.OTModuleExtendedInformationTableName]]_MainModuleId] ON [[CiString.DbOwner]]].[[CiString.OTModuleExtendedInformationTableName]]] ([MainModuleId]);
GO

CREATE INDEX [IX_[CiString.OTModuleExtendedInformationTableName]]_ModuleId] ON [[CiString.DbOwner]]].[[CiString.OTModuleExtendedInformationTableName]]] ([ModuleId]);
GO

CREATE INDEX [IX_[ConstMappings.TABLE_SQLSERVERSERVICE]]_SqlServerId] ON [[ConstMappings.SCHEMA_SQLSERVER]]].[[ConstMappings.TABLE_SQLSERVERSERVICE]]] ([SqlServerId]);
GO

CREATE INDEX [IX_[CoreEntityName Office365ServicePlan]]_LicenseId] ON [[DbConfig.LsOnlineDb.DatabaseSchema]]].[[CoreEntityName Office365ServicePlan]]] ([LicenseId]);
GO

CREATE INDEX [IX_[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]_DatacenterId] ON [[dbGUIDs.Schema.FromVMWareDatastoreClusterBase]]].[[dbGUIDs.Table.FromVMWareDatastoreClusterBase]]] ([DatacenterId]);
GO

CREATE INDEX [IX_[ElasticGpu.Resources.TableName]]_[ElasticGpu.Resources.AwsInstanceId]]] ON [[ElasticGpu.Resources.SchemaName]]].[[ElasticGpu.Resources.TableName]]] ([[ElasticGpu.Resources.AwsInstanceId]]]);
GO

CREATE INDEX [IX_[Global.DataLayerTableAlter]]UI$U$IP_CREDENTIALS_CredId] ON [[Global.DataLayerDB]]].[[Global.DataLayerTableAlter]]UI$U$IP_CREDENTIALS] ([CredId]);
GO

CREATE INDEX [IX_[Global.DataLayerTableAlter]]UW$U$WIN_CREDENTIALS_CredId] ON [[Global.DataLayerDB]]].[[Global.DataLayerTableAlter]]UW$U$WIN_CREDENTIALS] ([CredId]);
GO

CREATE INDEX [IX_[IDCNames.LinuxUsersTable]]_AssetId] ON [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] ([AssetId]);
GO

CREATE INDEX [IX_[Lo.NamesDl.tvMODULE]]_AssetId] ON [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ([AssetId]);
GO

CREATE INDEX [IX_[Lo.NamesDl.tvMODULE]]_BusConfigId] ON [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ([BusConfigId]);
GO

CREATE INDEX [IX_[MappingStrings.PrinterDriverTable]]_[MappingStrings.DriverUniIdColumnName]]] ON [[MappingStrings.DriverScanningSchema]]].[[MappingStrings.PrinterDriverTable]]] ([[MappingStrings.DriverUniIdColumnName]]]);
GO

CREATE INDEX [IX_[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]_AssetId] ON [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]] ([AssetId]);
GO

CREATE INDEX [IX_[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]_AssetId] ON [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]] ([AssetId]);
GO

CREATE INDEX [IX_[OTConstants.TABLE_OT_SCANNEDBY]]_MainModuleId] ON [[OTConstants.SCHEMA_DBO]]].[[OTConstants.TABLE_OT_SCANNEDBY]]] ([MainModuleId]);
GO

CREATE INDEX [IX_[PrineMex.DL.StringResources.Domains._02AAf]]_AssetId] ON [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] ([AssetId]);
GO

CREATE INDEX [IX_[PrineMex.DL.StringResources.Domains._02AAf]]_DatastoreClusterDrsVmOverrideId] ON [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] ([DatastoreClusterDrsVmOverrideId]);
GO

CREATE INDEX [IX_[PrineMex.DL.StringResources.Domains._02AAf]]_HostId] ON [[PrineMex.DL.StringResources.Domains._02IPg]]].[[PrineMex.DL.StringResources.Domains._02AAf]]] ([HostId]);
GO

CREATE INDEX [IX_[ShareConstants.S014573]]_AssetId] ON [[ShareConstants.S014574]]].[[ShareConstants.S014573]]] ([AssetId]);
GO

CREATE INDEX [IX_[ShareConstants.S014573]]_ShareUniqueId] ON [[ShareConstants.S014574]]].[[ShareConstants.S014573]]] ([ShareUniqueId]);
GO

CREATE UNIQUE INDEX [IX_[string -2003396178]]_[string -2003395948]]] ON [[string -2003549132]]].[[string -2003396178]]] ([[string -2003395948]]]) WHERE [[string -2003395948]]] IS NOT NULL;
GO

CREATE UNIQUE INDEX [IX_[string -2003396178]]_[string -2003527709]]] ON [[string -2003549132]]].[[string -2003396178]]] ([[string -2003527709]]]) WHERE [[string -2003527709]]] IS NOT NULL;
GO

CREATE INDEX [IX_[string -2003403860]]_AssetGroupId] ON [[string -2003549132]]].[[string -2003403860]]] ([AssetGroupId]);
GO

CREATE INDEX [IX_[string -2003403860]]_AssetId] ON [[string -2003549132]]].[[string -2003403860]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003403860]]_IprangeId] ON [[string -2003549132]]].[[string -2003403860]]] ([IprangeId]);
GO

CREATE INDEX [IX_[string -2003420169]]_[string -2003412791]]] ON [[string -2003549132]]].[[string -2003420169]]] ([[string -2003412791]]]);
GO

CREATE INDEX [IX_[string -2003423909]]_[string -2003423717]]] ON [[string -2003549132]]].[[string -2003423909]]] ([[string -2003423717]]]);
GO

CREATE INDEX [IX_[string -2003423909]]_PerformanceCountersScanId] ON [[string -2003549132]]].[[string -2003423909]]] ([PerformanceCountersScanId]);
GO

CREATE INDEX [IX_[string -2003426917]]_[string -2003426753]]] ON [[string -2003549132]]].[[string -2003426917]]] ([[string -2003426753]]]);
GO

CREATE INDEX [IX_[string -2003432324]]_PerformanceCounterTargetId] ON [[string -2003549132]]].[[string -2003432324]]] ([PerformanceCounterTargetId]);
GO

CREATE INDEX [IX_[string -2003441609]]_EventMessageId] ON [[string -2003549132]]].[[string -2003441609]]] ([EventMessageId]);
GO

CREATE INDEX [IX_[string -2003441609]]_HyperVGuestId] ON [[string -2003549132]]].[[string -2003441609]]] ([HyperVGuestId]);
GO

CREATE INDEX [IX_[string -2003441609]]_HyperVHostDestinationId] ON [[string -2003549132]]].[[string -2003441609]]] ([HyperVHostDestinationId]);
GO

CREATE INDEX [IX_[string -2003441609]]_HyperVHostScannedId] ON [[string -2003549132]]].[[string -2003441609]]] ([HyperVHostScannedId]);
GO

CREATE INDEX [IX_[string -2003441609]]_HyperVHostSourceId] ON [[string -2003549132]]].[[string -2003441609]]] ([HyperVHostSourceId]);
GO

CREATE INDEX [IX_[string -2003444261]]_ServerId] ON [[string -2003549132]]].[[string -2003444261]]] ([ServerId]);
GO

CREATE INDEX [IX_[string -2003455039]]_AssetId] ON [[string -2003549132]]].[[string -2003455039]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003456086]]_AssetId] ON [[string -2003549132]]].[[string -2003456086]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003456332]]_AssetId] ON [[string -2003549132]]].[[string -2003456332]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003468069]]_[string -2003515366]]] ON [[string -2003549132]]].[[string -2003468069]]] ([[string -2003515366]]]);
GO

CREATE INDEX [IX_[string -2003496432]]_ServerId] ON [[string -2003549132]]].[[string -2003496432]]] ([ServerId]);
GO

CREATE INDEX [IX_[string -2003507411]]_ScheduleId] ON [[string -2003549132]]].[[string -2003507411]]] ([ScheduleId]);
GO

CREATE INDEX [IX_[string -2003510672]]_AssetId] ON [[string -2003549132]]].[[string -2003510672]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003552887]]_AssetId] ON [[string -2003549132]]].[[string -2003552887]]] ([AssetId]);
GO

CREATE INDEX [IX_[string -2003552887]]_ServiceUniqueId] ON [[string -2003549132]]].[[string -2003552887]]] ([ServiceUniqueId]);
GO

CREATE INDEX [IX_[string -2003552887]]_StartId] ON [[string -2003549132]]].[[string -2003552887]]] ([StartId]);
GO

CREATE INDEX [IX_[string -2003552887]]_StateId] ON [[string -2003549132]]].[[string -2003552887]]] ([StateId]);
GO

CREATE INDEX [IX_[TableNames.ExchangeMailboxes]]_ServerId] ON [[DbSchemaNames.dbo]]].[[TableNames.ExchangeMailboxes]]] ([ServerId]);
GO

CREATE INDEX [IX_[TableNames.TABLE_AD_USER_PATH]]_[TableNames.TABLE_AD_USER_PATH]]_ServerName] ON [[TableNames.SCHEMA_DBO]]].[[TableNames.TABLE_AD_USER_PATH]]] ([[TableNames.TABLE_AD_USER_PATH]]_ServerName]);
GO

CREATE INDEX [IX_Ad_domain_scanningTypes_server_name] ON [dbo].[Ad_domain_scanningTypes] ([server_name]);
GO

CREATE INDEX [IX_AdDomain_Ou_AdDomainId] ON [[DbDatabase.Identity.DatabaseSchema]]].[AdDomain_Ou] ([AdDomainId]);
GO

CREATE INDEX [IX_AdDomain_Sites_AdDomainId] ON [[DbDatabase.Identity.DatabaseSchema]]].[AdDomain_Sites] ([AdDomainId]);
GO

CREATE INDEX [IX_adgroup_AdObjectId] ON [toolkit].[adgroup] ([AdObjectId]);
GO

CREATE INDEX [IX_antiviruses_AssetID] ON [asset].[antiviruses] ([AssetID]);
GO

CREATE INDEX [IX_AssetExclusion_AssetExclusionReasonID] ON [dbo].[AssetExclusion] ([AssetExclusionReasonID]);
GO

CREATE INDEX [IX_AssetExclusion_AssetTypeID] ON [dbo].[AssetExclusion] ([AssetTypeID]);
GO

CREATE INDEX [IX_AssetGroup_Asset_AssetsId] ON [AssetGroup_Asset] ([AssetsId]);
GO

CREATE INDEX [IX_AssetGroupFilters_AssetGroupId] ON [dbo].[AssetGroupFilters] ([AssetGroupId]);
GO

CREATE INDEX [IX_ASSETUSER_ASSETID] ON [INFO].[ASSETUSER] ([ASSETID]);
GO

CREATE INDEX [IX_AssignedLicense_ExchangeLicenseId] ON [Exchange].[AssignedLicense] ([ExchangeLicenseId]);
GO

CREATE INDEX [IX_AssignedLicense_UserId] ON [Exchange].[AssignedLicense] ([UserId]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_AMI_ID] ON [dbo].[AWS_EC2_Instance] ([AMI_ID]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_Asset_ID] ON [dbo].[AWS_EC2_Instance] ([Asset_ID]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_AWS_Container_ID] ON [dbo].[AWS_EC2_Instance] ([AWS_Container_ID]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_AWS_Subnet_ID] ON [dbo].[AWS_EC2_Instance] ([AWS_Subnet_ID]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_HostId] ON [dbo].[AWS_EC2_Instance] ([HostId]);
GO

CREATE INDEX [IX_AWS_EC2_Instance_AWS_EC2_SecurityGroup_SecurityGroupsId] ON [AWS_EC2_Instance_AWS_EC2_SecurityGroup] ([SecurityGroupsId]);
GO

CREATE INDEX [IX_AWS_EC2_Subnets_AwsContainerID] ON [dbo].[AWS_EC2_Subnets] ([AwsContainerID]);
GO

CREATE INDEX [IX_AWS_EC2_Tags_AwsInstanceId] ON [dbo].[AWS_EC2_Tags] ([AwsInstanceId]);
GO

CREATE INDEX [IX_AWS_Scanning_Region_Credentials_AwsRegionId] ON [cmdb].[AWS_Scanning_Region_Credentials] ([AwsRegionId]);
GO

CREATE INDEX [IX_AWS_Scanning_Region_Credentials_CredentialId] ON [cmdb].[AWS_Scanning_Region_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_AwsAsset_TopAssetId] ON [dbo].[AwsAsset] ([TopAssetId]);
GO

CREATE INDEX [IX_AwsNetworkInterface_awsInstanceId] ON [dbo].[AwsNetworkInterface] ([awsInstanceId]);
GO

CREATE INDEX [IX_AwsScanningRegion_RegionId] ON [AwsScanningRegion] ([RegionId]);
GO

CREATE INDEX [IX_AwsScanningRegion_ScanScheduleId] ON [AwsScanningRegion] ([ScanScheduleId]);
GO

CREATE INDEX [IX_AwsSecurityGroupPermission_SecurityGroupId] ON [AWS].[AwsSecurityGroupPermission] ([SecurityGroupId]);
GO

CREATE INDEX [IX_AwsSubnetIpv6Cidr_AwsSubnetId] ON [AWS].[AwsSubnetIpv6Cidr] ([AwsSubnetId]);
GO

CREATE INDEX [IX_az_cloud_subnet_ip_configuration_snet_id] ON [SSE_ASSETS].[az_cloud_subnet_ip_configuration] ([snet_id]);
GO

CREATE INDEX [IX_az_tblDataDisks_AzureVirtualMachineId] ON [dbo].[az_tblDataDisks] ([AzureVirtualMachineId]);
GO

CREATE INDEX [IX_az_tblDataDisks_diskId] ON [dbo].[az_tblDataDisks] ([diskId]);
GO

CREATE INDEX [IX_AzSubnets_AzNetworkId] ON [AzureScanning].[AzSubnets] ([AzNetworkId]);
GO

CREATE INDEX [IX_AzSubnets_AzNetworkSecurityGroupId] ON [AzureScanning].[AzSubnets] ([AzNetworkSecurityGroupId]);
GO

CREATE INDEX [IX_AZURE_AD_GROUP_MEMBERSHIP_AzureAdChildObjectId] ON [dbo].[AZURE_AD_GROUP_MEMBERSHIP] ([AzureAdChildObjectId]);
GO

CREATE INDEX [IX_AZURE_AD_GROUP_MEMBERSHIP_AzureAdContainerId] ON [dbo].[AZURE_AD_GROUP_MEMBERSHIP] ([AzureAdContainerId]);
GO

CREATE INDEX [IX_AZURE_AD_GROUP_MEMBERSHIP_AzureAdParentObjectId] ON [dbo].[AZURE_AD_GROUP_MEMBERSHIP] ([AzureAdParentObjectId]);
GO

CREATE INDEX [IX_Azure_Scanning_Target_Credentials_CredentialId] ON [cmdb].[Azure_Scanning_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_Azure_Scanning_Target_Credentials_TargetId] ON [cmdb].[Azure_Scanning_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_AzureAD_Scanning_Target_Credentials_CredentialId] ON [cmdb].[AzureAD_Scanning_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_AzureAD_Scanning_Target_Credentials_TargetId] ON [cmdb].[AzureAD_Scanning_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_AzureAdObject_AzureAdContainerId] ON [dbo].[AzureAdObject] ([AzureAdContainerId]);
GO

CREATE INDEX [IX_AzureAdScanningTargets_ScheduleId] ON [Ralvorix].[AzureAdScanningTargets] ([ScheduleId]);
GO

CREATE INDEX [IX_AzureNetwork_AzureResourceGroupFK] ON [az].[AzureNetwork] ([AzureResourceGroupFK]);
GO

CREATE INDEX [IX_AzureNetworkSecurityGroup_AzureResourceGroupFK] ON [az].[AzureNetworkSecurityGroup] ([AzureResourceGroupFK]);
GO

CREATE INDEX [IX_AzureResourceGroups_AssetId] ON [SchemaSls].[AzureResourceGroups] ([AssetId]);
GO

CREATE INDEX [IX_AzVmExtensions_AzureVirtualMachineId] ON [AzureScanning].[AzVmExtensions] ([AzureVirtualMachineId]);
GO

CREATE INDEX [IX_BootConfiguration_AssetId] ON [dbo].[BootConfiguration] ([AssetId]);
GO

CREATE INDEX [IX_BootConfiguration_BootConfigurationUniId] ON [dbo].[BootConfiguration] ([BootConfigurationUniId]);
GO

CREATE INDEX [IX_BusConfig_MainModuleId] ON [Network].[BusConfig] ([MainModuleId]);
GO

CREATE INDEX [IX_BusConfig_ModuleId] ON [Network].[BusConfig] ([ModuleId]);
GO

CREATE INDEX [IX_C_LinuxProcessor_AssetId] ON [InstalledSoftware].[C_LinuxProcessor] ([AssetId]);
GO

CREATE INDEX [IX_ChromeOS_Scanning_Credentials_CredentialId] ON [cmdb].[ChromeOS_Scanning_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_ChromeOS_Scanning_Credentials_TargetId] ON [cmdb].[ChromeOS_Scanning_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_ChromeOsActiveTimeRanges_ChromeOsId] ON [dbo].[ChromeOsActiveTimeRanges] ([ChromeOsId]);
GO

CREATE INDEX [IX_ChromeOsRecentUsers_ChromeOsID] ON [dbo].[ChromeOsRecentUsers] ([ChromeOsID]);
GO

CREATE INDEX [IX_ChromeOsScanningTargets_ScheduleId] ON [dbo].[ChromeOsScanningTargets] ([ScheduleId]);
GO

CREATE INDEX [IX_ChromeOsTpm_ChromeOsId] ON [dbo].[ChromeOsTpm] ([ChromeOsId]);
GO

CREATE INDEX [IX_ChromeOsVolume_ChromeOsId] ON [dbo].[ChromeOsVolume] ([ChromeOsId]);
GO

CREATE INDEX [IX_CITRIX_HCRASHDUMP_HostId] ON [Live].[CITRIX_HCRASHDUMP] ([HostId]);
GO

CREATE INDEX [IX_CITRIX_HEXTRAINFO_HostId] ON [Live].[CITRIX_HEXTRAINFO] ([HostId]);
GO

CREATE INDEX [IX_Citrix_VirtualDiskImage_StorageId] ON [Citrix_VirtualDiskImage] ([StorageId]);
GO

CREATE INDEX [IX_Citrix_VirtualInterfaceAddress_InterfaceId] ON [Citrix_VirtualInterfaceAddress] ([InterfaceId]);
GO

CREATE INDEX [IX_CitrixAppliance_PoolId] ON [dbo].[CitrixAppliance] ([PoolId]);
GO

CREATE INDEX [IX_CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2_PoolId] ON [dbo].[CitrixDataWarehouse_CitrixPoolOtherConfigurations_V2] ([PoolId]);
GO

CREATE INDEX [IX_CitrixDataWarehouse_CitrixPoolPatches_PoolId] ON [dbo].[CitrixDataWarehouse_CitrixPoolPatches] ([PoolId]);
GO

CREATE INDEX [IX_CitrixDataWarehouse_CitrixPoolRestrictions_PoolId] ON [dbo].[CitrixDataWarehouse_CitrixPoolRestrictions] ([PoolId]);
GO

CREATE INDEX [IX_CitrixGuestCitrixVirtualInterface_VirtualInterfacesInterfaceId] ON [CitrixGuestCitrixVirtualInterface] ([VirtualInterfacesInterfaceId]);
GO

CREATE INDEX [IX_CitrixGuestExtraInfo_GuestId] ON [dbo].[CitrixGuestExtraInfo] ([GuestId]);
GO

CREATE INDEX [IX_CitrixGuestTable_ApplianceId] ON [Citrix].[CitrixGuestTable] ([ApplianceId]);
GO

CREATE INDEX [IX_CitrixGuestTable_HostId] ON [Citrix].[CitrixGuestTable] ([HostId]);
GO

CREATE INDEX [IX_CitrixHostPatch_HostId] ON [Inventory].[CitrixHostPatch] ([HostId]);
GO

CREATE INDEX [IX_CitrixHostPhysicalCpu_HostId] ON [Inventory].[CitrixHostPhysicalCpu] ([HostId]);
GO

CREATE INDEX [IX_CitrixNetwork_PoolId] ON [[Constants.ObjectNamespace]]].[CitrixNetwork] ([PoolId]);
GO

CREATE INDEX [IX_CitrixNetworkPhysicalInterface_PhysicalInterfaceId] ON [CitrixNetworkPhysicalInterface] ([PhysicalInterfaceId]);
GO

CREATE INDEX [IX_CitrixNetworkVirtualInterface_VirtualInterfaceId] ON [CitrixNetworkVirtualInterface] ([VirtualInterfaceId]);
GO

CREATE INDEX [IX_CitrixPci_HostId] ON [[Constants.ObjectNamespace]]].[CitrixPci] ([HostId]);
GO

CREATE INDEX [IX_CitrixPhysicalBlockDevice_StorageId] ON [CitrixPhysicalBlockDevice] ([StorageId]);
GO

CREATE INDEX [IX_CitrixPhysicalInterface_PoolId] ON [V1GenCitrix].[CitrixPhysicalInterface] ([PoolId]);
GO

CREATE INDEX [IX_CitrixStorage_HostId] ON [citrix].[CitrixStorage] ([HostId]);
GO

CREATE INDEX [IX_CitrixTemplate_PoolId] ON [citrix].[CitrixTemplate] ([PoolId]);
GO

CREATE INDEX [IX_CitrixUsers_PoolId] ON [asset].[CitrixUsers] ([PoolId]);
GO

CREATE INDEX [IX_CitrixVirtualBlockDevices_GuestId] ON [asset].[CitrixVirtualBlockDevices] ([GuestId]);
GO

CREATE INDEX [IX_CitrixVirtualInterface_PoolId] ON [dbo].[CitrixVirtualInterface] ([PoolId]);
GO

CREATE INDEX [IX_Computer_AdObjectId] ON [[DbDatabase.Identity.DatabaseSchema]]].[Computer] ([AdObjectId]);
GO

CREATE INDEX [IX_DataCenters_VcenterId] ON [CustomVmwareInventory].[DataCenters] ([VcenterId]);
GO

CREATE INDEX [IX_datastore_DatacenterId] ON [datastore] ([DatacenterId]);
GO

CREATE INDEX [IX_datastore_DatastoreClusterId] ON [datastore] ([DatastoreClusterId]);
GO

CREATE INDEX [IX_datastore_HostId] ON [datastore] ([HostId]);
GO

CREATE INDEX [IX_DatastoreClusterDrsPodConfigRules_DatastoreClusterId] ON [CustomVmwareInventory].[DatastoreClusterDrsPodConfigRules] ([DatastoreClusterId]);
GO

CREATE INDEX [IX_DatastoreClusterDrsVMOverrides_DatastoreClusterId] ON [CustomVmwareInventory].[DatastoreClusterDrsVMOverrides] ([DatastoreClusterId]);
GO

CREATE INDEX [IX_DeviceActionResult_IntuneDeviceId] ON [DeviceActionResult] ([IntuneDeviceId]);
GO

CREATE INDEX [IX_Disks_azure_resource_group_id] ON [Azure].[Disks] ([azure_resource_group_id]);
GO

CREATE INDEX [IX_dtsl_Autorun_AssetAutorunLocationId] ON [dbo].[dtsl_Autorun] ([AssetAutorunLocationId]);
GO

CREATE INDEX [IX_dtsl_Autorun_AssetAutorunUniId] ON [dbo].[dtsl_Autorun] ([AssetAutorunUniId]);
GO

CREATE INDEX [IX_dtsl_Autorun_AssetId] ON [dbo].[dtsl_Autorun] ([AssetId]);
GO

CREATE INDEX [IX_dtsl_AzureScanningFilter_ScanningTargetId] ON [dbo].[dtsl_AzureScanningFilter] ([ScanningTargetId]);
GO

CREATE INDEX [IX_ec2_volume_instanceid] ON [device].[ec2_volume] ([instanceid]);
GO

CREATE INDEX [IX_ECHO_GROUP_URL_ECHO_GROUP_ID] ON [AS_Web].[ECHO_GROUP_URL] ([ECHO_GROUP_ID]);
GO

CREATE INDEX [IX_ECHO_GROUP_URL_SCANSERVER] ON [AS_Web].[ECHO_GROUP_URL] ([SCANSERVER]);
GO

CREATE INDEX [IX_ECHO_RELAYS_SCANSERVER] ON [AS_Web].[ECHO_RELAYS] ([SCANSERVER]);
GO

CREATE INDEX [IX_EchoAsset_AssetID] ON [Ldb].[EchoAsset] ([AssetID]);
GO

CREATE INDEX [IX_EchoAsset_EchoGroupID] ON [Ldb].[EchoAsset] ([EchoGroupID]);
GO

CREATE INDEX [IX_EchoGroup_ScheduleId] ON [Ldb].[EchoGroup] ([ScheduleId]);
GO

CREATE INDEX [IX_EF_VMWARE_DISKS_DatastoreId] ON [dbo].[EF_VMWARE_DISKS] ([DatastoreId]);
GO

CREATE INDEX [IX_EF_VMWARE_SNAPSHOT_GuestId] ON [dbo].[EF_VMWARE_SNAPSHOT] ([GuestId]);
GO

CREATE INDEX [IX_EF_VMWARE_VCENTER_AssetId] ON [dbo].[EF_VMWARE_VCENTER] ([AssetId]);
GO

CREATE INDEX [IX_ESXi_AssetId] ON [ESXi] ([AssetId]);
GO

CREATE INDEX [IX_ESXi_DatacenterId] ON [ESXi] ([DatacenterId]);
GO

CREATE INDEX [IX_ESXi_EsxiClusterId] ON [ESXi] ([EsxiClusterId]);
GO

CREATE INDEX [IX_ExchangeActiveSyncDevice_ServerId] ON [tblExchange].[ExchangeActiveSyncDevice] ([ServerId]);
GO

CREATE INDEX [IX_ExchangeGroupMember_ChildGroupId] ON [Exchange].[ExchangeGroupMember] ([ChildGroupId]);
GO

CREATE INDEX [IX_ExchangeGroupMember_GroupId] ON [Exchange].[ExchangeGroupMember] ([GroupId]);
GO

CREATE INDEX [IX_ExchangeGroupMember_UserId] ON [Exchange].[ExchangeGroupMember] ([UserId]);
GO

CREATE INDEX [IX_ExchangeLicense_ServerId] ON [Exchange].[ExchangeLicense] ([ServerId]);
GO

CREATE INDEX [IX_ExchangeMailboxAddress_MailboxId] ON [Exchange].[ExchangeMailboxAddress] ([MailboxId]);
GO

CREATE INDEX [IX_ExchangeMailboxStatistics_MailboxId] ON [ExchangeMailboxStatistics] ([MailboxId]);
GO

CREATE INDEX [IX_Feature_AssetID] ON [Service].[Feature] ([AssetID]);
GO

CREATE INDEX [IX_Feature_FeatureUniID] ON [Service].[Feature] ([FeatureUniID]);
GO

CREATE INDEX [IX_Fileversion_AssetId] ON [lspro].[Fileversion] ([AssetId]);
GO

CREATE INDEX [IX_FO_HYPERV_GUEST_AssetId] ON [ALSDBO].[FO_HYPERV_GUEST] ([AssetId]);
GO

CREATE INDEX [IX_Group_AssetId] ON [lspro].[Group] ([AssetId]);
GO

CREATE INDEX [IX_Group_groupuniid] ON [lspro].[Group] ([groupuniid]);
GO

CREATE INDEX [IX_Ic_Esxi_Clusters_DatacenterId] ON [Ability_ESXI].[Ic_Esxi_Clusters] ([DatacenterId]);
GO

CREATE INDEX [IX_IndirectScan_AssetId] ON [Common].[IndirectScan] ([AssetId]);
GO

CREATE INDEX [IX_Intune_Target_Credentials_CredentialId] ON [cmdb].[Intune_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_Intune_Target_Credentials_TargetId] ON [cmdb].[Intune_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_IntuneApplication_IntuneContainerId] ON [Common].[IntuneApplication] ([IntuneContainerId]);
GO

CREATE INDEX [IX_IntuneComputer_ScheduleId] ON [IntuneComputer] ([ScheduleId]);
GO

CREATE INDEX [IX_IntuneDeviceIntuneApplications_IntuneDeviceId] ON [IntuneDeviceIntuneApplications] ([IntuneDeviceId]);
GO

CREATE INDEX [IX_IntuneDevices_AssetId] ON [dbo].[IntuneDevices] ([AssetId]);
GO

CREATE INDEX [IX_IntuneDevices_IntuneContainerId] ON [dbo].[IntuneDevices] ([IntuneContainerId]);
GO

CREATE INDEX [IX_IntuneV2_Target_Credentials_CredentialId] ON [cmdb].[IntuneV2_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_IntuneV2_Target_Credentials_TargetId] ON [cmdb].[IntuneV2_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_IntuneV2ScanningTargets_ScheduleId] ON [dbo].[IntuneV2ScanningTargets] ([ScheduleId]);
GO

CREATE INDEX [IX_linux_physical_processors_AssetId] ON [dbo].[linux_physical_processors] ([AssetId]);
GO

CREATE INDEX [IX_linuxEnclosure_lsdata_AssetId] ON [linuxEnclosure_lsdata] ([AssetId]);
GO

CREATE INDEX [IX_linuxFileInfo_lsdata_AssetId] ON [linuxFileInfo_lsdata] ([AssetId]);
GO

CREATE INDEX [IX_LinuxGraphicsCard_AssetId] ON [dbo].[LinuxGraphicsCard] ([AssetId]);
GO

CREATE INDEX [IX_LinuxGroup_AssetId] ON [dbo].[LinuxGroup] ([AssetId]);
GO

CREATE INDEX [IX_LinuxMemoryController_AssetId] ON [dbo].[LinuxMemoryController] ([AssetId]);
GO

CREATE INDEX [IX_LinuxMemoryDevice_AssetId] ON [dbo].[LinuxMemoryDevice] ([AssetId]);
GO

CREATE INDEX [IX_LinuxSoftware_AssetId] ON [dbo].[LinuxSoftware] ([AssetId]);
GO

CREATE INDEX [IX_LinuxSoftware_CatalogSoftwareId1] ON [dbo].[LinuxSoftware] ([CatalogSoftwareId1]);
GO

CREATE INDEX [IX_LinuxSoftware_SoftwareUniId] ON [dbo].[LinuxSoftware] ([SoftwareUniId]);
GO

CREATE INDEX [IX_LinuxUserGroupMemberships_AssetId] ON [dbo].[LinuxUserGroupMemberships] ([AssetId]);
GO

CREATE INDEX [IX_LinuxUserGroupMemberships_MemberGroupId] ON [dbo].[LinuxUserGroupMemberships] ([MemberGroupId]);
GO

CREATE INDEX [IX_LinuxUserGroupMemberships_MemberUserId] ON [dbo].[LinuxUserGroupMemberships] ([MemberUserId]);
GO

CREATE INDEX [IX_LinuxVolumeGroups_AssetId] ON [PUBLIC].[LinuxVolumeGroups] ([AssetId]);
GO

CREATE INDEX [IX_LinuxVolumes_AssetId] ON [PUBLIC].[LinuxVolumes] ([AssetId]);
GO

CREATE INDEX [IX_Lsx_Linux_AssetId] ON [Lsx_Linux] ([AssetId]);
GO

CREATE INDEX [IX_MAC_ADDRESS_AssetID] ON [dtProperties].[MAC_ADDRESS] ([AssetID]);
GO

CREATE INDEX [IX_MacApplications_CatalogSoftwareId] ON [dbo].[MacApplications] ([CatalogSoftwareId]);
GO

CREATE INDEX [IX_MacApplications_SoftwareUniMacAppId] ON [dbo].[MacApplications] ([SoftwareUniMacAppId]);
GO

CREATE INDEX [IX_NetworkDiscoveryMigrationHistory_NetworkDiscoveryMigrationId] ON [lec].[NetworkDiscoveryMigrationHistory] ([NetworkDiscoveryMigrationId]);
GO

CREATE INDEX [IX_NetworkInterfaceIpConfiguration_NetworkInterfaceAzureId] ON [AzureScanning].[NetworkInterfaceIpConfiguration] ([NetworkInterfaceAzureId]);
GO

CREATE INDEX [IX_NETWORKSCANREGEXP_ServerName] ON [dbo].[NETWORKSCANREGEXP] ([ServerName]);
GO

CREATE INDEX [IX_Notification_NotificationCategoryId] ON [dbo].[Notification] ([NotificationCategoryId]);
GO

CREATE INDEX [IX_NotificationUser_NotificationId] ON [dbo].[NotificationUser] ([NotificationId]);
GO

CREATE INDEX [IX_Office365_Target_Credentials_CredentialId] ON [cmdb].[Office365_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_Office365_Target_Credentials_TargetId] ON [cmdb].[Office365_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_Office365ActiveSyncDevices_OrganizationId] ON [dbo].[Office365ActiveSyncDevices] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365AssignedPlan_OrganizationId] ON [office365].[Office365AssignedPlan] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365AssignedPlan_UserId] ON [office365].[Office365AssignedPlan] ([UserId]);
GO

CREATE INDEX [IX_Office365Contact_OrganizationId] ON [office365].[Office365Contact] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365Domain_OrganizationId] ON [office365].[Office365Domain] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365Groups_OrganizationId] ON [dbo].[Office365Groups] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365GroupUsers_UsersId] ON [Office365GroupUsers] ([UsersId]);
GO

CREATE INDEX [IX_Office365Licenses_OrganizationId] ON [dbo].[Office365Licenses] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365LicenseUsers_UsersId] ON [Office365LicenseUsers] ([UsersId]);
GO

CREATE INDEX [IX_Office365Scans_ScheduleId] ON [Office365Scans] ([ScheduleId]);
GO

CREATE INDEX [IX_Office365Users_OrganizationId] ON [Staging].[Office365Users] ([OrganizationId]);
GO

CREATE INDEX [IX_Office365V2_ScheduleId] ON [ScanningTarget].[Office365V2] ([ScheduleId]);
GO

CREATE INDEX [IX_Office365V2_Target_Credentials_CredentialId] ON [cmdb].[Office365V2_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_Office365V2_Target_Credentials_TargetId] ON [cmdb].[Office365V2_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_OidData_AssetId] ON [Core].[OidData] ([AssetId]);
GO

CREATE INDEX [IX_OidData_TargetId] ON [Core].[OidData] ([TargetId]);
GO

CREATE INDEX [IX_OidKey_TargetId] ON [Core].[OidKey] ([TargetId]);
GO

CREATE INDEX [IX_OTModuleFirmwareHistory_MainModuleId] ON [dbo].[OTModuleFirmwareHistory] ([MainModuleId]);
GO

CREATE INDEX [IX_OTModuleFirmwareHistory_ModuleId] ON [dbo].[OTModuleFirmwareHistory] ([ModuleId]);
GO

CREATE INDEX [IX_PerformanceCounterTarget_AssetGroupId] ON [Service].[PerformanceCounterTarget] ([AssetGroupId]);
GO

CREATE INDEX [IX_PerformanceCounterTarget_ReportQuery] ON [Service].[PerformanceCounterTarget] ([ReportQuery]);
GO

CREATE INDEX [IX_PerformanceCounterTargetAsset_AssetId] ON [Service].[PerformanceCounterTargetAsset] ([AssetId]);
GO

CREATE INDEX [IX_PerformanceCounterTargetAsset_PerformanceCounterTargetId] ON [Service].[PerformanceCounterTargetAsset] ([PerformanceCounterTargetId]);
GO

CREATE INDEX [IX_PnpSignedDriver_AssetId] ON [Relations].[PnpSignedDriver] ([AssetId]);
GO

CREATE INDEX [IX_PnpSignedDriver_DriverUniId] ON [Relations].[PnpSignedDriver] ([DriverUniId]);
GO

CREATE INDEX [IX_PowershellColumnDefinitions_PowershellDefinitionId] ON [dbo].[PowershellColumnDefinitions] ([PowershellDefinitionId]);
GO

CREATE INDEX [IX_PowershellDefinitions_AssetTypeId] ON [dbo].[PowershellDefinitions] ([AssetTypeId]);
GO

CREATE INDEX [IX_PowershellResult_AssetId] ON [Dbo].[PowershellResult] ([AssetId]);
GO

CREATE INDEX [IX_PowershellResult_PowershellColumnDefinitionId] ON [Dbo].[PowershellResult] ([PowershellColumnDefinitionId]);
GO

CREATE INDEX [IX_ProductCode_AwsInstanceId] ON [ProductCode] ([AwsInstanceId]);
GO

CREATE INDEX [IX_qrySqlServer_ClusterId] ON [qrySqlServer] ([ClusterId]);
GO

CREATE INDEX [IX_QuickFixEngineering_InstalledById] ON [QuickFixEngineering] ([InstalledById]);
GO

CREATE INDEX [IX_QuickFixEngineering_QuickFixEngineeringUniId] ON [QuickFixEngineering] ([QuickFixEngineeringUniId]);
GO

CREATE INDEX [IX_RalvoRixCloudPrerequisitesReason_CloudPrerequisitesCheckId] ON [dbo].[RalvoRixCloudPrerequisitesReason] ([CloudPrerequisitesCheckId]);
GO

CREATE INDEX [IX_RiskInsightDevices_RiskInsightId] ON [Reports].[RiskInsightDevices] ([RiskInsightId]);
GO

CREATE INDEX [IX_ScanningTarget_DomainCredential_CredId] ON [LsContent].[ScanningTarget_DomainCredential] ([CredId]);
GO

CREATE INDEX [IX_ScanningTarget_IpRangeCredential_CredId] ON [LsContent].[ScanningTarget_IpRangeCredential] ([CredId]);
GO

CREATE INDEX [IX_ScanningTarget_IpRangeCredential_ScanningTargetId] ON [LsContent].[ScanningTarget_IpRangeCredential] ([ScanningTargetId]);
GO

CREATE INDEX [IX_ScanningTargets_ScheduleId] ON [DataAccess].[ScanningTargets] ([ScheduleId]);
GO

CREATE INDEX [IX_ScanningTargetWorkgroup_as_server] ON [as2008].[ScanningTargetWorkgroup] ([as_server]);
GO

CREATE INDEX [IX_scantasks_server] ON [tasks].[scantasks] ([server]);
GO

CREATE INDEX [IX_Sccm_Servers_AssetID] ON [dbo].[Sccm_Servers] ([AssetID]);
GO

CREATE INDEX [IX_Sccm_Sites_Sccm_ServerID] ON [dbo].[Sccm_Sites] ([Sccm_ServerID]);
GO

CREATE INDEX [IX_SCCM_Target_Credential_CredentialId] ON [cmdb].[SCCM_Target_Credential] ([CredentialId]);
GO

CREATE INDEX [IX_SCCM_Target_Credential_TargetId] ON [cmdb].[SCCM_Target_Credential] ([TargetId]);
GO

CREATE INDEX [IX_SccmAsset_AssetId] ON [Inv].[SccmAsset] ([AssetId]);
GO

CREATE INDEX [IX_SccmAsset_SccmSiteId] ON [Inv].[SccmAsset] ([SccmSiteId]);
GO

CREATE INDEX [IX_SccmNetworkAdapters_SccmAssetId] ON [DataAccess].[SccmNetworkAdapters] ([SccmAssetId]);
GO

CREATE INDEX [IX_SecurityGroup_AwsContainerId] ON [SecurityGroup] ([AwsContainerId]);
GO

CREATE INDEX [IX_SecurityGroupPermissionIpRange_AwsSecurityGroupPermissionId] ON [SecurityGroupPermissionIpRange] ([AwsSecurityGroupPermissionId]);
GO

CREATE INDEX [IX_Snmpinfo_AssetID] ON [dbo].[Snmpinfo] ([AssetID]);
GO

CREATE INDEX [IX_Software_AssetId] ON [Software] ([AssetId]);
GO

CREATE INDEX [IX_Software_CatalogSoftwareId1] ON [Software] ([CatalogSoftwareId1]);
GO

CREATE INDEX [IX_Software_SoftwareUniId] ON [Software] ([SoftwareUniId]);
GO

CREATE INDEX [IX_SoftwaresHistory_AssetId] ON [dbo].[SoftwaresHistory] ([AssetId]);
GO

CREATE INDEX [IX_SQLServer_Databases_SqlServerId] ON [SQLServer_Databases] ([SqlServerId]);
GO

CREATE INDEX [IX_SqlServerClusterNode_ClusterId] ON [SqlServerClusterNode] ([ClusterId]);
GO

CREATE INDEX [IX_SystemDrivers_DriverUniId] ON [Ralvorix].[SystemDrivers] ([DriverUniId]);
GO

CREATE INDEX [IX_T_STG_AZURE_VIRTUAL_MACHINE_AssetId] ON [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] ([AssetId]);
GO

CREATE INDEX [IX_T_STG_AZURE_VIRTUAL_MACHINE_ResourceGroupKey] ON [ralvorix].[T_STG_AZURE_VIRTUAL_MACHINE] ([ResourceGroupKey]);
GO

CREATE INDEX [IX_TablePrefix_ChromeOses_AssetID] ON [TablePrefix_ChromeOses] ([AssetID]);
GO

CREATE INDEX [IX_tbl_AssetLinuxMemoryModule_AssetId] ON [dbo].[tbl_AssetLinuxMemoryModule] ([AssetId]);
GO

CREATE INDEX [IX_tbl_AssetTypeScanningTarget_AssetGroupId] ON [[Constants.AppSchemaName]]].[tbl_AssetTypeScanningTarget] ([AssetGroupId]);
GO

CREATE INDEX [IX_tbl_AssetTypeScanningTarget_Report] ON [[Constants.AppSchemaName]]].[tbl_AssetTypeScanningTarget] ([Report]);
GO

CREATE INDEX [IX_tbl_AssetTypeScanningTarget_ServerName] ON [[Constants.AppSchemaName]]].[tbl_AssetTypeScanningTarget] ([ServerName]);
GO

CREATE INDEX [IX_tbl_CertificateEnhancedKeyUsages_CertificateId] ON [dbo].[tbl_CertificateEnhancedKeyUsages] ([CertificateId]);
GO

CREATE INDEX [IX_tbl_CertificateKeyUsages_CertificateId] ON [dbo].[tbl_CertificateKeyUsages] ([CertificateId]);
GO

CREATE INDEX [IX_tbl_CertificateLocation_CertificateId] ON [dbo].[tbl_CertificateLocation] ([CertificateId]);
GO

CREATE INDEX [IX_tbl_Linux_HardDisk_AssetId] ON [dbo].[tbl_Linux_HardDisk] ([AssetId]);
GO

CREATE INDEX [IX_tbl_Linux_LogicalVolume_LinuxVolumeGroupId] ON [dbo].[tbl_Linux_LogicalVolume] ([LinuxVolumeGroupId]);
GO

CREATE INDEX [IX_tblADLDAPConfigurationServer_LdapId] ON [dbo].[tblADLDAPConfigurationServer] ([LdapId]);
GO

GO

CREATE INDEX [IX_tblAssetCustom_ExtendedDisplayUniId] ON [dbo].[tblAssetCustom] ([ExtendedDisplayUniId]);
GO

CREATE INDEX [IX_tblAssetLinPhysicalVolume_LinuxVolumeGroupId] ON [dbo].[tblAssetLinPhysicalVolume] ([LinuxVolumeGroupId]);
GO

CREATE INDEX [IX_tblLinuxHardDisks_AssetId] ON [dbo].[tblLinuxHardDisks] ([AssetId]);
GO

CREATE INDEX [IX_tblOffice365Mailboxes_OrganizationId] ON [dbo].[tblOffice365Mailboxes] ([OrganizationId]);
GO

CREATE INDEX [IX_tblOperatingSystem_AssetId] ON [dbo].[tblOperatingSystem] ([AssetId]);
GO

CREATE INDEX [IX_tblVMwareWorkspaceOneUemScanningTargets_ScheduleId] ON [zaldelia].[tblVMwareWorkspaceOneUemScanningTargets] ([ScheduleId]);
GO

CREATE INDEX [IX_tLnLinuxNetworkDetection_AssetId] ON [tLnLinuxNetworkDetection] ([AssetId]);
GO

CREATE INDEX [IX_tNetworkInterfaces_AzureVirtualMachineId] ON [Golem].[tNetworkInterfaces] ([AzureVirtualMachineId]);
GO

CREATE INDEX [IX_tNetworkInterfaces_NetworkSecurityGroupIdFk] ON [Golem].[tNetworkInterfaces] ([NetworkSecurityGroupIdFk]);
GO

CREATE INDEX [IX_tNetworkInterfaces_ResourceGroupIdFk] ON [Golem].[tNetworkInterfaces] ([ResourceGroupIdFk]);
GO

CREATE INDEX [IX_VmwareGuestNetwork_id_virtualmachine] ON [dbo].[VmwareGuestNetwork] ([id_virtualmachine]);
GO

CREATE INDEX [IX_VmwareNetwork_HostId] ON [dbo].[VmwareNetwork] ([HostId]);
GO

CREATE INDEX [IX_VMwareWorkspaceOne_Target_Credentials_CredentialId] ON [cmdb].[VMwareWorkspaceOne_Target_Credentials] ([CredentialId]);
GO

CREATE INDEX [IX_VMwareWorkspaceOne_Target_Credentials_TargetId] ON [cmdb].[VMwareWorkspaceOne_Target_Credentials] ([TargetId]);
GO

CREATE INDEX [IX_VMWareWorkspaceOneUemApplications_VMWareWorkspaceOneUemDeviceId] ON [dbo].[VMWareWorkspaceOneUemApplications] ([VMWareWorkspaceOneUemDeviceId]);
GO

CREATE INDEX [IX_VMwareWorkspaceOneUemDevice_AssetId] ON [PrdInputLdb].[VMwareWorkspaceOneUemDevice] ([AssetId]);
GO

CREATE INDEX [IX_VMwareWorkspaceOneUemDevice_VMwareWorkspaceOneUemOrganizationGroupId] ON [PrdInputLdb].[VMwareWorkspaceOneUemDevice] ([VMwareWorkspaceOneUemOrganizationGroupId]);
GO

CREATE INDEX [IX_VMwareWorkspaceOneUemUser_VMwareWorkspaceOneUemOrganizationGroupId] ON [VMwareWorkspaceOneUemUser] ([VMwareWorkspaceOneUemOrganizationGroupId]);
GO

CREATE INDEX [IX_WindowsClusterLog_EventMessageId] ON [WindowsClusterLog] ([EventMessageId]);
GO

CREATE INDEX [IX_WindowsClusterLog_HyperVGuestId] ON [WindowsClusterLog] ([HyperVGuestId]);
GO

CREATE INDEX [IX_WindowsClusterLog_WindowsClusterId] ON [WindowsClusterLog] ([WindowsClusterId]);
GO

CREATE INDEX [IX_WindowsClusterLog_WindowsClusterNodeDestinationId] ON [WindowsClusterLog] ([WindowsClusterNodeDestinationId]);
GO

CREATE INDEX [IX_WindowsClusterLog_WindowsClusterNodeScannedId] ON [WindowsClusterLog] ([WindowsClusterNodeScannedId]);
GO

CREATE INDEX [IX_WindowsClusterLog_WindowsClusterNodeSourceId] ON [WindowsClusterLog] ([WindowsClusterNodeSourceId]);
GO

CREATE INDEX [IX_WindowsClusterNode_AssetId] ON [dbo].[WindowsClusterNode] ([AssetId]);
GO

CREATE INDEX [IX_WindowsClusterNode_WindowsClusterId] ON [dbo].[WindowsClusterNode] ([WindowsClusterId]);
GO

CREATE INDEX [IX_WindowsComputerBaseScanningTarget_ServerName] ON [[Entity.SchemaName]]].[WindowsComputerBaseScanningTarget] ([ServerName]);
GO

CREATE INDEX [IX_XA_Host_PoolId] ON [XA_Host] ([PoolId]);
GO

CREATE INDEX [IX_XA_HostToPhysicalInterface_PhysicalInterfacesInterfaceId] ON [XA_HostToPhysicalInterface] ([PhysicalInterfacesInterfaceId]);
GO

ALTER TABLE [[CiString.DbOwner]]].[[CiString.OTModuleExtendedInformationTableName]]] ADD CONSTRAINT [FK_[CiString.OTModuleExtendedInformationTableName]]_[Lo.NamesDl.tvMODULE]]_ModuleId] FOREIGN KEY ([ModuleId]) REFERENCES [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ([Id]) ON DELETE CASCADE;
GO

ALTER TABLE [[Lo.NamesDl.spOT]]].[[Lo.NamesDl.tvMODULE]]] ADD CONSTRAINT [FK_[Lo.NamesDl.tvMODULE]]_BusConfig_BusConfigId] FOREIGN KEY ([BusConfigId]) REFERENCES [Network].[BusConfig] ([Id]) ON DELETE CASCADE;
GO

-- ===== Tables that the console, the BL's SQL and caches, Status and the Syncer name, with the columns they read and write =====

CREATE TABLE [dbo].[  0  ] (
    [DBObjects] nvarchar(max) NULL,
    [HDReportWidget] nvarchar(max) NULL,
    [IsSqlServer] nvarchar(max) NULL,
    [query] nvarchar(max) NULL,
    [results] nvarchar(max) NULL,
    [schemaversion] int NULL,
    [text] nvarchar(max) NULL,
    [total] int NULL
);
GO

CREATE TABLE [dbo].[accesslevels] (
    [par0] nvarchar(max) NULL,
    [teamid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[ad_computers] (
    [assetid] int NULL,
    [objectid] int NULL
);
GO

CREATE TABLE [dbo].[ad_objectrelations] (
    [defaultadobject] nvarchar(max) NULL,
    [domain] nvarchar(max) NULL,
    [lastscanned] datetime2 NULL,
    [LIMIT] int NULL,
    [objectid] int NULL,
    [objectname] nvarchar(max) NULL,
    [parentobjectid] int NULL,
    [relationid] int NULL
);
GO

CREATE TABLE [dbo].[ad_objects] (
    [assetid] int NULL,
    [domain] nvarchar(max) NULL,
    [firstseen] datetime NULL,
    [lastscanned] datetime2 NULL,
    [objectid] int NULL,
    [pieces] nvarchar(max) NULL,
    [relationid] int NULL,
    [userid] int NULL,
    [username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[ad_users] (
    [lastseen] datetime NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[Admin_Email_Accounts] (
    [ID] int NULL,
    [LastImapError] nvarchar(max) NULL,
    [LastSmtpError] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[ADObject] (
    [ADcontainer_id] int NULL
);
GO

CREATE TABLE [dbo].[agent_users] (
    [active] bit NULL,
    [day_number] int NULL,
    [departmentid] int NULL,
    [end_time] datetime NULL,
    [start_time] datetime NULL,
    [ticket_userid] int NULL
);
GO

CREATE TABLE [dbo].[AssetGroup] (
    [AssetGroupID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[AssetGroupLink] (
    [AssetGroupId] int NULL,
    [AssetID] int NULL,
    [LinkID] int NULL
);
GO

CREATE TABLE [dbo].[AssetInfo] (
    [Info] nvarchar(max) NULL,
    [InfoId] int NULL
);
GO

CREATE TABLE [dbo].[AssetTypes] (
    [AssetType] int NULL,
    [AssetTypename] nvarchar(max) NULL,
    [DBAssetTypeID] int NULL,
    [Icon] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[AutorunUni] (
    [AutorunUniId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Id] int NULL,
    [UpdatedAt] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[AuzureActiveDirectory_Users] (
    [UserCaption] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[auzureActivedirectory_users_default] (
    [credential] nvarchar(max) NULL,
    [credid] int NULL,
    [defaultScan] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[AzureAdUser] (
    [Id] int NULL,
    [UserPrincipalName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[AzureVirtualMachines] (
    [ResourceGroupId] int NULL
);
GO

CREATE TABLE [dbo].[BelratorAsset_Patient] (
    [Fullname] nvarchar(max) NULL,
    [Managedby] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[cfg_AssetGroups] (
    [AssetGroupId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[cfg_AssetPermission] (
    [AssetTypeId] int NULL,
    [PermissionId] int NULL
);
GO

CREATE TABLE [dbo].[cfg_UserGroups] (
    [AssetGroupId] int NULL,
    [UserGroupId] int NULL
);
GO

CREATE TABLE [dbo].[cfg_UserPermissions] (
    [AssetViewTypeId] int NULL,
    [PermissionId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[cfg_Users] (
    [UserGroupId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[closing_hours_agents] (
    [ticket_userid] int NULL,
    [day_number] int NULL,
    [start_time] time NULL,
    [end_time] time NULL
);
GO

CREATE TABLE [dbo].[CloudConfiguration] (
    [AccessToken] nvarchar(max) NULL,
    [AccessTokenValidUntil] datetime2 NULL,
    [ClientId] int NULL,
    [ClientKey] nvarchar(max) NULL,
    [ClientName] nvarchar(max) NULL,
    [ClientSecret] nvarchar(max) NULL,
    [CloudConfigurationDeleteAction] int NULL,
    [CloudConfigurationID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CompanyAccessKey] nvarchar(max) NULL,
    [CompanyName] nvarchar(max) NULL,
    [ConfigId] int NULL,
    [DigitalLicenseInfo] nvarchar(max) NULL,
    [DisableOldCloudService] nvarchar(max) NULL,
    [EnablePushToCloud] bit NULL,
    [ExceedingNodeId] int NULL,
    [FeedbackMessage] nvarchar(max) NULL,
    [FirstGetInitialPushProgress] datetime2 NULL,
    [InitialPushPreviousStatus] nvarchar(max) NULL,
    [InitialPushRetries] tinyint NULL,
    [InitialPushRetryTime] datetime2 NULL,
    [InstallationDescription] nvarchar(max) NULL,
    [InstallationName] nvarchar(max) NULL,
    [InstallKey] uniqueidentifier NULL,
    [IsDeleted] bit NULL,
    [IsDualModeEnabled] bit NULL,
    [IsInitialPushSuccessful] bit NULL,
    [IsPushToCloudEnabled] bit NULL,
    [JournalSyncBatch] int NULL,
    [JournalSyncInterval] int NULL,
    [LastLinkCheckWasSuccessful] bit NULL,
    [LastSyncedDateTime] datetime2 NULL,
    [LinkStartUtc] datetime2 NULL,
    [NumberOfChangesForNextSync] int NULL,
    [NumberOfFailedAttempts] int NULL,
    [NumberOfLastSyncedRecords] int NULL,
    [PushIdentifier] nvarchar(max) NULL,
    [RefreshToken] nvarchar(max) NULL,
    [Region] nvarchar(max) NULL,
    [RetryInitialPushNow] bit NULL,
    [ScanningServerMacAddress] nvarchar(max) NULL,
    [ScanningServerName] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [StatusLastChanged] datetime2 NULL,
    [TdsConnectionString] nvarchar(max) NULL,
    [UserDomain] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    [UseSplittedCloudPushJob] nvarchar(max) NULL,
    [RefreshLicenseTokenStatus] int NULL
);
GO

CREATE TABLE [dbo].[cloudEncryption] (
    [currentKeys] nvarchar(max) NULL,
    [id] int NULL,
    [previousKeys] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[CloudIdentity] (
    [CloudID] nvarchar(128) NULL,
    [LastKnownServer] nvarchar(max) NULL,
    [ThisServer] nvarchar(450) NULL
);
GO

CREATE TABLE [dbo].[comps] (
    [assetid] int NULL,
    [strcomputer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[Computers] (
    [AssetID] int NULL,
    [ScanDate] datetime NULL,
    [StartDateTime] datetime2 NULL
);
GO

CREATE TABLE [dbo].[config] (
    [license_blob] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[configuration] (
    [configname] nvarchar(max) NULL,
    [Extra] int NULL
);
GO

CREATE TABLE [dbo].[credentials_credentials] (
    [credential] nvarchar(max) NULL,
    [credentialid] int NULL,
    [credid] int NULL,
    [credIP] nvarchar(max) NULL,
    [credname] nvarchar(max) NULL,
    [credPassword] nvarchar(max) NULL,
    [enabled] bit NULL,
    [UniqueInformation] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[D_ERR_ScanErrors] (
    [AssetId] int NULL,
    [Errortype] int NULL,
    [Intype] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[DataDiskEntries] (
    [AzureVirtualMachineId] int NULL,
    [Caching] nvarchar(max) NULL,
    [Id] int NULL,
    [LunDeviceId] int NULL,
    [LunSerial] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NetworkNameEnabled] bit NULL,
    [OSType] int NULL,
    [SizeInMb] int NULL,
    [State] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[DeploymentLog] (
    [assetID] int NULL,
    [DateTimeCompleted] datetime NULL,
    [Destination] nvarchar(max) NULL,
    [errorcode] nvarchar(max) NULL,
    [errormessage] nvarchar(max) NULL,
    [executor] nvarchar(max) NULL,
    [GUID] nvarchar(450) NULL,
    [IPAddress] nvarchar(max) NULL,
    [laststepid] int NULL,
    [packageid] int NULL,
    [Runmode] nvarchar(max) NULL,
    [scheduleID] int NULL,
    [SM8Servername] nvarchar(max) NULL,
    [SM8SteptimeSpanMS] nvarchar(max) NULL,
    [SM9Requestedby] nvarchar(max) NULL,
    [SM9RequestedbyEmail] nvarchar(max) NULL,
    [SM9Requester] nvarchar(max) NULL,
    [success] bit NULL,
    [typeid] int NULL,
    [version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[DeploymentPackageSchedule] (
    [Executed] int NULL,
    [LastRun] datetime NULL,
    [PackageScheduleId] int NULL,
    [RunNow] bit NULL,
    [Server] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[DeviceFingerPrint] (
    [FingerPrintFlagsID] nvarchar(450) NULL,
    [NetworkNodeId] int NULL
);
GO

CREATE TABLE [dbo].[dt_userinfo] (
    [active] bit NULL,
    [displayname] nvarchar(max) NULL,
    [emailaddress] nvarchar(max) NULL,
    [LIMIT] int NULL,
    [par0] nvarchar(max) NULL,
    [par1] nvarchar(max) NULL,
    [type] nvarchar(max) NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[dt_userinfo_all] (
    [active] bit NULL,
    [par0] nvarchar(max) NULL,
    [par1] nvarchar(max) NULL,
    [par2] nvarchar(max) NULL,
    [teamid] int NULL
);
GO

CREATE TABLE [dbo].[EmailCustomResponseDay] (
    [Email] nvarchar(max) NULL,
    [EmailAddress] nvarchar(max) NULL,
    [Sent] nvarchar(max) NULL,
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[ExchangeServer] (
    [AssetId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[ForwardEmailCopy] (
    [Email] nvarchar(max) NULL,
    [HistoryId] int NULL,
    [TicketId] int NULL,
    [UpdateOperation] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[FP_Protocol33554432_1_Asset] (
    [AssetId] int NULL,
    [MachineModel] nvarchar(max) NULL,
    [MachineName] nvarchar(max) NULL,
    [MacVersion] nvarchar(max) NULL,
    [TheKernelVersionIs] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[FP_Protocol4194304_1_Asset] (
    [AssetId] int NULL,
    [bCharacter16] nvarchar(max) NULL,
    [dxCharacter1] nvarchar(max) NULL,
    [dxCharacter2] nvarchar(max) NULL,
    [Item] nvarchar(max) NULL,
    [sCharacter1] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[FP_Protocol67108864_1_Asset] (
    [AssetId] int NULL,
    [DistroId] int NULL,
    [DistroPrettyName] nvarchar(max) NULL,
    [manufacturerid] int NULL,
    [modelid] int NULL,
    [OsDetectedType] nvarchar(max) NULL,
    [OsDetectedVersion] nvarchar(max) NULL,
    [Sysinfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[FP_SmallData] (
    [Id] int NULL,
    [sCharacter1] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[FP_Temp] (
    [Characters] nvarchar(max) NULL,
    [Id] int NULL,
    [sCharacter1] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[GroupMembership] (
    [ADcontainer_id] int NULL
);
GO

CREATE TABLE [dbo].[GroupMetricIdentifier] (
    [PerfCounterGroupID] int NULL
);
GO

CREATE TABLE [dbo].[helpdesk_accounts_aliases] (
    [account_id] int NULL,
    [default] bit NULL,
    [id] int NULL
);
GO

CREATE TABLE [dbo].[helpdesk_rule] (
    [id] int NULL,
    [stop_executing] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[helpdesk_rule_action_assigned_user] (
    [assigned_user] nvarchar(max) NULL,
    [rule_id] int NULL,
    [user_id] int NULL
);
GO

CREATE TABLE [dbo].[helpdesk_rule_actions] (
    [emailgroup] nvarchar(max) NULL,
    [rule_id] int NULL,
    [ticketPriority] int NULL,
    [ticketStatus] nvarchar(max) NULL,
    [ticketType] nvarchar(max) NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[helpdesk_rule_condition_rows] (
    [rule_condition_id] int NULL,
    [rule_id] int NULL,
    [value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[helpdesk_rule_conditions] (
    [case_insensitive] nvarchar(max) NULL,
    [comparator] nvarchar(max) NULL,
    [field] nvarchar(max) NULL,
    [id] int NULL,
    [negated] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[helpdesk_settings] (
    [accepthtml] nvarchar(max) NULL,
    [allowattachments] nvarchar(max) NULL,
    [attachmentfilter] nvarchar(max) NULL,
    [attachmentsfolder] nvarchar(max) NULL,
    [autoAssignEnabled] bit NULL,
    [autoAssignType] nvarchar(max) NULL,
    [autoblastlanguage] nvarchar(max) NULL,
    [clientsAddEmail] nvarchar(max) NULL,
    [defaultpriority] int NULL,
    [defaultTicketType] nvarchar(max) NULL,
    [disableNoteEmails] bit NULL,
    [dividerregex] nvarchar(max) NULL,
    [domainfilter] nvarchar(max) NULL,
    [emailaddformat] nvarchar(max) NULL,
    [emailfooter] nvarchar(max) NULL,
    [emailrejectaddclient] nvarchar(max) NULL,
    [emailstyle] nvarchar(max) NULL,
    [encrypted password] nvarchar(max) NULL,
    [encryption_hash] nvarchar(max) NULL,
    [folderlogin] nvarchar(max) NULL,
    [footertype] nvarchar(max) NULL,
    [idStaff] nvarchar(max) NULL,
    [interface_link_host_name] nvarchar(max) NULL,
    [namestaff] nvarchar(max) NULL,
    [nonmatchingticketids] nvarchar(max) NULL,
    [regexdivider] nvarchar(max) NULL,
    [replydeletedticket] nvarchar(max) NULL,
    [serverNameChanged] nvarchar(max) NULL,
    [showinterfacelinks] nvarchar(max) NULL,
    [ticketidprefix] nvarchar(max) NULL,
    [timeout] int NULL,
    [useCustomFolder] bit NULL
);
GO

CREATE TABLE [dbo].[HelpDesk_Ticket] (
    [dtContactNeededAt] nvarchar(max) NULL,
    [dtLastClosedAt] datetime NULL,
    [dtLastContactAt] nvarchar(max) NULL,
    [dtLastCreatedAt] datetime NULL,
    [idState] nvarchar(max) NULL,
    [idTicket] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[helpdesk_ticket_types] (
    [alias] nvarchar(max) NULL,
    [deleted] bit NULL,
    [ticket_type_id] int NULL
);
GO

CREATE TABLE [dbo].[HelpdeskTeamUsers] (
    [CcUser] int NULL,
    [Data] nvarchar(max) NULL,
    [EmailAddress] nvarchar(max) NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[htblagent_options] (
    [active] bit NULL,
    [agentid] int NULL,
    [email] nvarchar(max) NULL,
    [emailonagentupdate] datetime NULL,
    [emailonassigned] nvarchar(max) NULL,
    [emailonclientupdate] datetime NULL,
    [emailoncreation] nvarchar(max) NULL,
    [emailonmyupdate] datetime NULL,
    [emailonstatechange] nvarchar(max) NULL,
    [emailonteamchange] nvarchar(max) NULL,
    [footer] nvarchar(max) NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblagentconfig] (
    [agentid] int NULL,
    [emailonagentupdate] datetime NULL,
    [emailonassigned] nvarchar(max) NULL,
    [emailonclientupdate] datetime NULL,
    [emailoncreation] nvarchar(max) NULL,
    [emailonmyupdate] datetime NULL,
    [emailonstatechange] nvarchar(max) NULL,
    [emailonteamchange] nvarchar(max) NULL,
    [shortcuts] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblagentlicenses] (
    [key] nvarchar(max) NULL,
    [licenseid] int NULL
);
GO

CREATE TABLE [dbo].[htblagents] (
    [active] bit NULL,
    [agentemail] nvarchar(max) NULL,
    [agentid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [disabledbysystem] bit NULL,
    [footer] nvarchar(max) NULL,
    [notificationschecked] date NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblagentteam] (
    [agentid] int NULL,
    [change] nvarchar(max) NULL,
    [No] int NULL,
    [permission] nvarchar(max) NULL,
    [teamid] int NULL,
    [to] nvarchar(max) NULL,
    [typeid] int NULL,
    [webroleid] int NULL
);
GO

CREATE TABLE [dbo].[htblassignexclusions] (
    [assignexclusionid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [type] int NULL,
    [typeid] int NULL
);
GO

CREATE TABLE [dbo].[htblattachements] (
    [attachmentid] int NULL,
    [contentid] int NULL,
    [deleted] bit NULL,
    [fileid] int NULL,
    [filename] nvarchar(max) NULL,
    [mediatype] nvarchar(max) NULL,
    [noteid] int NULL
);
GO

CREATE TABLE [dbo].[htblautomaticclose] (
    [autocloseid] int NULL,
    [lastedited] nvarchar(max) NULL,
    [message1] nvarchar(max) NULL,
    [message2] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblautomaticcloseLang] (
    [autocloseid] int NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [message1] nvarchar(max) NULL,
    [message2] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblautomaticcloseticketstates] (
    [autocloseid] int NULL,
    [ticketstateid] int NULL
);
GO

CREATE TABLE [dbo].[htblautomaticclosetickettypes] (
    [autocloseid] int NULL,
    [tickettypeid] int NULL
);
GO

CREATE TABLE [dbo].[htblcalendarsettings] (
    [AgentFilter] nvarchar(max) NULL,
    [EventTypeFilter] nvarchar(max) NULL,
    [MyEventFilter] bit NULL,
    [TeamFilter] nvarchar(max) NULL,
    [UserID] int NULL
);
GO

CREATE TABLE [dbo].[htblcustomfields] (
    [defvalue] nvarchar(max) NULL,
    [editable] nvarchar(max) NULL,
    [fieldid] int NULL,
    [labeltext] nvarchar(max) NULL,
    [linked] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [orderindex] nvarchar(max) NULL,
    [showinoverview] nvarchar(max) NULL,
    [showinsummary] int NULL,
    [tickettypeid] int NULL,
    [type] int NULL
);
GO

CREATE TABLE [dbo].[htblcustomfieldsLang] (
    [fieldid] int NULL,
    [id] int NULL,
    [labeltext] nvarchar(max) NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblcustomfieldvaluelinks] (
    [fieldid] int NULL,
    [fieldvalueid] int NULL
);
GO

CREATE TABLE [dbo].[htblcustomfieldvalues] (
    [color] nvarchar(max) NULL,
    [color2] nvarchar(max) NULL,
    [fieldid] int NULL,
    [fieldvalueid] int NULL,
    [value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblcustomticketfilteritems] (
    [filterid] int NULL,
    [filteritemid] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblcustomticketfilters] (
    [agentinit] bit NULL,
    [agents] nvarchar(max) NULL,
    [already] nvarchar(max) NULL,
    [assigned] bit NULL,
    [clients] nvarchar(max) NULL,
    [datefrom] nvarchar(max) NULL,
    [dateto] nvarchar(max) NULL,
    [filterid] int NULL,
    [flagged] nvarchar(max) NULL,
    [order] nvarchar(max) NULL,
    [related] bit NULL,
    [search] nvarchar(max) NULL,
    [slaovertime] bit NULL,
    [sort] int NULL,
    [spam] bit NULL,
    [subscribed] bit NULL,
    [This] nvarchar(max) NULL,
    [title] nvarchar(max) NULL,
    [top] nvarchar(max) NULL,
    [unanswered] bit NULL,
    [unassigned] bit NULL,
    [used] nvarchar(max) NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htbldeadlines] (
    [time] int NULL,
    [image] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblEmail_accounts] (
    [allowed_senders] nvarchar(max) NULL,
    [apikey] nvarchar(max) NULL,
    [application_id] int NULL,
    [client_side_domain_incoming] nvarchar(max) NULL,
    [client_side_domain_outgoing] nvarchar(max) NULL,
    [CSDIP] bit NULL,
    [CSDOP] bit NULL,
    [default] bit NULL,
    [default_recurring_configuration] datetime NULL,
    [default_seasonal_exclusions] nvarchar(max) NULL,
    [default_sla] nvarchar(max) NULL,
    [error_status] nvarchar(max) NULL,
    [ewserver] nvarchar(max) NULL,
    [external_service_id] int NULL,
    [hashed] nvarchar(max) NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [mapishim] tinyint NULL,
    [name] nvarchar(max) NULL,
    [password_outgoing] nvarchar(max) NULL,
    [port_incoming] nvarchar(max) NULL,
    [port_outgoing] nvarchar(max) NULL,
    [protocol] tinyint NULL,
    [proxy_port] int NULL,
    [proxyserver] nvarchar(max) NULL,
    [proxyusername] nvarchar(max) NULL,
    [server_incoming] nvarchar(max) NULL,
    [server_proxy_port] int NULL,
    [service_id] int NULL,
    [ssl_config] bit NULL,
    [SSL_outgoing] bit NULL,
    [tenant_id] int NULL,
    [TLS_incoming] bit NULL,
    [username_incoming] nvarchar(max) NULL,
    [username_outgoing] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailaccountaliases] (
    [accountid] int NULL,
    [email] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailaccounts] (
    [accountid] int NULL,
    [address] nvarchar(max) NULL,
    [default] bit NULL,
    [displayname] nvarchar(max) NULL,
    [email] nvarchar(max) NULL,
    [passwordincoming] nvarchar(max) NULL,
    [PasswordKeyHash] int NULL,
    [passwordoutgoing] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailaccountsLang] (
    [accountid] int NULL,
    [displayname] nvarchar(max) NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailfilters] (
    [Filter] int NULL,
    [FilterId] int NULL,
    [type] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailsetup] (
    [emailprefix] nvarchar(max) NULL,
    [interfacelinkhostname] nvarchar(max) NULL,
    [footer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[HtblEmailTemplate] (
    [AddNoteHistory] bit NULL,
    [Language] int NULL,
    [Priority] int NULL,
    [ReplyType] int NULL,
    [Text] nvarchar(max) NULL,
    [TicketStateId] int NULL,
    [TicketTypeId] int NULL,
    [TranslatedText] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplates] (
    [addnotehistory] bit NULL,
    [enabled] bit NULL,
    [name] nvarchar(max) NULL,
    [replytype] int NULL,
    [subject] nvarchar(max) NULL,
    [templateid] int NULL,
    [text] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplatesattachements] (
    [contentid] int NULL,
    [fileid] int NULL,
    [filename] nvarchar(max) NULL,
    [mediatype] nvarchar(max) NULL,
    [templateid] int NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplatesLang] (
    [id] int NULL,
    [language] int NULL,
    [name] nvarchar(max) NULL,
    [subject] nvarchar(max) NULL,
    [templateid] int NULL,
    [text] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplatespriorities] (
    [priority] int NULL,
    [templateid] int NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplatesticketstates] (
    [templateid] int NULL,
    [ticketstateid] int NULL
);
GO

CREATE TABLE [dbo].[htblemailtemplatestickettypes] (
    [templateid] int NULL,
    [tickettypeid] int NULL
);
GO

CREATE TABLE [dbo].[htblemailverification] (
    [email] nvarchar(max) NULL,
    [userid] int NULL
);
GO

-- The helpdesk mail page's page methods (066's HelpdeskEmailActions.aspx.PageMethods.cs and the helpdesk mail logic in
-- Ralvorix.Website/src/HelpdeskEmailApi): the SMTP/IMAP configurations (one row per protocol, `incoming` set for IMAP) with the
-- IMAP defaults and conditions, the mail rules, the notification templates and the automatic close rules. The page's
-- SQL compares with `true`/`false`: the columns [true] and [false] hold those values.
CREATE TABLE [dbo].[emailaccount] (
    [id] int NOT NULL IDENTITY PRIMARY KEY,
    [incoming] bit NOT NULL DEFAULT 0,
    [order_] int NOT NULL DEFAULT 0,
    [deleted] bit NOT NULL DEFAULT 0,
    [true] bit NOT NULL DEFAULT 1,
    [false] bit NOT NULL DEFAULT 0,
    [ssl] int NULL, [validate] int NULL, [protocol] int NULL, [auth] nvarchar(max) NULL, [username] nvarchar(max) NULL,
    [accesstoken] nvarchar(max) NULL, [refreshtoken] nvarchar(max) NULL, [password] nvarchar(max) NULL,
    [passwordkeyhash] int NULL, [mailserver] nvarchar(max) NULL, [port] int NULL,
    [emailname] nvarchar(max) NULL, [email] nvarchar(max) NULL, [signature] nvarchar(max) NULL, [footer] nvarchar(max) NULL,
    [alias] nvarchar(max) NULL, [recipientteam] int NULL, [recipientcustomfield] nvarchar(max) NULL, [teams] nvarchar(max) NULL,
    [usehtml] nvarchar(max) NULL, [authentication] nvarchar(max) NULL, [clientid] nvarchar(max) NULL,
    [clientsecret] nvarchar(max) NULL, [tenantid] nvarchar(max) NULL, [authtype] int NULL, [fromemail] nvarchar(max) NULL,
    [disablesendingoauth] bit NULL, [defaultlicgroup] bit NULL, [sendasemail] nvarchar(max) NULL, [sendasname] nvarchar(max) NULL,
    [onlyaccept] int NULL, [active] nvarchar(max) NULL, [maxemailage] int NULL, [move] nvarchar(max) NULL,
    [optional] nvarchar(max) NULL, [movetype] int NULL, [movemailbox] nvarchar(max) NULL, [workingmovemailbox] int NULL,
    [unreadmessages] int NULL, [updateticket] int NULL, [inboxfolder] nvarchar(max) NULL, [disablereceivingoauth] bit NULL,
    [servicepassword] nvarchar(max) NULL, [priority] int NULL, [skipreceivelimit] int NULL, [startdate] nvarchar(max) NULL,
    [disablemsgraphimap] bit NULL, [conditions] nvarchar(max) NULL,
    [lastchangedby] int NULL,
    [lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[emailaccountdefaults] (
    [emailaccountid] int NOT NULL,
    [defaultkey] nvarchar(450) NOT NULL,
    [value] nvarchar(max) NULL,
    [types] nvarchar(max) NULL,
    [states] nvarchar(max) NULL,
    [priorities] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[emailrule] (
    [id] int NOT NULL IDENTITY PRIMARY KEY,
    [ruledata] nvarchar(max) NULL,
    [order_] int NOT NULL DEFAULT 0,
    [deleted] bit NOT NULL DEFAULT 0,
    [lastchangedby] int NULL,
    [lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[template] (
    [id] int NOT NULL IDENTITY PRIMARY KEY,
    [name] nvarchar(max) NULL,
    [description] nvarchar(max) NULL,
    [art] int NOT NULL,
    [templatetext] nvarchar(max) NULL,
    [defaulttemplate] int NOT NULL DEFAULT 0,
    [nostates] nvarchar(450) NULL,
    [notypes] nvarchar(450) NULL,
    [nopriorities] nvarchar(450) NULL,
    [sendtocustomer] bit NULL,
    [sendtoassignedfromteam] bit NULL,
    [createccforcustomer] nvarchar(max) NULL, [createccforteams] nvarchar(max) NULL, [createccforcustomfield] nvarchar(max) NULL,
    [updateccforcustomer] nvarchar(max) NULL, [updateccforteams] nvarchar(max) NULL, [updateccforcustomfield] nvarchar(max) NULL,
    [closeccforcustomer] nvarchar(max) NULL, [closeccforteams] nvarchar(max) NULL, [closeccforcustomfield] nvarchar(max) NULL,
    [assignccforagent] nvarchar(max) NULL, [assignccforteams] nvarchar(max) NULL, [assignccforcustomfield] nvarchar(max) NULL,
    [order_] int NOT NULL DEFAULT 0,
    [succeeded] bit NULL DEFAULT 1,
    [deleted] bit NOT NULL DEFAULT 0,
    [archived] bit NOT NULL DEFAULT 0,
    [true] bit NOT NULL DEFAULT 1,
    [false] bit NOT NULL DEFAULT 0,
    [lastchangedby] int NULL,
    [lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[emailautomaticclose] (
    [id] int NOT NULL IDENTITY PRIMARY KEY,
    [nrofdays] int NOT NULL,
    [actiononunfilled] int NOT NULL,
    [showtobeclosedtag] nvarchar(max) NULL,
    [closetickettag] nvarchar(max) NULL,
    [message1] nvarchar(max) NULL,
    [message2] nvarchar(max) NULL,
    [htmlmessage1] bit NULL,
    [htmlmessage2] bit NULL,
    [nostates] nvarchar(max) NULL,
    [notypes] nvarchar(max) NULL,
    [types] nvarchar(max) NULL,
    [order_] int NOT NULL DEFAULT 0,
    [succeeded] bit NULL DEFAULT 1,
    [deleted] bit NOT NULL DEFAULT 0,
    [true] bit NOT NULL DEFAULT 1,
    [false] bit NOT NULL DEFAULT 0,
    [lastchangedby] int NULL,
    [lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[htbleventinfochecks] (
    [AgentID] int NULL,
    [InfoID] int NULL
);
GO

CREATE TABLE [dbo].[htbleventreminders] (
    [AgentID] int NULL,
    [Checked] bit NULL,
    [eventid] int NULL,
    [NextReminder] datetime NULL,
    [EventReminderID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[htblfiles] (
    [bithash] nvarchar(max) NULL,
    [fileid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [uid] int NULL,
    [uploaded] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblfooterattachements] (
    [contentid] int NULL,
    [fileid] int NULL,
    [filename] nvarchar(max) NULL,
    [mediatype] nvarchar(max) NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[HtblFooterAttachments] (
    [Attachments] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblhistory] (
    [action] int NULL,
    [actionname] nvarchar(max) NULL,
    [agentemail] nvarchar(max) NULL,
    [agentid] int NULL,
    [agentid2] int NULL,
    [assetid] int NULL,
    [date] date NULL,
    [fieldid] int NULL,
    [histid] int NULL,
    [luceneadded] int NULL,
    [newvalue] nvarchar(max) NULL,
    [noteid] int NULL,
    [priority] int NULL,
    [reason] nvarchar(max) NULL,
    [ruleid] int NULL,
    [scheduleid] int NULL,
    [status] nvarchar(max) NULL,
    [teamid] int NULL,
    [ticketid] int NULL,
    [ticketstateid] int NULL,
    [tickettypeid] int NULL,
    [tid] int NULL,
    [type] nvarchar(max) NULL,
    [typeid] int NULL,
    [userid] int NULL,
    [userid2] int NULL,
    [userid3] int NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebase] (
    [added] datetime2 NULL DEFAULT GETDATE(),
    [altered] datetime2 NULL,
    [alteredby] int NULL,
    [attachementid] int NULL,
    [categoryid] int NULL,
    [createdby] int NULL,
    [kbid] int NOT NULL IDENTITY,
    [message] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [sortorder] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebaseattachments] (
    [attachmentid] int NULL,
    [contentid] int NULL,
    [fileid] int NULL,
    [filename] nvarchar(max) NULL,
    [kbid] int NULL,
    [mediatype] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebasecategories] (
    [categoryid] int NOT NULL IDENTITY,
    [color] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [sortorder] int NULL,
    [useraccess] bit NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebasecategoriesLang] (
    [categoryid] int NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebasecategoriesteams] (
    [categoryid] int NULL,
    [editaccess] nvarchar(max) NULL,
    [teamid] int NULL
);
GO

CREATE TABLE [dbo].[htblknowledgebaseLang] (
    [kbid] int NULL,
    [language] nvarchar(max) NULL,
    [message] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblnews] (
    [description] nvarchar(max) NULL,
    [enabled] bit NULL,
    [newsid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [sort] nvarchar(max) NULL,
    [text] nvarchar(max) NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblnewsLang] (
    [description] nvarchar(max) NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [newsid] nvarchar(450) NULL,
    [text] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblnotehistory] (
    [note] nvarchar(max) NULL,
    [noteid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblnotes] (
    [agentuserid] int NULL,
    [b] nvarchar(max) NULL,
    [closed] nvarchar(max) NULL,
    [date] date NULL,
    [emailmessageid] int NULL,
    [fromuserid] int NULL,
    [id] int NULL,
    [note] nvarchar(max) NULL,
    [noteid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [notetype] int NULL,
    [servicechange] nvarchar(max) NULL,
    [sm] nvarchar(max) NULL,
    [Ticket] nvarchar(max) NULL,
    [ticketid] int NULL,
    [tid] int NULL,
    [timeworked] nvarchar(max) NULL,
    [timeworkeddate] datetime NULL,
    [timeworkeduserid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblnotificationschecked] (
    [histid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htbloldticketdata] (
    [changed] datetime NULL,
    [description] nvarchar(max) NULL,
    [note] nvarchar(max) NULL,
    [oldid] int NULL,
    [subject] nvarchar(max) NULL,
    [ticketid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblpriorities] (
    [color] nvarchar(max) NULL,
    [defaultpriority] int NULL,
    [name] nvarchar(max) NULL,
    [priority] int NULL,
    [sortorder] int NULL
);
GO

CREATE TABLE [dbo].[htblprioritiesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [priority] int NULL
);
GO

CREATE TABLE [dbo].[htblreports] (
    [builtin] bit NULL,
    [height] int NULL,
    [My] nvarchar(max) NULL,
    [query] nvarchar(max) NULL,
    [report] nvarchar(max) NULL,
    [reportid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [reporttitle] nvarchar(max) NULL,
    [state] nvarchar(max) NULL,
    [teammates] nvarchar(max) NULL,
    [title] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblreportsLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [reportid] int NULL,
    [title] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblschedule] (
    [allday] bit NULL,
    [alteredby] nvarchar(max) NULL,
    [comp] nvarchar(max) NULL,
    [createdby] int NULL,
    [date] date NULL,
    [deleted] bit NULL,
    [description] nvarchar(max) NULL,
    [enddate] datetime NULL,
    [id] int NULL,
    [processed] int NULL,
    [public] bit NULL,
    [reminder] int NULL,
    [scheduleid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [status] nvarchar(max) NULL,
    [ticketid] int NULL,
    [tid] int NULL,
    [title] nvarchar(max) NULL,
    [typeid] int NULL
);
GO

CREATE TABLE [dbo].[htblscheduleagents] (
    [agentid] int NULL,
    [editAllowed] nvarchar(max) NULL,
    [id] int NULL,
    [nextreminder] datetime NULL,
    [reminder] int NULL,
    [scheduleid] int NULL,
    [status] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblscheduleinfo] (
    [agentid] int NULL,
    [infotype] int NULL,
    [scheduleid] int NULL,
    [userid] int NULL,
    [infoid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [title] nvarchar(max) NULL,
    [datechanged] datetime NOT NULL DEFAULT GETDATE()
);
GO

CREATE TABLE [dbo].[htblschedulerepeat] (
    [amount] int NULL,
    [day] int NULL,
    [dayofmonth] bit NULL,
    [enddate] datetime NULL,
    [ends] int NULL,
    [occurrences] int NULL,
    [repeatid] int NULL,
    [repeattype] int NULL,
    [scheduleid] int NULL,
    [weekdays] tinyint NULL
);
GO

CREATE TABLE [dbo].[htblscheduleteams] (
    [EditAllowed] nvarchar(max) NULL,
    [scheduleid] int NULL,
    [TeamID] int NULL
);
GO

CREATE TABLE [dbo].[htblscheduletypes] (
    [agentavailable] nvarchar(max) NULL,
    [color] nvarchar(max) NULL,
    [default] bit NULL,
    [name] nvarchar(max) NULL,
    [typeid] int NULL
);
GO

CREATE TABLE [dbo].[htblscheduletypesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [typeid] int NULL
);
GO

CREATE TABLE [dbo].[htblsetup] (
    [attfolderkeyhash] nvarchar(max) NULL,
    [attfolderpass] nvarchar(max) NULL,
    [disablenoteemails] bit NULL,
    [emailtickets] bit NULL,
    [showagentnotes] nvarchar(max) NULL,
    [usecustomfolder] bit NULL,
    [disablehelpdesk] bit NULL,
    [selectunrelated] bit NULL,
    [selectsamelocation] bit NULL,
    [kbenabled] bit NULL,
    [kbagentonly] bit NULL,
    [shortcuts] bit NULL,
    [autoticketlink] bit NULL,
    [defaultsourceid] int NULL,
    [showpriority] bit NULL,
    [maxkbarticles] int NOT NULL DEFAULT 10,
    [showkbembeddedimages] bit NOT NULL DEFAULT 0,
    [pasteventsdeletion] int NOT NULL DEFAULT 180
);
GO
-- The helpdesk's look and feel (configuration/HelpdeskLook; Application["hdlook"].Rows[0]: customheader).
CREATE TABLE [dbo].[htbllook] (
    [customheader] bit NOT NULL DEFAULT 0
);
GO

CREATE TABLE [dbo].[htblshortcuts] (
    [code] nvarchar(max) NULL,
    [effect] nvarchar(max) NULL,
    [key] nvarchar(max) NULL,
    [keyid] int NULL
);
GO

CREATE TABLE [dbo].[htblshortcutsLang] (
    [effect] nvarchar(max) NULL,
    [id] int NULL,
    [keyid] int NULL,
    [language] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblshownclientrelations] (
    [RelationTypeID] int NULL
);
GO

CREATE TABLE [dbo].[htblsla] (
    [enabled] bit NULL,
    [fromuserid] int NULL,
    [hours] int NULL,
    [initial] datetime NULL,
    [name] nvarchar(max) NULL,
    [resolved] datetime NULL,
    [slaid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [sortorder] int NULL
);
GO

CREATE TABLE [dbo].[htblslacompanies] (
    [company] nvarchar(max) NULL,
    [slaid] int NULL
);
GO

CREATE TABLE [dbo].[htblsladepartments] (
    [department] nvarchar(max) NULL,
    [slaid] int NULL
);
GO

CREATE TABLE [dbo].[htblslapriorities] (
    [priority] int NULL,
    [slaid] int NULL
);
GO

CREATE TABLE [dbo].[htblslasource] (
    [slaid] int NULL,
    [sourceid] int NULL
);
GO

CREATE TABLE [dbo].[htblslatickettypes] (
    [slaid] int NULL,
    [tickettypeid] int NULL
);
GO

CREATE TABLE [dbo].[htblslausers] (
    [slaid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblsource] (
    [description] nvarchar(max) NULL,
    [icon] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [sourceid] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[htblsourcelang] (
    [description] nvarchar(max) NULL,
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [sourceid] int NULL
);
GO

CREATE TABLE [dbo].[htblspecialrules] (
    [name] nvarchar(max) NULL,
    [ruleid] int NULL,
    [sortorder] int NULL
);
GO

CREATE TABLE [dbo].[htblspecialrulesactions] (
    [ruleid] int NULL,
    [type] nvarchar(max) NULL,
    [typeid] int NULL
);
GO

CREATE TABLE [dbo].[htblspecialrulesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [ruleid] int NULL
);
GO

CREATE TABLE [dbo].[htblteams] (
    [color] nvarchar(max) NULL,
    [img] nvarchar(max) NULL,
    [teamid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [teamname] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblteamsLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [teamid] int NULL,
    [teamname] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltemplatecategories] (
    [categoryid] int NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltemplates] (
    [categoryid] int NULL,
    [name] nvarchar(max) NULL,
    [templateid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [text] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltemplatesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [templateid] int NULL,
    [text] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblticket] (
    [accountid] int NULL,
    [agentassign] nvarchar(max) NULL,
    [agentid] int NULL,
    [agentinitiated] nvarchar(max) NULL,
    [alias] nvarchar(max) NULL,
    [aliasemail] nvarchar(max) NULL,
    [Amount] int NULL,
    [assetid] int NULL,
    [autoclose] nvarchar(max) NULL,
    [clientconcerning] nvarchar(max) NULL,
    [date] date NULL,
    [datenow] datetime NULL,
    [deadline] datetime NULL,
    [does] nvarchar(max) NULL,
    [duplicateid] int NULL,
    [email] nvarchar(max) NULL,
    [extradata] nvarchar(max) NULL,
    [flagged] bit NULL,
    [flaggeddate] datetime NULL,
    [fromuserid] int NULL,
    [histid] int NULL,
    [hours] int NULL,
    [ipaddress] nvarchar(max) NULL,
    [ispersonal] bit NULL,
    [lastuserreply] nvarchar(max) NULL,
    [notedate] datetime NULL,
    [nowdate] datetime NULL,
    [priority] int NULL,
    [replyaddress] nvarchar(max) NULL,
    [resolvecalc] int NULL,
    [slabusiness] nvarchar(max) NULL,
    [slainitial] datetime NULL,
    [slaname] nvarchar(max) NULL,
    [slaresolved] datetime NULL,
    [slatime] datetime NULL,
    [sourceid] int NULL,
    [spam] int NULL,
    [subject] nvarchar(max) NULL,
    [This] nvarchar(max) NULL,
    [ticket] nvarchar(max) NULL,
    [ticketid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ticketstateid] int NULL,
    [tickettypeid] int NULL,
    [tid] int NULL,
    [updated] datetime NULL,
    [userid] int NULL,
    [userid_lastnote] int NULL,
    [websitechange] int NULL
);
GO

CREATE TABLE [dbo].[htblticketasset] (
    [assetid] int NULL,
    [ticketid] int NULL,
    [tid] int NULL
);
GO

CREATE TABLE [dbo].[htblticketcustomfield] (
    [daorder] int NULL,
    [data] nvarchar(max) NULL,
    [fieldid] int NULL,
    [labeltext] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [sortorder] int NULL,
    [ticketcustomfieldid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ticketid] int NULL,
    [tickettypecustomfieldid] int NULL,
    [tickettypefieldid] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblticketmerges] (
    [newtid] int NULL,
    [oldtid] int NULL
);
GO

CREATE TABLE [dbo].[htblticketsfilter] (
    [comparator] nvarchar(max) NULL,
    [field] nvarchar(max) NULL,
    [filterid] int NULL,
    [filtervalue] nvarchar(max) NULL,
    [grouped] nvarchar(max) NULL,
    [operator] int NULL,
    [summaryid] int NULL,
    [tablefilter] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblticketssummaryfilter] (
    [filterid] int NULL,
    [filterorder] int NULL
);
GO

CREATE TABLE [dbo].[htblticketstates] (
    [color] nvarchar(max) NULL,
    [default] bit NULL,
    [description] nvarchar(max) NULL,
    [replacementid] int NULL,
    [sortorder] int NULL,
    [ispublic] bit NULL,
    [statename] nvarchar(max) NULL,
    [ticketstateid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [trackaswork] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htblticketstatesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [statename] nvarchar(max) NULL,
    [ticketstateid] int NULL
);
GO

CREATE TABLE [dbo].[htblticketsubscribers] (
    [agentid] int NULL,
    [comp] nvarchar(max) NULL,
    [subscriberid] int NULL,
    [ticketid] int NULL,
    [tid] int NULL,
    [type] int NULL
);
GO

CREATE TABLE [dbo].[htblticketteam] (
    [teamid] int NULL,
    [ticketid] int NULL
);
GO

CREATE TABLE [dbo].[htbltickettypecustomfield] (
    [agentonly] nvarchar(max) NULL,
    [fieldid] int NULL,
    [labeltext] nvarchar(max) NULL,
    [linked] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [orderindex] nvarchar(max) NULL,
    [requiredonclosing] nvarchar(max) NULL,
    [requiredoncreation] nvarchar(max) NULL,
    [tickettypecustomfieldid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [tickettypeid] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltickettypes] (
    [addccusers] nvarchar(max) NULL,
    [agentid] int NULL,
    [agenttype] bit NULL,
    [defaulttickettype] nvarchar(max) NULL,
    [enabled] bit NULL,
    [extraticketoptions] nvarchar(max) NULL,
    [icon] nvarchar(max) NULL,
    [ignoredefaultstate] nvarchar(max) NULL,
    [initialdescription] int NULL,
    [initialpriority] int NULL,
    [notetype] int NULL,
    [replacementid] int NULL,
    [tickettypeid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [timeworked] nvarchar(max) NULL,
    [total] int NULL,
    [typename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltickettypesLang] (
    [id] int NULL,
    [language] nvarchar(max) NULL,
    [tickettypeid] int NULL,
    [typename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[htbltickettypeteams] (
    [teamid] int NULL,
    [tickettypeid] int NULL
);
GO

CREATE TABLE [dbo].[htblticketuserrelation] (
    [date] date NULL,
    [fromuserid] int NULL,
    [lastuserreply] nvarchar(max) NULL,
    [ticketid] int NULL,
    [tid] int NULL,
    [type] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[htblusers] (
    -- userid first: WebUser finds the signed-in user by its row's first column (Rows[0][0] not empty).
    [userid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [address] nvarchar(max) NULL,
    [addressLock] bit NULL,
    [calendarview] int NULL DEFAULT 1,
    [City] nvarchar(max) NULL,
    [clientid] int NULL,
    [comp] nvarchar(max) NULL,
    [company] nvarchar(max) NULL,
    [companyLock] bit NULL,
    [department] nvarchar(max) NULL,
    [departmentLock] bit NULL,
    [description] nvarchar(max) NULL,
    [descriptionLock] bit NULL,
    [Displayname] nvarchar(max) NULL,
    [email] nvarchar(max) NULL,
    [emailLock] bit NULL,
    [fax] nvarchar(max) NULL,
    [faxLock] bit NULL,
    [firstdayofweek] int NULL DEFAULT 1,
    [img] nvarchar(max) NULL,
    [info] nvarchar(max) NULL,
    [language] int NULL DEFAULT 1,
    [metrocolor] nvarchar(50) NULL,
    [mobile] nvarchar(max) NULL,
    [mobileLock] bit NULL,
    [name] nvarchar(max) NULL,
    [nameLock] bit NULL,
    [NoMailAsUser] bit NULL,
    [number] int NULL,
    [page] nvarchar(max) NULL,
    [password] nvarchar(max) NULL,
    [roleid] int NULL,
    [Street] nvarchar(max) NULL,
    [telephone] nvarchar(max) NULL,
    [telephoneLock] bit NULL,
    [ticketssort] nvarchar(50) NULL,
    [uem] nvarchar(max) NULL,
    [upn] nvarchar(450) NULL,
    [userdomain] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [Zip] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[IntuneDevice_IntuneApplication] (
    [EXCEPT] nvarchar(max) NULL,
    [IntuneApplicationId] int NULL,
    [IntuneDeviceId] int NULL
);
GO

CREATE TABLE [dbo].[io_grouppermissions] (
    [featureid] int NULL,
    [groupid] int NULL,
    [state] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[io_groupusers] (
    [groupid] int NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[Lang] (
    [lang_email_teamtickets_long] nvarchar(max) NULL,
    [lang_email_teamtickets_short] nvarchar(max) NULL,
    [lang_id] int NULL
);
GO

CREATE TABLE [dbo].[Machines] (
    [CemVersion] nvarchar(max) NULL,
    [CODEVersion] nvarchar(max) NULL,
    [RalvoRixID] int NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[machinestatuses] (
    [CODEVersion] nvarchar(max) NULL,
    [RalvoRixID] int NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[msdb] (
    [BACKUP] nvarchar(max) NULL,
    [backup_set_id] int NULL,
    [COPY_ONLY] nvarchar(max) NULL,
    [DATABASE] nvarchar(max) NULL,
    [database_name] nvarchar(max) NULL,
    [DISK] nvarchar(max) NULL,
    [position] nvarchar(max) NULL,
    [sp_cursor] nvarchar(max) NULL,
    [TO] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[pepperVersionNo] (
    [pepperVersion] nvarchar(max) NULL,
    [placeHolderNo] int NULL
);
GO

CREATE TABLE [dbo].[PerformanceCounterGroup] (
    [EntityTypeID] int NULL,
    [OwnerEntityBaseID] int NULL,
    [PerfCounterGroupId] int NULL
);
GO

CREATE TABLE [dbo].[PerformanceCounters_Scan] (
    [assetID] int NULL,
    [scanDateTime] datetime2 NULL
);
GO

CREATE TABLE [dbo].[PerformanceCounterTarget] (
    [PerfCounterGroupId] int NULL,
    [PerfCounterTargetId] int NULL,
    [RESOURCETYPE_ID] int NULL
);
GO

CREATE TABLE [dbo].[Permission] (
    [Id] int NULL,
    [ITEM_ID] int NULL,
    [Name] nvarchar(max) NULL,
    [OBJECT_TYPE] int NULL,
    [ROLE_ID] int NULL,
    [USER_ID] int NULL
);
GO

CREATE TABLE [dbo].[PowershellColumnDefinition] (
    [ID] int NULL,
    [PowershellColumnName] nvarchar(max) NULL,
    [PowershellDefinitionID] int NULL,
    [SQLColumnName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[PrinterAsset] (
    [PrinterDriverID] int NULL
);
GO

CREATE TABLE [dbo].[PrinterDriver] (
    [id] int NULL,
    [PrinterDriverID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Timestamp] datetime NULL
);
GO

CREATE TABLE [dbo].[PrinterDriverUni] (
    [id] int NULL,
    [Manufacturer] nvarchar(max) NULL,
    [name] nvarchar(max) NULL,
    [Provider] nvarchar(max) NULL,
    [SupportedPlatform] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[Privacy] (
    [AllowMetrics] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL,
    [WebServer] int NULL
);
GO

CREATE TABLE [dbo].[RemoteConfig] (
    [Category] nvarchar(max) NULL,
    [ConfigID] int NULL,
    [ConfigurationKey] nvarchar(max) NULL,
    [ConfigurationValue] nvarchar(max) NULL,
    [Environment] nvarchar(max) NULL,
    [LastChanged] datetime NULL
);
GO

CREATE TABLE [dbo].[RemoteConfiguration] (
    [Category] int NULL,
    [ConfigID] int NULL,
    [ConfigurationKey] nvarchar(max) NULL,
    [ConfigurationValue] nvarchar(max) NULL,
    [Environment] int NULL,
    [LastChanged] datetime NULL
);
GO

CREATE TABLE [dbo].[Report] (
    [ReportID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Xml] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[reports] (
    [REPORT_ID] int NULL
);
GO

CREATE TABLE [dbo].[ResourceGroups] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[scanning_domain] (
    [Domainname] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[scanning_scantarget] (
    [credid] int NULL,
    [regionid] int NULL,
    [scanprofileScanTargetType] int NULL,
    [scantarget] nvarchar(max) NULL,
    [scantargetid] int NULL,
    [scheduleid] int NULL,
    [UniqueInformation] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[ScanningTargets] (
    [AdditionalData] nvarchar(max) NULL,
    [Assets] nvarchar(max) NULL,
    [DateAdded] datetime NULL,
    [Description] nvarchar(max) NULL,
    [Id] int NULL,
    [IsActive] nvarchar(max) NULL,
    [LatestScan] nvarchar(max) NULL,
    [LatestScanTime] datetime NULL,
    [N] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [RequiresUpdate] datetime NULL,
    [ScanServer] nvarchar(max) NULL,
    [ScanServerId] int NULL,
    [TenantId] int NULL,
    [Type] nvarchar(max) NULL,
    [VMManagersScheduleId] int NULL
);
GO

CREATE TABLE [dbo].[SccmAsset] (
    [Name] nvarchar(max) NULL,
    [SccmSiteId] int NULL
);
GO

CREATE TABLE [dbo].[settings_servicedesk] (
    [assigned_admin_id] int NULL,
    [replyclosedticket] nvarchar(max) NULL,
    [requester_admin_id] int NULL,
    [timestamp_deleted] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[SolutionWorkflow] (
    [ID] int NULL,
    [SolutionID] int NULL
);
GO

CREATE TABLE [dbo].[SolutionWorkflowRoleRelation] (
    [PermissionRoleID] int NULL,
    [SolutionWorkflowID] int NULL,
    [UserRoleID] int NULL,
    [WorkflowUserID] int NULL
);
GO

CREATE TABLE [dbo].[SystemInitialNetworkInterface] (
    [ScanServer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[SystemPackageLog] (
    [AssetID] int NULL,
    [PackageScheduleID] int NULL,
    [PackageScheduleSequenceID] int NULL
);
GO

CREATE TABLE [dbo].[SystemPackageSchedule] (
    [Cyclic] nvarchar(max) NULL,
    [PackageScheduleID] int NULL,
    [Reboot] nvarchar(max) NULL,
    [ScanServer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[SystemPackageScheduleSequence] (
    [PackageScheduleID] int NULL,
    [Status] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[task_rule] (
    [AllDay] bit NULL,
    [DeadlineOffsetDuration] nvarchar(max) NULL,
    [DeadlineOffsetStart] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [ShowToTeam] nvarchar(max) NULL,
    [TaskRuleId] int NULL,
    [TaskTypeColor] nvarchar(max) NULL,
    [TaskTypeName] nvarchar(max) NULL,
    [Title] nvarchar(max) NULL,
    [TypeId] int NULL
);
GO

CREATE TABLE [dbo].[task_rule_agent] (
    [Active] bit NULL,
    [AgentId] int NULL,
    [IsDefault] bit NULL,
    [TaskRuleId] int NULL
);
GO

CREATE TABLE [dbo].[task_rule_team] (
    [Active] bit NULL,
    [departmentid] int NULL,
    [IsDefault] bit NULL,
    [TaskRuleId] int NULL
);
GO

CREATE TABLE [dbo].[TassetMac] (
    [AssetId] int NULL,
    [MAC] nvarchar(max) NULL,
    [PEN] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tAssets] (
    [Active] bit NULL,
    [assetgroupid] int NULL,
    [Scanned] int NULL,
    [State] int NULL
);
GO

CREATE TABLE [dbo].[tblADComputers] (
    [AdcomputerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ADObjectID] int NULL,
    [AssetID] int NULL,
    [IsEnabled] bit NULL
);
GO

CREATE TABLE [dbo].[tblADGroups] (
    [AdGroupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ADObjectID] int NULL,
    [ADUserID] int NULL,
    [AssetID] int NULL,
    [Description] nvarchar(max) NULL,
    [name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblADMembership] (
    [AdMembership] nvarchar(max) NULL,
    [AdMembershipId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ChildAdObjectID] int NULL,
    [groupname] nvarchar(max) NULL,
    [ParentAdObjectID] int NULL
);
GO

CREATE TABLE [dbo].[tblADObjects] (
    [ADObjectID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastScanned] datetime2 NULL,
    [sAMAccountName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblADusers] (
    [ADObjectID] int NULL,
    [ADUserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [City] nvarchar(max) NULL,
    [Company] nvarchar(max) NULL,
    [Country] nvarchar(max) NULL,
    [Department] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Displayname] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [Fax] nvarchar(max) NULL,
    [Lastchanged] datetime NULL,
    [ManagerADObjectId] int NULL,
    [Mobile] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [OU] nvarchar(max) NULL,
    [Picture] nvarchar(max) NULL,
    [Street] nvarchar(max) NULL,
    [Telephone] nvarchar(max) NULL,
    [UPN] nvarchar(450) NULL,
    [Userdomain] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [whenChanged] datetime NULL,
    [whenCreated] datetime NULL,
    [Zip] nvarchar(max) NULL,
    -- The user page's tabs (the fields of the cloud sync's AdUser; AD's extensionAttribute1..15).
    [Title] nvarchar(max) NULL,
    [Firstname] nvarchar(max) NULL,
    [Lastname] nvarchar(max) NULL,
    [Initials] nvarchar(max) NULL,
    [Office] nvarchar(max) NULL,
    [State] nvarchar(max) NULL,
    [PostOfficeBox] nvarchar(max) NULL,
    [HomePhone] nvarchar(max) NULL,
    [Pager] nvarchar(max) NULL,
    [IpPhone] nvarchar(max) NULL,
    [HomePage] nvarchar(max) NULL,
    [Division] nvarchar(max) NULL,
    [EmployeeID] nvarchar(max) NULL,
    [EmployeeNumber] nvarchar(max) NULL,
    [EmployeeType] nvarchar(max) NULL,
    [Info] nvarchar(max) NULL,
    [IsEnabled] bit NULL,
    [ExpirationDate] datetime NULL,
    [LockoutDate] datetime NULL,
    [LastLogon] datetime NULL,
    [PasswordLastSet] datetime NULL,
    [PasswordChangeableDate] datetime NULL,
    [PasswordExpirationDate] datetime NULL,
    [PasswordRequired] bit NULL,
    [PasswordNeverExpires] bit NULL,
    [UserCannotChangePassword] bit NULL,
    [ExtensionAttribute1] nvarchar(max) NULL,
    [ExtensionAttribute2] nvarchar(max) NULL,
    [ExtensionAttribute3] nvarchar(max) NULL,
    [ExtensionAttribute4] nvarchar(max) NULL,
    [ExtensionAttribute5] nvarchar(max) NULL,
    [ExtensionAttribute6] nvarchar(max) NULL,
    [ExtensionAttribute7] nvarchar(max) NULL,
    [ExtensionAttribute8] nvarchar(max) NULL,
    [ExtensionAttribute9] nvarchar(max) NULL,
    [ExtensionAttribute10] nvarchar(max) NULL,
    [ExtensionAttribute11] nvarchar(max) NULL,
    [ExtensionAttribute12] nvarchar(max) NULL,
    [ExtensionAttribute13] nvarchar(max) NULL,
    [ExtensionAttribute14] nvarchar(max) NULL,
    [ExtensionAttribute15] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAirWatchApplication] (
    [AirWatchApplicationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AirWatchDeviceId] int NULL,
    [ApplicationIdentifier] nvarchar(max) NULL,
    [BuildVersion] nvarchar(max) NULL,
    [IsManaged] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

-- The AirWatch save's device columns (its DL map stores the whole scanned device).
CREATE TABLE [dbo].[tblAirWatchDevice] (
    [AirWatchDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetId] int NULL,
    [DeviceId] int NULL,
    [OrganizationGroupId] int NULL,
    [UserId] int NULL,
    [AirWatchOrganizationGroupId] int NULL,
    [AirWatchUserId] int NULL,
    [Uuid] nvarchar(max) NULL,
    [Udid] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [MacAddress] nvarchar(max) NULL,
    [Imei] nvarchar(max) NULL,
    [AssetNumber] nvarchar(max) NULL,
    [DeviceFriendlyName] nvarchar(max) NULL,
    [LocationGroupName] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    [UserEmailAddress] nvarchar(max) NULL,
    [Ownership] nvarchar(max) NULL,
    [Platform] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [OsVersion] nvarchar(max) NULL,
    [PhoneNumber] nvarchar(max) NULL,
    [EnrollmentStatus] nvarchar(max) NULL,
    [ComplianceStatus] nvarchar(max) NULL,
    [CompromisedStatus] nvarchar(max) NULL,
    [LastSeen] datetime NULL,
    [LastEnrolledOn] datetime NULL,
    [LastChanged] datetime NULL
);
GO

CREATE TABLE [dbo].[tblAirWatchOrganizationGroup] (
    [Admins] nvarchar(max) NULL,
    [AirWatchOrganizationGroupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AirWatchOrganizationGroupKey] nvarchar(max) NULL,
    [Country] nvarchar(max) NULL,
    [CreatedOn] nvarchar(max) NULL,
    [Devices] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LgLevel] nvarchar(max) NULL,
    [Locale] nvarchar(max) NULL,
    [LocationGroupType] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [OrganizationGroupId] int NULL,
    [Users] nvarchar(max) NULL,
    [Uuid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAirWatchUser] (
    [AirWatchOrganizationGroupId] int NULL,
    [AirWatchOrganizationGroupKey] nvarchar(max) NULL,
    [AirWatchUserId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AirWatchUserKey] nvarchar(max) NULL,
    [ContactNumber] nvarchar(max) NULL,
    [CustomAttribute1] nvarchar(max) NULL,
    [CustomAttribute2] nvarchar(max) NULL,
    [CustomAttribute3] nvarchar(max) NULL,
    [CustomAttribute4] nvarchar(max) NULL,
    [CustomAttribute5] nvarchar(max) NULL,
    [DeviceStagingEnabled] nvarchar(max) NULL,
    [Email] nvarchar(max) NULL,
    [EmailUserName] nvarchar(max) NULL,
    [EnrolledDevicesCount] nvarchar(max) NULL,
    [ExternalId] int NULL,
    [FirstName] nvarchar(max) NULL,
    [Group] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LastName] nvarchar(max) NULL,
    [MessageType] nvarchar(max) NULL,
    [MobileNumber] nvarchar(max) NULL,
    [SecurityType] nvarchar(max) NULL,
    [StagingMode] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL,
    [Uuid] nvarchar(max) NULL,
    [AirWatchId] int NULL,
    [OrganizationGroupId] int NULL,
    [OrganizationGroupUuid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAntivirus] (
    [AntivirusId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetID] int NULL,
    [DisplayName] nvarchar(max) NULL,
    [LastChanged] datetime NULL,
    [onAccessScanningEnabled] bit NULL,
    [productUpToDate] datetime2 NULL
);
GO

CREATE TABLE [dbo].[tblAsset] (
    [AssetId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetName] nvarchar(max) NULL,
    [AssetType] int NULL,
    [AssetUnique] nvarchar(max) NULL,
    [IPAddress] nvarchar(max) NULL,
    [MAC] nvarchar(max) NULL,
    [ManagedBy] nvarchar(max) NULL,
    [ManagedByTime] datetime NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetComment] (
    [assetid] int NULL,
    [comment] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetDocs] (
    [AssetID] int NULL,
    [comp] nvarchar(max) NULL,
    -- The document the asset actions page's adddoc stores (LS.WS.AssetActions).
    [DocID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DocName] nvarchar(255) NULL,
    [FileName] nvarchar(255) NULL,
    [DocData] varbinary(max) NULL,
    [AddedBy] nvarchar(255) NULL,
    [Added] datetime NULL
);
GO

CREATE TABLE [dbo].[tblAssetGroupLink] (
    [AssetGroupID] int NULL,
    [AssetGroupLinkID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetID] int NULL
);
GO

CREATE TABLE [dbo].[tblAssetGroups] (
    [AssetGroup] nvarchar(450) NULL,
    [AssetGroupID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetGroupName] nvarchar(max) NULL,
    [Builtin] bit NULL,
    [Dynamic] bit NULL,
    [DynamicAssetGroup] bit NULL
);
GO

CREATE TABLE [dbo].[tblAssetMacAddress] (
    [AssetID] int NULL,
    [Mac] nvarchar(max) NULL,
    [MacID] int NULL
);
GO

CREATE TABLE [dbo].[tblAssetMacAddresses] (
    [assetid] int NULL,
    [id] int NULL,
    [macaddress] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetRecognition] (
    [AssetID] int NULL,
    [Brand] nvarchar(max) NULL,
    [BrandId] int NULL,
    [BrandMetadata] nvarchar(max) NULL,
    [FwCpe] nvarchar(max) NULL,
    [HwCpe] nvarchar(max) NULL,
    [Id] int NULL,
    [MacVendor] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [ModelId] int NULL,
    [ModelMetadata] nvarchar(max) NULL,
    [OsBuild] nvarchar(max) NULL,
    [OsCpe] nvarchar(max) NULL,
    [OsId] int NULL,
    [OsMetadata] nvarchar(max) NULL,
    [OsName] nvarchar(max) NULL,
    [OsVersion] nvarchar(max) NULL,
    [Rank] nvarchar(max) NULL,
    [RecognitionInfoId] int NULL,
    [RecogType] nvarchar(max) NULL,
    [Serial] nvarchar(max) NULL,
    [TypeGroupName] nvarchar(max) NULL,
    [TypeName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetRelations] (
    [AssetID] int NULL,
    [ChildAssetID] int NULL,
    [Comments] nvarchar(max) NULL,
    [comp] nvarchar(max) NULL,
    [ParentAssetID] int NULL,
    [posX] nvarchar(max) NULL,
    [posY] nvarchar(max) NULL,
    [RelationID] int NULL,
    [Type] int NULL
);
GO

CREATE TABLE [dbo].[tblAssets] (
    [AssetGroupLinkID] int NULL,
    [AssetID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetName] nvarchar(max) NULL,
    [AssetNameLock] bit NULL,
    [Assettype] int NULL,
    [AssetTypeLock] bit NULL,
    [AssetUnique] nvarchar(450) NULL,
    [BriviVelVersion] nvarchar(100) NULL,
    [Computername] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [DescriptionLock] bit NULL,
    [Domain] nvarchar(max) NULL,
    [Firstseen] datetime NULL,
    [FQDN] nvarchar(max) NULL,
    [HostTypeId] int NULL,
    [IDMethod] int NULL,
    [ids] nvarchar(max) NULL,
    [IPAddress] nvarchar(max) NULL,
    [IPNumeric] bigint NULL,
    [LastActiveScan] datetime NULL,
    [lastangenttime] datetime NULL,
    [LastBriviVel] datetime NULL,
    [LastDalteLor] datetime NULL,
    [LastIPScan] datetime NULL,
    [LastSaved] datetime NULL,
    [LastScheduled] datetime NULL,
    [Lastseen] datetime NULL,
    [Lasttried] datetime NULL,
    [Lasttriggered] datetime NULL,
    [lastWorkgroupScan] datetime NULL,
    [LocationID] int NULL,
    [Mac] nvarchar(max) NULL,
    [Memory] int NULL,
    [NetworkDevice] bit NULL,
    [new] nvarchar(max) NULL,
    [NLevel] int NULL,
    [NrProcessors] int NULL,
    [OScode] nvarchar(100) NULL,
    [ParentAssetID] int NULL,
    [Processor] nvarchar(max) NULL,
    [Scanserver] int NULL,
    [ServerVersion] nvarchar(max) NULL,
    [ServiceVersion] nvarchar(max) NULL,
    [SiteID] int NULL,
    [SP] int NULL,
    [state] nvarchar(max) NULL,
    [Uptime] bigint NULL,
    [Userdomain] nvarchar(max) NULL,
    [userid] int NULL,
    [Username] nvarchar(max) NULL,
    [DNSName] nvarchar(max) NULL,
    [sshserver] nvarchar(max) NULL,
    [LastseenCredentials] datetime NULL,
    [LasttriedCredentials] datetime NULL,
    [LasttriggeredCredentials] datetime NULL,
    [lastSccmScan] datetime NULL,
    [lastlspush] datetime NULL,
    [LastPerformanceScan] datetime NULL,
    [LastAssetRadarScan] datetime NULL,
    [LastDalteLorDirect] datetime NULL,
    [LastDalteLorThroughRelay] datetime NULL,
    [LastLsFallBack] datetime NULL,
    [DalteLorVersionDirect] nvarchar(100) NULL,
    [DalteLorVersionThroughRelay] nvarchar(100) NULL
);
GO

CREATE TABLE [dbo].[tblAssetScanningFailed] (
    [AssetID] int NULL
);
GO

CREATE TABLE [dbo].[tblAssetsProp] (
    [assetid] int NULL,
    [Scanned] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetTargets] (
    [AssetID] int NULL,
    [ThisServer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAssetUserRelations] (
    [AssetID] int NULL,
    [Comments] nvarchar(max) NULL,
    [comp] nvarchar(max) NULL,
    [RelationID] int NULL,
    [StartDate] datetime NULL,
    [Type] int NULL,
    [usercomments] nvarchar(max) NULL,
    [Userdomain] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAutorun] (
    [AssetID] int NULL,
    [AutorunID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AutorunLocationId] int NULL,
    [AutorunUnionId] int NULL,
    [Command] nvarchar(max) NULL,
    [CommandName] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Location] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSAmi] (
    [AWSAmiId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ImageId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSContainer] (
    [AssetId] int NULL,
    [AWSContainerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Region] nvarchar(max) NULL,
    [RegionCode] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [VpcId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSElasticGpu] (
    [AWSElasticGpuId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AWSInstanceId] int NULL,
    [ElasticGpuId] int NULL,
    [State] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSHost] (
    [AwsHostId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HostId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSInstance] (
    [Architecture] nvarchar(max) NULL,
    [AssetId] int NULL,
    [AvailabilityZone] nvarchar(max) NULL,
    [AWSContainerId] int NULL,
    [AWSHostId] int NULL,
    [AWSInstanceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AWSSubnetId] int NULL,
    [CoreCount] int NULL,
    [CpuCredits] nvarchar(max) NULL,
    [Environment] nvarchar(max) NULL,
    [GroupName] nvarchar(max) NULL,
    [Hypervisor] nvarchar(max) NULL,
    [ImageId] int NULL,
    [InstanceId] int NULL,
    [InstanceProfileARN] nvarchar(max) NULL,
    [InstanceProfileId] int NULL,
    [InstanceType] nvarchar(max) NULL,
    [Kernel] nvarchar(max) NULL,
    [KeyPairName] nvarchar(max) NULL,
    [LastChanged] datetime NULL,
    [LifeCycle] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Platform] nvarchar(max) NULL,
    [PublicDNSName] nvarchar(max) NULL,
    [PublicIPAddress] nvarchar(max) NULL,
    [Region] nvarchar(max) NULL,
    [RegionCode] nvarchar(max) NULL,
    [RootDeviceName] nvarchar(max) NULL,
    [RootDeviceType] nvarchar(max) NULL,
    [State] nvarchar(max) NULL,
    [ThreadsPerCore] int NULL,
    [VirtualizationType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSInstanceSecurityGroup] (
    [AWSInstanceId] int NULL,
    [AWSInstanceSecurityGroupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblAWSIpAddress] (
    [AWSIpAddressId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AWSNetworkInterfaceId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSNetworkInterface] (
    [AttachTime] datetime NULL,
    [AWSInstanceId] int NULL,
    [AWSNetworkInterfaceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DeleteOnTermination] bit NULL,
    [LastChanged] datetime NULL,
    [MacAddress] nvarchar(max) NULL,
    [NetworkInterfaceId] int NULL,
    [OwnerId] int NULL,
    [PrivateDnsName] nvarchar(max) NULL,
    [PrivateIpAddress] nvarchar(max) NULL,
    [SourceDestCheck] bit NULL,
    [Status] nvarchar(max) NULL,
    [SubnetId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSProductCode] (
    [AWSInstanceId] int NULL,
    [AWSProductCodeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProductCodeId] int NULL,
    [ProductCodeType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSSecurityGroup] (
    [AWSContainerId] int NULL,
    [AWSSecurityGroupId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [GroupID] int NULL,
    [LastChanged] datetime NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSSecurityGroupPermission] (
    [AWSSecurityGroupId] int NULL,
    [AWSSecurityGroupPermissionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblAWSSecurityGroupPermissionIpRange] (
    [AWSSecurityGroupPermissionId] int NULL,
    [AWSSecurityGroupPermissionIpRangeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblAWSSubnet] (
    [AvailabilityZone] nvarchar(max) NULL,
    [AWSContainerId] int NULL,
    [AWSSubnetId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SubnetId] int NULL
);
GO

CREATE TABLE [dbo].[tblAWSSubnetIpv6CidrBlock] (
    [AWSSubnetId] int NULL,
    [AWSSubnetIpv6CidrBlockId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ipv6CidrBlock] nvarchar(max) NULL,
    [LastChanged] datetime NULL,
    [State] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSTag] (
    [AWSInstanceId] int NULL,
    [AWSTagId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Key] nvarchar(max) NULL,
    [LastChanged] datetime NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAWSVolume] (
    [AWSInstanceId] int NULL,
    [AWSVolumeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Encrypted] bit NULL,
    [LastChanged] datetime NULL,
    [Size] bigint NULL,
    [VolumeId] int NULL,
    [VolumeType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAzureDisk] (
    [AzureResourceGroupId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureIpConfiguration] (
    [AzureId] int NULL,
    [AzureNetworkInterfaceId] int NULL,
    [Id] int NULL,
    [IsPrimary] bit NULL,
    [PublicIpAddress] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAzureNetwork] (
    [AzureResourceGroupId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureNetworkInterface] (
    [AzureNetworkSecurityGroupId] int NULL,
    [AzureResourceGroupId] int NULL,
    [AzureVirtualMachineId] int NULL,
    [Id] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAzureNetworkSecurityGroup] (
    [AzureResourceGroupId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureResourceGroup] (
    [AssetId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureSecurityRule] (
    [AzureNetworkSecurityGroupId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureSubnet] (
    [AzureNetworkId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureSubnetIpConfiguration] (
    [AzureId] int NULL,
    [AzureSubnetId] int NULL,
    [AzureSubnetIpConfigurationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Fqdn] nvarchar(max) NULL,
    [HasAssignedLoadBalancer] nvarchar(max) NULL,
    [Id] int NULL,
    [IdleTimeoutInMinutes] nvarchar(max) NULL,
    [IsPrimary] nvarchar(max) NULL,
    [LeafDomainLabel] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PrivateIpAddress] nvarchar(max) NULL,
    [PrivateIpAddressVersion] nvarchar(max) NULL,
    [PrivateIpAlLocationMethod] nvarchar(max) NULL,
    [ProvisioningState] nvarchar(max) NULL,
    [PublicIpAddress] nvarchar(max) NULL,
    [PublicIpAddressVersion] nvarchar(max) NULL,
    [PublicIpAlLocationMethod] nvarchar(max) NULL,
    [ReverseFqdn] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblAzureVirtualMachine] (
    [AssetId] int NULL,
    [AzureResourceGroupId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureVirtualMachineDataDisk] (
    [AzureVirtualMachineId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblAzureVirtualMachineExtension] (
    [AzureVirtualMachineId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblBaseBoard] (
    [AssetID] int NULL,
    [Win32_BaseBoardid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblBattery] (
    [AssetID] int NULL,
    [Availability] nvarchar(max) NULL,
    [BatteryStatus] nvarchar(max) NULL,
    [ChemisTry] nvarchar(max) NULL,
    [DesignCapacity] nvarchar(max) NULL,
    [DeviceId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PowerManagementCapabilities] nvarchar(max) NULL,
    [PowerManagementSupported] nvarchar(max) NULL,
    [SmartBatteryVersion] nvarchar(max) NULL,
    [Win32_Batteryid] nvarchar(max) NULL,
    [Win32Batteryid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblBIOS] (
    [AssetID] int NULL,
    [BiosCharacteristic] nvarchar(max) NULL,
    [BiosId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Caption] nvarchar(max) NULL,
    [CurrentLanguage] nvarchar(max) NULL,
    [InstallableLanguage] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [PrimaryBios] nvarchar(max) NULL,
    [ReleaseDate] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SmbiosBiosVersion] nvarchar(max) NULL,
    [SmbiosMajorVersion] nvarchar(max) NULL,
    [SmbiosMinorVersion] nvarchar(max) NULL,
    [SmbiosPresent] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Win32_BIOSid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblBitLockerRecoveryKey] (
    [AdObjectId] int NULL,
    [RecoveryKeyId] int NULL
);
GO

CREATE TABLE [dbo].[tblBootConfiguration] (
    [AssetID] int NULL,
    [BootConfigurationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BootConfigurationUnionId] int NULL,
    [BootDirectory] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigurationPath] nvarchar(max) NULL,
    [Hash] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [ScratchDirectory] nvarchar(max) NULL,
    [TempDirectory] nvarchar(max) NULL,
    [Win32_BootConfigurationid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblBus] (
    [AssetID] int NULL,
    [BusId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [BusNum] nvarchar(max) NULL,
    [BusType] nvarchar(max) NULL,
    [DeviceId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Win32_Busid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCalendarAgents] (
    [AgentId] int NULL,
    [Confirmed] nvarchar(max) NULL,
    [TaskId] int NULL
);
GO

CREATE TABLE [dbo].[tblCalendarBookings] (
    [AllDay] bit NULL,
    [Date] date NULL,
    [Description] nvarchar(max) NULL,
    [EndDate] datetime NULL,
    [Finished] nvarchar(max) NULL,
    [Id] int NULL,
    [ShowToTeam] nvarchar(max) NULL,
    [Subject] nvarchar(max) NULL,
    [TaskTypeId] int NULL,
    [ticket] nvarchar(max) NULL,
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[tblCalendarTeams] (
    [Confirmed] nvarchar(max) NULL,
    [TaskId] int NULL,
    [TeamId] int NULL
);
GO

CREATE TABLE [dbo].[tblCatalogBrand] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblCatalogModel] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblCatalogOs] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblCDROMDrive] (
    [AssetID] int NULL,
    [Win32_CDROMDriveid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCertificateKeyUsages] (
    [CertificateID] int NULL,
    [KeyUsageID] int NULL
);
GO

CREATE TABLE [dbo].[tblCertificateLocations] (
    [AssetID] int NULL,
    [CertificateID] int NULL,
    [CertificateKeyUsages] nvarchar(max) NULL,
    [CertificateLocationID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DnsNameList] nvarchar(max) NULL,
    [ExpirationDate] nvarchar(max) NULL,
    [FriendlyName] nvarchar(max) NULL,
    [HasPrivateKey] nvarchar(max) NULL,
    [IsArchived] nvarchar(max) NULL,
    [Issuer] nvarchar(max) NULL,
    [IssuerName] nvarchar(max) NULL,
    [Serial] nvarchar(max) NULL,
    [SignatureAlgorithm] nvarchar(max) NULL,
    [StartDate] nvarchar(max) NULL,
    [Store] nvarchar(max) NULL,
    [Subject] nvarchar(max) NULL,
    [SubjectAlternativeName] nvarchar(max) NULL,
    [SubjectName] nvarchar(max) NULL,
    [Template] nvarchar(max) NULL,
    [Thumbprint] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblChangeTracking] (
    [ChildCollectionId] int NULL,
    [CloudId] nvarchar(128) NULL,
    [Context] nvarchar(128) NULL,
    [Id] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [LastUpdated] datetime NULL,
    [OperationId] nvarchar(128) NULL,
    [RootEntityId] int NULL,
    [RootId] nvarchar(256) NULL,
    [SendNow] int NULL,
    [FirstUpdated] datetime NULL,
    [LastSent] datetime NULL
);
GO

CREATE TABLE [dbo].[tblChromeOs] (
    [AssetId] int NULL,
    [ChromeOsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblChromeOsActiveTimeRange] (
    [ChromeOsActiveTimeRangeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ChromeOsId] int NULL
);
GO

CREATE TABLE [dbo].[tblChromeOsRecentUser] (
    [ChromeOsId] int NULL,
    [ChromeOsRecentUserId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblChromeOsTpm] (
    [ChromeOsId] int NULL,
    [ChromeOsTpmId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblChromeOsVolume] (
    [ChromeOsId] int NULL,
    [ChromeOsVolumeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblCitrixAppliance] (
    [ApplianceId] int NULL,
    [Description] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixGuest] (
    [ApplianceId] int NULL,
    [AssetID] int NULL,
    [GuestId] int NULL,
    [HostId] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixGuestExtraInfo] (
    [CitrixGuestExtraInfoTypeName] nvarchar(max) NULL,
    [GuestID] int NULL,
    [InfoId] int NULL,
    [Key] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixGuestExtraInfoTypes] (
    [ExtraInfoTypeIcon16] nvarchar(max) NULL,
    [InfoTypeId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixGuestVirtualInterface] (
    [CurrentlyAttached] bit NULL,
    [Device] nvarchar(max) NULL,
    [Gateway] nvarchar(max) NULL,
    [GuestId] int NULL,
    [GuestVirtualInterfaceId] int NULL,
    [InterfaceId] int NULL,
    [LockingMode] nvarchar(max) NULL,
    [Mac] nvarchar(max) NULL,
    [MacAutoGenerated] bit NULL,
    [Mtu] bigint NULL,
    [QosAlgorithms] nvarchar(max) NULL,
    [QosAlgorithmType] nvarchar(max) NULL,
    [StatusCode] bigint NULL,
    [StatusDetails] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHost] (
    [AssetID] int NULL,
    [HostId] int NULL,
    [IsMaster] bit NULL,
    [Name] nvarchar(max) NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostCrashDump] (
    [CrashTimestamp] nvarchar(max) NULL,
    [DumpId] int NULL,
    [HostId] int NULL,
    [Size] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostExtraInfo] (
    [HostId] int NULL,
    [InfoId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostExtraInfoTypes] (
    [ExtraInfoTypeIcon16] nvarchar(max) NULL,
    [InfoTypeId] int NULL,
    [Name] nvarchar(100) NULL,
    [IsDictionary] bit NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostPatch] (
    [Applied] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [HostId] int NULL,
    [Name] nvarchar(max) NULL,
    [PatchId] int NULL,
    [Size] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostPhysicalCpu] (
    [CpuId] int NULL,
    [Family] nvarchar(max) NULL,
    [Features] nvarchar(max) NULL,
    [Flags] nvarchar(max) NULL,
    [HostId] int NULL,
    [Model] nvarchar(max) NULL,
    [ModelName] nvarchar(max) NULL,
    [NumberOfCpus] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [Stepping] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixHostPhysicalInterface] (
    [HostId] int NULL,
    [HostPhysicalInterfaceId] int NULL,
    [InterfaceId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixNetwork] (
    [Name] nvarchar(max) NULL,
    [NetworkId] int NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixNetworkPhysicalInterface] (
    [NetworkId] int NULL,
    [NetworkPhysicalInterfaceId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixNetworkVirtualInterface] (
    [CitrixNetworkId] int NULL,
    [CitrixNetworkKey] nvarchar(max) NULL,
    [CitrixNetworkVirtualInterfaceKey] nvarchar(max) NULL,
    [CitrixVirtualInterfaceId] int NULL,
    [CitrixVirtualInterfaceKey] nvarchar(max) NULL,
    [NetworkId] int NULL,
    [NetworkVirtualInterfaceId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPci] (
    [HostId] int NULL,
    [PciId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPhysicalBlockDevice] (
    [CurrentlyAttached] bit NULL,
    [DeviceId] int NULL,
    [Location] nvarchar(max) NULL,
    [StorageId] int NULL,
    [Type] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPhysicalInterface] (
    [AssetId] int NULL,
    [InterfaceId] int NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPool] (
    [AssetID] int NULL,
    [Name] nvarchar(max) NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPoolOtherConfiguration] (
    [ConfigId] int NULL,
    [IsCustomField] nvarchar(max) NULL,
    [Key] nvarchar(max) NULL,
    [PoolId] int NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPoolPatch] (
    [AfterApplyGuidance] nvarchar(max) NULL,
    [Applied] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PatchId] int NULL,
    [PoolId] int NULL,
    [Size] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixPoolRestriction] (
    [Key] nvarchar(max) NULL,
    [PoolId] int NULL,
    [RestrictionId] int NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCitrixStorage] (
    [Clustered] bit NULL,
    [ContentType] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [HostId] int NULL,
    [IsToolsStorage] bit NULL,
    [LocalCache] bit NULL,
    [Name] nvarchar(max) NULL,
    [PhysicalSize] bigint NULL,
    [PhysicalUtilization] bigint NULL,
    [Shared] bit NULL,
    [StorageId] int NULL,
    [Tags] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [VirtualAllocation] bigint NULL
);
GO

CREATE TABLE [dbo].[tblCitrixTemplate] (
    [Name] nvarchar(max) NULL,
    [PoolId] int NULL,
    [TemplateId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixUser] (
    [PoolId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixVirtualBlockDevice] (
    [DeviceId] int NULL,
    [GuestId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixVirtualDiskImage] (
    [AllowCaching] bit NULL,
    [Description] nvarchar(max) NULL,
    [DiskImageId] int NULL,
    [IsASnapshot] bit NULL,
    [Location] nvarchar(max) NULL,
    [Managed] bit NULL,
    [MetadataLatest] bit NULL,
    [Missing] bit NULL,
    [Name] nvarchar(max) NULL,
    [OnBoot] nvarchar(max) NULL,
    [PhysicalUtilisation] bigint NULL,
    [ReadOnly] bit NULL,
    [Sharable] bit NULL,
    [StorageId] int NULL,
    [StorageLock] bit NULL,
    [Tags] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [VirtualSize] bigint NULL
);
GO

CREATE TABLE [dbo].[tblCitrixVirtualInterface] (
    [InterfaceId] int NULL,
    [PoolId] int NULL
);
GO

CREATE TABLE [dbo].[tblCitrixVirtualInterfaceAddress] (
    [AddressId] int NULL,
    [AssetId] int NULL,
    [InterfaceId] int NULL
);
GO

CREATE TABLE [dbo].[tblCodecFile] (
    [Archive] nvarchar(max) NULL,
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [CodecFileClass] nvarchar(max) NULL,
    [CodeFileId] int NULL,
    [Compressed] nvarchar(max) NULL,
    [CompressionMethod] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Drive] nvarchar(max) NULL,
    [Encrypted] nvarchar(max) NULL,
    [EncryptionMethod] nvarchar(max) NULL,
    [Extension] nvarchar(max) NULL,
    [FileName] nvarchar(max) NULL,
    [FileSize] nvarchar(max) NULL,
    [FileType] nvarchar(max) NULL,
    [FsName] nvarchar(max) NULL,
    [Hidden] nvarchar(max) NULL,
    [InstallDate] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [System] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [Win32_CodecFileid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCOMApplication] (
    [AssetID] int NULL,
    [Win32_COMApplicationid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblComponentCategory] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [CategoryId] int NULL,
    [ComponentCategoryId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL,
    [Win32_ComponentCategoryid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblComputersystem] (
    [AssetID] int NULL,
    [ComputersystemID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SystemType] nvarchar(200) NULL,
    [Domainrole] int NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblComputerSystemProduct] (
    [AssetID] int NULL,
    [Win32_ComputerSystemProductid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblconfig] (
    [CredID] int NULL,
    [currentCred] nvarchar(max) NULL,
    [sortorder] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblConfigLog] (
    [actionid] int NULL,
    [date] date NULL,
    [description] nvarchar(max) NULL,
    [displayname] nvarchar(max) NULL,
    [newvalue] nvarchar(max) NULL,
    [oldvalue] nvarchar(max) NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[tblCPlogoninfo] (
    [AssetID] int NULL,
    [Domain] nvarchar(max) NULL,
    [ID] int NULL,
    [IpAddress] nvarchar(max) NULL,
    [LogonInfoId] int NULL,
    [LogonTime] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCredentials] (
    [CredID] int NULL,
    [Credname] nvarchar(max) NULL,
    [credtype] int NULL,
    [mapping] nvarchar(max) NULL,
    [s1] nvarchar(max) NULL,
    [sortOrder] int NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblCustDevPrinter] (
    [AssetID] int NULL,
    [DevprintID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [TonerColorName] nvarchar(max) NULL,
    [TonerColorNr] nvarchar(max) NULL,
    [TonerInformationId] int NULL,
    [TonerMaximum] nvarchar(max) NULL,
    [TonerName] nvarchar(max) NULL,
    [TonerNr] nvarchar(max) NULL,
    [TonerRemaining] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorAsset] (
    [AssetID] int NULL,
    [ComputerUnique] nvarchar(max) NULL,
    [DalteLorAssetID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DalteLorGroupID] uniqueidentifier NULL,
    [LastChanged] datetime NULL,
    [Status] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorAssetState] (
    [DalteLorAssetStateId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DalteLorAssetStateKey] nvarchar(max) NULL,
    [id] nvarchar(max) NULL,
    [StateName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorGroup] (
    [DalteLorGroupID] uniqueidentifier NOT NULL PRIMARY KEY DEFAULT NEWID(),
    [Default] bit NULL,
    [LastChanged] datetime NULL,
    [Name] nvarchar(max) NULL,
    [ScheduleID] int NULL,
    [Status] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorGroupUrl] (
    [DalteLorGroupID] uniqueidentifier NULL,
    [DalteLorGroupUrlID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServerName] nvarchar(max) NULL,
    [SortOrder] int NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorRelayConfig] (
    [Enabled] bit NULL,
    [OverrideAvailable] bit NULL,
    [RelayErrorMessage] nvarchar(max) NULL,
    [RequestDisable] bit NULL,
    [RequestOverride] bit NULL,
    [RequestValidation] bit NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDalteLorUrl] (
    [DalteLorUrlID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblDCOMApplication] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [DComApplicationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL,
    [Win32_DCOMApplicationid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDesktop] (
    [AssetID] int NULL,
    [Win32_Desktopid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDesktopMonitor] (
    [AssetID] int NULL,
    [AvailabilityID] int NULL,
    [Caption] nvarchar(max) NULL,
    [DeviceId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [MonitorManufacturer] nvarchar(max) NULL,
    [PixelsPerXLogicalInch] nvarchar(max) NULL,
    [PixelsPerYLogicalInch] nvarchar(max) NULL,
    [PnpDeviceId] int NULL,
    [ScreenHeight] nvarchar(max) NULL,
    [ScreenWidth] nvarchar(max) NULL,
    [Win32_DesktopMonitorid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDiskdrives] (
    [AssetID] int NULL,
    [diskID] int NULL
);
GO

CREATE TABLE [dbo].[tblDiskPartition] (
    [AssetID] int NULL,
    [Win32_DiskPartitionid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDisplayConfiguration] (
    [AssetID] int NULL,
    [BitsPerPel] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [DisplayConfigurationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DisplayFlags] nvarchar(max) NULL,
    [DisplayFrequency] nvarchar(max) NULL,
    [DriverVersion] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LogPixels] nvarchar(max) NULL,
    [PelsHeight] nvarchar(max) NULL,
    [PelsWidth] nvarchar(max) NULL,
    [SpecificationVersion] nvarchar(max) NULL,
    [Win32_DisplayConfigurationid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDisplayControllerConfiguration] (
    [AssetID] int NULL,
    [BitsPerPixel] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [ColorPlanes] nvarchar(max) NULL,
    [DeviceEntriesInAColorTable] nvarchar(max) NULL,
    [DeviceSpecificPens] nvarchar(max) NULL,
    [DisplayControllerConfigurationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [HorizontalResolution] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [RefreshRate] nvarchar(max) NULL,
    [VerticalResolution] nvarchar(max) NULL,
    [VideoMode] nvarchar(max) NULL,
    [Win32_DisplayControllerConfigurationid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblDomainroles] (
    [domainrolename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblEmailAccounts] (
    [AccountId] int NULL,
    [Failed] nvarchar(max) NULL,
    [LastTried] datetime NULL
);
GO

CREATE TABLE [dbo].[tblEncryptableVolume] (
    [AssetId] int NULL,
    [Win32_EncryptableVolumeId] int NULL
);
GO

CREATE TABLE [dbo].[tblEnvironment] (
    [AssetId] int NULL,
    [Win32_Environmentid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblErrors] (
    [AssetID] int NULL,
    [Teller] nvarchar(max) NULL,
    [ErrorID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ErrorType] int NULL,
    [ErrorText] nvarchar(max) NULL,
    [Lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[tblExchangeActiveSyncDevice] (
    [ActiveSyncDeviceId] int NULL,
    [ClientType] nvarchar(max) NULL,
    [DeviceaccessState] nvarchar(max) NULL,
    [DeviceFriendlyName] nvarchar(max) NULL,
    [DeviceImei] nvarchar(max) NULL,
    [DeviceModel] nvarchar(max) NULL,
    [DeviceOs] nvarchar(max) NULL,
    [FirstSyncTime] datetime NULL,
    [LastSuccessSync] datetime NULL,
    [Mailbox] nvarchar(max) NULL,
    [ServerId] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeGroup] (
    [GroupId] int NULL,
    [Name] nvarchar(max) NULL,
    [ServerId] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeGroupMember] (
    [GroupId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeLicense] (
    [LicenseId] int NULL,
    [LicenseName] nvarchar(max) NULL,
    [ProductName] nvarchar(max) NULL,
    [ServerId] int NULL,
    [UnitLabel] nvarchar(max) NULL,
    [UserCount] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeMailbox] (
    [addresses] nvarchar(max) NULL,
    [Alias] nvarchar(max) NULL,
    [DisplayName] nvarchar(max) NULL,
    [MailboxId] int NULL,
    [RecipientType] nvarchar(max) NULL,
    [RecipientTypeDetails] nvarchar(max) NULL,
    [ServerId] int NULL,
    [UserPrincipalName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblExchangeMailboxAddress] (
    [Address] nvarchar(max) NULL,
    [MailboxId] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeMailboxStatistics] (
    [MailboxId] int NULL,
    [StatisticsId] int NULL,
    [TotalBytes] bigint NULL,
    [TotalItemSize] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblExchangeServer] (
    [ActiveSyncDeviceId] int NULL,
    [AssetId] int NULL,
    [devices] nvarchar(max) NULL,
    [Edition] nvarchar(max) NULL,
    [ExchangeVersion] nvarchar(max) NULL,
    [groups] nvarchar(max) NULL,
    [LastScanned] datetime2 NULL,
    [licenses] nvarchar(max) NULL,
    [mailboxes] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ServerId] int NULL,
    [ServerRole] nvarchar(max) NULL,
    [users] nvarchar(max) NULL,
    [WhenChangedUTC] datetime2 NULL,
    [WhenCreatedUTC] datetime2 NULL
);
GO

CREATE TABLE [dbo].[tblExchangeUser] (
    [UserId] int NULL,
    [UserPrincipalName] nvarchar(max) NULL,
    [ServerId] int NULL
);
GO

CREATE TABLE [dbo].[tblExchangeUserLicense] (
    [LicenseId] int NULL,
    [UserId] int NULL,
    [UserLicenseId] int NULL
);
GO

CREATE TABLE [dbo].[tblExtendedDisplayUni] (
    [ExtendedDisplayUniId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblFeature] (
    [AddedDate] nvarchar(max) NULL,
    [AssetId] int NULL,
    [FeatUniId] int NULL,
    [FeatureCaption] nvarchar(max) NULL,
    [FeatureId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FeatureName] nvarchar(max) NULL,
    [FeatureUnionId] int NULL,
    [LastChanged] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblFileVersions] (
    [AssetID] int NULL,
    [CompanyName] nvarchar(max) NULL,
    [CreationDate] nvarchar(max) NULL,
    [FilePathfull] nvarchar(max) NULL,
    [FilePropertyId] int NULL,
    [FileSize] nvarchar(max) NULL,
    [FileVersion] nvarchar(max) NULL,
    [Found] nvarchar(max) NULL,
    [LastAccessed] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LastModified] nvarchar(max) NULL,
    [VersionID] int NULL,
    [X] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblFloppy] (
    [AssetID] int NULL,
    [BytesPerSector] nvarchar(max) NULL,
    [DiskId] int NULL,
    [FirmwareRevision] nvarchar(max) NULL,
    [floppyID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InterfaceType] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Partitions] nvarchar(max) NULL,
    [SectorsPerTrack] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [TotalCylinders] nvarchar(max) NULL,
    [TotalHeads] nvarchar(max) NULL,
    [TotalSectors] nvarchar(max) NULL,
    [TotalTracks] nvarchar(max) NULL,
    [TracksPerCylinder] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblGroups] (
    [AssetID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LocalUserGroupId] int NULL,
    [LocalUserGroupUnionId] int NULL,
    [Name] nvarchar(max) NULL,
    [Sid] nvarchar(max) NULL,
    [UserID] int NULL
);
GO

CREATE TABLE [dbo].[tblHdOption_Agent] (
    [AgentId] int NULL,
    [Email] nvarchar(max) NULL,
    [SignatureLanguageId] int NULL
);
GO

CREATE TABLE [dbo].[tblHdTickets] (
    [AgentId] int NULL,
    [On_Behalf_of_Another_Agent] nvarchar(max) NULL,
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[tblHdTicketsAttachments] (
    [Filename] nvarchar(max) NULL,
    [NoteId] int NULL,
    [PrivateAttachment] nvarchar(max) NULL,
    [TicketId] int NULL,
    [UploadedByClient] nvarchar(max) NULL,
    [UploadedByUserOrAdmin] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblHelpdeskNote] (
    [Body] nvarchar(max) NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IsEdited] bit NULL,
    [NoteTime] datetime NULL,
    [Subject] nvarchar(max) NULL,
    [TeamId] int NULL,
    [TicketId] int NULL,
    [Type] int NULL
);
GO

CREATE TABLE [dbo].[tblHelpdeskTicket] (
    [AccountId] int NULL,
    [AgentId] int NULL,
    [AliasEmail] nvarchar(max) NULL,
    [ExtraInformation] nvarchar(max) NULL,
    [Flagged] bit NULL,
    [FlaggedDate] datetime NULL,
    [FromUserId] int NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IsPersonal] bit NULL,
    [Priority] int NULL,
    [ReplyEmailAddress] nvarchar(max) NULL,
    [ReplySubject] nvarchar(max) NULL,
    [LastHistoryId] int NULL,
    [LastUpdated] datetime NULL,
    [ServiceChange] bit NULL,
    [Source] int NULL,
    [Subject] nvarchar(max) NULL,
    [TeamId] int NULL,
    [TicketState] int NULL,
    [TicketTypeId] int NULL,
    [Viewed] int NULL,
    [WebsiteChange] bit NULL
);
GO

CREATE TABLE [dbo].[tblHelpdeskTicketSubscribers] (
    [FromUserId] int NULL,
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[tblHistoryTicket] (
    [Body] nvarchar(max) NULL,
    [Date] date NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [NoteId] int NULL,
    [Subject] nvarchar(max) NULL,
    [TicketId] int NULL,
    [Type] int NULL
);
CREATE TABLE [dbo].[History] (
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ticket] int NULL,
    [TicketId] int NULL,
    [HistoryType] int NULL,
    [HistoryDate] datetime NULL DEFAULT GETUTCDATE(),
    [ChangedBy] int NULL,
    [IntermediateResponse] bit NULL,
    [TicketState] int NULL,
    [TicketType] int NULL,
    [Priority] int NULL,
    [Team] int NULL,
    [Agent] int NULL,
    [AgentId] int NULL,
    [User] int NULL,
    [ProcessedBy] int NULL,
    [Note] int NULL,
    [Status] int NULL,
    [ClientAddress] int NULL,
    [SPECIALRULE] int NULL,
    [TICKET_STATE_REQUEST] nvarchar(max) NULL,
    [TicketTypeName] nvarchar(max) NULL,
    [TicketStateName] nvarchar(max) NULL,
    [TeamName] nvarchar(max) NULL,
    [AgentName] nvarchar(max) NULL,
    [AgentCc] nvarchar(max) NULL,
    [TaskTitle] nvarchar(max) NULL,
    [Solved] nvarchar(max) NULL,
    [Closed] nvarchar(max) NULL,
    [OpenedForUser] nvarchar(max) NULL,
    [OpenedForAgent] nvarchar(max) NULL,
    [TeamAssigned] nvarchar(max) NULL,
    [UserReplied] nvarchar(max) NULL,
    [WaitingForAgentRmAgentId] int NULL,
    [UpdateColor] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblHyperVGuest] (
    [AssetID] int NULL,
    [GuestAssetId] int NULL,
    [hypervguestID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Lastchanged] datetime NULL
);
GO

CREATE TABLE [dbo].[TblHyperVGuestNetwork] (
    [HyperVGuestID] int NULL,
    [HyperVGuestNetworkID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MacAddress] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIDEController] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [IdeControllerId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [Win32_IDEControllerid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIEActiveX] (
    [AssetID] int NULL,
    [CodeBase] nvarchar(max) NULL,
    [ControlId] int NULL,
    [IEactivexID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [InfFile] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [OsdFile] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIEBars] (
    [AssetID] int NULL,
    [Control] nvarchar(max) NULL,
    [IEbarID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIEBHO] (
    [AssetID] int NULL,
    [Control] nvarchar(max) NULL,
    [IEbhoID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIEExtensions] (
    [AssetID] int NULL,
    [ButtonText] nvarchar(max) NULL,
    [Clsid] nvarchar(max) NULL,
    [Control] nvarchar(max) NULL,
    [Executable] nvarchar(max) NULL,
    [IEextID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Menutext] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblInfraredDevice] (
    [AssetID] int NULL,
    [AvailabilityId] int NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [InfraredDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [Win32_InfraredDeviceid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIntuneApplication] (
    [DeviceCount] int NULL,
    [DisplayName] nvarchar(max) NULL,
    [Id] int NULL,
    [SizeInByte] bigint NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIntuneApplications] (
    [Id] int NULL,
    [IntuneId] int NULL
);
GO

CREATE TABLE [dbo].[tblIntuneContainer] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblIntuneDevice] (
    [AssetId] int NULL,
    [Id] int NULL,
    [Imei] nvarchar(max) NULL,
    [IntuneContainerId] int NULL,
    [ManagedDeviceName] nvarchar(max) NULL,
    [OsVersion] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblIntuneDeviceActionResult] (
    [ActionName] nvarchar(max) NULL,
    [ActionState] nvarchar(max) NULL,
    [Id] int NULL,
    [IntuneDeviceId] int NULL,
    [LastUpdatedDateTime] datetime2 NULL,
    [StartDateTime] datetime2 NULL
);
GO

CREATE TABLE [dbo].[tblIntuneDeviceApplication] (
    [Id] int NULL,
    [IntuneApplicationId] int NULL,
    [IntuneDeviceId] int NULL
);
GO

CREATE TABLE [dbo].[tblIntuneDeviceApplications] (
    [Id] int NULL,
    [IntuneApplicationId] int NULL,
    [IntuneDeviceId] int NULL
);
GO

CREATE TABLE [dbo].[tblIntuneDevices] (
    [Id] int NULL,
    [IntuneId] int NULL
);
GO

CREATE TABLE [dbo].[tblKeyboard] (
    [AssetID] int NULL,
    [Win32_Keyboardid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLanguages] (
    [Language] nvarchar(max) NULL,
    [LanguageCode] nvarchar(max) NULL,
    [LanguageId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TranslatedText] nvarchar(max) NULL,
    [UpdaterID] int NULL
);
GO

CREATE TABLE [dbo].[tblLicenses] (
    [Comments] nvarchar(max) NULL,
    [LicenseContact] nvarchar(max) NULL,
    [LicenseContract] nvarchar(max) NULL,
    [LicenseExpiration] nvarchar(max) NULL,
    [LicenseidID] int NULL,
    [LicenseOwner] nvarchar(max) NULL,
    [LicenseType] nvarchar(max) NULL,
    [LicenseTypeComments] nvarchar(max) NULL,
    [Priceperlicense] nvarchar(max) NULL,
    [softwareName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxBaseBoard] (
    [AssetID] int NULL,
    [BaseBoardID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxBios] (
    [Address] nvarchar(max) NULL,
    [AssetID] int NULL,
    [BiosID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxBiosId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ReleaseDate] nvarchar(max) NULL,
    [ReleaseDateUtc] nvarchar(max) NULL,
    [RomSize] nvarchar(max) NULL,
    [RunTimeSize] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxEnclosure] (
    [AssetID] int NULL,
    [LinuxEnclosureId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblLinuxGraphicsCards] (
    [AssetID] int NULL,
    [DeviceId] int NULL,
    [GraphicsID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxGraphicsCardId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SubSystemManufacturer] nvarchar(max) NULL,
    [SubSystemName] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxGroup] (
    [AssetId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxLogicalVolume] (
    [LogicalVolumeID] int NULL,
    [VolumeGroupID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxMemoryController] (
    [AssetID] int NULL,
    [ControllerID] int NULL,
    [CurrentInterLeave] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxMemoryControllerId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MaxMemoryModuleSize] nvarchar(max) NULL,
    [MaxTotalMemorySize] nvarchar(max) NULL,
    [MemoryModuleVoltage] nvarchar(max) NULL,
    [NumberOfslots] nvarchar(max) NULL,
    [SupportedInterleave] nvarchar(max) NULL,
    [SupportedMemTypes] nvarchar(max) NULL,
    [SupportedSpeeds] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxMemoryDevices] (
    [AssetID] int NULL,
    [BankLocator] nvarchar(max) NULL,
    [DataWidth] nvarchar(max) NULL,
    [FormFactor] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxMemoryDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Locator] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MemoryDeviceID] int NULL,
    [SerialNumber] nvarchar(max) NULL,
    [Set] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [TotalWidth] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [TypeDetail] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxMemoryModules] (
    [AssetID] int NULL,
    [BankConnections] nvarchar(max) NULL,
    [CurrentSpeed] nvarchar(max) NULL,
    [Enabledsize] nvarchar(max) NULL,
    [ErrorStatus] nvarchar(max) NULL,
    [Installedsize] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxMemoryModuleId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MemoryModuleID] int NULL,
    [Socket] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxNetworkDetection] (
    [AssetID] int NULL,
    [BroadCast] nvarchar(max) NULL,
    [Gateway] nvarchar(max) NULL,
    [Group] nvarchar(max) NULL,
    [Ipv4] nvarchar(max) NULL,
    [Ipv6] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinkEncap] nvarchar(max) NULL,
    [LinuxNetworkDetectionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Mac] nvarchar(max) NULL,
    [Master] nvarchar(max) NULL,
    [Mtu] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NetworkID] int NULL,
    [Qdisc] nvarchar(max) NULL,
    [Scope] nvarchar(max) NULL,
    [State] nvarchar(max) NULL,
    [SubnetMask] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxOpticalDrives] (
    [AssetID] int NULL,
    [Bus] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxOpticalDriveId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Mount] nvarchar(max) NULL,
    [OpticalDriveID] int NULL,
    [Path] nvarchar(max) NULL,
    [Product] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxPciCards] (
    [AssetID] int NULL,
    [DeviceId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxPciCardId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PciID] int NULL,
    [SubSystemManufacturer] nvarchar(max) NULL,
    [SubSystemName] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxPhysicalHardDisk] (
    [AssetID] int NULL,
    [Hctl] nvarchar(max) NULL,
    [Hotplug] nvarchar(max) NULL,
    [LinuxPhysicalHardDiskId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Majmin] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PhysicalHardDiskID] int NULL,
    [Rev] nvarchar(max) NULL,
    [Serial] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [State] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxPhysicalProcessor] (
    [AssetID] int NULL,
    [PhysicalProcessorID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxPhysicalVolume] (
    [PhysicalVolumeID] int NULL,
    [VolumeGroupID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxProcessors] (
    [AssetID] int NULL,
    [ProcessorID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxSoftware] (
    [Added] nvarchar(max) NULL,
    [Approved] nvarchar(max) NULL,
    [Architecture] nvarchar(max) NULL,
    [AssetID] int NULL,
    [CurrentUser] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Desired] nvarchar(max) NULL,
    [Error] nvarchar(max) NULL,
    [InstallDate] nvarchar(max) NULL,
    [InstallDateUtc] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Msi] nvarchar(max) NULL,
    [OsTypeId] int NULL,
    [Path] nvarchar(max) NULL,
    [Release] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [SoftwareID] int NULL,
    [SoftwareKind] nvarchar(max) NULL,
    [SoftwareMetadata] nvarchar(max) NULL,
    [SoftwareName] nvarchar(max) NULL,
    [SoftwarePublisher] nvarchar(max) NULL,
    [SoftwareUnionId] int NULL,
    [SoftwareVersion] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxSoundCards] (
    [AssetID] int NULL,
    [Card] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxSoundCardId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Parent] nvarchar(max) NULL,
    [SoundID] int NULL,
    [Vendor] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxSystem] (
    [AssetID] int NULL,
    [SystemID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxUser] (
    [AssetId] int NULL,
    [Comment] nvarchar(max) NULL,
    [GroupId] int NULL,
    [HomeDirectory] nvarchar(max) NULL,
    [Id] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LastLogon] nvarchar(max) NULL,
    [LinuxUserId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LoginShell] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [UserId] int NULL,
    [UserName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblLinuxUserGroupMembership] (
    [AssetId] int NULL,
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxUserLogon] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxVolumeGroup] (
    [AssetID] int NULL,
    [VolumeGroupID] int NULL
);
GO

CREATE TABLE [dbo].[tblLinuxVolumes] (
    [AssetID] int NULL,
    [Label] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [LinuxVolumeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Mounted] nvarchar(max) NULL,
    [MountPoint] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [VolumeID] int NULL
);
GO

CREATE TABLE [dbo].[tblLoginLog] (
    [cert] nvarchar(max) NULL,
    [date] date NULL,
    [ipaddress] nvarchar(max) NULL,
    [success] bit NULL,
    [username] nvarchar(max) NULL,
    [x509Subject] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacApplications] (
    [ApplicationID] int NULL,
    [AssetID] int NULL
);
GO

CREATE TABLE [dbo].[tblMacDiscBurning] (
    [AssetID] int NULL,
    [BurnSupport] nvarchar(max) NULL,
    [BurnUnderrunProtection] nvarchar(max) NULL,
    [Cache] nvarchar(max) NULL,
    [CdWrite] nvarchar(max) NULL,
    [DiscBurningID] int NULL,
    [DvdWrite] nvarchar(max) NULL,
    [Firmware] nvarchar(max) NULL,
    [InterConnect] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacDiscBurningId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Media] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ReadDvd] nvarchar(max) NULL,
    [WriteStrategies] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacDisplays] (
    [AssetID] int NULL,
    [DisplayID] int NULL
);
GO

CREATE TABLE [dbo].[tblMacFireWires] (
    [AssetID] int NULL,
    [FireWireID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacFirewireId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MaxSpeed] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacHwOverview] (
    [AssetID] int NULL,
    [BootRomVersion] nvarchar(max) NULL,
    [BusSpeed] nvarchar(max) NULL,
    [CpuSpeed] nvarchar(max) NULL,
    [CpuType] nvarchar(max) NULL,
    [HwOverviewID] int NULL,
    [L2CachePerCpu] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MachineModel] nvarchar(max) NULL,
    [MachineName] nvarchar(max) NULL,
    [MacHwOverviewId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Memory] nvarchar(max) NULL,
    [NrOfCpUs] nvarchar(max) NULL,
    [Packages] nvarchar(max) NULL,
    [PlatformUuId] int NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SmcVersionSystem] nvarchar(max) NULL,
    [X] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacMemory] (
    [AssetID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacMemoryId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MemoryID] int NULL,
    [Name] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [Status] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacNetwork] (
    [AssetID] int NULL,
    [BsdDeviceName] nvarchar(max) NULL,
    [Gateway] nvarchar(max) NULL,
    [Hardware] nvarchar(max) NULL,
    [Ipv4] nvarchar(max) NULL,
    [Ipv4Mask] nvarchar(max) NULL,
    [IPv6] nvarchar(max) NULL,
    [IPv6Prefix] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Mac] nvarchar(max) NULL,
    [MacNetworkId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Name] nvarchar(max) NULL,
    [NetworkID] int NULL,
    [ServiceOrder] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacNetworkVolumes] (
    [AssetID] int NULL,
    [NetworkVolumeID] int NULL
);
GO

CREATE TABLE [dbo].[tblMacOSInfo] (
    [AssetID] int NULL,
    [BootMode] nvarchar(max) NULL,
    [BootVolume] nvarchar(max) NULL,
    [ComputeRName] nvarchar(max) NULL,
    [KernelVersion] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacOSInfoId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SecureVirtualMemory] nvarchar(max) NULL,
    [SixtyFourBitKernelAndExts] nvarchar(max) NULL,
    [SystemVersion] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMacPartitions] (
    [AssetID] int NULL,
    [Available] nvarchar(max) NULL,
    [FileSystem] nvarchar(max) NULL,
    [HardDiskID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacPartitionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [MountedOn] nvarchar(max) NULL,
    [Percentage] nvarchar(max) NULL,
    [Size] nvarchar(max) NULL,
    [Used] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblMappedDrives] (
    [AssetID] int NULL,
    [DriveID] int NULL
);
GO

CREATE TABLE [dbo].[tblMonitor] (
    [AssetID] int NULL,
    [MonitorID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblNetwork] (
    [AssetID] int NULL,
    [DatabasePath] nvarchar(max) NULL,
    [DefaultIpGateway] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [DhcpEnabled] nvarchar(max) NULL,
    [DhcpServer] nvarchar(max) NULL,
    [DnsDomain] nvarchar(max) NULL,
    [DnsDomainSuffixSearchOrder] nvarchar(max) NULL,
    [DnsEnabledForWinsResolution] nvarchar(max) NULL,
    [DnsHostName] nvarchar(max) NULL,
    [DnsServerSearchOrder] nvarchar(max) NULL,
    [DomainDnsRegistrationEnabled] nvarchar(max) NULL,
    [FullDnsRegistrationEnabled] nvarchar(max) NULL,
    [GatewayCostMetric] nvarchar(max) NULL,
    [Index] nvarchar(max) NULL,
    [IpAddress] nvarchar(max) NULL,
    [IpConnectionMetric] nvarchar(max) NULL,
    [IpEnabled] nvarchar(max) NULL,
    [IpFilterSecurityEnabled] nvarchar(max) NULL,
    [IpPortSecurityEnabled] nvarchar(max) NULL,
    [IpSecPermitIpProtocols] nvarchar(max) NULL,
    [IpSecPermitTcpPorts] nvarchar(max) NULL,
    [IpSubnet] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MacAddress] nvarchar(max) NULL,
    [NetworkID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServiceName] nvarchar(max) NULL,
    [TcpipNetbiosOptions] nvarchar(max) NULL,
    [WinsEnableLmHostsLookUp] nvarchar(max) NULL,
    [WinsPrimaryserver] nvarchar(max) NULL,
    [WinsscopeId] int NULL,
    [WinsSecondaryServer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblNetworkAdapter] (
    [AssetID] int NULL,
    [networkadapterid] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblNetworkClient] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NetworkClientId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_NetworkClientid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblNtlog] (
    [AssetID] int NULL,
    [Eventcode] int NULL,
    [EventlogID] int NULL,
    [Eventtype] int NULL,
    [MessageID] int NULL,
    [SourcenameID] int NULL,
    [TimeGenerated] nvarchar(max) NULL,
    [total] int NULL
);
GO

CREATE TABLE [dbo].[tblNtlogFile] (
    [logfile] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblNtlogMessage] (
    [Message] nvarchar(max) NULL,
    [MessageID] int NULL
);
GO

CREATE TABLE [dbo].[tblNtlogSource] (
    [Sourcename] nvarchar(max) NULL,
    [SourcenameID] int NULL
);
GO

CREATE TABLE [dbo].[tblO365ActiveSyncDevice] (
    [ActiveSyncDeviceId] int NULL,
    [ClientType] nvarchar(max) NULL,
    [DeviceAccessControlRule] nvarchar(max) NULL,
    [DeviceAccessState] nvarchar(max) NULL,
    [DeviceAccessStateReason] nvarchar(max) NULL,
    [DeviceActiveSyncVersion] nvarchar(max) NULL,
    [DeviceFriendlyName] nvarchar(max) NULL,
    [DeviceId] int NULL,
    [DeviceImei] nvarchar(max) NULL,
    [DeviceMobileOperator] nvarchar(max) NULL,
    [DeviceModel] nvarchar(max) NULL,
    [DeviceOs] nvarchar(max) NULL,
    [DeviceOSLanguage] nvarchar(max) NULL,
    [DevicePhoneNumber] nvarchar(max) NULL,
    [DevicePolicyApplicationStatus] nvarchar(max) NULL,
    [DeviceType] nvarchar(max) NULL,
    [DeviceUserAgent] nvarchar(max) NULL,
    [DeviceWipeAckTime] nvarchar(max) NULL,
    [DeviceWipeRequestTime] nvarchar(max) NULL,
    [DeviceWipeSentTime] nvarchar(max) NULL,
    [FirstSyncTime] nvarchar(max) NULL,
    [Guid] nvarchar(max) NULL,
    [Identity] nvarchar(max) NULL,
    [LastDeviceWipeRequestor] nvarchar(max) NULL,
    [LastPolicyUpdateTime] nvarchar(max) NULL,
    [LastSuccessSync] nvarchar(max) NULL,
    [LastSyncAttemptTime] nvarchar(max) NULL,
    [Mailbox] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NumberOfFoldersSynced] nvarchar(max) NULL,
    [O365ActiveSyncDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [OrganizationId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365AssignedLicense] (
    [LicenseId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365AssignedPlan] (
    [Service] nvarchar(max) NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365Contact] (
    [ContactId] int NULL,
    [DisplayName] nvarchar(max) NULL,
    [Mail] nvarchar(max) NULL,
    [O365ContactId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [O365OrganizationId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365Domain] (
    [DomainId] int NULL,
    [DomainName] nvarchar(max) NULL,
    [OrganizationId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365Group] (
    [Displayname] nvarchar(max) NULL,
    [GroupId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365GroupMember] (
    [GroupId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365License] (
    [LicenseId] int NULL,
    [SkuPartNumber] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblO365Mailbox] (
    [DisplayName] nvarchar(max) NULL,
    [MailboxId] int NULL,
    [UserPrincipalName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblO365Organization] (
    [DisplayName] nvarchar(max) NULL,
    [OrganizationId] int NULL,
    [TenantId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365ServicePlan] (
    [AppliesTo] nvarchar(max) NULL,
    [O365LicenseId] int NULL,
    [O365ServicePlanId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PlanId] int NULL,
    [ProvisioningStatus] nvarchar(max) NULL,
    [ServicePlanId] int NULL,
    [ServicePlanName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblO365Sku] (
    [Displayname] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SkuId] int NULL
);
GO

CREATE TABLE [dbo].[tblO365User] (
    [DisplayName] nvarchar(max) NULL,
    [IsGlobalAdministrator] bit NULL,
    [IsLicensed] bit NULL,
    [Mail] nvarchar(max) NULL,
    [ManagerUpn] nvarchar(max) NULL,
    [OrganizationId] int NULL,
    [UserId] int NULL,
    [UserPrincipalName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblOIDData] (
    [AssetID] int NULL,
    [Data] nvarchar(max) NULL,
    [Key] nvarchar(max) NULL,
    [Label] nvarchar(max) NULL,
    [OIDDataID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TargetID] int NULL
);
GO

CREATE TABLE [dbo].[tblOIDKey] (
    [Key] nvarchar(max) NULL,
    [Label] nvarchar(max) NULL,
    [OIDKeyID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TargetID] int NULL
);
GO

CREATE TABLE [dbo].[tblOIDTarget] (
    [AssetGroupID] int NULL,
    [AssetID] int NULL,
    [AssetType] int NULL,
    [DeleteOnRescan] bit NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [IprangeID] int NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Reportquery] nvarchar(max) NULL,
    [TargetID] int NULL,
    [TargetTypeId] int NULL
);
GO

CREATE TABLE [dbo].[tblOIDTargetType] (
    [Icon] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [TargetTypeID] int NULL
);
GO

CREATE TABLE [dbo].[tblOnBoardDevice] (
    [AssetID] int NULL,
    [Description] nvarchar(max) NULL,
    [DeviceTypeId] int NULL,
    [Enabled] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [OnBoardDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tag] nvarchar(max) NULL,
    [Win32_OnBoardDeviceid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblOptHdFooter] (
    [Footer] nvarchar(max) NULL,
    [FooterHeader] nvarchar(max) NULL,
    [FooterTypeId] int NULL,
    [HeaderLanguageId] int NULL,
    [languageId] int NULL
);
GO

CREATE TABLE [dbo].[tblOsLicenses] (
    [Comments] nvarchar(max) NULL,
    [LicenseContact] nvarchar(max) NULL,
    [LicenseOwner] nvarchar(max) NULL,
    [OS] nvarchar(max) NULL,
    [OSLicenseidID] int NULL,
    [Priceperlicense] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblOSRecoveryConfiguration] (
    [AssetID] int NULL,
    [AutoReboot] nvarchar(max) NULL,
    [DebugFilepath] nvarchar(max) NULL,
    [DebugInfoType] nvarchar(max) NULL,
    [KernelDumpOnly] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MiniDumpDirectory] nvarchar(max) NULL,
    [OperatingSystemRecoveryConfigurationId] int NULL,
    [OverwriteExistingDebugFile] nvarchar(max) NULL,
    [SendAdminAlert] nvarchar(max) NULL,
    [Win32_OSRecoveryConfigurationid] nvarchar(max) NULL,
    [WriteDebugInfo] nvarchar(max) NULL,
    [WriteToSystemlog] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblOSSublicenseDocs] (
    [Comments] nvarchar(max) NULL,
    [Doclink] nvarchar(max) NULL,
    [Docname] nvarchar(max) NULL,
    [OSLicenseidID] int NULL
);
GO

CREATE TABLE [dbo].[tblOssubLicenses] (
    [OS] nvarchar(max) NULL,
    [OSLicenseidID] int NULL,
    [OSLicensesubid] int NULL
);
GO

CREATE TABLE [dbo].[tblOSSublicensesOrders] (
    [Comments] nvarchar(max) NULL,
    [Licensekey] nvarchar(max) NULL,
    [Nrlicenses] int NULL,
    [Orderdate] datetime NULL,
    [Ordernumber] nvarchar(max) NULL,
    [OSLicenseidID] int NULL,
    [OSLicensesuborderid] int NULL,
    [Priceperlicense] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPageFile] (
    [Archive] nvarchar(max) NULL,
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [CreationDate] nvarchar(max) NULL,
    [FileSize] nvarchar(max) NULL,
    [Hidden] nvarchar(max) NULL,
    [InitialSize] nvarchar(max) NULL,
    [InstallDate] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Maximumsize] nvarchar(max) NULL,
    [PageFileId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Path] nvarchar(max) NULL,
    [Readable] nvarchar(max) NULL,
    [System] nvarchar(max) NULL,
    [Win32_PageFileid] nvarchar(max) NULL,
    [Writeable] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblParallelPort] (
    [AssetID] int NULL,
    [AvailabilityId] int NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [OsAutoDiscovered] nvarchar(max) NULL,
    [ParallelPortId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PowerManagementSupported] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [Win32_ParallelPortid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPCMCIAController] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [ConfigManagerErrorCode] nvarchar(max) NULL,
    [ConfigManagerUserConfig] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [PcmciaControllerId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ProtocolSupported] nvarchar(max) NULL,
    [Win32_PCMCIAControllerid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPerformanceCountersScan] (
    [AssetId] int NULL,
    [Id] int NULL,
    [ScanDateTime] datetime2 NULL
);
GO

CREATE TABLE [dbo].[tblPerformanceCountersScanMetric] (
    [Metric] bigint NULL,
    [PerformanceCountersScanId] int NULL,
    [PerformanceCountersScanMetricIdentifierId] int NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPerformanceCountersScanMetricIdentifier] (
    [Id] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPhysicalMemory] (
    [AssetID] int NULL,
    [Capacity] nvarchar(max) NULL,
    [ConfiguredClockSpeed] nvarchar(max) NULL,
    [ConfiguredVoltage] nvarchar(max) NULL,
    [DataWidth] nvarchar(max) NULL,
    [DeviceLocator] nvarchar(max) NULL,
    [FormFactor] nvarchar(max) NULL,
    [InterleaveDatadepth] nvarchar(max) NULL,
    [InterleavePosition] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MemoryName] nvarchar(max) NULL,
    [MemoryType] nvarchar(max) NULL,
    [PartNumber] nvarchar(max) NULL,
    [PhysicalMemoryId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PositionInRow] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [Sku] nvarchar(max) NULL,
    [Speed] nvarchar(max) NULL,
    [TotalWidth] nvarchar(max) NULL,
    [TypeDetail] nvarchar(max) NULL,
    [Win32_PhysicalMemoryid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPhysicalMemoryArray] (
    [AssetID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Location] nvarchar(max) NULL,
    [MaxCapacity] nvarchar(max) NULL,
    [MemoryDevices] nvarchar(max) NULL,
    [MemoryErrorCorrectIon] nvarchar(max) NULL,
    [PhysicalMemoryArrayId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Tag] nvarchar(max) NULL,
    [Use] nvarchar(max) NULL,
    [Win32_PhysicalMemoryArrayid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPnPSignedDrivers] (
    [AssetID] int NULL,
    [PnPSignedDriverID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblPointingDevice] (
    [AssetID] int NULL,
    [Win32_PointingDeviceid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPortableBattery] (
    [AssetID] int NULL,
    [Win32_PortableBatteryid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPortConnector] (
    [AssetID] int NULL,
    [ConnectOrType] nvarchar(max) NULL,
    [ExternalReferenceDesignator] nvarchar(max) NULL,
    [InternalReferenceDesignator] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [PortConnectorId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PortType] nvarchar(max) NULL,
    [Win32_PortConnectorid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPOTSModem] (
    [AssetID] int NULL,
    [Win32_POTSModemid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPowershellCategory] (
    [CategoryId] int NULL,
    [Icon] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPowershellColumnDefinition] (
    [Name] nvarchar(max) NULL,
    [PowershellColumnDefinitionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PowershellDefinitionId] int NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPowershellDefinition] (
    [AssetTypeId] int NULL,
    [CategoryId] int NULL,
    [Content] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [Icon] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PowershellDefinitionId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SystemDefault] bit NULL
);
GO

CREATE TABLE [dbo].[tblPowershellResult] (
    [AssetId] int NULL,
    [PowershellColumnDefinitionId] int NULL,
    [PowershellResultId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RowIndex] int NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPrinterDrivers] (
    [AssetID] int NULL,
    [DriverPath] nvarchar(max) NULL,
    [DriverVersion] nvarchar(max) NULL,
    [HardwareId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PrinterDriverID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PrintProcessor] nvarchar(max) NULL,
    [Provider] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblPrinters] (
    [AssetID] int NULL,
    [printerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblProcesses] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [CommandLine] nvarchar(max) NULL,
    [ExecutablePath] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [PriorityId] int NULL,
    [ProcessID] int NULL,
    [ThreadCount] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblProcessor] (
    [AssetID] int NULL,
    [WIN32_PROCESSORid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblQuickFixEngineering] (
    [AssetID] int NULL,
    [Win32_QuickFixEngineeringid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblRegistry] (
    [AssetID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [RegistryID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RegistryPath] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [ValueName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblRelations] (
    [child] int NULL,
    [parent] int NULL,
    [Relationtype] int NULL
);
GO

CREATE TABLE [dbo].[tblSafeguids] (
    [guid] nvarchar(450) NULL,
    [Remark] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblScanHistory] (
    [asServerUid] int NULL,
    [assetid] int NULL,
    [dbDateTime] datetime NULL,
    [scanMethod] bit NULL,
    [scanMethodDescription] bit NULL,
    [valuePlaceholders] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblScannedComputers] (
    [assetid] int NULL,
    [id] int NULL,
    [IpAddress] nvarchar(max) NULL,
    [mac] nvarchar(max) NULL,
    [macaddress] nvarchar(max) NULL,
    [siteid] int NULL
);
GO

CREATE TABLE [dbo].[tblscanservers] (
    [active] bit NULL,
    [id] int NULL,
    [Servername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSccmAsset] (
    [AssetId] int NULL,
    [SccmAssetId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SccmSiteId] int NULL
);
GO

CREATE TABLE [dbo].[tblSccmNetworkAdapter] (
    [Index] nvarchar(max) NULL,
    [IpAddress] nvarchar(max) NULL,
    [IpSubnet] nvarchar(max) NULL,
    [MacAddress] nvarchar(max) NULL,
    [SccmAssetId] int NULL,
    [SccmNetworkAdapterId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ServiceName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSccmServer] (
    [AssetId] int NULL,
    [Domain] nvarchar(max) NULL,
    [LastScanDate] nvarchar(max) NULL,
    [SccmServerId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SccmSites] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSccmSite] (
    [SccmServerId] int NULL,
    [SccmSiteId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblScsiController] (
    [AssetID] int NULL,
    [AvailabilityId] int NULL,
    [Caption] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [ProtocolSupported] nvarchar(max) NULL,
    [ScsiControllerId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [WIN32_SCSICONTROLLERid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSerialnumber] (
    [AssetID] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Product] nvarchar(max) NULL,
    [ProductIdentity] nvarchar(max) NULL,
    [ProductKey] nvarchar(max) NULL,
    [SerialID] int NULL,
    [SerialNumberId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblSerialPort] (
    [AssetID] int NULL,
    [AvailabilityId] int NULL,
    [DeviceId] int NULL,
    [Isbinary] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MaxBaudRate] nvarchar(max) NULL,
    [MaximumInputBufferSize] nvarchar(max) NULL,
    [MaximumOutputBufferSize] nvarchar(max) NULL,
    [OsAutoDiscovered] nvarchar(max) NULL,
    [ProviderType] nvarchar(max) NULL,
    [SerialPortId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_SerialPortid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblServices] (
    [AssetID] int NULL,
    [ServiceID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblSharePermissions] (
    [permissionId] int NULL,
    [ShareID] int NULL
);
GO

CREATE TABLE [dbo].[tblShares] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [Hash] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [ShareID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [SharePermissions] nvarchar(max) NULL,
    [ShareUnionId] int NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSNMPAssetMac] (
    [AssetID] int NULL,
    [AssetMacAddress] nvarchar(max) NULL,
    [IfIndex] int NULL,
    [LastSeen] datetime NULL,
    [SNMPMacID] int NULL
);
GO

CREATE TABLE [dbo].[tblSNMPInfo] (
    [AssetID] int NULL,
    [ifAlias] nvarchar(max) NULL,
    [IfDescription] nvarchar(max) NULL,
    [IfIndex] int NULL,
    [ifName] nvarchar(max) NULL,
    [Portname] nvarchar(max) NULL,
    [SnmpInfoID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblSoftware] (
    [AssetID] int NULL,
    [Lastchanged] datetime NULL,
    [softID] int NULL,
    [SoftwareID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [softwareVersion] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSoftwareUni] (
    [Added] datetime2 NULL,
    [Approved] int NULL,
    [OSType] int NULL,
    [SoftID] int NULL,
    [softwareName] nvarchar(max) NULL,
    [SoftwarePublisher] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSoundDevice] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [SoundDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_SoundDeviceid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSqlDatabases] (
    [sqlDatabaseId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [sqlServerId] bigint NULL
);
GO

CREATE TABLE [dbo].[tblSqlLicenseDocs] (
    [Comments] nvarchar(max) NULL,
    [Doclink] nvarchar(max) NULL,
    [Docname] nvarchar(max) NULL,
    [LicenseID] int NULL
);
GO

CREATE TABLE [dbo].[tblSqlLicenses] (
    [Comments] nvarchar(max) NULL,
    [LicenseContact] nvarchar(max) NULL,
    [LicenseExpiration] nvarchar(max) NULL,
    [LicenseID] int NULL,
    [LicenseOwner] nvarchar(max) NULL,
    [LicenseType] nvarchar(max) NULL,
    [LicenseTypeComments] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [NrOfTerms] int NULL,
    [PricePerServer] nvarchar(max) NULL,
    [PricePerTerm] nvarchar(max) NULL,
    [SharedCAL] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSqlLicensesOrders] (
    [LicenseID] int NULL,
    [Licenseorderid] int NULL
);
GO

CREATE TABLE [dbo].[tblSqlLicensesServerOrders] (
    [LicenseID] int NULL,
    [Licenseorderid] int NULL
);
GO

CREATE TABLE [dbo].[tblSqlServerCluster] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[tblSqlServerClusterNode] (
    [AssetId] int NULL,
    [ClusterId] int NULL,
    [Id] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSqlServers] (
    [AssetID] int NULL,
    [ClusterId] int NULL,
    [displayVersion] nvarchar(max) NULL,
    [language] nvarchar(max) NULL,
    [skuName] nvarchar(max) NULL,
    [sqlServerId] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblSqlServerService] (
    [Id] int NULL,
    [SqlServerId] bigint NULL
);
GO

CREATE TABLE [dbo].[tblSqlSubServers] (
    [AssetName] nvarchar(max) NULL,
    [LicenseID] int NULL,
    [Name] nvarchar(max) NULL,
    [SubServerID] int NULL
);
GO

CREATE TABLE [dbo].[tblState] (
    [State] int NULL,
    [Statename] nvarchar(200) NULL
);
GO

CREATE TABLE [dbo].[tblSublicenseDocs] (
    [Comments] nvarchar(max) NULL,
    [Doclink] nvarchar(max) NULL,
    [Docname] nvarchar(max) NULL,
    [LicenseidID] int NULL
);
GO

CREATE TABLE [dbo].[tblSublicenses] (
    [LicenseidID] int NULL,
    [LicensesubID] int NULL,
    [softwareName] nvarchar(max) NULL,
    [softwareVersion] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSublicensesOrders] (
    [Comments] nvarchar(max) NULL,
    [LicenseidID] int NULL,
    [Licensekey] nvarchar(max) NULL,
    [LicensesuborderID] int NULL,
    [Nrlicenses] int NULL,
    [Orderdate] datetime NULL,
    [Ordernumber] nvarchar(max) NULL,
    [Priceperlicense] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblSystemDrivers] (
    [AssetID] int NULL,
    [Caption] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PathName] nvarchar(max) NULL,
    [ServiceType] nvarchar(max) NULL,
    [StartMode] nvarchar(max) NULL,
    [State] nvarchar(max) NULL,
    [SystemDriverID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblSystemEnclosure] (
    [AssetID] int NULL,
    [ChassisName] nvarchar(max) NULL,
    [ChassisTypeId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [LockPresent] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [SecurityStatus] nvarchar(max) NULL,
    [SerialNumber] nvarchar(max) NULL,
    [SmbiosAssetTag] nvarchar(max) NULL,
    [SystemEnclosureId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Version] nvarchar(max) NULL,
    [Win32_SystemEnclosureid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblTapeDrive] (
    [AssetID] int NULL,
    [AvailabilityId] int NULL,
    [Capability] nvarchar(max) NULL,
    [Caption] nvarchar(max) NULL,
    [Compression] nvarchar(max) NULL,
    [DefaultBlockSize] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [MaxBlockSize] nvarchar(max) NULL,
    [MaxMediaSize] nvarchar(max) NULL,
    [MaxPartitionCount] nvarchar(max) NULL,
    [MediaType] nvarchar(max) NULL,
    [MinBlockSize] nvarchar(max) NULL,
    [NeedsCleaning] nvarchar(max) NULL,
    [NumberOfMediaSupported] nvarchar(max) NULL,
    [Padding] nvarchar(max) NULL,
    [TapeDriveId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_TapeDriveid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblTPM] (
    [AssetId] int NULL,
    [IsActivatedInitialValue] nvarchar(max) NULL,
    [IsEnabledInitialValue] nvarchar(max) NULL,
    [IsOwnedInitialValue] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [ManufacturerId] int NULL,
    [ManufacturerVersion] nvarchar(max) NULL,
    [ManufacturerVersionInfo] nvarchar(max) NULL,
    [PhysicalPresenceVersionInfo] nvarchar(max) NULL,
    [SpecVersion] nvarchar(max) NULL,
    [TpmId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_TpmId] int NULL
);
GO

CREATE TABLE [dbo].[tblUnifiedServices] (
    [UniqueId] int NULL
);
GO

CREATE TABLE [dbo].[tblUnifiedShares] (
    [UniqueId] int NULL
);
GO

CREATE TABLE [dbo].[tblUnreachableIPs] (
    [assetid] int NULL
);
GO

CREATE TABLE [dbo].[tblUps] (
    [AgentSoftwareVersion] nvarchar(max) NULL,
    [AlarmsPresent] nvarchar(max) NULL,
    [AssetID] int NULL,
    [BatteryCurrent] nvarchar(max) NULL,
    [BatteryStatus] nvarchar(max) NULL,
    [BatteryTemperature] nvarchar(max) NULL,
    [BatteryVoltage] nvarchar(max) NULL,
    [EstimatedChargeRemaining] nvarchar(max) NULL,
    [EstimatedMinutesRemaining] nvarchar(max) NULL,
    [SecondsOnBattery] nvarchar(max) NULL,
    [UpsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UpsSoftwareVersion] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblUptime] (
    [AssetID] int NULL,
    [EventTime] datetime NULL
);
GO

CREATE TABLE [dbo].[tblUSBController] (
    [AssetID] int NULL,
    [Win32_USBControllerid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblUSBDevices] (
    [AssetID] int NULL,
    [DeviceId] int NULL,
    [LastChanged] nvarchar(max) NULL,
    [Manufacturer] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [UsbDeviceId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Win32_USBDeviceid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblUser] (
    [AccountId] int NULL,
    [FromAutodiscover] nvarchar(max) NULL,
    [FromEmail] nvarchar(max) NULL,
    [FromEmailPassword] nvarchar(max) NULL,
    [FromEmailPath] nvarchar(max) NULL,
    [FromPublicFolder] nvarchar(max) NULL,
    [Id] int NULL,
    [LastName] nvarchar(max) NULL,
    [LastUpdateHour] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [OAuthAccessToken] nvarchar(max) NULL,
    [OAuthExpiresOnUtc] nvarchar(max) NULL,
    [Picture] nvarchar(max) NULL,
    [SMTPAuthenticationType] nvarchar(max) NULL,
    [SMTPEncryptedMethod] nvarchar(max) NULL,
    [SMTPServerAddress] nvarchar(max) NULL,
    [SMTPServerPort] int NULL,
    [UseSMTP] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblUsers] (
    [AssetID] int NULL,
    [Email] nvarchar(max) NULL,
    [LanguageId] int NULL,
    [UserID] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblUsersInGroup] (
    [AccountType] nvarchar(max) NULL,
    [AdminGroup] nvarchar(max) NULL,
    [AssetID] int NULL,
    [DomainName] nvarchar(max) NULL,
    [GroupName] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [UserInGroupID] int NULL,
    [UserName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVideoController] (
    [AssetID] int NULL,
    [Win32_VideoControllerid] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVMwareAsset] (
    [AssetId] int NULL,
    [id] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareDatacenters] (
    [DatacenterID] int NULL,
    [Name] nvarchar(max) NULL,
    [VcenterID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareDatastoreClusterConfigRules] (
    [AssetID] int NULL,
    [ConfigRuleID] int NULL,
    [DatastoreClusterID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareDatastoreClusters] (
    [AssetID] int NULL,
    [DatacenterID] int NULL,
    [DatastoreClusterID] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVmwareDatastoreClusterVmOverrides] (
    [AssetID] int NULL,
    [DatastoreClusterID] int NULL,
    [VmOverrideID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareDatastores] (
    [Accessible] bit NULL,
    [AssetID] int NULL,
    [DatacenterID] int NULL,
    [DatastoreClusterID] int NULL,
    [DatastoreID] int NULL,
    [HostID] int NULL,
    [InternalKey] nvarchar(max) NULL,
    [MaintenanceMode] nvarchar(max) NULL,
    [MaxFileSize] bigint NULL,
    [MaxMemoryFileSize] bigint NULL,
    [MaxPhysicalRdmFileSize] bigint NULL,
    [MaxVirtualDiskCapacity] bigint NULL,
    [MaxVirtualRdmFileSize] bigint NULL,
    [MultipleHostAccess] bit NULL,
    [Timestamp] datetime NULL,
    [Type] nvarchar(max) NULL,
    [Uncommitted] bigint NULL
);
GO

CREATE TABLE [dbo].[tblvmwaredisk] (
    [AssetID] int NULL,
    [DatastoreID] int NULL,
    [DiskID] int NULL,
    [FreeSpace] bigint NULL,
    [lastchanged] datetime NULL,
    [Name] nvarchar(max) NULL,
    [TotalSpace] bigint NULL,
    [Url] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVmwareEsxiClusters] (
    [AssetID] int NULL,
    [DatacenterID] int NULL,
    [EsxiClusterID] int NULL,
    [Name] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVmwareGuest] (
    [AssetID] int NULL,
    [CpuCount] int NULL,
    [GuestFullName] nvarchar(max) NULL,
    [GuestID] int NULL,
    [HostID] int NULL,
    [IsRunning] nvarchar(max) NULL,
    [lastchanged] datetime NULL,
    [Memory] numeric(18,0) NULL,
    [Name] nvarchar(max) NULL,
    [ToolsRunningStatus] tinyint NULL,
    [ToolsStatus] tinyint NULL,
    [ToolsVersion] nvarchar(max) NULL,
    [ToolsVersionStatus] tinyint NULL
);
GO

CREATE TABLE [dbo].[tblVmwareGuestNetwork] (
    [DnsAddresses] nvarchar(max) NULL,
    [DomainName] nvarchar(max) NULL,
    [GuestID] int NULL,
    [GuestNetworkID] int NULL,
    [IpAddress] nvarchar(max) NULL,
    [Ipv4DhcpEnabled] bit NULL,
    [Ipv6Addresses] nvarchar(max) NULL,
    [Ipv6DhcpEnabled] bit NULL,
    [IsConnected] bit NULL,
    [MacAddress] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [SubnetMask] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVmwareGuestSnapShots] (
    [GuestID] int NULL,
    [SnapshotID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareInfo] (
    [AssetID] int NULL,
    [ConnectionState] nvarchar(max) NULL,
    [DatacenterID] int NULL,
    [DomainName] nvarchar(max) NULL,
    [EsxiClusterID] int NULL,
    [HostName] nvarchar(max) NULL,
    [lastchanged] datetime NULL,
    [MemorySize] bigint NULL,
    [numCpuCores] int NULL,
    [PowerState] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL,
    [VmwareID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareNetwork] (
    [HostID] int NULL,
    [IPAddress] nvarchar(max) NULL,
    [IPv6Address] nvarchar(max) NULL,
    [IPv6Addresses] nvarchar(max) NULL,
    [lastchanged] datetime NULL,
    [MAC] nvarchar(max) NULL,
    [Mtu] bigint NULL,
    [Name] nvarchar(max) NULL,
    [NetworkID] int NULL,
    [NetworkType] int NULL,
    [Speed] bigint NULL,
    [Subnet] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblVmwareProductInfo] (
    [HostID] int NULL,
    [Name] nvarchar(max) NULL,
    [ProductInfoID] int NULL,
    [VCenterID] int NULL
);
GO

CREATE TABLE [dbo].[tblVmwareVcenters] (
    [AssetID] int NULL,
    [VcenterID] int NULL
);
GO

CREATE TABLE [dbo].[tblVolume] (
    [AssetID] int NULL,
    [Automount] nvarchar(max) NULL,
    [BlockSize] nvarchar(max) NULL,
    [Capacity] nvarchar(max) NULL,
    [Compressed] nvarchar(max) NULL,
    [DeviceId] int NULL,
    [DirtyBitSet] nvarchar(max) NULL,
    [DriveLetter] nvarchar(max) NULL,
    [DriveTypeId] int NULL,
    [ErrorCleared] nvarchar(max) NULL,
    [ErrorDescription] nvarchar(max) NULL,
    [ErrorMethodology] nvarchar(max) NULL,
    [FileSystem] nvarchar(max) NULL,
    [FreeSpace] nvarchar(max) NULL,
    [IndexingEnabled] nvarchar(max) NULL,
    [Label] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [PageFilePresent] nvarchar(max) NULL,
    [SupportsDiskQuotas] nvarchar(max) NULL,
    [SupportsFileBasedCompression] nvarchar(max) NULL,
    [Volumeid] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblWarranty] (
    [AssetId] int NULL,
    [LastWarrantySuccess] datetime NULL,
    [PurchaseCountry] nvarchar(max) NULL,
    [ShipDate] datetime NULL,
    [WarrantyId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblWarrantyDetails] (
    [ServiceType] nvarchar(max) NULL,
    [WarrantyDetailsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [WarrantyEndDate] datetime NULL,
    [WarrantyId] int NULL,
    [WarrantyStartDate] datetime NULL
);
GO

CREATE TABLE [dbo].[tblWindowsCluster] (
    [Fqdn] nvarchar(max) NULL,
    [IpAddress] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [WindowsClusterId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblWindowsClusterNode] (
    [AssetId] int NULL,
    [WindowsClusterNodeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tblWinSAT] (
    [AssetId] int NULL,
    [CpuScore] nvarchar(max) NULL,
    [D3DScore] nvarchar(max) NULL,
    [DiskScore] nvarchar(max) NULL,
    [GraphicsScore] nvarchar(max) NULL,
    [LastChanged] nvarchar(max) NULL,
    [MemoryScore] nvarchar(max) NULL,
    [WinSatAssessmentState] nvarchar(max) NULL,
    [WinSatId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [WinSprLevel] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblWorkflowFormFieldInfo] (
    [associatedid] int NULL,
    [associatedType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tblWorkOperationLink] (
    [AssetId] int NULL
);
GO

CREATE TABLE [dbo].[ticket_type] (
    [teamid] int NULL,
    [ticket_typeid] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[Tickets] (
    [AccountId] int NULL,
    [AliasEmail] nvarchar(max) NULL,
    [ClosedDateTime] datetime NULL,
    [TeamId] int NULL,
    [TicketId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TicketStateId] int NULL,
    [TicketTypeId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[TicketsAttachment] (
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[TicketsAutoClose] (
    [AccountId] int NULL,
    [AgentId] int NULL,
    [AliasEmail] nvarchar(max) NULL,
    [ClosingDays] int NULL,
    [Data] nvarchar(max) NULL,
    [DeleteDays] int NULL,
    [Email] nvarchar(max) NULL,
    [EmailAddress] nvarchar(max) NULL,
    [EmailCustomResponse] nvarchar(max) NULL,
    [EmailTo] nvarchar(max) NULL,
    [IsClosingDaysHours] bit NULL,
    [IsDeleteDaysHours] bit NULL,
    [IsWarningDaysHours] bit NULL,
    [NoteEmail] nvarchar(max) NULL,
    [PlainTextEmailResponse] nvarchar(max) NULL,
    [Priority] int NULL,
    [TeamId] int NULL,
    [Text] nvarchar(max) NULL,
    [TicketId] int NULL,
    [TicketTypeId] int NULL,
    [UserId] int NULL,
    [WarningDays] int NULL
);
GO

CREATE TABLE [dbo].[TicketsLog] (
    [Auto] nvarchar(max) NULL,
    [Reason] nvarchar(max) NULL,
    [Subject] nvarchar(max) NULL,
    [ticket] nvarchar(max) NULL,
    [TicketId] int NULL,
    [UpdateOperation] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TkHistory] (
    [HistId] int NULL,
    [StatusCode] bigint NULL
);
GO

CREATE TABLE [dbo].[tP3rPnpSoftwareSignedDriver] (
    [PnpSoftwareSignedDriverId] int NULL
);
GO

CREATE TABLE [dbo].[tP3rPnpSoftwareSignedDriverUni] (
    [are] nvarchar(max) NULL,
    [do] nvarchar(max) NULL,
    [escaping] nvarchar(max) NULL,
    [HASHBYTES] nvarchar(max) NULL,
    [Id] int NULL,
    [LastUpdatedTimestamp] nvarchar(max) NULL,
    [NULLs] nvarchar(max) NULL,
    [PairHash] nvarchar(max) NULL,
    [PARAMETERIZED] nvarchar(max) NULL,
    [PnpSoftwareSignedDriverId] int NULL,
    [Query] nvarchar(max) NULL,
    [since] nvarchar(max) NULL,
    [SQL] nvarchar(max) NULL,
    [support] int NULL,
    [the] nvarchar(max) NULL,
    [ToDelete] nvarchar(max) NULL,
    [We] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_action_path] (
    [packages] nvarchar(max) NULL,
    [path] nvarchar(max) NULL,
    [sPath] nvarchar(max) NULL,
    [webpath] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_ad_configuration] (
    [isdefault] bit NULL,
    [lastscan] int NULL,
    [port] int NULL
);
GO

CREATE TABLE [dbo].[tsys_ad_configuration_as_server] (
    [ad_configurationid] int NULL,
    [server] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_config] (
    [content] nvarchar(max) NULL,
    [Daily] nvarchar(max) NULL,
    [disclaimer] nvarchar(max) NULL,
    [fromname] nvarchar(max) NULL,
    [Here] nvarchar(max) NULL,
    [lastscanmins] datetime NULL,
    [password] nvarchar(max) NULL,
    [port] int NULL,
    [report] nvarchar(max) NULL,
    [server] nvarchar(max) NULL,
    [sslenabled] bit NULL,
    [subject] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [your] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_mailserver] (
    [server] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_network_interfaces] (
    [enabled_for_asset_radar] nvarchar(max) NULL,
    [ipend] nvarchar(max) NULL,
    [ipstart] nvarchar(max) NULL,
    [macaddress] nvarchar(max) NULL,
    [machine] nvarchar(max) NULL,
    [network_description] nvarchar(max) NULL,
    [network_id] int NULL,
    [network_name] nvarchar(max) NULL,
    [rule_enabled] bit NULL,
    [server] nvarchar(max) NULL,
    [subnet] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_sendto] (
    [server] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_servers] (
    [alive] int NULL,
    [assetradarmode] nvarchar(max) NULL,
    [concurrentthreads] int NULL,
    [dnsdomain] nvarchar(max) NULL,
    [domain_dns] nvarchar(max) NULL,
    [enable_asset_recognition] bit NULL,
    [endip] decimal(18,0) NULL,
    [id] int NULL,
    [ipscanthreads] int NULL,
    [is64bit] bit NULL,
    [isdomain] bit NULL,
    [last_ip_scan] int NULL,
    [last_services_update] int NULL,
    [mailserver] bit NULL,
    [maxdeploymentthreads] int NULL,
    [scanprogress] int NULL,
    [server] nvarchar(max) NULL,
    [serviceversion] nvarchar(max) NULL,
    [startip] decimal(18,0) NULL,
    [totalprocessed] nvarchar(max) NULL,
    [userdomain] nvarchar(max) NULL,
    [username] nvarchar(max) NULL,
    [username_domain] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_as_service_comm] (
    [service] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_assets_ess] (
    [assetid] int NULL,
    [assetname] nvarchar(max) NULL,
    [assetuseridlink] int NULL
);
GO

CREATE TABLE [dbo].[tsys_config] (
    [installationmode] nvarchar(max) NULL,
    [isdefault] bit NULL,
    [lastcompressbackup] nvarchar(max) NULL,
    [lastcompressservice] nvarchar(max) NULL,
    [lastscan] datetime2 NULL,
    [lastserversupdate] datetime NULL,
    [lastupdatebackup] nvarchar(max) NULL,
    [lastupdateservice] int NULL,
    [license_key] nvarchar(max) NULL,
    [nextcompressbackup] nvarchar(max) NULL,
    [nextcompressservice] nvarchar(max) NULL,
    [nextupdatebackup] nvarchar(max) NULL,
    [nextupdateservice] nvarchar(max) NULL,
    [package_share] nvarchar(max) NULL,
    [packages] nvarchar(max) NULL,
    [path] nvarchar(max) NULL,
    [shared] bit NULL,
    [storage] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_groups_default] (
    [groupdesc] nvarchar(max) NULL,
    [groupname] nvarchar(max) NULL,
    [isdefault] bit NULL,
    [objectid] int NULL,
    [requiresa] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_iplocation] (
    [endib] nvarchar(max) NULL,
    [ipend] nvarchar(max) NULL,
    [ipstart] nvarchar(max) NULL,
    [location] nvarchar(max) NULL,
    [startib] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_packages_job] (
    [server] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_packages_schedule] (
    [id] int NULL,
    [ignoreschedulebefore] nvarchar(max) NULL,
    [lastrun] datetime NULL,
    [recurrencepattern] nvarchar(max) NULL,
    [recurrencevalue] nvarchar(max) NULL,
    [schedulestate] nvarchar(max) NULL,
    [scheduletime] datetime NULL,
    [scheduletype] nvarchar(max) NULL,
    [switch] nvarchar(max) NULL,
    [task_id] int NULL
);
GO

CREATE TABLE [dbo].[tsys_packages_task] (
    [allservers] nvarchar(max) NULL,
    [id] int NULL,
    [servers] nvarchar(max) NULL,
    [user_id] int NULL,
    [username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_packages_task_exec] (
    [allservers] nvarchar(max) NULL,
    [create_time] datetime NULL,
    [event] nvarchar(max) NULL,
    [id] int NULL,
    [server] nvarchar(max) NULL,
    [servers] nvarchar(max) NULL,
    [start_time] datetime NULL,
    [task_id] int NULL,
    [task_state] int NULL,
    [thin_schedule_id] int NULL,
    [user_id] int NULL,
    [username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_packages_task_exec_log] (
    [locked] bit NULL,
    [task_exec_id] int NULL
);
GO

CREATE TABLE [dbo].[tsys_tickets] (
    [assetid] int NULL,
    [assignedto] nvarchar(max) NULL,
    [attachments] nvarchar(max) NULL,
    [authorid] int NULL,
    [categoryid] int NULL,
    [clientid] int NULL,
    [datecreated] datetime NULL,
    [id] int NULL,
    [isnoteaboveasset] nvarchar(max) NULL,
    [lastauthorid] int NULL,
    [lastnotedate] datetime NULL,
    [LIMIT] int NULL,
    [priority] int NULL,
    [statusid] nvarchar(450) NULL,
    [suggestionid] int NULL,
    [suggestiontypecode] nvarchar(max) NULL,
    [tags] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_tickets_hist] (
    [assetid] int NULL,
    [attachments] nvarchar(max) NULL,
    [authorid] int NULL,
    [categoryid] int NULL,
    [clientid] int NULL,
    [created_by_service] nvarchar(max) NULL,
    [datecreated] datetime NULL,
    [datemodified] datetime NULL,
    [description] nvarchar(max) NULL,
    [id] int NULL,
    [isnoteaboveasset] nvarchar(max) NULL,
    [lastauthorid] int NULL,
    [lastnotedate] datetime NULL,
    [otherassignees] nvarchar(max) NULL,
    [priority] int NULL,
    [statusid] nvarchar(450) NULL,
    [suggestionid] int NULL,
    [suggestiontypecode] nvarchar(max) NULL,
    [tags] nvarchar(max) NULL,
    [title] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_tickets_notes] (
    [datecreated] datetime NULL,
    [id] int NULL,
    [LIMIT] int NULL,
    [ticketid] int NULL
);
GO

CREATE TABLE [dbo].[tsys_update] (
    [compressbackupid] int NULL,
    [compressbackupms] nvarchar(max) NULL,
    [compressserviceid] int NULL,
    [compressservicems] nvarchar(max) NULL,
    [deploymentsparallel] int NULL,
    [sccmsched1] nvarchar(max) NULL,
    [sccmsched2] nvarchar(max) NULL,
    [sccmsched3] nvarchar(max) NULL,
    [sccmsched4] nvarchar(max) NULL,
    [updatebackupid] int NULL,
    [updatebackupms] nvarchar(max) NULL,
    [updateserviceid] int NULL,
    [updateservicems] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsys_users] (
    [email] nvarchar(max) NULL,
    [userid] int NULL
);
GO

CREATE TABLE [dbo].[tsys_warranty] (
    [id] int NULL
);
GO

CREATE TABLE [dbo].[tsysactions] (
    [Action] int NULL,
    [ActionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Advanced] bit NULL,
    [Confirmation] bit NULL,
    [Description] nvarchar(max) NULL,
    [enabled] bit NULL,
    [Icon] nvarchar(max) NULL,
    [Ishyperlink] bit NULL
);
GO

CREATE TABLE [dbo].[tsysAdsi] (
    [AdsiID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AdsiPath] nvarchar(max) NULL,
    [CloudID] nvarchar(128) NULL,
    [Enabled] bit NULL,
    [LastScanned] datetime2 NULL,
    [Password] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [ScanSched] nvarchar(max) NULL,
    [ScanTypeID] int NULL,
    [Username] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAdsischedule] (
    [AdsiID] int NULL,
    [AdsiPath] nvarchar(max) NULL,
    [CloudID] nvarchar(max) NULL,
    [Day1] bit NULL,
    [Day1time] datetime NULL,
    [Day2] bit NULL,
    [Day2time] datetime NULL,
    [Day3] bit NULL,
    [Day3time] datetime NULL,
    [Day4] bit NULL,
    [Day4time] datetime NULL,
    [Day5] bit NULL,
    [Day5time] datetime NULL,
    [Day6] bit NULL,
    [Day6time] datetime NULL,
    [Day7] bit NULL,
    [Day7time] datetime NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [LastScanned] datetime NULL,
    [Netbiosdomain] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [Scantarget] nvarchar(max) NULL,
    [Scantype] int NULL,
    [ScanTypeID] int NULL,
    [ScheduleID] int NULL,
    [Servername] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL
);
GO

-- The AirWatch scanning targets: the console lists them by ScanningTargetId; the service's AirWatch scanning job reads and
-- stamps them as the other scanning targets (its DL map).
CREATE TABLE [dbo].[tsysAirWatchScanningTarget] (
    [Lastscanned] datetime2 NULL,
    [ScanningTargetId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Servername] nvarchar(max) NULL,
    [ScheduleId] int NOT NULL,
    [ScanNow] bit NOT NULL DEFAULT 0,
    [Enabled] bit NOT NULL DEFAULT 1,
    [Description] nvarchar(1000) NULL,
    [CloudId] nvarchar(128) NULL,
    [ErrorText] nvarchar(500) NULL
);
GO

CREATE TABLE [dbo].[tsysAirWatchScanningTargetCredential] (
    [CredId] int NULL,
    [Priority] nvarchar(max) NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysAirWatchScanningTargetCredentialRel] (
    [AirWatchCredentialID] int NULL,
    [AirWatchScanningTargetID] int NULL
);
GO

CREATE TABLE [dbo].[tsysAndroidOs] (
    [Name] nvarchar(max) NULL,
    [Version] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysantivirus] (
    [Software] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysApiKeys] (
    [description] nvarchar(max) NULL,
    [key] nvarchar(max) NULL,
    [keyid] int NULL
);
GO

CREATE TABLE [dbo].[tsysASDomains] (
    [AsDomainId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AsDomainName] nvarchar(max) NULL,
    [CloudID] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Domainname] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [Intervalinsecs] int NULL,
    [LastScanned] datetime NULL,
    [MaxRescantimeinsecs] int NULL,
    [MinRescantimeinsecs] int NULL,
    [Netbiosname] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [scantype] int NULL,
    [Servername] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysASOU] (
    [AsDomainID] int NULL,
    [AsOuId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AsOUPath] nvarchar(max) NULL,
    [dc] int NULL,
    [OU] nvarchar(max) NULL,
    [Servername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysASServers] (
    [activescanning] bit NULL,
    [AllowBriviVelConfigDownload] bit NULL,
    [AssetGroupsScannow] nvarchar(max) NULL,
    [AssetRadarCompatibleLastScanned] datetime NULL,
    [CheckAssetRadarCompatibilityNow] bit NULL,
    [ClearQueue] bit NULL,
    [ConcurrentThreads] int NULL,
    [CreateAssetsFromForwardedPackets] bit NULL,
    [DelAssetRadarComp] bit NULL,
    [DelAssetRadarCompUnknownOnly] bit NULL,
    [DelAssetRadarCompUnknownOnlyDays] int NULL,
    [DelAssetRadarDays] int NULL,
    [DelAssetRadarLogDays] int NULL,
    [DELCOMP] bit NULL,
    [DELCOMPDAYS] int NULL,
    [DelConfigurationLogDays] int NULL,
    [DELDEPLOYMENTLOGDAYS] int NULL,
    [DELEVENTDAYS] int NULL,
    [DELHIST] bit NULL,
    [DELHISTDAYS] int NULL,
    [DelHyperVLogsDays] int NULL,
    [DelLapsDays] int NULL,
    [DelLoginLogDays] int NULL,
    [DELLOGONINFO] int NULL,
    [DelPerformanceCounterDays] int NULL,
    [DELSCCMCOMP] bit NULL,
    [DelSccmDataDays] int NULL,
    [DELSYSLOGDAYS] int NULL,
    [DELUptimeDays] int NULL,
    [DelWindowsClusterLogsDays] int NULL,
    [DoFallbackScanning] bit NULL,
    [EnableAssetRecognition] bit NULL,
    [EnableProxy] bit NULL,
    [EnableProxyAuth] bit NULL,
    [enableWarrantyScanning] bit NULL,
    [EncryptionKeyHash] nvarchar(max) NULL,
    [EndIP] decimal(18,0) NULL,
    [EVfailure] bit NULL,
    [EVinfo] bit NULL,
    [EVsuccess] bit NULL,
    [EVwarning] bit NULL,
    [InstallAssetRadarDriverNow] bit NULL,
    [IomtCleanup] bit NULL,
    [IomtCleanupDays] int NULL,
    [IPscannow] bit NULL,
    [IPscanThreads] int NULL,
    [IsAssetRadarCompatible] bit NULL,
    [IsAssetRadarEnabled] int NULL,
    [LastActiveScan] datetime NULL,
    [Listenport] int NULL,
    [MailServer] bit NULL,
    [MAKEACTIVE] bit NULL,
    [MAKEACTIVEINDIRECT] bit NULL,
    [MaxDeploymentThreads] int NULL,
    [NAADCOMP] bit NULL,
    [NACOMP] bit NULL,
    [NACOMPDAYS] int NULL,
    [NADICOMP] bit NULL,
    [NonActiveAssetRadarComp] bit NULL,
    [NonActiveAssetRadarCompDays] int NULL,
    [NonActiveAssetRadarCompUnknownOnly] bit NULL,
    [NonActiveAssetRadarCompUnknownOnlyDays] int NULL,
    [ProxyDomain] nvarchar(max) NULL,
    [ProxyLogin] nvarchar(max) NULL,
    [ProxyName] nvarchar(max) NULL,
    [proxyPassword] nvarchar(max) NULL,
    [ProxyPasswordKeyHash] int NULL,
    [ProxyPort] int NULL,
    [ProxyTimeout] int NULL,
    [REFRADCOMP] bit NULL,
    [REFRADUSERS] bit NULL,
    [renamedComputerDetection] bit NULL,
    [RenamedComputerDetectionWithoutMac] bit NULL,
    [RMADCOMP] bit NULL,
    [RMADUSER] bit NULL,
    [RMDICOMP] bit NULL,
    [RMDIUSER] bit NULL,
    [s] nvarchar(max) NULL,
    [SADDCOMP] bit NULL,
    [SADDUSER] bit NULL,
    [ScanHistoryDays] int NULL,
    [ScanLastLogon] bit NULL,
    [SendAlertreports] bit NULL,
    [SendEventAlerts] bit NULL,
    [Servername] nvarchar(450) NULL,
    [Servicelastpolled] datetime NULL,
    [Servicestarted] datetime NULL,
    [SetLastSeenForIndirectScans] int NULL,
    [ShouldCleanAssetServiceUnis] bit NULL,
    [ShouldCleanAutorunUnis] bit NULL,
    [ShouldCleanBootConfigurationUnis] bit NULL,
    [ShouldCleanDriverUnis] bit NULL,
    [ShouldCleanExtendedDisplayUnis] bit NULL,
    [ShouldCleanFeatureUnis] bit NULL,
    [ShouldCleanGroupUnis] bit NULL,
    [ShouldCleanQuickFixEngineeringUnis] bit NULL,
    [ShouldCleanShareUnis] bit NULL,
    [ShouldCleanSoftwareUnis] bit NULL,
    [SkipCrossDomainADRelations] bit NULL,
    [SkipUnknownDomainADRelations] bit NULL,
    [SMTPUseSSL] nvarchar(max) NULL,
    [StartIP] decimal(18,0) NULL,
    [SupportDhcpRelay] bit NULL,
    [SupportErspan] bit NULL,
    [SupportUdpTunnel] bit NULL,
    [sysASSCHActivescanning] nvarchar(max) NULL,
    [sysASSCHAllowBriviVelConfigDownload] nvarchar(max) NULL,
    [sysASSCHAssetRadarCompatibleLastScanned] datetime NULL,
    [sysASSCHCheckAssetRadarCompatibilityNow] nvarchar(max) NULL,
    [sysASSCHClearQueue] nvarchar(max) NULL,
    [sysASSCHCreateAssetsFromForwardedPackets] nvarchar(max) NULL,
    [sysASSCHDelAssetRadarComp] nvarchar(max) NULL,
    [sysASSCHDelAssetRadarCompUnknownOnly] nvarchar(max) NULL,
    [sysASSCHDelAssetRadarCompUnknownOnlyDays] int NULL,
    [sysASSCHDelAssetRadarDays] int NULL,
    [sysASSCHDelAssetRadarLogDays] int NULL,
    [sysASSCHDelComp] nvarchar(max) NULL,
    [sysASSCHDelCompDays] int NULL,
    [sysASSCHDelConfigurationLogDays] int NULL,
    [sysASSCHDelDeploymentLogDays] int NULL,
    [sysASSCHDelEventDays] int NULL,
    [sysASSCHDelHist] nvarchar(max) NULL,
    [sysASSCHDelHistDays] int NULL,
    [sysASSCHDelHyperVLogsDays] int NULL,
    [sysASSCHDelLapsDays] int NULL,
    [sysASSCHDelLoginLogDays] int NULL,
    [sysASSCHDelLogonInfo] nvarchar(max) NULL,
    [sysASSCHDelNonPresentAdGroups] nvarchar(max) NULL,
    [sysASSCHDelNonPresentAzureAdGroups] nvarchar(max) NULL,
    [sysASSCHDelPerformanceCounterDays] int NULL,
    [sysASSCHDelSccmComp] nvarchar(max) NULL,
    [sysASSCHDelSccmDataDays] int NULL,
    [sysASSCHDelSysLogDays] int NULL,
    [sysASSCHDelUptimeDays] int NULL,
    [sysASSCHDelWindowsClusterLogsDays] int NULL,
    [sysASSCHDoFallbackScanning] nvarchar(max) NULL,
    [sysASSCHIgnoreNonWindowsForComputerPaths] nvarchar(max) NULL,
    [sysASSCHInstallAssetRadarDriverNow] nvarchar(max) NULL,
    [sysASSCHIsAssetRadarCompatible] nvarchar(max) NULL,
    [sysASSCHIsAssetRadarEnabled] int NULL,
    [sysASSCHLastActiveServer] nvarchar(max) NULL,
    [sysASSCHMakeActive] nvarchar(max) NULL,
    [sysASSCHMakeActiveIndirect] nvarchar(max) NULL,
    [sysASSCHNaAdComp] nvarchar(max) NULL,
    [sysASSCHNaComp] nvarchar(max) NULL,
    [sysASSCHNaCompDays] int NULL,
    [sysASSCHNaDiComp] nvarchar(max) NULL,
    [sysASSCHNonActiveAssetRadarComp] nvarchar(max) NULL,
    [sysASSCHNonActiveAssetRadarCompDays] int NULL,
    [sysASSCHNonActiveAssetRadarCompUnknownOnly] nvarchar(max) NULL,
    [sysASSCHNonActiveAssetRadarCompUnknownOnlyDays] int NULL,
    [sysASSCHRefrAdComp] nvarchar(max) NULL,
    [sysASSCHRefrAdUsers] nvarchar(max) NULL,
    [sysASSCHRenamedComputerDetection] nvarchar(max) NULL,
    [sysASSCHRenamedComputerDetectionWithoutMac] nvarchar(max) NULL,
    [sysASSCHRmaDComp] nvarchar(max) NULL,
    [sysASSCHRmaDiComp] nvarchar(max) NULL,
    [sysASSCHRmaDiUser] nvarchar(max) NULL,
    [sysASSCHRmaDUser] nvarchar(max) NULL,
    [sysASSCHSAddComp] nvarchar(max) NULL,
    [sysASSCHSAddUser] nvarchar(max) NULL,
    [sysASSCHScanDisabledAzureAdUsers] nvarchar(max) NULL,
    [sysASSCHScanHistoryDays] int NULL,
    [sysASSCHScanLastLogon] nvarchar(max) NULL,
    [sysASSCHScanSecurityGroups] nvarchar(max) NULL,
    [sysASSCHSetLastSeenForIndirectScans] nvarchar(max) NULL,
    [sysASSCHShouldCleanAssetServiceUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanAutorunUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanBootConfigurationUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanDriverUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanExtendedDisplayUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanFeatureUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanGroupUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanQuickFixEngineeringUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanShareUnis] nvarchar(max) NULL,
    [sysASSCHShouldCleanSoftwareUnis] nvarchar(max) NULL,
    [sysASSCHSkipCrossDomainADRelations] nvarchar(max) NULL,
    [sysASSCHSkipUnknownDomainADRelations] nvarchar(max) NULL,
    [sysASSCHSupportDhcpRelay] nvarchar(max) NULL,
    [sysASSCHSupportErspan] nvarchar(max) NULL,
    [sysASSCHSupportUdpTunnel] nvarchar(max) NULL,
    [sysASSCHTriggerIpScanForForwardedPackets] nvarchar(max) NULL,
    [sysASSCHUniTableCleanupDays] int NULL,
    [sysASSCHWorkgroupScanning] nvarchar(max) NULL,
    [syssysOUASSSE] nvarchar(max) NULL,
    [TriggerIpScanForForwardedPackets] bit NULL,
    [UniTableCleanupDays] int NULL,
    [Version] nvarchar(max) NULL,
    [workgroupscanning] nvarchar(max) NULL,
    [IsAutoUpdateFetcher] bit NOT NULL DEFAULT 0,
    [AutoUpdateType] int NOT NULL DEFAULT 0,
    [IsAutoUpdateTriggeredByUser] bit NOT NULL DEFAULT 0,
    [Is64bit] bit NULL,
    [AutoUpdateFeedbackMessage] nvarchar(max) NULL,
    -- The scan server's machine as the first-run wizard reads it (LS.WS.FirstRun).
    [DNSName] nvarchar(max) NULL,
    [DomainName] nvarchar(max) NULL,
    [IsDomain] bit NOT NULL DEFAULT 0,
    [Currentuser] nvarchar(max) NULL,
    -- The scanning scope's Azure AD options (Scanning/ScanningMethods/ScanningScope.aspx): the service's names of them
    -- (TsysASServersCachedRow); their stored column names are hidden strings there.
    [ScanDisabledAzureAdDevices] bit NULL,
    [RemoveDisabledAzureAdDevices] bit NULL,
    [ScanDisabledAzureAdUsers] bit NULL,
    [RemoveDisabledAzureAdUsers] bit NULL,
    [RefreshAzureAdDeviceDetails] bit NULL,
    [RefreshAzureAdUserDetails] bit NULL,
    [MergeAzureAdDevice] bit NULL
);
GO

CREATE TABLE [dbo].[tsysAssetGroup] (
    [AssetGroupID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [CloudID] nvarchar(128) NULL,
    [Enabled] bit NULL,
    [LastScanned] datetime2 NULL,
    [RealID] int NULL,
    [Recurring] bit NULL,
    [Recurringminute] nvarchar(max) NULL,
    [ScanAsDNS] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [ScanType] int NULL
);
GO

CREATE TABLE [dbo].[tsysAssetGroupScan] (
    [already] nvarchar(max) NULL,
    [ASIpend] nvarchar(max) NULL,
    [Asset] nvarchar(max) NULL,
    [AssetGroupID] int NULL,
    [AssetGroupScanID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [assetid] int NULL,
    [AssetType] int NULL,
    [CloudID] nvarchar(max) NULL,
    [CronBasedSchedule] bit NULL,
    [Day1] bit NULL,
    [Day1time] datetime NULL,
    [Day2] bit NULL,
    [Day2time] datetime NULL,
    [Day3] bit NULL,
    [Day3time] datetime NULL,
    [Day4] bit NULL,
    [Day4time] datetime NULL,
    [Day5] bit NULL,
    [Day5time] datetime NULL,
    [Day6] bit NULL,
    [Day6time] datetime NULL,
    [Day7] bit NULL,
    [Day7time] datetime NULL,
    [Description] nvarchar(max) NULL,
    [DNS] nvarchar(max) NULL,
    [DNSName] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [IPAddress] nvarchar(max) NULL,
    [LastAssetTypescan] datetime NULL,
    [LastScanned] datetime NULL,
    [Minutes] bit NULL,
    [RealId] int NULL,
    [Recurring] bit NULL,
    [RecurringMinute] int NULL,
    [Report] nvarchar(max) NULL,
    [ScanAsDNS] bit NULL,
    [ScanNow] bit NULL,
    [ScanType] int NULL,
    [Servername] nvarchar(max) NULL,
    [ServiceTag] nvarchar(max) NULL,
    [This] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL,
    [used] nvarchar(max) NULL,
    [Waittime] int NULL
);
GO

CREATE TABLE [dbo].[tsysAssetRelationTypes] (
    [Name] nvarchar(max) NULL,
    [RelationTypeIcon10] nvarchar(max) NULL,
    [RelationTypeIcon16] nvarchar(max) NULL,
    [RelationTypeID] int NULL,
    [ReverseName] nvarchar(max) NULL,
    [Standard] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAssetTypeExclude] (
    [AssetType] int NULL,
    [AssetTypeExclusionID] int NULL,
    [CloudID] nvarchar(128) NULL,
    [Comment] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAssetTypes] (
    [AssetType] int NULL,
    [AssetTypeIcon10] nvarchar(max) NULL,
    [AssetTypeIcon16] nvarchar(max) NULL,
    [AssetTypeIcon48] nvarchar(max) NULL,
    [AssetTypename] nvarchar(200) NULL,
    [target] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysASSites] (
    [asdomainid] int NULL,
    [AsSiteId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [assitename] nvarchar(max) NULL,
    [Domain] nvarchar(max) NULL,
    [NetbiosName] nvarchar(max) NULL,
    [Servername] nvarchar(max) NULL,
    [Sitename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysASWorkgroups] (
    [ASWorkgroupsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [LastScanned] datetime NULL,
    [ScanNow] bit NULL,
    [Servername] nvarchar(max) NULL,
    [ThisServer] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL,
    [Workgroup] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAWSRegion] (
    [Code] nvarchar(max) NULL,
    [Icon] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [RegionId] int NULL
);
GO

CREATE TABLE [dbo].[tsysAWSScanningRegion] (
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [Lastscanned] datetime2 NULL,
    [RegionId] int NULL,
    [ScanningRegionId] int NULL,
    [ScanNow] bit NULL,
    [ScheduleId] int NULL,
    [Servername] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAWSScanningRegionCredential] (
    [CredId] int NULL,
    [Priority] int NULL,
    [ScanningRegionCredentialId] int NULL,
    [ScanningRegionId] int NULL
);
GO

CREATE TABLE [dbo].[tsysAwsScanningRegionCredentialRel] (
    [AwsCredentialID] int NULL,
    [AwsScanningRegionID] int NULL
);
GO

CREATE TABLE [dbo].[tsysAzureCredential] (
    [AzureCredentialID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ClientID] int NULL
);
GO

CREATE TABLE [dbo].[tsysAzureFilter] (
    [Filter] nvarchar(max) NULL,
    [FilterType] nvarchar(max) NULL,
    [Id] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysAzureScanningTarget] (
    [AzureClientId] int NULL,
    [AzureScanningTargetID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [Lastscanned] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [ScanningTargetId] int NULL,
    [ScanNow] bit NULL,
    [ScheduleId] int NULL,
    [Servername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysAzureScanningTargetCredential] (
    [CredId] int NULL,
    [Priority] int NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysAzureScanningTargetCredentialRel] (
    [AzureCredentialID] int NULL,
    [AzureScanningTargetID] int NULL
);
GO

CREATE TABLE [dbo].[tsysChromeOSCredential] (
    [ChromeOSCredentialID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ClientID] int NULL
);
GO

CREATE TABLE [dbo].[tsysChromeOsScanningTarget] (
    [ChromeOSClientId] int NULL,
    [ChromeOSScanningTargetID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [LastScanned] datetime2 NULL,
    [ScanningTargetId] int NULL,
    [Servername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysChromeOsScanningTargetCredential] (
    [CredId] int NULL,
    [Priority] nvarchar(max) NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysClients] (
    [ClActive] bit NULL,
    [ClMode] int NULL,
    [ClName] nvarchar(max) NULL,
    [ClPassword] nvarchar(max) NULL,
    [ClSID] nvarchar(450) NULL
);
GO

CREATE TABLE [dbo].[tsyscloudconfiguration] (
    [AccessToken] nvarchar(max) NULL,
    [ClientKey] nvarchar(max) NULL,
    [ClientName] nvarchar(max) NULL,
    [CloudConfigurationId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [EnablePushToCloud] bit NULL,
    [FeedbackMessage] nvarchar(max) NULL,
    [InstallKey] uniqueidentifier NULL,
    [RefreshToken] nvarchar(max) NULL,
    [ScanningServerName] nvarchar(max) NULL,
    [Status] int NOT NULL DEFAULT 0,
    [UserDomain] nvarchar(max) NULL,
    [UserName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysCloudJobStatus] (
    [JobId] nvarchar(200) NULL,
    [Status] nvarchar(50) NULL,
    [LastChanged] datetime NULL
);
GO

CREATE TABLE [dbo].[TsysConfig] (
    [Actionpath] nvarchar(max) NULL,
    [adminlogin] bit NULL,
    [AgentsTrialDateTo] nvarchar(max) NULL,
    [AgentsTrialMode] bit NULL,
    [assetdashboard] bit NULL,
    [AssetState] nvarchar(max) NULL,
    [BlockInOnPrem] bit NULL,
    [Config] varchar(50) NULL,
    [ConfigurationId] nvarchar(64) NULL,
    [DefaultLanguage] int NULL,
    [DefaultPackageShare] nvarchar(max) NULL,
    [DefaultShareKeyHash] int NULL,
    [DefaultSharePassword] nvarchar(max) NULL,
    [DefaultShareUsername] nvarchar(max) NULL,
    [DoNotShrinkLogFiles] bit NULL,
    [Firstrun] bit NULL,
    [HideCloudTab] bit NULL,
    [Id] nvarchar(max) NULL,
    [InstallationMode] int NULL,
    [InstallStatus] int NULL,
    [IsExtendedDisplayScanningEnabled] bit NULL,
    [LanguageUpdate] int NULL,
    [LastBriviVelVersion] nvarchar(max) NULL,
    [LastDalteLorClientVersion] nvarchar(max) NULL,
    [LastUpdateCheck] datetime2 NULL,
    [licensekey] nvarchar(max) NULL,
    [MassEditInfo] bit NULL,
    [MigrateToNetworkDiscovery] bit NULL,
    [RenameWorkgroupCredential] bit NULL,
    [SchemaVersion] int NULL,
    [showrolechanges] bit NULL,
    [updatecheck] bit NULL,
    [UseFileEncryption] bit NULL,
    [WebsiteAccess] nvarchar(max) NULL,
    [WOLPort] int NULL,
    [DeploymentRunMode] int NULL,
    [Reportrefresh] int NULL,
    [AlertReportRefresh] int NULL,
    [showrolechange] bit NULL,
    [ForceHttps] bit NULL,
    [Showbanner] bit NULL,
    [Banner] nvarchar(100) NULL,
    [LatestBrivivelVersion] nvarchar(50) NULL,
    [LatestDalteLorClientVersion] nvarchar(50) NULL
);
GO

-- The console writes the credentials (the application ids as GUIDs); the service's credential cache reads every
-- column (SELECT *): the secret columns (JsonKey, ApiKey, CertificateThumbprint) encoded under KeyHash like Password,
-- the SNMPv3 digest/privacy numbers, the SSH sub type and an AWS credential's region (none: any region).
CREATE TABLE [dbo].[tsysCredentials] (
    [ApiURL] nvarchar(max) NULL,
    [AzureApplicationID] uniqueidentifier NULL,
    [Blank] bit NULL,
    [CredID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Credname] nvarchar(max) NULL,
    [Credtype] int NULL,
    [Flags] tinyint NULL,
    [GlobalKey] bit NOT NULL DEFAULT 0,
    [IntuneApplicationID] uniqueidentifier NULL,
    [KeyHash] int NULL,
    [Password] nvarchar(max) NULL,
    [Password2] nvarchar(max) NULL,
    [SSHKey] nvarchar(max) NULL,
    [Username] nvarchar(max) NULL,
    [IsCredentialComplete] bit NULL,
    [AuthenticationDigest] int NOT NULL DEFAULT 0,
    [PrivacyProtocol] int NOT NULL DEFAULT 0,
    [JsonKey] nvarchar(max) NULL,
    [ApiKey] nvarchar(max) NULL,
    [Context] nvarchar(max) NULL,
    [CloudId] nvarchar(max) NULL,
    [CertificateThumbprint] nvarchar(max) NULL,
    [SshSubType] int NULL,
    [AwsRegionCode] nvarchar(50) NULL
);
GO

CREATE TABLE [dbo].[tsysCurrentScans] (
    [assetunique] nvarchar(max) NULL,
    [IpAddress] nvarchar(max) NULL,
    [Priority] bit NULL,
    [ScanID] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Scanserver] nvarchar(max) NULL,
    [ScanType] int NULL,
    [target] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysCustomFieldTypes] (
    [typename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysCustomLayout] (
    [UiModernization] bit NULL,
    [loginlogo] nvarchar(200) NULL,
    [loginheaderimg] nvarchar(200) NULL,
    [loginheadercolor] nvarchar(20) NULL,
    [loginheaderheight] int NULL,
    [showloginheader] bit NULL,
    [loginfootertext] nvarchar(500) NULL,
    [loginfootertextcolor] nvarchar(20) NULL,
    [loginfooterheight] int NULL,
    [loginfooterimg] nvarchar(200) NULL,
    [loginfootercolor] nvarchar(20) NULL,
    [showloginfooter] bit NULL,
    [loginmessage] nvarchar(max) NULL,
    [loginmessagecolor] nvarchar(20) NULL,
    [loginmessageposition] int NULL,
    [showloginmessage] bit NULL
);
GO

CREATE TABLE [dbo].[tsysCustomNames] (
    [a] nvarchar(max) NULL,
    [Customname] nvarchar(max) NULL,
    [Displayname] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL,
    [Values] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysDBobjects] (
    [DBobjName] nvarchar(max) NULL,
    [Displayname] nvarchar(max) NULL,
    [Query] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysDeviceRecognition_NonCapture_SnmpOnly] (
    [AssetId] int NULL,
    [Ignore] nvarchar(max) NULL,
    [KeyCode] nvarchar(max) NULL,
    [LastChanged] datetime NULL,
    [MAC] nvarchar(max) NULL,
    [MacAddress] nvarchar(max) NULL,
    [SnmpPen] nvarchar(max) NULL,
    [SnmpSysDescr] nvarchar(max) NULL,
    [SnmpSysObjectId] int NULL,
    [TsysDeviceRecognition_NonCapture_SnmpOnly] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysDeviceRecognitionIgnoreManufacturer] (
    [Make] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysDomainControllers] (
    [DomainControllerDns] nvarchar(max) NULL,
    [DomainControllerID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DomainNetbios] nvarchar(max) NULL,
    [id] int NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysDomainCredentialMap] (
    [AsDomainID] int NULL,
    [CredID] int NULL
);
GO

CREATE TABLE [dbo].[tsysDomainCredentials] (
    [CredID] int NULL,
    [DomainCredentialsID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DomainName] nvarchar(max) NULL,
    [IsWorkgroup] bit NULL,
    [Priority] int NULL
);
GO

CREATE TABLE [dbo].[tsysDomainExclude] (
    [Comment] nvarchar(max) NULL,
    [DomainControllerDns] nvarchar(max) NULL,
    [DomainExcludeID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [DomainName] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL,
    [target] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysDonotscan] (
    [AssetExclusionID] int NULL,
    [AssetName] nvarchar(max) NULL,
    [Comment] nvarchar(max) NULL,
    [Server] nvarchar(max) NULL,
    [ServerName] nvarchar(max) NULL,
    [target] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsyserrors] (
    [Added] datetime2 NULL,
    [Errorid] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Errormsg] nvarchar(max) NULL,
    [Errortype] int NULL,
    [Scanserver] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsyserrortype] (
    [Errorname] nvarchar(max) NULL,
    [ErrorType] int NULL
);
GO

CREATE TABLE [dbo].[tsysEventAlert] (
    [AlertID] int NULL,
    [Name] nvarchar(max) NULL,
    [Recipients] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysEventAlerts] (
    [Alertname] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysEventfilter] (
    [AlertID] int NULL,
    [Compare] int NULL,
    [CompareValue] nvarchar(max) NULL,
    [ID] int NULL,
    [Operator] int NULL
);
GO

CREATE TABLE [dbo].[tsyseventignore] (
    [Comment] nvarchar(max) NULL,
    [Eventcode] nvarchar(max) NULL,
    [ID] int NULL,
    [IgnoreID] int NULL,
    [Sourcename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysFiles] (
    [Enabled] bit NULL,
    [FileID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [FileOrder] int NULL,
    [FileSpec] nvarchar(max) NULL,
    [Searchfile] nvarchar(max) NULL,
    [VersionID] int NULL
);
GO

CREATE TABLE [dbo].[tsyshisttables] (
    [Display] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysInitialNetworkInterfaces] (
    [AwsPass] nvarchar(max) NULL,
    [AwsUsername] nvarchar(max) NULL,
    [AzureAppId] int NULL,
    [AzureAppSecret] nvarchar(max) NULL,
    [AzureDirectoryId] int NULL,
    [AzureSubId] int NULL,
    [cbScanIP] nvarchar(max) NULL,
    [CitrixPass] nvarchar(max) NULL,
    [CitrixUsername] nvarchar(max) NULL,
    [CredentialEncryption] nvarchar(max) NULL,
    [Currentuser] nvarchar(max) NULL,
    [DNSName] nvarchar(max) NULL,
    [DomainName] nvarchar(max) NULL,
    [endIp] decimal(18,0) NULL,
    [Firstrun] bit NULL,
    [firstrunAwsRegion] nvarchar(max) NULL,
    [firstrunInterface] nvarchar(max) NULL,
    [InterfaceID] int NULL,
    [IntuneAppId] int NULL,
    [IntunePassword] nvarchar(max) NULL,
    [IntuneUsername] nvarchar(max) NULL,
    [IpEnd] nvarchar(max) NULL,
    [ipLocation] nvarchar(max) NULL,
    [IpStart] nvarchar(max) NULL,
    [is64bit] bit NULL,
    [IsDomain] bit NULL,
    [IsSqlServer] nvarchar(max) NULL,
    [license] datetime2 NULL,
    [Name] nvarchar(max) NULL,
    [Office365Pass] nvarchar(max) NULL,
    [Office365Username] nvarchar(max) NULL,
    [realEnd] nvarchar(max) NULL,
    [realStart] nvarchar(max) NULL,
    [selectedCredential] nvarchar(max) NULL,
    [Servername] nvarchar(max) NULL,
    [SNMPcom] nvarchar(max) NULL,
    [SSHPass] nvarchar(max) NULL,
    [SSHUsername] nvarchar(max) NULL,
    [startIp] decimal(18,0) NULL,
    [txtIPEnd] nvarchar(max) NULL,
    [txtIPStart] nvarchar(max) NULL,
    [updatecheck] bit NULL,
    [VCenterPass] nvarchar(max) NULL,
    [VCenterUsername] nvarchar(max) NULL,
    [VMwarePass] nvarchar(max) NULL,
    [VMwareUsername] nvarchar(max) NULL,
    [Webuser] nvarchar(max) NULL,
    [webversion] nvarchar(max) NULL,
    [WinPass] nvarchar(max) NULL,
    [WinUsername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysIntuneScanExclusions] (
    [DataType] nvarchar(max) NULL,
    [ScanServer] nvarchar(max) NULL,
    [SearchString] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysIntuneScanningTarget] (
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [firstorder] int NULL,
    [Id] int NULL,
    [Lastscanned] datetime2 NULL,
    [mapping] nvarchar(max) NULL,
    [results] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [ScheduleId] int NULL,
    [Servername] nvarchar(max) NULL,
    [type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysIntuneScanningTargetCredential] (
    [CredId] int NULL,
    [Id] int NULL,
    [Priority] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysIntuneV2ScanningTarget] (
    [CloudId] int NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] nvarchar(max) NULL,
    [ErrorText] nvarchar(max) NULL,
    [LastScanned] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ScanningTargetId] int NULL,
    [ScanNow] nvarchar(max) NULL,
    [ScheduleId] int NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysIntuneV2ScanningTargetCredential] (
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL,
    [CredId] int NULL,
    [Priority] int NULL
);
GO

CREATE TABLE [dbo].[TsysIomtDeduplication] (
    [Enabled] bit NULL,
    [FirmwareVersion] bit NULL,
    [FromHWClient] bit NULL,
    [id] int NULL,
    [IPAddress] bit NULL,
    [Manufacturer] bit NULL,
    [ModelName] bit NULL,
    [SharedField1] bit NULL,
    [SharedField2] bit NULL,
    [SharedField3] bit NULL
);
GO

CREATE TABLE [dbo].[tsysIPExclude] (
    [Comment] nvarchar(max) NULL,
    [IPaddress] nvarchar(max) NULL,
    [IPExcludeId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Server] nvarchar(max) NULL,
    [Servername] nvarchar(max) NULL,
    [target] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysIPLocations] (
    [EndIP] decimal(18,0) NULL,
    [ID] int NULL,
    [IPLocation] nvarchar(max) NULL,
    [LocationID] int NULL,
    [PackageShare] nvarchar(max) NULL,
    [realend] nvarchar(max) NULL,
    [realstart] nvarchar(max) NULL,
    [ShareKeyHash] int NULL,
    [SharePassword] nvarchar(max) NULL,
    [ShareUsername] nvarchar(max) NULL,
    [StartIP] decimal(18,0) NULL
);
GO

CREATE TABLE [dbo].[tsysIPRangeCredentials] (
    [CredID] int NULL,
    [ipRangeCredentialsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [IPrangeID] int NULL,
    [Priority] int NULL
);
GO

-- The IP ranges' credentials as the service's credential cache reads them: the console maps them in tsysIPRangeCredentials.
CREATE VIEW [dbo].[tsysIPRangeCredentialMap] AS
SELECT [IPrangeID] AS [IPRangeID], [CredID] FROM [dbo].[tsysIPRangeCredentials];
GO

CREATE TABLE [dbo].[tsysIPScanRanges] (
    [Day1] bit NULL,
    [Day1time] datetime NULL,
    [Day2] bit NULL,
    [Day2time] datetime NULL,
    [Day3] bit NULL,
    [Day3time] datetime NULL,
    [Day4] bit NULL,
    [Day4time] datetime NULL,
    [Day5] bit NULL,
    [Day5time] datetime NULL,
    [Day6] bit NULL,
    [Day6time] datetime NULL,
    [Day7] bit NULL,
    [Day7time] datetime NULL,
    [Description] nvarchar(max) NULL,
    [DontPing] bit NULL,
    [Enabled] bit NULL,
    [Ipend] nvarchar(max) NULL,
    [IPIgnoreKnownWindows] bit NULL,
    [IPIgnoreWindows] bit NULL,
    [IprangeID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Ipstart] nvarchar(max) NULL,
    [LastIPscan] datetime NULL,
    [Minutes] bit NULL,
    [NoSSH] bit NULL,
    [PingTimeout] int NULL,
    [Recurring] bit NULL,
    [SavePingedIP] bit NULL,
    [ScanNow] bit NULL,
    [Servername] nvarchar(max) NULL,
    [SIPPort] int NULL,
    [SSHport] int NULL,
    [Waittime] int NULL
);
GO

-- The IP ranges as the service's scan range cache reads them: the console keeps them in tsysIPScanRanges.
CREATE VIEW [dbo].[tsysIPScanRange] AS
SELECT [IprangeID] AS [ID], [Servername] AS [Server], [Enabled], [Ipstart] AS [Startrange], [Ipend] AS [Endrange],
    CAST(NULL AS nvarchar(max)) AS [ExclusionRange], CAST(NULL AS nvarchar(max)) AS [CloudId], [LastIPscan] AS [ScannedDate], [ScanNow],
    [PingTimeout], [DontPing], [NoSSH], [IPIgnoreWindows] AS [WINscan], [IPIgnoreKnownWindows] AS [IgnoreKnownWindows],
    [Recurring] AS [Shourly], [Waittime] AS [Severy], [Minutes] AS [SeveryMinute], [SSHport], [SIPPort] AS [SIPport], [SavePingedIP],
    [Day1] AS [SMonday], [Day2] AS [STuesday], [Day3] AS [SWednesday], [Day4] AS [SThursday], [Day5] AS [SFriday], [Day6] AS [SSaturday], [Day7] AS [SSunday],
    [Day1time] AS [SMondayTime], [Day2time] AS [STuesdayTime], [Day3time] AS [SWednesdayTime], [Day4time] AS [SThursdayTime],
    [Day5time] AS [SFridayTime], [Day6time] AS [SSaturdayTime], [Day7time] AS [SSundayTime]
FROM [dbo].[tsysIPScanRanges];
GO

CREATE TABLE [dbo].[tsysLanguages] (
    [Enabled] bit NULL,
    [EnglishName] nvarchar(max) NULL,
    [LanguageCode] nvarchar(max) NULL,
    [LanguageId] int NULL,
    [Name] nvarchar(max) NULL,
    [Supported] bit NULL
);
GO

CREATE TABLE [dbo].[TsysLastscan] (
    [AssetID] int NULL,
    [LastScanID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Lasttime] datetime NULL,
    [CFGcode] int NULL
);
GO

CREATE TABLE [dbo].[tsyslicensetype] (
    [LicenseType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsyslogschedule] (
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [everyN] nvarchar(max) NULL,
    [everyNvalue] decimal(18,2) NULL,
    [id] int NULL,
    [LastScanned] datetime NULL,
    [Netbiosdomain] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [ScanTarget] nvarchar(max) NULL,
    [scantype] decimal(18,2) NULL,
    [ScheduleID] int NULL,
    [Servername] nvarchar(max) NULL,
    [Targettype] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysLSMACWIAgentListManufacturer] (
    [DESCRIPTION] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysMacBlacklist] (
    [id] int NULL,
    [Regex] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysMailConfig] (
    [AlertProtocol] int NULL,
    [ClientId] uniqueidentifier NULL,
    [ClientSecret] nvarchar(max) NULL,
    [Error] int NULL,
    [FromDisplayName] nvarchar(max) NULL,
    [GraphEndpoint] int NULL,
    [ID] int NULL,
    [LastMailed] datetime NULL,
    [Lasttried] datetime NULL,
    [MailFrom] nvarchar(max) NULL,
    [MailNow] bit NULL,
    [MailServer] nvarchar(max) NULL,
    [MailSsl] tinyint NULL,
    [NeedsAuthentication] bit NULL,
    [PasswordKeyHash] int NULL,
    [Port] int NULL,
    [SendAlertReports] bit NULL,
    [SendEventAlerts] bit NULL,
    [Servername] nvarchar(max) NULL,
    [SmtpPassword] nvarchar(max) NULL,
    [SMTPPasswordKeyHash] int NULL,
    [TenantId] uniqueidentifier NULL,
    [UserName] nvarchar(max) NULL,
    [LastMailTime] datetime NULL,
    [CurrentError] nvarchar(max) NULL,
    [ConnectorServer] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysMailgroups] (
    [MailGroup] nvarchar(max) NULL,
    [Members] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysManufacturerTranslation] (
    [ID] int NULL,
    [Regex] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [sequence] int NULL
);
GO

CREATE TABLE [dbo].[tsysModelTranslation] (
    [ID] int NULL,
    [Name] nvarchar(max) NULL,
    [Regex] nvarchar(max) NULL,
    [sequence] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysO365ScanningTarget] (
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [Lastscanned] datetime2 NULL,
    [ScanningTargetId] int NULL,
    [ScanNow] bit NULL,
    [ScheduleId] int NULL,
    [Servername] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysO365ScanningTargetCredential] (
    [CredId] int NULL,
    [Priority] int NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysO365V2ScanningTarget] (
    [CloudId] int NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] nvarchar(max) NULL,
    [ErrorText] nvarchar(max) NULL,
    [LastScanned] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [ScanningTargetId] int NULL,
    [ScanNow] nvarchar(max) NULL,
    [ScheduleId] int NULL,
    [ServerName] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysO365V2ScanningTargetCredential] (
    [CredentialCloudId] int NULL,
    [CredId] int NULL,
    [Priority] nvarchar(max) NULL,
    [ScanningTargetCloudId] int NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

CREATE TABLE [dbo].[tsysOIDLookup] (
    [AllowOverwrite] bit NULL,
    [ItemType] int NULL,
    [Model] nvarchar(max) NULL,
    [OID] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysOS] (
    [OScode] nvarchar(450) NULL,
    [OSname] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysPackages] (
    [Enabled] bit NULL,
    [PackageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PackageName] nvarchar(max) NULL,
    [ShutdownOption] int NULL,
    [ShutdownTime] int NULL,
    [Timeout] int NULL,
    [Rescan] bit NULL,
    -- The package editor's (deployment/DeploymentActions.aspx) further columns, as the service's SYSTEMPACKAGES has them.
    [Description] nvarchar(max) NULL,
    [RunMode] int NULL,
    [Createdby] nvarchar(100) NULL,
    [ChangedBy] nvarchar(100) NULL,
    [Created] datetime NULL,
    [Lastchanged] datetime NULL
);
GO

-- The deployment schedules of the console's deployment pages: a package, when (tsysSchedule) and to which assets
-- (LinkType 0 the report Reportquery, 1 the asset group AssetGroupID, 2 the assets of tsysPackageScheduleAsset), run by
-- the scan server Executor with RunMode (1 service, 2 user account, 3 logged-on user).
CREATE TABLE [dbo].[tsysPackageSchedule] (
    [PackageScheduleID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PackageID] int NOT NULL,
    [ScheduleID] int NULL,
    [LinkType] int NOT NULL DEFAULT 2,
    [Reportquery] nvarchar(200) NULL,
    [AssetGroupID] int NULL,
    [Executor] nvarchar(100) NULL,
    [RunMode] int NOT NULL DEFAULT 1,
    [Enabled] bit NOT NULL DEFAULT 1,
    [Visible] bit NOT NULL DEFAULT 1,
    [DeployAfterScan] bit NOT NULL DEFAULT 0,
    [Creator] nvarchar(100) NULL,
    [Added] datetime NULL
);
GO

CREATE TABLE [dbo].[tsysPackageScheduleAsset] (
    [PackageScheduleID] int NOT NULL,
    [AssetID] int NOT NULL
);
GO

CREATE TABLE [dbo].[tsysPackageSteps] (
    [PackageStepID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PackageID] int NOT NULL,
    [StepNr] int NOT NULL,
    [StepType] int NOT NULL,
    [OnSuccess] int NULL,
    [OnFailure] int NULL,
    [Path] nvarchar(max) NULL,
    [Exitcodes] nvarchar(max) NULL,
    [Commandline] nvarchar(max) NULL,
    [Parameters] nvarchar(max) NULL,
    [MSIParameters] nvarchar(max) NULL,
    [MSIName] nvarchar(max) NULL,
    [MSIVersion] nvarchar(max) NULL,
    -- The package editor's step name and its "Edit mode" (the command line edited by hand).
    [StepName] nvarchar(max) NULL,
    [EditMode] bit NULL
);
GO

CREATE TABLE [dbo].[tsysPackageStepConditions] (
    [ConditionID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [PackageStepID] int NOT NULL,
    [ConditionTypeID] int NULL,
    [ConditionNameID] int NULL,
    [SpecificationOne] nvarchar(1000) NULL,
    [SpecificationTwo] nvarchar(1000) NULL,
    [Value] nvarchar(1000) NULL
);
GO

CREATE TABLE [dbo].[tsyspages] (
    [image] nvarchar(max) NULL,
    [PageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Pagename] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysPerformanceChartSettings] (
    [ChartInterval] int NULL,
    [PerformanceCounterMetricId] int NULL
);
GO

CREATE TABLE [dbo].[tsysPerformanceCounterMetric] (
    [Id] int NULL
);
GO

CREATE TABLE [dbo].[TsysPerformanceCounterTarget] (
    [AssetGroupId] int NULL,
    [Enabled] bit NULL,
    [Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Interval] bigint NULL,
    [Name] nvarchar(max) NULL,
    [ReportQuery] nvarchar(max) NULL,
    [TargetGroupType] int NULL
);
GO

CREATE TABLE [dbo].[tsysPerformanceCounterTargetAsset] (
    [AssetId] int NULL,
    [PerformanceCounterTargetId] int NULL
);
GO

CREATE TABLE [dbo].[TsysPerformanceCounterTargetScan] (
    [PerformanceCounterTargetId] int NULL,
    [Scanserver] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysRegistry] (
    [Enabled] bit NULL,
    [ID] int NULL,
    [Path] nvarchar(max) NULL,
    [RegID] int NULL,
    [RegPath] nvarchar(max) NULL,
    [Regvalue] nvarchar(max) NULL,
    [RootKey] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysRemoteDatabases] (
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [Password] nvarchar(max) NULL,
    [Port] int NULL,
    [RemoteDatabaseID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [RunNow] nvarchar(max) NULL,
    [ScheduleID] int NULL
);
GO

CREATE TABLE [dbo].[tsysreportpages] (
    [homepageID] int NOT NULL IDENTITY,
    [HomepageQuery] nvarchar(max) NULL,
    [id] int NULL,
    [PageID] int NULL,
    [Priority] int NULL,
    [Showcolor] bit NULL,
    [Sortorder] int NULL
);
GO

CREATE TABLE [dbo].[tsysreports] (
    [AlertType] bit NULL,
    [ChangedBy] nvarchar(max) NULL,
    [Created] datetime NULL,
    [CreatedBy] nvarchar(max) NULL,
    [DATABASE_DEFAULT] nvarchar(max) NULL,
    [DateFormat] nvarchar(max) NULL,
    [ExportType] int NULL,
    [Lastchanged] datetime NULL,
    [lastrun] datetime NULL,
    [Overwrite] bit NULL,
    [remove] nvarchar(max) NULL,
    [Reportquery] nvarchar(450) NULL,
    [Reporttitle] nvarchar(max) NULL,
    [SelectPage] nvarchar(max) NULL,
    [SendNow] bit NULL,
    [Title] nvarchar(max) NULL,
    [Total] int NULL,
    [ReportId] nvarchar(450) NULL,
    [Overdue] bit NULL,
    [OverdueDay] datetime NULL,
    [ScheduleId] int NULL,
    [Day] int NULL,
    [Month] int NULL,
    [Hour] int NULL,
    [Error] bit NULL,
    [LastErrorMessage] nvarchar(max) NULL,
    [Sendmail] bit NULL
);
GO

CREATE TABLE [dbo].[tsysRoleMembers] (
    [Member] nvarchar(max) NULL,
    [RoleID] int NULL
);
GO

CREATE TABLE [dbo].[tsysRolePermissions] (
    [PermissionID] int NULL,
    [RoleID] int NULL
);
GO

-- The console users each role holds (Role.Users of the service's model): the members of tsysRoleMembers that name a
-- user of htblusers as domain\name.
CREATE VIEW [dbo].[tsysRoleUsers]
AS
SELECT m.RoleID, u.userid AS UserID
FROM tsysRoleMembers m
    INNER JOIN htblusers u ON m.Member = u.userdomain + N'\' + u.username
GO

CREATE TABLE [dbo].[tsysroles] (
    [Name] nvarchar(max) NULL,
    [roleid] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tsysScanningTargets_O365_Credentials] (
    [CredentialID] int NULL,
    [ScanningTargetID] int NULL
);
GO

CREATE TABLE [dbo].[tsysScanningTargets_O365v2_Credentials] (
    [CredentialID] int NULL,
    [ScanningTargetID] int NULL
);
GO

CREATE TABLE [dbo].[tsysScanningTargets_SCCM_Credentials] (
    [CredentialID] int NULL,
    [ScanningTargetID] int NULL
);
GO

-- ScanId: the queue id the console's rescan reads back (SCOPE_IDENTITY), named as the service's scan queue names it.
CREATE TABLE [dbo].[tsysscanqueue] (
    [ScanId] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Scantarget] nvarchar(max) NULL,
    [Servername] nvarchar(max) NULL,
    [Type] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysScanSchedule] (
    [Day1] bit NULL,
    [Day1time] datetime NULL,
    [Day2] bit NULL,
    [Day2time] datetime NULL,
    [Day3] bit NULL,
    [Day3time] datetime NULL,
    [Day4] bit NULL,
    [Day4time] datetime NULL,
    [Day5] bit NULL,
    [Day5time] datetime NULL,
    [Day6] bit NULL,
    [Day6time] datetime NULL,
    [Day7] bit NULL,
    [Day7time] datetime NULL,
    [Minutes] bit NULL,
    [Recurring] bit NULL,
    [ScheduleId] int NULL,
    [Waittime] int NULL
);
GO

CREATE TABLE [dbo].[tsysSccmScanningTarget] (
    [b] nvarchar(max) NULL,
    [LastScanned] datetime2 NULL,
    [RowNum] int NULL,
    [ScanningTargetId] int NULL,
    [scantype] int NULL,
    [Servername] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysSccmScanningTargetCredential] (
    [CredId] int NULL,
    [Priority] nvarchar(max) NULL,
    [ScanningTargetCredentialId] int NULL,
    [ScanningTargetId] int NULL
);
GO

-- The e-mail alerts page's report schedules (LS.CF.EmailAlerts.Load joins them to tsysSchedule).
CREATE TABLE [dbo].[tsysAlertSchedule] (
    [AlertId] int NULL,
    [ScheduleId] int NULL
);
GO

CREATE TABLE [dbo].[tsysSchedule] (
    [ScheduleID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [ScheduleName] nvarchar(max) NULL,
    [StartTime] datetime NULL,
    [Interval] bigint NULL,
    [WeekDays] nvarchar(100) NULL,
    [MonthDays] nvarchar(100) NULL,
    [ExecutionMode] int NULL
);
GO

CREATE TABLE [dbo].[tsysSerials] (
    [Ds87fddsg9d] decimal(18,2) NULL,
    [Gjkdfs54jhk] nvarchar(max) NULL,
    [i97y7k2asds] nvarchar(max) NULL,
    [ID] nvarchar(max) NULL,
    [jkdifgd8f79g] bit NULL
);
GO

CREATE TABLE [dbo].[tsysSerialTranslation] (
    [ID] int NULL,
    [Name] nvarchar(max) NULL,
    [Regex] nvarchar(max) NULL,
    [sequence] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysSqlLicenseTypes] (
    [LicenseType] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysSystemSkuTranslation] (
    [ID] int NULL,
    [Name] nvarchar(max) NULL,
    [Regex] nvarchar(max) NULL,
    [sequence] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[tsysUniqueIPCredentials] (
    [CredID] int NULL,
    [Credname] nvarchar(max) NULL,
    [Credtype] int NULL,
    [firstorder] int NULL,
    [icon] nvarchar(max) NULL,
    [IPAddress] nvarchar(max) NULL,
    [itemID] int NULL,
    [mapping] nvarchar(max) NULL,
    [Priority] int NULL,
    [Servername] nvarchar(max) NULL,
    [type] nvarchar(max) NULL,
    [UniqueIPCredentialsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[tsysUniqueWindowsCredentials] (
    [AssetUnique] nvarchar(max) NULL,
    [CredID] int NULL,
    [UniqueWindowsCredentialsId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

-- When each kind of configuration last changed: the console's UpdateController sets the column its UpdateItem's
-- description names (UPDATE tsysUpdate SET <item> = GETDATE() WHERE Config=1) on the one row; the service sets
-- PerformanceCounterScanningTargets.
CREATE TABLE [dbo].[tsysUpdate] (
    [Config] int NOT NULL,
    [Credentials] datetime NULL,
    [License] datetime NULL,
    [Waittime] datetime NULL,
    [Files] datetime NULL,
    [Registry] datetime NULL,
    [Productkeys] datetime NULL,
    [EventsIgnore] datetime NULL,
    [EventAlert] datetime NULL,
    [Mail] datetime NULL,
    [Eventscan] datetime NULL,
    [Proxy] datetime NULL,
    [MacBlacklist] datetime NULL,
    [ManufacturerTranslation] datetime NULL,
    [IpExcluxions] datetime NULL,
    [RenamedComputerDetection] datetime NULL,
    [Deployment] datetime NULL,
    [AssetTypeExclusions] datetime NULL,
    [DomainExclusions] datetime NULL,
    [ScanHistory] datetime NULL,
    [DomainUserScanning] datetime NULL,
    [ScheduledComputerScanning] datetime NULL,
    [ComputerExclusions] datetime NULL,
    [AssetGroups] datetime NULL,
    [AsDomains] datetime NULL,
    [AsOU] datetime NULL,
    [AssetGroupScan] datetime NULL,
    [AsWorkgroups] datetime NULL,
    [DoNotScan] datetime NULL,
    [IpScanRanges] datetime NULL,
    [LogSchedule] datetime NULL,
    [MacVendor] datetime NULL,
    [OidLookup] datetime NULL,
    [VendorOid] datetime NULL,
    [AsServers] datetime NULL,
    [TsysConfig] datetime NULL,
    [DomainControllers] datetime NULL,
    [ASSites] datetime NULL,
    [ModelTranslation] datetime NULL,
    [SerialTranslation] datetime NULL,
    [SystemSkuTranslation] datetime NULL,
    [HelpDeskMailConfig] datetime NULL,
    [IPLocations] datetime NULL,
    [HelpDeskConfig] datetime NULL,
    [OutgoingEmailTemplates] datetime NULL,
    [AgentOptions] datetime NULL,
    [HelpDeskMailFilterConfig] datetime NULL,
    [OIDTargets] datetime NULL,
    [DalteLorGroup] datetime NULL,
    [DalteLorConfig] datetime NULL,
    [DalteLorUrl] datetime NULL,
    [DalteLorScanOption] datetime NULL,
    [DalteLorTrigger] datetime NULL,
    [DalteLorServerConfig] datetime NULL,
    [DalteLorConfiguration] datetime NULL,
    [AwsScanningRegions] datetime NULL,
    [Office365ScanningTargets] datetime NULL,
    [AzureScanningTargets] datetime NULL,
    [IntuneScanningTargets] datetime NULL,
    [CloudConfig] datetime NULL,
    [UpgradeNotification] datetime NULL,
    [Physical] datetime NULL,
    [Virtual] datetime NULL,
    [Console] datetime NULL,
    [PerformanceCounterScanningTargets] datetime NULL
);
GO
INSERT INTO [dbo].[tsysUpdate] ([Config]) VALUES (1);
GO

CREATE TABLE [dbo].[tsysuseractions] (
    [Action] int NULL,
    [ActionID] int NULL,
    [Advanced] nvarchar(max) NULL,
    [enabled] bit NULL
);
GO

CREATE TABLE [dbo].[tsysUserSchedule] (
    [Day1] bit NULL,
    [Day1time] datetime NULL,
    [Day2] bit NULL,
    [Day2time] datetime NULL,
    [Day3] bit NULL,
    [Day3time] datetime NULL,
    [Day4] bit NULL,
    [Day4time] datetime NULL,
    [Day5] bit NULL,
    [Day5time] datetime NULL,
    [Day6] bit NULL,
    [Day6time] datetime NULL,
    [Day7] bit NULL,
    [Day7time] datetime NULL,
    [Description] nvarchar(max) NULL,
    [Enabled] bit NULL,
    [ErrorText] nvarchar(max) NULL,
    [ID] int NULL,
    [IsActive] bit NULL,
    [LastScanned] datetime NULL,
    [Netbiosdomain] nvarchar(max) NULL,
    [NetbiosDomainName] nvarchar(max) NULL,
    [ScannedHost] nvarchar(max) NULL,
    [ScanNow] bit NULL,
    [Scantarget] nvarchar(max) NULL,
    [ScheduleID] int NULL,
    [Servername] nvarchar(max) NULL,
    [ThisServer] nvarchar(max) NULL,
    [UniqueInfo] nvarchar(max) NULL
);
GO

CREATE TABLE [dbo].[TsysWaittime] (
    [AllowDifference] bit NULL,
    [CFGCode] int NULL,
    [CFGname] nvarchar(max) NULL,
    [ID] int NULL,
    [Minutes] decimal(18,2) NULL,
    [Name] nvarchar(max) NULL,
    [ScanItemMode] int NULL,
    [Trackchanges] nvarchar(max) NULL,
    [Waitdays] int NULL
);
GO

CREATE TABLE [dbo].[TsysWarrantyApiKey] (
    [Day1] bit NULL,
    [Day1Time] datetime NULL,
    [Day2] bit NULL,
    [Day2Time] datetime NULL,
    [Day3] bit NULL,
    [Day3Time] datetime NULL,
    [Day4] bit NULL,
    [Day4Time] datetime NULL,
    [Day5] bit NULL,
    [Day5Time] datetime NULL,
    [Day6] bit NULL,
    [Day6Time] datetime NULL,
    [Day7] bit NULL,
    [Day7Time] datetime NULL,
    [Fallback] bit NULL,
    [Key] nvarchar(max) NULL,
    [KeyHash] int NULL,
    [LastChanged] datetime NULL,
    [LastScan] datetime NULL,
    [Minutes] bit NULL,
    [Recurring] bit NULL,
    [Requests] int NULL,
    [ScanInterval] int NULL,
    [ScheduleId] int NULL,
    [Secret] nvarchar(max) NULL,
    [SecretHash] int NULL,
    [Status] nvarchar(max) NULL,
    [Triggered] bit NULL,
    [TsysWarrantyApiKeyId] int NULL,
    [Type] nvarchar(max) NULL,
    [Waittime] int NULL
);
GO

CREATE TABLE [dbo].[tsysWebcontrols] (
    [IsDefault] bit NULL,
    [ControlID] int NULL,
    [ControlName] nvarchar(max) NULL,
    [Path] nvarchar(max) NULL,
    [Icon] nvarchar(max) NULL,
    [CanEdit] bit NULL,
    [Preload] bit NULL,
    [Category] int NULL
);
GO

CREATE TABLE [dbo].[tsysWebRoles] (
    [AuthID] int NULL
);
GO

CREATE TABLE [dbo].[tsyswebTabControls] (
    [ColumnID] int NULL,
    [ControlID] int NULL,
    [report] int NULL,
    [RowID] int NULL,
    [state] nvarchar(max) NULL,
    [TabControlID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TabID] int NULL
);
GO

CREATE TABLE [dbo].[tsysWebTabs] (
    [GlobalTabs] bit NULL,
    [Helpdesk] bit NULL,
    [PageID] int NULL,
    [Sortorder] int NULL,
    [TabID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [TabName] nvarchar(max) NULL,
    [TemplateID] int NULL
);
GO

CREATE TABLE [dbo].[tsysWebUsers] (
    [DateFormat] nvarchar(50) NULL,
    [PageID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [sortascending] bit NULL DEFAULT 0,
    [username] nvarchar(450) NULL
);
GO

CREATE TABLE [dbo].[tsysWebUsersGlobalTabs] (
    [PageID] int NULL,
    [Sortorder] int NULL,
    [TabID] int NULL
);
GO

CREATE TABLE [dbo].[ugAssetServices] (
    [assetid] int NULL,
    [ServiceUniqueId] int NULL
);
GO

CREATE TABLE [dbo].[ugShares] (
    [assetid] int NULL,
    [ShareUniqueId] int NULL
);
GO

CREATE TABLE [dbo].[UserPermission] (
    [PermissionId] int NULL,
    [UserId] int NULL
);
GO

CREATE TABLE [dbo].[Users] (
    [Language] nvarchar(max) NULL,
    [UserId] int IDENTITY(1,1) NOT NULL PRIMARY KEY
);
GO

CREATE TABLE [dbo].[VmwareDatacenter] (
    [ClusterId] int NULL
);
GO

CREATE TABLE [dbo].[vTicketHistory] (
    [EmailCc] nvarchar(max) NULL,
    [EmailTo] nvarchar(max) NULL,
    [HistoryId] int NULL,
    [NoteTypeId] int NULL,
    [Text] nvarchar(max) NULL,
    [TicketId] int NULL
);
GO

CREATE TABLE [dbo].[WorkflowUserRelation] (
    [RoleID] int NULL
);
GO

CREATE TABLE [dbo].[WorkflowUsers] (
    [ID] int NULL,
    [UserID] int NULL
);
GO

-- ===== Table types (TvpHelper) =====
CREATE TYPE [dbo].[IntList] AS TABLE ([Value] int NOT NULL);
GO
CREATE TYPE [dbo].[BigIntList] AS TABLE ([Value] bigint NOT NULL);
GO
CREATE TYPE [dbo].[MacAddressList] AS TABLE ([Value] nvarchar(50) NOT NULL);
GO

-- ===== The recognition queue (SystemRecognitionQueue; no mapping names its table: EF's convention name) =====
CREATE TABLE [dbo].[SystemRecognitionQueue] (
    [Id] bigint IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [AssetId] int NULL,
    [MacAddress] nvarchar(50) NULL,
    [Priority] int NOT NULL,
    [DateAdded] datetime NOT NULL
);
GO

-- ===== The OT sensors' scans (090 Ralvorix.OT, its own context): EF Core's script of its model (SensorMap; the other
-- entities by convention, tables named as their classes) =====
CREATE SCHEMA [ot];
GO
CREATE TABLE [ot].[tblSensor] (
    [SensorID] int NOT NULL IDENTITY,
    [Name] nvarchar(500) NOT NULL,
    [IP] nvarchar(39) NOT NULL,
    [Mac] nvarchar(17) NOT NULL,
    [OS] nvarchar(100) NULL,
    [Version] nvarchar(30) NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    CONSTRAINT [PK_tblSensor] PRIMARY KEY ([SensorID])
);
GO
CREATE TABLE [dbo].[Asset] (
    [Id] int NOT NULL IDENTITY,
    [IP] nvarchar(max) NULL,
    [LastScanDateTimeUtc] datetime2 NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    [SensorId] int NOT NULL,
    CONSTRAINT [PK_Asset] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_Asset_tblSensor_SensorId] FOREIGN KEY ([SensorId]) REFERENCES [ot].[tblSensor] ([SensorID]) ON DELETE CASCADE
);
GO
CREATE TABLE [dbo].[ScanInfo] (
    [Id] int NOT NULL IDENTITY,
    [Mac] nvarchar(max) NULL,
    [Name] nvarchar(max) NULL,
    [Serial] nvarchar(max) NULL,
    [Model] nvarchar(max) NULL,
    [Firmware] nvarchar(max) NULL,
    [Description] nvarchar(max) NULL,
    [Vendor] nvarchar(max) NULL,
    [Protocol] nvarchar(max) NULL,
    [Port] int NOT NULL,
    [Type] nvarchar(max) NULL,
    [ComponentType] int NOT NULL,
    [LastSeen] datetime2 NOT NULL,
    [LastChanged] datetime2 NOT NULL,
    [AssetId] int NOT NULL,
    CONSTRAINT [PK_ScanInfo] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ScanInfo_Asset_AssetId] FOREIGN KEY ([AssetId]) REFERENCES [dbo].[Asset] ([Id]) ON DELETE CASCADE
);
GO
CREATE TABLE [dbo].[ExtendedScanInfo] (
    [Id] int NOT NULL IDENTITY,
    [Key] nvarchar(max) NULL,
    [Value] nvarchar(max) NULL,
    [ScanInfoId] int NOT NULL,
    CONSTRAINT [PK_ExtendedScanInfo] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ExtendedScanInfo_ScanInfo_ScanInfoId] FOREIGN KEY ([ScanInfoId]) REFERENCES [dbo].[ScanInfo] ([Id]) ON DELETE CASCADE
);
GO
CREATE TABLE [dbo].[ScanError] (
    [Id] int NOT NULL IDENTITY,
    [ErrorMessage] nvarchar(max) NULL,
    [ScanInfoId] int NOT NULL,
    CONSTRAINT [PK_ScanError] PRIMARY KEY ([Id]),
    CONSTRAINT [FK_ScanError_ScanInfo_ScanInfoId] FOREIGN KEY ([ScanInfoId]) REFERENCES [dbo].[ScanInfo] ([Id]) ON DELETE CASCADE
);
GO
CREATE INDEX [IX_Asset_SensorId] ON [dbo].[Asset] ([SensorId]);
GO
CREATE INDEX [IX_ScanInfo_AssetId] ON [dbo].[ScanInfo] ([AssetId]);
GO
CREATE INDEX [IX_ExtendedScanInfo_ScanInfoId] ON [dbo].[ExtendedScanInfo] ([ScanInfoId]);
GO
CREATE INDEX [IX_ScanError_ScanInfoId] ON [dbo].[ScanError] ([ScanInfoId]);
GO

-- ===== Stored procedures =====
-- SystemRecognitionQueueRepository: queues the assets not already queued; the row count is what it returns.
CREATE PROCEDURE [dbo].[InsertIntoAssetRecognitionQueue] @priority int, @dateAdded datetime, @assetIds [dbo].[IntList] READONLY
AS
BEGIN
    INSERT INTO SystemRecognitionQueue (AssetId, Priority, DateAdded)
    SELECT a.Value, @priority, @dateAdded FROM @assetIds a
    WHERE NOT EXISTS (SELECT 1 FROM SystemRecognitionQueue q WHERE q.AssetId = a.Value);
END
GO
CREATE PROCEDURE [dbo].[InsertIntoAssetRecognitionMacQueue] @priority int, @dateAdded datetime, @macAddresses [dbo].[MacAddressList] READONLY
AS
BEGIN
    INSERT INTO SystemRecognitionQueue (MacAddress, Priority, DateAdded)
    SELECT m.Value, @priority, @dateAdded FROM @macAddresses m
    WHERE NOT EXISTS (SELECT 1 FROM SystemRecognitionQueue q WHERE q.MacAddress = m.Value);
END
GO
-- The Uni cleanups (GroupUniRepository, FeatureUniRepository, ExtendedDisplayUniRepository): rows older than the cutoff,
-- deleted @BulkRemovalCount at a time.
CREATE PROCEDURE [dbo].[CleanupOldGroupUnisInLoop] @NumberOfDaysAgo datetime2, @BulkRemovalCount int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @deleted int = 1;
    WHILE @deleted > 0
    BEGIN
        DELETE TOP (@BulkRemovalCount) FROM [Core].[ssp_GroupUnis] WHERE CreationDate < @NumberOfDaysAgo;
        SET @deleted = @@ROWCOUNT;
    END
END
GO
CREATE PROCEDURE [dbo].[CleanupOldFeatureUnisInLoop] @NumberOfDaysAgo datetime, @BulkRemovalCount int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @deleted int = 1;
    WHILE @deleted > 0
    BEGIN
        DELETE TOP (@BulkRemovalCount) FROM [Service].[FeatureUni] WHERE AddedDate < @NumberOfDaysAgo;
        SET @deleted = @@ROWCOUNT;
    END
END
GO
CREATE PROCEDURE [dbo].[CleanupOldExtendedDisplayUnisInLoop] @NumberOfDaysAgo datetime, @BulkRemovalCount int
AS
BEGIN
    SET NOCOUNT ON;
    DECLARE @deleted int = 1;
    WHILE @deleted > 0
    BEGIN
        DELETE TOP (@BulkRemovalCount) FROM [po].[ExtendedDisplayUni] WHERE creationDate < @NumberOfDaysAgo;
        SET @deleted = @@ROWCOUNT;
    END
END
GO
-- The BL's database caches (075 src/DatabaseCache) load these by name; each returns the columns its cache row reads.
-- DB.ExecuteDataset sends the name as a text batch, so the procedure runs without the parameters the cache adds:
-- a server filter is optional.
CREATE PROCEDURE [dbo].[sys_MailConfig_Get] @servername nvarchar(450) = NULL
AS
BEGIN
    SELECT * FROM tsysMailConfig WHERE Servername = @servername OR @servername IS NULL;
END
GO
CREATE PROCEDURE [dbo].[sys_LogScheduleConfig_Get] @servername nvarchar(450) = NULL
AS
BEGIN
    SELECT * FROM tsysLogSchedule WHERE Servername = @servername OR @servername IS NULL;
END
GO
CREATE PROCEDURE [dbo].[sys_MailGroups_Get]
AS
BEGIN
    SELECT Mailgroup, Members FROM tsysMailGroups;
END
GO
CREATE PROCEDURE [dbo].[sys_MacBlacklist_List]
AS
BEGIN
    SELECT id, Regex FROM tsysMacBlacklist;
END
GO
CREATE PROCEDURE [dbo].[sys_ManufacturerTranslation_Get]
AS
BEGIN
    SELECT ID, Regex, Name FROM tsysManufacturerTranslation ORDER BY sequence;
END
GO
CREATE PROCEDURE [dbo].[sys_IomtDeduplicationConfig_Retrieve]
AS
BEGIN
    SELECT * FROM TsysIomtDeduplication;
END
GO
CREATE PROCEDURE [dbo].[sys_IntuneScanningTargetCredentials_Get]
AS
BEGIN
    SELECT ScanningTargetId, CredId FROM tsysIntuneScanningTargetCredential ORDER BY Priority;
END
GO
CREATE PROCEDURE [dbo].[sys_IntuneV2ScanningTargetCredentials_Get]
AS
BEGIN
    SELECT ScanningTargetId, CredId FROM tsysIntuneV2ScanningTargetCredential ORDER BY Priority;
END
GO
CREATE PROCEDURE [dbo].[GET_CLOUD_CONFIG]
AS
BEGIN
    SELECT * FROM tsysCloudConfiguration;
END
GO
CREATE PROCEDURE [dbo].[Ralvorix_LoadTsysWarrantyApiKeys]
AS
BEGIN
    SELECT *, WarrantyApiKeyId AS TsysWarrantyApiKeyId FROM WarrantyApiKeys;
END
GO
CREATE PROCEDURE [dbo].[spv_Server_Load_HtblFooterAttachments]
AS
BEGIN
    SELECT filename AS Attachments FROM htblFooterAttachements;
END
GO
-- Email templates, one row per ticket type, state and priority each template applies to; translations add rows per language.
CREATE PROCEDURE [dbo].[spv_Server_Load_HtblEmailTemplate96]
AS
BEGIN
    SELECT tt.tickettypeid AS TicketTypeId, ts.ticketstateid AS TicketStateId, t.replytype AS ReplyType, p.priority AS Priority,
        NULL AS Language, t.text AS Text, NULL AS TranslatedText, t.addnotehistory AS AddNoteHistory
    FROM htblEmailTemplates t
        LEFT OUTER JOIN htblEmailTemplatesTicketTypes tt ON tt.templateid = t.templateid
        LEFT OUTER JOIN htblEmailTemplatesTicketStates ts ON ts.templateid = t.templateid
        LEFT OUTER JOIN htblEmailTemplatesPriorities p ON p.templateid = t.templateid
    WHERE t.enabled = 1;
END
GO
CREATE PROCEDURE [dbo].[spv_Server_Load_HtblEmailTemplateTranslations]
AS
BEGIN
    SELECT tt.tickettypeid AS TicketTypeId, ts.ticketstateid AS TicketStateId, t.replytype AS ReplyType, p.priority AS Priority,
        l.language AS Language, t.text AS Text, l.text AS TranslatedText, t.addnotehistory AS AddNoteHistory
    FROM htblEmailTemplatesLang l
        INNER JOIN htblEmailTemplates t ON t.templateid = l.templateid
        LEFT OUTER JOIN htblEmailTemplatesTicketTypes tt ON tt.templateid = t.templateid
        LEFT OUTER JOIN htblEmailTemplatesTicketStates ts ON ts.templateid = t.templateid
        LEFT OUTER JOIN htblEmailTemplatesPriorities p ON p.templateid = t.templateid
    WHERE t.enabled = 1;
END
GO
CREATE PROCEDURE [dbo].[spv_Server_Load_HtblEmailFilters]
AS
BEGIN
    SELECT FilterId, Filter, Value FROM htblEmailFilters;
END
GO
-- The cloud job states of the LEC service agent (071 CloudJobStatusManager: SaveJobStatus upserts one row per job,
-- RemoveAllJobStatuses clears them).
CREATE PROCEDURE [dbo].[Service_UpsertCloudJobStatus] @JobId nvarchar(200), @Status nvarchar(50), @LastChanged datetime
AS
BEGIN
    UPDATE tsysCloudJobStatus SET Status = @Status, LastChanged = @LastChanged WHERE JobId = @JobId;
    IF @@ROWCOUNT = 0
        INSERT INTO tsysCloudJobStatus (JobId, Status, LastChanged) VALUES (@JobId, @Status, @LastChanged);
END
GO
CREATE PROCEDURE [dbo].[Service_ClearAllCloudJobStatus]
AS
BEGIN
    DELETE FROM tsysCloudJobStatus;
END
GO
-- PermissionRepository.GetUserPermissions: one row per user and permission (the rows UserPermission holds).
CREATE PROCEDURE [dbo].[sp_GetUserPermissions]
AS
BEGIN
    SELECT up.UserId AS UserID, up.PermissionId AS PermissionID FROM UserPermission up;
END
GO

-- A report (report.aspx?det=web40repallservers, the Servers tab's report widget, titled 'Server: All servers' there):
-- reports are views named by tsysReports.ReportQuery. Servers are the Windows computers whose domain role is 2 or more
-- (the domain-role widget's setting on that tab).
CREATE VIEW [dbo].[web40repallservers]
AS
SELECT tblAssets.AssetID, tblAssets.AssetName, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen
FROM tblAssets
    INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
    INNER JOIN tblComputersystem ON tblComputersystem.AssetID = tblAssets.AssetID
WHERE tblAssetCustom.State = 1 AND tblComputersystem.Domainrole > 1
GO

-- ===== Seed data: rows the code reads before anything writes them =====
-- The installation's scan server: the service finds its row by its machine name (ScanConfig.ThisServer), the console
-- lists it; the script is applied on that machine, so HOST_NAME() names it. One IP-scan and one computer-scan thread, as
-- the service takes when none is set (the console divides by IPscanThreads); a 64-bit machine (the first-run wizard reads it).
INSERT INTO tsysASServers (Servername, IsAutoUpdateFetcher, IPScanThreads, ConcurrentThreads, Is64bit) VALUES (HOST_NAME(), 0, 1, 1, 1);
GO
-- The configuration row (SELECT TOP 1 ... FROM tsysConfig): no licence key; the built-in admin sign-in off; everyone may
-- open the site (an empty WebsiteAccess list), first-run done; schema version 0 (the database page reads it as an int, the
-- service reads a NULL one as 0); the action tools' share (Actionpath, which the user and asset
-- pages append the tools' names to) on this machine; Id '1' (the service's configuration cache keys its row by Id); the
-- installation's id AssetState a new GUID (the installer's, which the service parses as a GUID).
-- Config 'LSW': the row the report options' actions select (WHERE Config='LSW').
INSERT INTO tsysConfig (adminlogin, WebsiteAccess, showrolechanges, showrolechange, LanguageUpdate, Firstrun, HideCloudTab, UpdateCheck,
    LastUpdateCheck, assetdashboard, DefaultLanguage, AssetState, UseFileEncryption, IsExtendedDisplayScanningEnabled, ForceHttps, Showbanner,
    DoNotShrinkLogFiles, InstallationMode, MassEditInfo, RenameWorkgroupCredential, WOLPort, Reportrefresh, AlertReportRefresh, ConfigurationId, Schemaversion, Config, Actionpath, Id)
VALUES (0, N'', 0, 0, 0, 0, 0, 0, GETDATE(), 0, 1, CONVERT(nvarchar(64), NEWID()), 0, 0, 0, 0, 0, 0, 0, 0, 9, 0, 0, CONVERT(nvarchar(64), NEWID()), 0, 'LSW', N'\\localhost\ralvorix$\actions\', N'1');
GO
-- The privacy configuration the metrics and notifications jobs read first (PrivacyManager: its one row; the table's
-- hidden names stay the mapping's placeholders): no consent to metrics, the console on IIS (WebServer 1), no server yet
-- (the notifications job names this one).
INSERT INTO [[CaTalog.CaTalog.QrHhhh]]].[[CaTalog.CaTalog.QrWsws]]] ([[CaTalog.CaTalog.QrsrhhrwrwsRq]]], WebServer) VALUES (0, 1);
GO
-- The default language (tsysConfig.DefaultLanguage = LS.Enums.Language.Eng).
INSERT INTO tsysLanguages (LanguageId, Name, EnglishName, LanguageCode, Supported, Enabled) VALUES (1, N'English', N'English', N'en', 1, 1);
GO
INSERT INTO tsysReports (ReportQuery, ReportTitle, Created, CreatedBy) VALUES (N'web40repallservers', N'Server: All servers', GETDATE(), N'');
GO
-- The helpdesk report the helpdesk tab's teammates widget names (SELECT TOP 1 reportid FROM htblreports): the active agents.
INSERT INTO htblreports (title, builtin, query) VALUES (N'My teammates', 1,
 N'SELECT htblusers.name AS Name FROM htblagents INNER JOIN htblusers ON htblusers.userid = htblagents.userid WHERE htblagents.active = 1');
GO
-- The sign-in page's layout (TsysCustomLayout.Rows[0]): no header, footer or message shown.
INSERT INTO TsysCustomLayout (loginlogo, loginheaderimg, loginheadercolor, loginheaderheight, showloginheader, loginfootertext, loginfootertextcolor,
    loginfooterheight, loginfooterimg, loginfootercolor, showloginfooter, loginmessage, loginmessagecolor, loginmessageposition, showloginmessage, UiModernization)
VALUES (N'', N'', N'#ffffff', 35, 0, N'', N'#000000', 35, N'', N'#ffffff', 0, N'', N'#000000', 1, 0, 0);
GO
-- The helpdesk settings row (Application["hdsetup"]): the helpdesk enabled.
INSERT INTO htblsetup (disablehelpdesk, selectunrelated, selectsamelocation, kbenabled, kbagentonly, shortcuts, autoticketlink, showpriority)
VALUES (0, 0, 0, 0, 0, 0, 0, 0);
GO
-- The helpdesk e-mail settings row (the notes' mail filter reads its emailprefix, the setup updates its host name):
-- no prefix, host name or footer set.
INSERT INTO htblemailsetup (emailprefix, interfacelinkhostname, footer) VALUES (N'', N'', N'');
GO
-- The helpdesk's look row (Application["hdlook"]): the default header.
INSERT INTO htbllook (customheader) VALUES (0);
GO
-- The site's user (SITE_USER, RALVORIX\admin) and a role holding every permission of LS.Enums.Permission.
INSERT INTO htblusers (username, userdomain, name, language, firstdayofweek, calendarview, NoMailAsUser)
VALUES (N'admin', N'RALVORIX', N'admin', 1, 1, 1, 0);
GO
INSERT INTO tsysRoles (Name) VALUES (N'Administrator');
GO
-- The permissions the roles grant (dbo.Permissions, the service's Permission: tsysRolePermissions.PermissionID is its key)
-- are the console's LS.Enums.Permission, under their descriptions; a new one takes the next id.
SET IDENTITY_INSERT [dbo].[Permissions] ON;
INSERT INTO [dbo].[Permissions] (ID, Name) VALUES
    (0, N'Website Access'),(1, N'Access Asset Management'),(2, N'Access Scanning Targets'),
    (3, N'Access Scanning Credentials'),(4, N'Access Data Selection'),(5, N'Access Configuration'),
    (6, N'View Database Tables'),(7, N'Edit Asset Data'),(8, N'View And Use Basic Actions'),
    (9, N'View And Use Advanced Actions'),(10, N'Wake On Lan'),(11, N'Rescan Computers'),(12, N'Add Asset Comments'),
    (13, N'Add Asset Docs'),(14, N'Edit License Compliance'),(15, N'Edit Reports'),(16, N'Share Dashboard Tabs'),
    (17, N'Access Deployment'),(18, N'Allow full access to all tickets regardless of team or type'),
    (19, N'Assign To Self When Creating Ticket'),(20, N'Assign Tickets To Other Agents / Unassign Other Agents'),
    (21, N'Edit User Notes'),(22, N'Edit Other Agent''s Notes'),(23, N'Create Internal Notes'),
    (24, N'Create Public Notes'),(26, N'Alter Knowledgebase Articles'),(27, N'Access Calendar'),
    (28, N'Alter Calendar Events'),(29, N'Perform Ticket Actions'),(30, N'Alter State'),
    (31, N'Alter Other Agent''s Ticket State'),(32, N'Alter Priority'),(33, N'Alter Type'),(34, N'Alter Teams'),
    (35, N'Alter SLA'),(36, N'Merge Tickets'),(37, N'Alter User'),(38, N'Alter Follow Up'),(39, N'Alter Subscribers'),
    (40, N'Duplicate Ticket'),(41, N'Ignore Tickets'),(42, N'Set Personal'),
    (43, N'View Reports Containing Helpdesk Tables'),(44, N'View License Keys'),(45, N'Delete Tickets'),
    (46, N'Edit ticket description/subject'),(47, N'Access Uptime Information'),(48, N'Delete attachments'),
    (49, N'Edit templates'),(53, N'View License Compliance'),(54, N'Edit License Key Settings'),
    (55, N'Echo Configuration');
SET IDENTITY_INSERT [dbo].[Permissions] OFF;
GO
INSERT INTO tsysRoleMembers (RoleID, Member) SELECT RoleID, N'RALVORIX\admin' FROM tsysRoles WHERE Name = N'Administrator';
GO
INSERT INTO tsysRolePermissions (RoleID, PermissionID)
SELECT r.RoleID, p.PermissionID FROM tsysRoles r CROSS JOIN (VALUES (0),(1),(2),(3),(4),(5),(6),(7),(8),(9),(10),(11),(12),(13),(14),(15),(16),
    (17),(18),(19),(20),(21),(22),(23),(24),(26),(27),(28),(29),(30),(31),(32),(33),(34),(35),(36),(37),(38),(39),(40),(41),(42),(43),(44),(45),
    (46),(47),(48),(49),(53),(54),(55)) AS p(PermissionID)
WHERE r.Name = N'Administrator';
GO
-- Asset states: the code counts State = 1 as active.
INSERT INTO tblState (State, Statename) VALUES (1, N'Active');
-- Offline (2): the state the JSON import gives an imported Exchange server's new asset.
INSERT INTO tblState (State, Statename) VALUES (2, N'Offline');
GO
-- The dashboard widgets WebUser puts on a new user's tabs, under placeholder names, each at a page that does not exist
-- (loaded lazily) until set below.
INSERT INTO tsysWebControls (ControlID, ControlName, Path, Icon, CanEdit, Preload, IsDefault, Category)
SELECT c.ControlID, N'[widget ' + CAST(c.ControlID AS nvarchar(10)) + N']', N'Widgets/Widget' + CAST(c.ControlID AS nvarchar(10)) + N'.aspx', N'images/w/widget' + CAST(c.ControlID AS nvarchar(10)) + N'.png', 0, 0, 1, 0
FROM (VALUES (1),(2),(4),(5),(6),(7),(8),(9),(10),(11),(12),(13),(14),(15),(16),(17),(18),(19),(20),(21),(24),(25),(26),(31),(32),(33),(34),(36),(37),(39),(45)) AS c(ControlID);
GO
-- Control 1 is the dashboard widget (its state is the SelectPage of LS.Widgets.DashBoard), at its page Widgets/DashBoard.aspx.
UPDATE tsysWebControls SET Path = N'Widgets/DashBoard.aspx' WHERE ControlID = 1;
GO
-- Widget pages (widgetsA): the asset dashboard's widgets at their pages, after the state keys of the default states WebUser
-- writes: 21 the chart (chartreport/charttype), 20 one report (report/reporttitle/height), 25 the event filter
-- (days/title/top/filters), 15 the event summary (domain/domainrole/days), 22 the bookmarks (bookmarks; added here);
-- the stateless ones at the empty-state controls of the tab they fit: the main page's 9 scan
-- status, 10 all reports, 11 web page (Iframe); the Active Directory tab's 7 Exchange overview, 8 fullest mailboxes, 2 recent
-- ActiveSync devices; the hardware tab's 5 vCenter overview, 6 Citrix overview, 16 AWS overview.
UPDATE tsysWebControls SET Path = N'Widgets/Chart.aspx' WHERE ControlID = 21;
UPDATE tsysWebControls SET Path = N'Widgets/OneReport.aspx' WHERE ControlID = 20;
UPDATE tsysWebControls SET Path = N'Widgets/Eventfilter.aspx' WHERE ControlID = 25;
UPDATE tsysWebControls SET Path = N'Widgets/EventSummary.aspx' WHERE ControlID = 15;
UPDATE tsysWebControls SET Path = N'Widgets/ScanStatus.aspx' WHERE ControlID = 9;
UPDATE tsysWebControls SET Path = N'Widgets/AllReports.aspx' WHERE ControlID = 10;
UPDATE tsysWebControls SET Path = N'Widgets/Iframe.aspx' WHERE ControlID = 11;
UPDATE tsysWebControls SET Path = N'Widgets/ExchangeOverview.aspx' WHERE ControlID = 7;
UPDATE tsysWebControls SET Path = N'Widgets/ExchangeFullestMailboxes.aspx' WHERE ControlID = 8;
UPDATE tsysWebControls SET Path = N'Widgets/ExchangeRecentActiveSync.aspx' WHERE ControlID = 2;
UPDATE tsysWebControls SET Path = N'Widgets/VCenterOverview.aspx' WHERE ControlID = 5;
UPDATE tsysWebControls SET Path = N'Widgets/CitrixOverview.aspx' WHERE ControlID = 6;
UPDATE tsysWebControls SET Path = N'Widgets/AwsOverview.aspx' WHERE ControlID = 16;
INSERT INTO tsysWebControls (ControlID, ControlName, Path, Icon, CanEdit, Preload, IsDefault, Category)
VALUES (22, N'[widget 22]', N'Widgets/Bookmarks.aspx', N'images/w/widget22.png', 0, 0, 1, 0);
-- The helpdesk widgets no default tab holds, numbered from 46 (placeholder names): 46 the gauges, 47 the time chart
-- (its reports are the helpdesk's time chart queries).
INSERT INTO tsysWebControls (ControlID, ControlName, Path, Icon, CanEdit, Preload, IsDefault, Category) VALUES
(46, N'[widget 46]', N'Widgets/Gauges.aspx', N'images/w/widget46.png', 0, 0, 0, 2),
(47, N'[widget 47]', N'Widgets/TimeChart.aspx', N'images/w/widget47.png', 0, 0, 0, 2);
GO
-- Widget pages (widgetsB): the helpdesk tab's widgets (SetHelpdeskTab) at their pages: 39 the state summary and 37 the
-- helpdesk report (their default states), 31-34 and 36 after the tabs they land on.
UPDATE tsysWebControls SET Path = N'Widgets/StateSummary.aspx' WHERE ControlID = 39;
UPDATE tsysWebControls SET Path = N'Widgets/HelpdeskReport.aspx' WHERE ControlID = 37;
UPDATE tsysWebControls SET Path = N'Widgets/Tickets.aspx' WHERE ControlID = 31;
UPDATE tsysWebControls SET Path = N'Widgets/Unresolved.aspx' WHERE ControlID = 32;
UPDATE tsysWebControls SET Path = N'Widgets/TicketUpdates.aspx' WHERE ControlID = 33;
UPDATE tsysWebControls SET Path = N'Widgets/FollowUp.aspx' WHERE ControlID = 34;
UPDATE tsysWebControls SET Path = N'Widgets/TicketsSummary.aspx' WHERE ControlID = 36;
-- The helpdesk widgets no default tab holds, numbered from 60 (placeholder names).
INSERT INTO tsysWebControls (ControlID, ControlName, Path, Icon, CanEdit, Preload, IsDefault, Category) VALUES
(60, N'[widget 60]', N'Widgets/MonthlyTickets.aspx', N'images/w/widget60.png', 0, 0, 0, 2),
(61, N'[widget 61]', N'Widgets/AgentTracker.aspx', N'images/w/widget61.png', 0, 0, 0, 2);
GO
-- The widgets' areas (LS.Enums.WidgetCategory flags: AssetManagement 1, Helpdesk 2; the dashboards' pickers list their area's
-- and both-area widgets), after the tabs WebUser puts them on: only the helpdesk tab's (SetHelpdeskTab) and the helpdesk
-- widgets 46, 47, 60 and 61 2, on both that and the asset dashboard's tabs 3, the others 1.
UPDATE tsysWebControls SET Category = CASE WHEN ControlID IN (32, 36, 37, 39, 46, 47, 60, 61) THEN 2 WHEN ControlID IN (21, 31, 33, 34) THEN 3 ELSE 1 END;
GO
-- The built-in dashboard report pages 1-7 that WebUser's dashboard widgets select (configuration/Dashboard deletes only
-- those above 7), under placeholder names.
INSERT INTO tsyspages (Pagename, image) VALUES (N'[page 1]', N''), (N'[page 2]', N''), (N'[page 3]', N''), (N'[page 4]', N''),
    (N'[page 5]', N''), (N'[page 6]', N''), (N'[page 7]', N'');
GO
-- The queries the console runs by name (DB.ExecuteObject / GetDataFromCache read tsysDBObjects.Query), with the columns
-- their callers read.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50getusertabs', N'web50getusertabs',
 N'SELECT t.TabID AS tabid, t.TabName AS tabname, t.GlobalTabs, CASE WHEN t.Helpdesk = 1 THEN ''1'' ELSE ''0'' END AS hd, COALESCE(g.Sortorder, t.Sortorder) AS Sortorder FROM tsysWebTabs t LEFT OUTER JOIN tsysWebUsersGlobalTabs g ON g.TabID = t.TabID AND g.PageID = @pageID WHERE t.PageID = @pageID OR t.GlobalTabs = 1'),
(N'web50domaincount', N'web50domaincount',
 N'SELECT tblAssets.Domain AS domain, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblAssets.Domain IS NOT NULL GROUP BY tblAssets.Domain ORDER BY tblAssets.Domain'),
(N'web50assetoverview', N'web50assetoverview',
 N'SELECT tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS Assettypeicon16, COUNT(tblAssets.AssetID) AS Total FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 GROUP BY tsysAssetTypes.AssetType, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 ORDER BY tsysAssetTypes.AssetTypename'),
(N'web50neverscannedos', N'web50neverscannedos',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = -1 AND (tblAssets.OScode IS NULL OR tblAssets.OScode = '''')'),
(N'web50nolocation', N'web50nolocation',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID WHERE tblAssetCustom.State = 1 AND (tblAssets.LocationID IS NULL OR tblAssets.LocationID = 0)'),
(N'web50dnserrors', N'web50dnserrors',
 N'SELECT DISTINCT tblErrors.AssetID FROM tblErrors INNER JOIN tsysErrorType ON tsysErrorType.ErrorType = tblErrors.ErrorType WHERE tsysErrorType.Errorname LIKE ''%DNS%'''),
(N'web50accessdeniederrors', N'web50accessdeniederrors',
 N'SELECT DISTINCT tblErrors.AssetID FROM tblErrors INNER JOIN tsysErrorType ON tsysErrorType.ErrorType = tblErrors.ErrorType WHERE tsysErrorType.Errorname LIKE ''%access denied%'''),
(N'web50offlineorfirewalled', N'web50offlineorfirewalled',
 N'SELECT DISTINCT tblErrors.AssetID FROM tblErrors INNER JOIN tsysErrorType ON tsysErrorType.ErrorType = tblErrors.ErrorType WHERE tsysErrorType.Errorname LIKE ''%offline%'' OR tsysErrorType.Errorname LIKE ''%firewall%'''),
(N'web50otherscanningerrors', N'web50otherscanningerrors',
 N'SELECT DISTINCT tblErrors.AssetID FROM tblErrors INNER JOIN tsysErrorType ON tsysErrorType.ErrorType = tblErrors.ErrorType WHERE tsysErrorType.Errorname NOT LIKE ''%DNS%'' AND tsysErrorType.Errorname NOT LIKE ''%access denied%'' AND tsysErrorType.Errorname NOT LIKE ''%offline%'' AND tsysErrorType.Errorname NOT LIKE ''%firewall%'''),
(N'web50eventsummary', N'web50eventsummary',
 N'SELECT tblNtlog.Eventtype, COUNT(tblNtlog.EventlogID) AS Total FROM tblNtlog WHERE tblNtlog.AssetID = @comp GROUP BY tblNtlog.Eventtype'),
(N'web50getEvent1comp', N'web50getEvent1comp',
 N'SELECT TOP 100 tblNtlog.* FROM tblNtlog WHERE tblNtlog.AssetID = @comp ORDER BY tblNtlog.TimeGenerated DESC'),
(N'web50HyperVguests', N'web50HyperVguests',
 N'SELECT tblHyperVGuest.* FROM tblHyperVGuest WHERE tblHyperVGuest.AssetID = @assetid'),
(N'web50hwlinuxDiskpartition', N'web50hwlinuxDiskpartition',
 N'SELECT d.Filesystem, d.Type, d.Size, d.Used, d.Available, d.Percentage, d.MountedOn, d.LastChanged FROM tbl_Linux_HardDisk d WHERE d.AssetId = @AssetID ORDER BY d.MountedOn'),
(N'web50scantime', N'web50scantime',
 N'SELECT tsysWaitTime.CFGname, tsysWaitTime.Waitdays, tsysLastscan.Lasttime FROM tsysLastscan INNER JOIN tsysWaitTime ON tsysWaitTime.CFGCode = tsysLastscan.CFGcode WHERE tsysLastscan.AssetID = @assetid ORDER BY tsysWaitTime.CFGname');
GO
-- The user page's (LS.WS.Useraspx.Load): the computers the user logged on to, and the user actions (advanced and basic).
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50searchuserlogon', N'Web50searchuserlogon',
 N'SELECT TOP 100 tblAssets.AssetID, tblAssets.AssetName, tblCPlogoninfo.LogonTime FROM tblCPlogoninfo INNER JOIN tblAssets ON tblAssets.AssetID = tblCPlogoninfo.AssetID WHERE tblCPlogoninfo.UserName = @username AND tblCPlogoninfo.Domain = @userdomain ORDER BY tblCPlogoninfo.LogonTime DESC'),
(N'Web50userActionsA', N'Web50userActionsA',
 N'SELECT ActionID, Action, Advanced, enabled FROM tsysuseractions WHERE enabled = 1 AND Advanced = ''1'''),
(N'Web50userActionsB', N'Web50userActionsB',
 N'SELECT ActionID, Action, Advanced, enabled FROM tsysuseractions WHERE enabled = 1 AND (Advanced IS NULL OR Advanced <> ''1'')');
GO
-- The Linux software tab (softlinux.aspx) and its export: the asset's software as the service's Linux scan saves it.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50linuxsoftware', N'web50linuxsoftware',
 N'SELECT u.SoftwareName AS Software, s.Version, s.Type, s.Description, s.Size, u.SoftwarePublisher AS Publisher, s.Architecture, u.ApplicationId, s.Path, s.InstallDate AS installdate, u.Approved AS approved FROM LinuxSoftware s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId WHERE s.AssetId = @assetid ORDER BY u.SoftwareName, s.Version');
GO
-- The Software menu's Windows software report (Software/report.aspx?det=web50windowssoftware, its rescan and wake on
-- LAN): each Windows software with its publisher and the number of assets it is installed on.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50windowssoftware', N'web50windowssoftware',
 N'SELECT u.SoftwareName AS Software, u.SoftwarePublisher AS Publisher, COUNT(DISTINCT s.AssetId) AS Total FROM Software s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId GROUP BY u.SoftwareName, u.SoftwarePublisher ORDER BY u.SoftwareName');
GO
-- The Software menu's other reports: the Linux and Mac software with the number of assets each is on, the scanned
-- license keys, anti-virus products and Windows OSes with their number of assets, and the SQL Server versions and
-- editions with their number of instances.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50linuxsoftwaretotal', N'web50linuxsoftwaretotal',
 N'SELECT u.SoftwareName AS Software, u.SoftwarePublisher AS Publisher, COUNT(DISTINCT s.AssetId) AS Total FROM LinuxSoftware s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId GROUP BY u.SoftwareName, u.SoftwarePublisher ORDER BY u.SoftwareName'),
(N'web50macsoftwaretotal', N'web50macsoftwaretotal',
 N'SELECT u.SoftwareName AS Software, u.SoftwarePublisher AS Publisher, COUNT(DISTINCT m.AssetId) AS Total FROM MacApplications m INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = m.SoftwareUniMacAppId GROUP BY u.SoftwareName, u.SoftwarePublisher ORDER BY u.SoftwareName'),
(N'web50scannedlicensekeys', N'web50scannedlicensekeys',
 N'SELECT tblSerialnumber.Product, tblSerialnumber.ProductKey AS Productkey, COUNT(DISTINCT tblSerialnumber.AssetID) AS Total FROM tblSerialnumber GROUP BY tblSerialnumber.Product, tblSerialnumber.ProductKey ORDER BY tblSerialnumber.Product'),
(N'web50scannedantivirus', N'web50scannedantivirus',
 N'SELECT tblAntivirus.DisplayName AS Antivirus, COUNT(DISTINCT tblAntivirus.AssetID) AS Total FROM tblAntivirus GROUP BY tblAntivirus.DisplayName ORDER BY tblAntivirus.DisplayName'),
(N'web50scannedos', N'web50scannedos',
 N'SELECT tblOperatingSystem.Caption AS OS, COUNT(DISTINCT tblOperatingSystem.AssetID) AS Total FROM tblOperatingSystem GROUP BY tblOperatingSystem.Caption ORDER BY tblOperatingSystem.Caption'),
(N'web50scannedqlservers', N'web50scannedqlservers',
 N'SELECT tblSqlServers.DisplayVersion AS Version, tblSqlServers.SkuName AS Edition, COUNT(tblSqlServers.SqlServerId) AS Total FROM tblSqlServers GROUP BY tblSqlServers.DisplayVersion, tblSqlServers.SkuName ORDER BY tblSqlServers.DisplayVersion');
GO
-- The software tabs' links (softcomp.aspx, softlinux.aspx, @soft, @v, @publisher) and the features tab's (@feat: the
-- feature's name or caption): the assets with that software or feature.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50FindsoftwareFull', N'Web50FindsoftwareFull',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher FROM Software s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwareName = @soft ORDER BY a.AssetName'),
(N'Web50FindsoftwareFullVersion', N'Web50FindsoftwareFullVersion',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher FROM Software s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwareName = @soft AND s.SoftwareVersion = @v ORDER BY a.AssetName'),
(N'Web50FindSoftwareByPublisher', N'Web50FindSoftwareByPublisher',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.SoftwareVersion AS Version, u.SoftwarePublisher AS Publisher FROM Software s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwarePublisher = @publisher ORDER BY u.SoftwareName, a.AssetName'),
(N'Web50FindsoftwareFullLinux', N'Web50FindsoftwareFullLinux',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.Version, u.SoftwarePublisher AS Publisher FROM LinuxSoftware s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwareName = @soft ORDER BY a.AssetName'),
(N'Web50FindsoftwareFullLinuxVersion', N'Web50FindsoftwareFullLinuxVersion',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.Version, u.SoftwarePublisher AS Publisher FROM LinuxSoftware s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwareName = @soft AND s.Version = @v ORDER BY a.AssetName'),
(N'Web50FindLinuxSoftwareByPublisher', N'Web50FindLinuxSoftwareByPublisher',
 N'SELECT a.AssetID, a.AssetName, u.SoftwareName AS Software, s.Version, u.SoftwarePublisher AS Publisher FROM LinuxSoftware s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId INNER JOIN tblAssets a ON a.AssetID = s.AssetId WHERE u.SoftwarePublisher = @publisher ORDER BY u.SoftwareName, a.AssetName'),
(N'web50FeaturesRep', N'web50FeaturesRep',
 N'SELECT a.AssetID, a.AssetName, f.FeatureName AS featureName, f.FeatureCaption AS featureCaption FROM tblFeature f INNER JOIN tblAssets a ON a.AssetID = f.AssetId WHERE f.FeatureName = @feat ORDER BY a.AssetName'),
(N'web50FeaturesRepCapt', N'web50FeaturesRepCapt',
 N'SELECT a.AssetID, a.AssetName, f.FeatureName AS featureName, f.FeatureCaption AS featureCaption FROM tblFeature f INNER JOIN tblAssets a ON a.AssetID = f.AssetId WHERE f.FeatureCaption = @feat ORDER BY a.AssetName');
GO
-- The active assets the menus, the all-assets grid's and the hover card's links list: seen in the last 7 days or 24
-- hours, detected by Asset Radar, scanned through SCCM, in a static asset group (@assetgroupid), an IP location
-- (@iplocation), of a scan server (@scanserver), a manufacturer (@vendor, @manufacturer), a model, an OS name (@os;
-- @osname for Android, 200, and iOS, 68, 204, 206).
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50scannedinlast7days', N'web50scannedinlast7days',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Lastseen >= DATEADD(day, -7, GETDATE()) ORDER BY tblAssets.Lastseen DESC'),
(N'web50scannedinlast24hours', N'web50scannedinlast24hours',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Lastseen >= DATEADD(hour, -24, GETDATE()) ORDER BY tblAssets.Lastseen DESC'),
(N'web50repallassetsdetectedbyassetradar', N'web50repallassetsdetectedbyassetradar',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.LastAssetRadarScan IS NOT NULL ORDER BY tblAssets.AssetName'),
(N'web50SccmAssets', N'web50SccmAssets',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.AssetID IN (SELECT tblSccmAsset.AssetId FROM tblSccmAsset) ORDER BY tblAssets.AssetName'),
(N'web50getassetgroups', N'web50getassetgroups',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.AssetID IN (SELECT tblAssetGroupLink.AssetID FROM tblAssetGroupLink WHERE tblAssetGroupLink.AssetGroupID = @assetgroupid) ORDER BY tblAssets.AssetName'),
(N'web50get1IPlocation', N'web50get1IPlocation',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysIPLocations ON tblAssets.IPNumeric BETWEEN tsysIPLocations.StartIP AND tsysIPLocations.EndIP WHERE tblAssetCustom.State = 1 AND tsysIPLocations.IPLocation = @iplocation ORDER BY tblAssets.AssetName'),
(N'web50serverassets', N'web50serverassets',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Scanserver = @scanserver ORDER BY tblAssets.AssetName'),
(N'Web50findallbyvendor', N'Web50findallbyvendor',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Manufacturer = @vendor ORDER BY tblAssets.AssetName'),
(N'web50getbymanufacturer', N'web50getbymanufacturer',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Manufacturer = @manufacturer ORDER BY tblAssets.AssetName'),
(N'web50findbymodel', N'web50findbymodel',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssetCustom.Model = @model ORDER BY tblAssets.AssetName'),
(N'Web50getdevicebyos', N'Web50getdevicebyos',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tsysOS.OSname = @os ORDER BY tblAssets.AssetName'),
(N'Web50FindAndroidOsName', N'Web50FindAndroidOsName',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = 200 AND tsysOS.OSname = @osname ORDER BY tblAssets.AssetName'),
(N'Web50FindIosName', N'Web50FindIosName',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype INNER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype IN (68, 204, 206) AND tsysOS.OSname = @osname ORDER BY tblAssets.AssetName');
GO
-- The Asset Radar logs (@server: a scan server's; the all-servers log's @server is "All Scanservers") and a scan
-- server's deployment logs (@Servername): the devices Asset Radar detected, and the package runs with their result.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50AssetRadarLogForServer', N'web50AssetRadarLogForServer',
 N'SELECT d.DeviceName, d.MacAddress, d.IPv4Address, d.Manufacturer, d.ScanServer, d.FirstSeen, d.LastSeen FROM AssetRadar_Devices d WHERE d.ScanServer = @server ORDER BY d.LastSeen DESC'),
(N'web50AssetRadarLogForAllServers', N'web50AssetRadarLogForAllServers',
 N'SELECT d.DeviceName, d.MacAddress, d.IPv4Address, d.Manufacturer, d.ScanServer, d.FirstSeen, d.LastSeen FROM AssetRadar_Devices d ORDER BY d.LastSeen DESC'),
(N'web50deploymentLogs', N'web50deploymentLogs',
 N'SELECT pl.AssetID, a.AssetName, p.PackageName, pl.Success, pl.Errorcode, pl.Errormessage, pl.Added FROM tsysPackageLogs pl INNER JOIN tsysPackages p ON p.PackageID = pl.PackageID INNER JOIN tblAssets a ON a.AssetID = pl.AssetID WHERE pl.ServerName = @Servername ORDER BY pl.Added DESC');
GO
-- The custom scanning page's reports: the assets whose scanned file path is like @name, and those with the scanned
-- registry value @vm of the key @regkey.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50singlefilereport', N'web50singlefilereport',
 N'SELECT a.AssetID, a.AssetName, f.FilePathfull, f.FileVersion, f.FileSize, f.Found, f.LastChanged FROM tblFileVersions f INNER JOIN tblAssets a ON a.AssetID = f.AssetID WHERE f.FilePathfull LIKE @name ORDER BY a.AssetName'),
(N'web50registrysinglekey', N'web50registrysinglekey',
 N'SELECT a.AssetID, a.AssetName, r.RegistryPath, r.ValueName, r.Value, r.LastChanged FROM tblRegistry r INNER JOIN tblAssets a ON a.AssetID = r.AssetID WHERE r.RegistryPath = @regkey AND r.ValueName = @vm ORDER BY a.AssetName');
GO
-- The user pages' links: the AD users of a domain, an OU, an AD group (@id: the group's ADObjectID) and those enabled
-- or disabled (@enabled 1 or 0); the Office 365 users of a group (@groupid) or a license (@id); the Exchange users of a
-- group (@groupid) or a license (@id).
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50findusersbydomain', N'web50findusersbydomain',
 N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.OU FROM tblADusers WHERE tblADusers.Userdomain = @domain ORDER BY tblADusers.Username'),
(N'web50findusersbyOU', N'web50findusersbyOU',
 N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.OU FROM tblADusers WHERE tblADusers.OU = @OU ORDER BY tblADusers.Username'),
(N'web50usersbyadgroup', N'web50usersbyadgroup',
 N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.OU FROM tblADusers WHERE tblADusers.ADObjectID IN (SELECT tblADMembership.ChildAdObjectID FROM tblADMembership WHERE tblADMembership.ParentAdObjectID = @id) ORDER BY tblADusers.Username'),
(N'web50UsersDisabledEnabledInAd', N'web50UsersDisabledEnabledInAd',
 N'SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname, tblADusers.Email, tblADusers.OU FROM tblADusers WHERE tblADusers.IsEnabled = @enabled ORDER BY tblADusers.Username'),
(N'web50Office365Group', N'web50Office365Group',
 N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail FROM tblO365User u INNER JOIN tblO365GroupMember m ON m.UserId = u.UserId WHERE m.GroupId = @groupid ORDER BY u.DisplayName'),
(N'web50Office365LicenseUsers', N'web50Office365LicenseUsers',
 N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail FROM tblO365User u INNER JOIN tblO365AssignedLicense l ON l.UserId = u.UserId WHERE l.LicenseId = @id ORDER BY u.DisplayName'),
(N'web50ExchangeGroup', N'web50ExchangeGroup',
 N'SELECT u.UserPrincipalName FROM tblExchangeUser u INNER JOIN tblExchangeGroupMember m ON m.UserId = u.UserId WHERE m.GroupId = @groupid ORDER BY u.UserPrincipalName'),
(N'web50ExchangeLicense', N'web50ExchangeLicense',
 N'SELECT u.UserPrincipalName FROM tblExchangeUser u INNER JOIN tblExchangeUserLicense l ON l.UserId = u.UserId WHERE l.LicenseId = @id ORDER BY u.UserPrincipalName');
GO
-- The Office 365 organization page's tabs (ReportInsert.aspx, @tenantid): the tenant's groups and licenses with their
-- number of users, its users, mailboxes, contacts and ActiveSync devices.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50Office365TenantGroups', N'web50Office365TenantGroups',
 N'SELECT g.DisplayName, COUNT(DISTINCT m.UserId) AS Total FROM tblO365Group g INNER JOIN tblO365GroupMember m ON m.GroupId = g.GroupId INNER JOIN tblO365User u ON u.UserId = m.UserId INNER JOIN tblO365Organization o ON o.OrganizationId = u.OrganizationId WHERE o.TenantId = @tenantid GROUP BY g.GroupId, g.DisplayName ORDER BY g.DisplayName'),
(N'web50Office365TenantLicenses', N'web50Office365TenantLicenses',
 N'SELECT l.SkuPartNumber, COUNT(DISTINCT a.UserId) AS Total FROM tblO365License l INNER JOIN tblO365AssignedLicense a ON a.LicenseId = l.LicenseId INNER JOIN tblO365User u ON u.UserId = a.UserId INNER JOIN tblO365Organization o ON o.OrganizationId = u.OrganizationId WHERE o.TenantId = @tenantid GROUP BY l.LicenseId, l.SkuPartNumber ORDER BY l.SkuPartNumber'),
(N'web50Office365TenantUsers', N'web50Office365TenantUsers',
 N'SELECT u.DisplayName, u.UserPrincipalName, u.Mail, u.IsLicensed FROM tblO365User u INNER JOIN tblO365Organization o ON o.OrganizationId = u.OrganizationId WHERE o.TenantId = @tenantid ORDER BY u.DisplayName'),
(N'web50Office365TenantMailboxes', N'web50Office365TenantMailboxes',
 N'SELECT mb.DisplayName, mb.UserPrincipalName FROM tblO365Mailbox mb INNER JOIN tblO365User u ON u.UserPrincipalName = mb.UserPrincipalName INNER JOIN tblO365Organization o ON o.OrganizationId = u.OrganizationId WHERE o.TenantId = @tenantid ORDER BY mb.DisplayName'),
(N'web50Office365TenantContacts', N'web50Office365TenantContacts',
 N'SELECT c.DisplayName, c.Mail FROM tblO365Contact c INNER JOIN tblO365Organization o ON o.OrganizationId = c.O365OrganizationId WHERE o.TenantId = @tenantid ORDER BY c.DisplayName'),
(N'web50Office365TenantActiveSyncDevices', N'web50Office365TenantActiveSyncDevices',
 N'SELECT d.DeviceFriendlyName, d.DeviceModel, d.DeviceOS, d.Mailbox, d.LastSuccessSync FROM tblO365ActiveSyncDevice d INNER JOIN tblO365Organization o ON o.OrganizationId = d.OrganizationId WHERE o.TenantId = @tenantid ORDER BY d.DeviceFriendlyName');
GO
-- The asset lists the main master's menu opens as reports (its asset states, asset types and domains).
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50getdevicebystate', N'Web50getdevicebystate',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = @state ORDER BY tblAssets.AssetName'),
(N'Web50getdevicebytype', N'Web50getdevicebytype',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID INNER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Assettype = @devicetype ORDER BY tblAssets.AssetName'),
(N'Web50getdomain', N'Web50getdomain',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypename, tblAssets.Domain, tblAssets.IPAddress, tblAssets.Lastseen FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype WHERE tblAssetCustom.State = 1 AND tblAssets.Domain = @domain ORDER BY tblAssets.AssetName');
GO
-- The asset's hover card (hoverasset.aspx?comp=<AssetID>, LS.WS.HoverAsset): the columns the card reads, from the tables
-- that hold them (the XenServer host and pool of a guest, its ESXi host and that host's vCenter, its AWS dedicated host,
-- the IP location, the user's display name, the Azure VM, Intune device and Exchange server rows). The Windows 10 OS list
-- order (Sortorder) and its build and release (Build, Version) are stored in no table here, so they stay NULL.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'web50hover', N'web50hover',
 N'SELECT tblAssets.AssetID, tblAssets.AssetName AS Assetname, tblAssets.Assettype, tsysAssetTypes.AssetTypename, tsysAssetTypes.AssetTypeIcon16 AS AssettypeIcon16, tsysAssetTypes.AssetTypeIcon48 AS AssettypeIcon48,
 tblAssetCustom.State AS state, tblState.Statename, tblAssets.FQDN AS fqdn, tblAssets.IPAddress AS [IP Address], tblAssets.Mac AS mac, tblAssets.Domain, tblAssets.Description, tblAssets.SP,
 tblAssets.Username, tblAssets.Userdomain, tblAssets.Firstseen AS [first seen], tblAssets.Lastseen AS lastseen, tblAssets.Lasttried, tblAssets.HostTypeId, tblAssetCustom.Manufacturer, tblAssetCustom.Model,
 (SELECT TOP 1 tblOperatingSystem.Caption FROM tblOperatingSystem WHERE tblOperatingSystem.AssetId = tblAssets.AssetID) AS OS,
 (SELECT TOP 1 tblComputersystem.SystemType FROM tblComputersystem WHERE tblComputersystem.AssetID = tblAssets.AssetID) AS systemtype,
 tsysOS.OSname AS OSName, CAST(NULL AS int) AS Sortorder, CAST(NULL AS nvarchar(50)) AS Build, CAST(NULL AS nvarchar(50)) AS Version,
 (SELECT TOP 1 tblMacOSInfo.SystemVersion FROM tblMacOSInfo WHERE tblMacOSInfo.AssetID = tblAssets.AssetID) AS SystemVersion,
 (SELECT TOP 1 Lsx_Linux.OsRelease FROM Lsx_Linux WHERE Lsx_Linux.AssetId = tblAssets.AssetID) AS OSRelease,
 XenHost.Name AS HostName, XenHost.AssetID AS HostAssetID, tblCitrixPool.Name AS PoolName, tblCitrixPool.AssetID AS PoolAssetID,
 (SELECT TOP 1 tblAWSHost.HostId FROM tblAWSInstance INNER JOIN tblAWSHost ON tblAWSHost.AwsHostId = tblAWSInstance.AWSHostId WHERE tblAWSInstance.AssetId = tblAssets.AssetID) AS HostId,
 EsxiHost.HostName AS esxihostname, EsxiHost.AssetID AS esxihostassetid, Vcenter.AssetName AS vcentername, Vcenter.AssetID AS vcenterassetid,
 (SELECT TOP 1 tsysIPLocations.IPLocation FROM tsysIPLocations WHERE tblAssets.IPNumeric BETWEEN tsysIPLocations.StartIP AND tsysIPLocations.EndIP) AS iplocation,
 (SELECT TOP 1 tblADusers.Displayname FROM tblADusers WHERE tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain) AS Displayname,
 (SELECT TOP 1 tblAzureVirtualMachine.Id FROM tblAzureVirtualMachine WHERE tblAzureVirtualMachine.AssetId = tblAssets.AssetID) AS AzureVmId,
 (SELECT TOP 1 tblIntuneDevice.Id FROM tblIntuneDevice WHERE tblIntuneDevice.AssetId = tblAssets.AssetID) AS IntuneDeviceId,
 CASE WHEN EXISTS (SELECT 1 FROM tblExchangeServer WHERE tblExchangeServer.AssetId = tblAssets.AssetID) THEN 1 ELSE 0 END AS exchangedata
 FROM tblAssets INNER JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
 LEFT OUTER JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
 LEFT OUTER JOIN tblState ON tblState.State = tblAssetCustom.State
 LEFT OUTER JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
 LEFT OUTER JOIN tblCitrixGuest ON tblCitrixGuest.AssetID = tblAssets.AssetID
 LEFT OUTER JOIN tblCitrixHost XenHost ON XenHost.HostId = tblCitrixGuest.HostId
 LEFT OUTER JOIN tblCitrixHost OwnXenHost ON OwnXenHost.AssetID = tblAssets.AssetID
 LEFT OUTER JOIN tblCitrixPool ON tblCitrixPool.PoolId = COALESCE(XenHost.PoolId, OwnXenHost.PoolId)
 LEFT OUTER JOIN tblVmwareGuest ON tblVmwareGuest.AssetID = tblAssets.AssetID
 LEFT OUTER JOIN tblVmwareInfo EsxiHost ON EsxiHost.VmwareID = tblVmwareGuest.HostID
 LEFT OUTER JOIN tblVmwareInfo OwnEsxiHost ON OwnEsxiHost.AssetID = tblAssets.AssetID
 LEFT OUTER JOIN tblVmwareDatacenters ON tblVmwareDatacenters.DatacenterID = COALESCE(EsxiHost.DatacenterID, OwnEsxiHost.DatacenterID)
 LEFT OUTER JOIN tblVmwareVcenters ON tblVmwareVcenters.VcenterID = tblVmwareDatacenters.VcenterID
 LEFT OUTER JOIN tblAssets Vcenter ON Vcenter.AssetID = tblVmwareVcenters.AssetID
 WHERE tblAssets.AssetID = @assetid');
GO
-- hardwarelinux.aspx's tabs (Web50hwlinux<subdet>, by @AssetID; the XenServer host's tabs by @hostId): the rows the
-- service's Linux and XenServer scans save, in the tables its DL mappings name (the Bios, Baseboard, Sound, PCI card and
-- optical drive tables keep the names the mappings give them, hidden strings included), without internal keys.
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50hwlinuxSystem', N'Web50hwlinuxSystem',
 N'SELECT Lsx_Linux.Manufacturer, Lsx_Linux.Lsx_Model AS Model, Lsx_Linux.Version, Lsx_Linux.Serial, Lsx_Linux.Uuid, Lsx_Linux.SystemSku, Lsx_Linux.WakeupTime, Lsx_Linux.BootStatus, Lsx_Linux.NetworkNodeHostname AS Hostname, Lsx_Linux.OperatingSystem, Lsx_Linux.OsRelease, Lsx_Linux.KernelName, Lsx_Linux.KernelRelease, Lsx_Linux.KernelVersion, Lsx_Linux.MachineHardwareName, Lsx_Linux.ProcessorType, Lsx_Linux.HardwarePlatform, Lsx_Linux.LastChanged FROM Lsx_Linux WHERE Lsx_Linux.AssetId = @AssetID'),
(N'Web50hwlinuxProcessor', N'Web50hwlinuxProcessor',
 N'SELECT p.Socket, p.Type, p.Family, p.Manufacturer, p.ID, p.Version, p.Voltage, p.ExternalClock, p.MaxSpeed, p.CurrentSpeed, p.Status, p.SerialNumber, p.LastChanged FROM InstalledSoftware.C_LinuxProcessor p WHERE p.AssetId = @AssetID ORDER BY p.Socket'),
(N'Web50hwlinuxPhysicalProcessor', N'Web50hwlinuxPhysicalProcessor',
 N'SELECT p.ModelName, p.ModelType, p.Manufacturer, p.Family, p.Stepping, p.Architecture, p.OpModes, p.Sockets, p.NumberOfPhysicalCores, p.ThreadsPerPhysicalCore, p.NumberOfLogicalCores, p.CurrentClockSpeed, p.MinimumClockSpeed, p.MaximumClockSpeed, p.BogoMips, p.L1dCacheSize, p.L1iCacheSize, p.L2CacheSize, p.L3CacheSize, p.ByteOrder, p.AddressSizes, p.Virtualization, p.HypervisorVendor, p.LastChanged FROM linux_physical_processors p WHERE p.AssetId = @AssetID'),
(N'Web50hwlinuxMemorydevices', N'Web50hwlinuxMemorydevices',
 N'SELECT d.Locator, d.BankLocator, d.DeviceName, d.Size, d.Type, d.TypeDetail, d.Speed, d.FormFactor, d.TotalWidth, d.DataWidth, d.[Set], d.Manufacturer, d.SerialNumber, d.LastChanged FROM LinuxMemoryDevice d WHERE d.AssetId = @AssetID ORDER BY d.Locator'),
(N'Web50hwlinuxMemorycontroller', N'Web50hwlinuxMemorycontroller',
 N'SELECT c.NumberOfSlots, c.MaxMemoryModuleSize, c.MaxTotalMemorySize, c.SupportedSpeeds, c.SupportedMemTypes, c.MemoryModuleVoltage, c.SupportedInterleave, c.CurrentInterleave, c.LastChanged FROM LinuxMemoryController c WHERE c.AssetId = @AssetID'),
(N'Web50hwlinuxMemorymodules', N'Web50hwlinuxMemorymodules',
 N'SELECT m.Locator, m.Socket, m.BankConnections, m.Type, m.CurrentSpeed, m.InstalledSize, m.EnabledSize, m.ErrorStatus, m.Datelog AS LastChanged FROM tbl_AssetLinuxMemoryModule m WHERE m.AssetId = @AssetID ORDER BY m.Socket'),
(N'Web50hwlinuxBios', N'Web50hwlinuxBios',
 N'SELECT b.Vendor, b.Version, b.ReleaseDate, b.Address, b.RuntimeSize, b.RomSize, b.LastChanged FROM [[string -2003549132]]].[[string -2003456332]]] b WHERE b.AssetId = @AssetID'),
(N'Web50hwlinuxBaseboard', N'Web50hwlinuxBaseboard',
 N'SELECT b.Manufacturer, b.ProductName, b.Version, b.SerialNumber, b.LocationInChassis, b.Type, b.LastChanged FROM [[string -2003549132]]].[[string -2003456086]]] b WHERE b.AssetId = @AssetID'),
(N'Web50hwlinuxSound', N'Web50hwlinuxSound',
 N'SELECT s.[[string -2003454981]]], s.[[string -2003523271]]], s.Type, s.DeviceId, s.SubsystemName, s.SubsystemManufacturer, s.Parent, s.Handle, s.LastChanged FROM [[string -2003549132]]].[[string -2003455039]]] s WHERE s.AssetId = @AssetID'),
(N'Web50hwlinuxpcicards', N'Web50hwlinuxpcicards',
 N'SELECT c.Name, c.Manufacturer, c.Type, c.DeviceId, c.SubsystemName, c.SubsystemManufacturer, c.LastChanged FROM [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxPciCards]]] c WHERE c.AssetId = @AssetID ORDER BY c.Name'),
(N'Web50hwlinuxEnclosure', N'Web50hwlinuxEnclosure',
 N'SELECT e.Manufacturer, e.ChassisTypes, e.Version, e.Serial, e.SmBiosAssetTag, e.LockPresent, e.SecurityStatus, e.LastChanged FROM linuxEnclosure_lsdata e WHERE e.AssetId = @AssetID'),
(N'Web50hwlinuxVideo', N'Web50hwlinuxVideo',
 N'SELECT g.Name, g.Manufacturer, g.Type, g.DeviceId, g.SubsystemName, g.SubsystemManufacturer, g.PciSlot, g.LastChanged FROM LinuxGraphicsCard g WHERE g.AssetId = @AssetID'),
(N'Web50hwlinuxNetwork', N'Web50hwlinuxNetwork',
 N'SELECT n.Name, n.Mac, n.IP4, n.IP6, n.Netmask, n.Broadcast, n.Gateway, n.Scope, n.LinkEncap, n.Mtu, n.QDisc, n.Master, n.[Group], n.State, n.LastChanged FROM tLnLinuxNetworkDetection n WHERE n.AssetId = @AssetID ORDER BY n.Name'),
(N'Web50hwlinuxPhysicalHardDisks', N'Web50hwlinuxPhysicalHardDisks',
 N'SELECT d.Name, d.Model, d.Vendor, d.Serial, d.Rev, d.Size, d.State, d.Hctl, d.MajMin, d.Hotplug, d.LastChanged FROM tblLinuxHardDisks d WHERE d.AssetId = @AssetID ORDER BY d.Name'),
(N'Web50hwlinuxVolumes', N'Web50hwlinuxVolumes',
 N'SELECT v.Label, v.Path, v.MountPoint, v.Type, v.Size, v.Mounted, v.LastChanged FROM [PUBLIC].LinuxVolumes v WHERE v.AssetId = @AssetID ORDER BY v.Path'),
(N'Web50hwlinuxVolumeGroups', N'Web50hwlinuxVolumeGroups',
 N'SELECT g.Name, g.Uuid, g.Size, g.Free, g.Access, g.Status, g.Format, g.LastChanged FROM [PUBLIC].LinuxVolumeGroups g WHERE g.AssetId = @AssetID ORDER BY g.Name'),
(N'Web50hwlinuxLogicalVolumes', N'Web50hwlinuxLogicalVolumes',
 N'SELECT l.Name, g.Name AS VolumeGroup, l.Uuid, l.DeviceMapperPath, l.BlockDevice, l.Size, l.CreationTime, l.LastChanged FROM tbl_Linux_LogicalVolume l INNER JOIN [PUBLIC].LinuxVolumeGroups g ON g.VolumeGroup_ID = l.VolumeGroupId WHERE g.AssetId = @AssetID ORDER BY g.Name, l.Name'),
(N'Web50hwlinuxPhysicalVolumes', N'Web50hwlinuxPhysicalVolumes',
 N'SELECT p.Name, g.Name AS VolumeGroup, p.Uuid, p.Size, p.Used, p.Free, p.InUse, p.LastChanged FROM tblAssetLinPhysicalVolume p INNER JOIN [PUBLIC].LinuxVolumeGroups g ON g.VolumeGroup_ID = p.VolumeGroupId WHERE g.AssetId = @AssetID ORDER BY g.Name, p.Name'),
(N'Web50hwlinuxCdrom', N'Web50hwlinuxCdrom',
 N'SELECT o.Vendor, o.Product, o.Path, o.Mount, o.Bus, o.BusType, o.LastChanged FROM [[nameAssetSchema]]].[[nameLSADvTablePrefix]][nameTblAssetsLnxOpticalDrives]]] o WHERE o.AssetId = @AssetID'),
(N'Web50hwlinuxLinuxUsers', N'Web50hwlinuxLinuxUsers',
 N'SELECT u.UserName, u.UserId, u.GroupId, u.Type, u.Comment, u.HomeDirectory, u.LoginShell, u.LastChanged FROM [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] u WHERE u.AssetId = @AssetID ORDER BY u.UserName'),
(N'Web50hwlinuxLinuxGroups', N'Web50hwlinuxLinuxGroups',
 N'SELECT g.Name, g.GroupId, g.Type, g.UserNames, g.LastChanged FROM LinuxGroup g WHERE g.AssetId = @AssetID ORDER BY g.Name'),
(N'Web50hwlinuxLinuxUsersInGroups', N'Web50hwlinuxLinuxUsersInGroups',
 N'SELECT u.UserName, g.Name AS GroupName, g.Type FROM LinuxUserGroupMemberships m INNER JOIN [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] u ON u.Id = m.MemberUserId INNER JOIN LinuxGroup g ON g.Id = m.MemberGroupId WHERE m.AssetId = @AssetID ORDER BY u.UserName, g.Name'),
(N'Web50hwlinuxLinuxUserLogons', N'Web50hwlinuxLinuxUserLogons',
 N'SELECT COALESCE(l.UserName, u.UserName) AS UserName, l.Port, l.IpAddress, l.LogonTime, l.LastChanged AS ScanTime FROM LinuxUserLogons l INNER JOIN [[IDCNames.AssetsSchema]]].[[IDCNames.LinuxUsersTable]]] u ON u.Id = l.Id WHERE u.AssetId = @AssetID ORDER BY l.LogonTime DESC'),
(N'Web50hwlinuxFileInfo', N'Web50hwlinuxFileInfo',
 N'SELECT f.FilePath, f.Type, f.Owner, f.Size, f.Found, f.LastModified, f.LastAccessed, f.LastChanged FROM linuxFileInfo_lsdata f WHERE f.AssetId = @AssetID ORDER BY f.FilePath'),
(N'Web50hwlinuxHost', N'Web50hwlinuxHost',
 N'SELECT h.Name, h.Hostname, h.Description, h.Address, h.IsMaster, h.Enabled, h.Live, h.Edition, h.PowerOnMode, h.SchedulerPolicy, h.ExternalAuthenticationType, h.ExternalAuthenticationServiceName, h.SslLegacy, h.Tags, h.Display, h.MemoryOverhead, h.MemoryTotal, h.MemoryFree, h.LastUpdated FROM XA_Host h WHERE h.HostId = @hostId'),
(N'Web50hwlinuxPCIs', N'Web50hwlinuxPCIs',
 N'SELECT p.ClassName, p.DeviceName, p.VendorName, p.SubsystemDeviceName, p.SubsystemVendorName FROM [[Constants.ObjectNamespace]]].CitrixPci p WHERE p.HostId = @hostId ORDER BY p.ClassName, p.DeviceName'),
(N'Web50hwlinuxPhysicalCPUs', N'Web50hwlinuxPhysicalCPUs',
 N'SELECT c.ModelName, c.Vendor, c.Family, c.Model, c.Stepping, c.Speed, c.NumberOfCpus, c.Features, c.Flags FROM Inventory.CitrixHostPhysicalCpu c WHERE c.HostId = @hostId'),
(N'Web50hwlinuxCrashDumps', N'Web50hwlinuxCrashDumps',
 N'SELECT d.[Timestamp], d.Size FROM Live.CITRIX_HCRASHDUMP d WHERE d.HostId = @hostId ORDER BY d.[Timestamp] DESC'),
(N'Web50hwlinuxPatches', N'Web50hwlinuxPatches',
 N'SELECT p.Name, p.Description, p.Version, p.Size, p.Applied FROM Inventory.CitrixHostPatch p WHERE p.HostId = @hostId ORDER BY p.Name');
GO
-- The XenServer host's extra info types (hardwarelinux.aspx's Extra Info tab opens the first; its menu lists them all):
-- the service's CitrixHostExtraInfoType, key-value lists except Capability, SupportedBootloaders and
-- VirtualHardwarePlatformVersions (the page hides their key column).
INSERT INTO tblCitrixHostExtraInfoTypes (InfoTypeId, Name, IsDictionary, ExtraInfoTypeIcon16) VALUES
(1, N'BiosString', 1, N'ExtraInfo.png'), (2, N'Capability', 0, N'ExtraInfo.png'), (3, N'ChipsetInfo', 1, N'ExtraInfo.png'),
(4, N'CpuInfo', 1, N'ExtraInfo.png'), (5, N'LicenseParameter', 1, N'ExtraInfo.png'), (6, N'LicenseServer', 1, N'ExtraInfo.png'),
(7, N'OtherConfiguration', 1, N'ExtraInfo.png'), (8, N'SoftwareVersion', 1, N'ExtraInfo.png'), (9, N'SupportedBootloaders', 0, N'ExtraInfo.png'),
(10, N'VirtualHardwarePlatformVersions', 0, N'ExtraInfo.png');
GO
-- The asset detail pages' named queries: hardware.aspx (Web50hw<subdet> with no subdet: the computer system row; the
-- shares and their permissions, whose trustee and rights tblSharePermissions does not hold, so they stay NULL), hardwarelinux.aspx
-- (Web50hwlinux with no subdet: the Linux system of Lsx_Linux; a XenServer host's extra info of the service's
-- Live.CITRIX_HEXTRAINFO), both pages' scan time header (the service's LastScans with its wait time; Enabled is false for
-- the disabled wait time -1), softcomp.aspx (the Windows software of the service's Software table, whose Type is stored
-- nowhere and stays NULL; the features; the licence keys) and the scan status widget's queue (tsysscanqueue).
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50hw', N'Web50hw',
 N'SELECT tblComputersystem.Manufacturer, tblComputersystem.Model, tblComputersystem.SystemType, tblComputersystem.Domainrole FROM tblComputersystem WHERE tblComputersystem.AssetID = @AssetID'),
(N'Web50hwshares', N'Web50hwshares',
 N'SELECT tblShares.Caption, tblShares.Name, tblShares.Path, tblShares.Type, tblShares.LastChanged FROM tblShares WHERE tblShares.AssetID = @AssetID ORDER BY tblShares.Name'),
(N'Web50hwSharePermissions', N'Web50hwSharePermissions',
 N'SELECT tblShares.Caption, tblShares.Name, tblShares.Path, CAST(NULL AS nvarchar(300)) AS Trustee, CAST(NULL AS bit) AS [Read], CAST(NULL AS bit) AS [Write], CAST(NULL AS bit) AS [Full access], CAST(NULL AS bit) AS [Deny] FROM tblSharePermissions INNER JOIN tblShares ON tblShares.ShareID = tblSharePermissions.ShareID WHERE tblShares.AssetID = @AssetID'),
(N'Web50hwlinux', N'Web50hwlinux',
 N'SELECT Lsx_Linux.Manufacturer, Lsx_Linux.Lsx_Model AS Model, Lsx_Linux.Version, Lsx_Linux.Serial, Lsx_Linux.Uuid, Lsx_Linux.SystemSku, Lsx_Linux.WakeupTime, Lsx_Linux.BootStatus, Lsx_Linux.NetworkNodeHostname AS Hostname, Lsx_Linux.OperatingSystem, Lsx_Linux.OsRelease, Lsx_Linux.KernelName, Lsx_Linux.KernelRelease, Lsx_Linux.KernelVersion, Lsx_Linux.MachineHardwareName, Lsx_Linux.ProcessorType, Lsx_Linux.HardwarePlatform, Lsx_Linux.LastChanged FROM Lsx_Linux WHERE Lsx_Linux.AssetId = @AssetID'),
(N'Web50configcitrixhostExtraInfo', N'Web50configcitrixhostExtraInfo',
 N'SELECT Live.CITRIX_HEXTRAINFO.[Key], Live.CITRIX_HEXTRAINFO.[Value] FROM Live.CITRIX_HEXTRAINFO WHERE Live.CITRIX_HEXTRAINFO.HostId = @hostId AND Live.CITRIX_HEXTRAINFO.InfoTypeId = @infoTypeId ORDER BY Live.CITRIX_HEXTRAINFO.[Key]'),
(N'web50getScantime', N'web50getScantime',
 N'SELECT LastScans.Lasttime, LastScans.Scantime, TsysWaittime.Waitdays, CAST(CASE WHEN TsysWaittime.Waitdays = -1 THEN 0 ELSE 1 END AS bit) AS Enabled FROM LastScans INNER JOIN TsysWaittime ON TsysWaittime.CFGCode = LastScans.CFGcode WHERE LastScans.AssetID = @comp AND TsysWaittime.CFGname = @CFGNAME'),
(N'web50softwarescreen', N'web50softwarescreen',
 N'SELECT u.SoftwareName AS Software, s.SoftwareVersion AS Version, CAST(NULL AS nvarchar(50)) AS Type, u.SoftwarePublisher AS Publisher, s.InstallDate AS [install date], u.Approved AS approved, s.MSI AS msi, s.MsStore, s.CurrentUser FROM Software s INNER JOIN custom.SoftwareUni u ON u.SoftwareUniID = s.SoftwareUniId WHERE s.AssetId = @assetid ORDER BY u.SoftwareName, s.SoftwareVersion'),
(N'web50hwfeatures', N'web50hwfeatures',
 N'SELECT tblFeature.FeatureName AS featureName, tblFeature.FeatureCaption AS featureCaption FROM tblFeature WHERE tblFeature.AssetId = @assetid ORDER BY tblFeature.FeatureCaption'),
(N'web50hwSerials', N'web50hwSerials',
 N'SELECT tblSerialnumber.Product, tblSerialnumber.ProductIdentity AS ProductID, tblSerialnumber.ProductKey AS Productkey, tblSerialnumber.LastChanged AS lastchanged FROM tblSerialnumber WHERE tblSerialnumber.AssetID = @comp ORDER BY tblSerialnumber.Product'),
(N'web50GetScanQueue', N'web50GetScanQueue',
 N'SELECT tsysscanqueue.Scantarget, tsysscanqueue.Type, tsysscanqueue.Servername FROM tsysscanqueue ORDER BY tsysscanqueue.Servername, tsysscanqueue.Scantarget');
GO
-- The Windows hardware tabs of hardware.aspx (Web50hw<subdet>, @AssetID; the subdets of its menus and HardwareConfigMenu's
-- NetworkDetail): each tab's rows from the table of its hardware class, every column but the internal keys. The tables the
-- syncer's change tracking left with their keys only get the columns of the service's asset message for that class
-- (asset_types.proto, which the syncer sends from them); no message covers the Harddisk tab's tblDiskdrives.
ALTER TABLE [dbo].[tblComputerSystemProduct] ADD [Uuid] nvarchar(max) NULL, [Version] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblPointingDevice] ADD [Caption] nvarchar(max) NULL, [DeviceInterface] nvarchar(max) NULL, [DoubleSpeedThreshold] nvarchar(max) NULL, [HandedNess] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [NumberOfbuttons] nvarchar(max) NULL, [PointingType] nvarchar(max) NULL, [QuadSpeedThreshold] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblKeyboard] ADD [ConfigManagerErrorCode] nvarchar(max) NULL, [ConfigManagerUserConfig] nvarchar(max) NULL, [Description] nvarchar(max) NULL, [Layout] nvarchar(max) NULL, [NumberOfFunctionKeys] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblPrinters] ADD [Caption] nvarchar(max) NULL, [Comment] nvarchar(max) NULL, [EnableBidi] nvarchar(max) NULL, [Local] nvarchar(max) NULL, [Location] nvarchar(max) NULL, [Network] nvarchar(max) NULL, [PortName] nvarchar(max) NULL, [ShareName] nvarchar(max) NULL, [Status] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [CapabilityDescription] nvarchar(max) NULL, [HorizontalResolution] nvarchar(max) NULL, [PrintJobDataType] nvarchar(max) NULL, [PrintProcessor] nvarchar(max) NULL, [VerticalResolution] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblPOTSModem] ADD [AttachedTo] nvarchar(max) NULL, [Caption] nvarchar(max) NULL, [Countryselected] nvarchar(max) NULL, [DeviceType] nvarchar(max) NULL, [MaxBaudRateToPhone] nvarchar(max) NULL, [MaxBaudRateToSerialPort] nvarchar(max) NULL, [ProviderName] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblVideoController] ADD [VideoMemoryType] nvarchar(max) NULL, [VideoModeDescription] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [AdapterCompatibility] nvarchar(max) NULL, [AdapterRam] nvarchar(max) NULL, [Caption] nvarchar(max) NULL, [CurrentBitsPerPixel] nvarchar(max) NULL, [CurrentHorizontalResolution] nvarchar(max) NULL, [CurrentNumberOfColors] nvarchar(max) NULL, [CurrentRefreshRate] nvarchar(max) NULL, [CurrentScanMode] nvarchar(max) NULL, [CurrentVerticalResolution] nvarchar(max) NULL, [DeviceId] nvarchar(max) NULL, [DeviceSpecificPens] nvarchar(max) NULL, [DriverVersion] nvarchar(max) NULL, [MaxRefreshRate] nvarchar(max) NULL, [MinRefreshRate] nvarchar(max) NULL, [Monochrome] nvarchar(max) NULL, [NumberOfColorPlanes] nvarchar(max) NULL, [VideoArchitecture] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblDesktop] ADD [GridGranularity] nvarchar(max) NULL, [IconsPacing] nvarchar(max) NULL, [IconTitleFaceName] nvarchar(max) NULL, [IconTitleSize] nvarchar(max) NULL, [IconTitleWrap] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [Pattern] nvarchar(max) NULL, [ScreenSaverActive] nvarchar(max) NULL, [ScreenSaverExecutable] nvarchar(max) NULL, [ScreenSaverSecure] nvarchar(max) NULL, [BorderWidth] nvarchar(max) NULL, [ScreenSaverTimeout] nvarchar(max) NULL, [Wallpaper] nvarchar(max) NULL, [WallpaperStretched] nvarchar(max) NULL, [WallpaperTiled] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [CoolSwitch] nvarchar(max) NULL, [CursorBlinkRate] nvarchar(max) NULL, [DragFullWindows] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblNetworkAdapter] ADD [MacAddress] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [NetEnabled] nvarchar(max) NULL, [Speed] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblDiskPartition] ADD [BlockSize] nvarchar(max) NULL, [Bootable] nvarchar(max) NULL, [BootPartition] nvarchar(max) NULL, [DiskIndex] nvarchar(max) NULL, [Index] nvarchar(max) NULL, [NumberOfBlocks] nvarchar(max) NULL, [PrimaryPartition] nvarchar(max) NULL, [Size] nvarchar(max) NULL, [StartingOffset] nvarchar(max) NULL, [Type] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblCDROMDrive] ADD [Capability] nvarchar(max) NULL, [Caption] nvarchar(max) NULL, [Drive] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [ScsiBus] nvarchar(max) NULL, [ScsiLogicalUnit] nvarchar(max) NULL, [ScsiPort] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblUsers] ADD [AccountType] nvarchar(max) NULL, [Disabled] nvarchar(max) NULL, [FullName] nvarchar(max) NULL, [Lockout] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [PasswordChangeable] nvarchar(max) NULL, [PasswordExpires] nvarchar(max) NULL, [PasswordRequired] nvarchar(max) NULL, [Status] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [BuildInAdmin] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblProcessor] ADD [L2CacheSpeed] nvarchar(max) NULL, [Level] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [MaxClockSpeed] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [NumberOfCores] nvarchar(max) NULL, [NumberOfLogicalProcessors] nvarchar(max) NULL, [ProcessorInformation] nvarchar(max) NULL, [ProcessorType] nvarchar(max) NULL, [Revision] nvarchar(max) NULL, [SocketDesignation] nvarchar(max) NULL, [Stepping] nvarchar(max) NULL, [UpgradeMethod] nvarchar(max) NULL, [Version] nvarchar(max) NULL, [VoltageCaps] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [AddressWidth] nvarchar(max) NULL, [Architecture] nvarchar(max) NULL, [Caption] nvarchar(max) NULL, [CpuStatus] nvarchar(max) NULL, [DataWidth] nvarchar(max) NULL, [DeviceId] nvarchar(max) NULL, [ExtClock] nvarchar(max) NULL, [Family] nvarchar(max) NULL, [L2CacheSize] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblBaseBoard] ADD [HostingBoard] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [Product] nvarchar(max) NULL, [SerialNumber] nvarchar(max) NULL, [Version] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblPortableBattery] ADD [CapacityMultiPlier] nvarchar(max) NULL, [ChemisTry] nvarchar(max) NULL, [DesignCapacity] nvarchar(max) NULL, [DesignVoltage] nvarchar(max) NULL, [DeviceId] nvarchar(max) NULL, [Location] nvarchar(max) NULL, [ManufactureDate] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [MaxBatteryError] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [SmartBatteryVersion] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblUSBController] ADD [Caption] nvarchar(max) NULL, [Manufacturer] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblQuickFixEngineering] ADD [InstalledOn] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [Description] nvarchar(max) NULL, [FixComment] nvarchar(max) NULL, [HotFixId] nvarchar(max) NULL, [ServicePackInEffect] nvarchar(max) NULL, [InstalledBy] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblEnvironment] ADD [Caption] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [SystemVariable] nvarchar(max) NULL, [UserName] nvarchar(max) NULL, [VariableValue] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblCOMApplication] ADD [Caption] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblServices] ADD [AcceptPause] nvarchar(max) NULL, [AcceptStop] nvarchar(max) NULL, [DesktopInteract] nvarchar(max) NULL, [Started] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL, [Caption] nvarchar(max) NULL, [Name] nvarchar(max) NULL, [PathName] nvarchar(max) NULL, [StartName] nvarchar(max) NULL, [StartMode] nvarchar(max) NULL, [State] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblMappedDrives] ADD [UserName] nvarchar(max) NULL, [DriveLetter] nvarchar(max) NULL, [RemotePath] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
ALTER TABLE [dbo].[tblEncryptableVolume] ADD [DriveLetter] nvarchar(max) NULL, [ProtectionStatus] nvarchar(max) NULL, [LastChanged] nvarchar(max) NULL;
GO
INSERT INTO tsysDBObjects (DBobjName, Displayname, Query) VALUES
(N'Web50hwOS', N'Web50hwOS',
 N'SELECT [Caption], [BuildType], [Codeset], [Countrycode], [Currenttimezone], [DataExecutionPrevention_32BitApplications], [DataExecutionPrevention_Available], [DataExecutionPrevention_Drivers], [DataExecutionPrevention_SupportPolicy], [Debug], [EncryptionLevel], [ForegroundApplicationBoost], [InstallDate], [LargeSystemCache], [MaxProcessMemorySize], [NumberOfLicensedUsers], [Organization], [OsLanguage], [OsProductSuite], [OsType], [OtherTypeDescription], [PlusProductId], [PlusVersionNumber], [ProductType], [RegisteredUser], [SerialNumber], [ServicePackMajorVersion], [ServicePackMinorVersion], [SizeStoredInPagingFiles], [Suitemask], [SystemDevice], [SystemDrive], [TotalVirtualMemorysize], [TotalVisibleMemorySize], [Version], [WindowsDirectory], [Lastchanged] FROM tblOperatingSystem WHERE tblOperatingSystem.AssetId = @AssetID'),
(N'Web50hwSystemProduct', N'Web50hwSystemProduct',
 N'SELECT [Uuid], [Version], [LastChanged] FROM tblComputerSystemProduct WHERE tblComputerSystemProduct.AssetID = @AssetID'),
(N'Web50hwPointing', N'Web50hwPointing',
 N'SELECT [Caption], [DeviceInterface], [DoubleSpeedThreshold], [HandedNess], [Manufacturer], [NumberOfbuttons], [PointingType], [QuadSpeedThreshold], [LastChanged] FROM tblPointingDevice WHERE tblPointingDevice.AssetID = @AssetID'),
(N'Web50hwKeyboard', N'Web50hwKeyboard',
 N'SELECT [ConfigManagerErrorCode], [ConfigManagerUserConfig], [Description], [Layout], [NumberOfFunctionKeys], [LastChanged] FROM tblKeyboard WHERE tblKeyboard.AssetID = @AssetID'),
(N'Web50hwPrinters', N'Web50hwPrinters',
 N'SELECT [Caption], [Comment], [EnableBidi], [Local], [Location], [Network], [PortName], [ShareName], [Status], [CapabilityDescription], [HorizontalResolution], [PrintJobDataType], [PrintProcessor], [VerticalResolution], [LastChanged] FROM tblPrinters WHERE tblPrinters.AssetID = @AssetID ORDER BY Caption'),
(N'Web50hwTape', N'Web50hwTape',
 N'SELECT [Caption], [AvailabilityId], [Capability], [Compression], [DefaultBlockSize], [Manufacturer], [MaxBlockSize], [MaxMediaSize], [MaxPartitionCount], [MediaType], [MinBlockSize], [NeedsCleaning], [NumberOfMediaSupported], [Padding], [LastChanged] FROM tblTapeDrive WHERE tblTapeDrive.AssetID = @AssetID'),
(N'Web50hwModem', N'Web50hwModem',
 N'SELECT [Caption], [AttachedTo], [Countryselected], [DeviceType], [MaxBaudRateToPhone], [MaxBaudRateToSerialPort], [ProviderName], [LastChanged] FROM tblPOTSModem WHERE tblPOTSModem.AssetID = @AssetID'),
(N'Web50hwFile', N'Web50hwFile',
 N'SELECT [CompanyName], [CreationDate], [FilePathfull], [FileSize], [FileVersion], [Found], [LastAccessed], [LastModified], [X], [LastChanged] FROM tblFileVersions WHERE tblFileVersions.AssetID = @AssetID'),
(N'Web50hwRegistry', N'Web50hwRegistry',
 N'SELECT [RegistryPath], [Value], [ValueName], [LastChanged] FROM tblRegistry WHERE tblRegistry.AssetID = @AssetID'),
(N'Web50hwDesktopmonitor', N'Web50hwDesktopmonitor',
 N'SELECT [Caption], [AvailabilityID], [DeviceId], [MonitorManufacturer], [PixelsPerXLogicalInch], [PixelsPerYLogicalInch], [PnpDeviceId], [ScreenHeight], [ScreenWidth], [LastChanged] FROM tblDesktopMonitor WHERE tblDesktopMonitor.AssetID = @AssetID'),
(N'Web50hwDisplay', N'Web50hwDisplay',
 N'SELECT [Caption], [BitsPerPel], [DisplayFlags], [DisplayFrequency], [DriverVersion], [LogPixels], [PelsHeight], [PelsWidth], [SpecificationVersion], [LastChanged] FROM tblDisplayConfiguration WHERE tblDisplayConfiguration.AssetID = @AssetID'),
(N'Web50hwVideo', N'Web50hwVideo',
 N'SELECT [Caption], [VideoMemoryType], [VideoModeDescription], [AdapterCompatibility], [AdapterRam], [CurrentBitsPerPixel], [CurrentHorizontalResolution], [CurrentNumberOfColors], [CurrentRefreshRate], [CurrentScanMode], [CurrentVerticalResolution], [DeviceId], [DeviceSpecificPens], [DriverVersion], [MaxRefreshRate], [MinRefreshRate], [Monochrome], [NumberOfColorPlanes], [VideoArchitecture], [LastChanged] FROM tblVideoController WHERE tblVideoController.AssetID = @AssetID'),
(N'Web50hwDisplaycontroller', N'Web50hwDisplaycontroller',
 N'SELECT [Caption], [BitsPerPixel], [ColorPlanes], [DeviceEntriesInAColorTable], [DeviceSpecificPens], [HorizontalResolution], [RefreshRate], [VerticalResolution], [VideoMode], [LastChanged] FROM tblDisplayControllerConfiguration WHERE tblDisplayControllerConfiguration.AssetID = @AssetID'),
(N'Web50hwDesktop', N'Web50hwDesktop',
 N'SELECT [Name], [GridGranularity], [IconsPacing], [IconTitleFaceName], [IconTitleSize], [IconTitleWrap], [Pattern], [ScreenSaverActive], [ScreenSaverExecutable], [ScreenSaverSecure], [BorderWidth], [ScreenSaverTimeout], [Wallpaper], [WallpaperStretched], [WallpaperTiled], [CoolSwitch], [CursorBlinkRate], [DragFullWindows], [LastChanged] FROM tblDesktop WHERE tblDesktop.AssetID = @AssetID'),
(N'Web50hwNetwork', N'Web50hwNetwork',
 N'SELECT [DatabasePath], [DefaultIpGateway], [Description], [DhcpEnabled], [DhcpServer], [DnsDomain], [DnsDomainSuffixSearchOrder], [DnsEnabledForWinsResolution], [DnsHostName], [DnsServerSearchOrder], [DomainDnsRegistrationEnabled], [FullDnsRegistrationEnabled], [GatewayCostMetric], [Index], [IpAddress], [IpConnectionMetric], [IpEnabled], [IpFilterSecurityEnabled], [IpPortSecurityEnabled], [IpSecPermitIpProtocols], [IpSecPermitTcpPorts], [IpSubnet], [MacAddress], [ServiceName], [TcpipNetbiosOptions], [WinsEnableLmHostsLookUp], [WinsPrimaryserver], [WinsscopeId], [WinsSecondaryServer], [LastChanged] FROM tblNetwork WHERE tblNetwork.AssetID = @AssetID'),
(N'Web50hwNetworkDetail', N'Web50hwNetworkDetail',
 N'SELECT [Name], [MacAddress], [Manufacturer], [NetEnabled], [Speed], [LastChanged] FROM tblNetworkAdapter WHERE tblNetworkAdapter.AssetID = @AssetID'),
(N'Web50hwnetworkclient', N'Web50hwnetworkclient',
 N'SELECT [Caption], [Name], [Manufacturer], [LastChanged] FROM tblNetworkClient WHERE tblNetworkClient.AssetID = @AssetID'),
(N'Web50hwDrives', N'Web50hwDrives',
 N'SELECT diskID AS Disk FROM tblDiskdrives WHERE tblDiskdrives.AssetID = @AssetID'),
(N'Web50hwDiskpartition', N'Web50hwDiskpartition',
 N'SELECT [BlockSize], [Bootable], [BootPartition], [DiskIndex], [Index], [NumberOfBlocks], [PrimaryPartition], [Size], [StartingOffset], [Type], [LastChanged] FROM tblDiskPartition WHERE tblDiskPartition.AssetID = @AssetID'),
(N'Web50hwVolume', N'Web50hwVolume',
 N'SELECT [Name], [Automount], [BlockSize], [Capacity], [Compressed], [DeviceId], [DirtyBitSet], [DriveLetter], [DriveTypeId], [ErrorCleared], [ErrorDescription], [ErrorMethodology], [FileSystem], [FreeSpace], [IndexingEnabled], [Label], [PageFilePresent], [SupportsDiskQuotas], [SupportsFileBasedCompression], [LastChanged] FROM tblVolume WHERE tblVolume.AssetID = @AssetID'),
(N'Web50hwIDE', N'Web50hwIDE',
 N'SELECT [Caption], [Manufacturer], [ProtocolSupported], [LastChanged] FROM tblIDEController WHERE tblIDEController.AssetID = @AssetID'),
(N'Web50hwFloppy', N'Web50hwFloppy',
 N'SELECT [Name], [BytesPerSector], [FirmwareRevision], [InterfaceType], [Manufacturer], [Model], [Partitions], [SectorsPerTrack], [SerialNumber], [Size], [Status], [TotalCylinders], [TotalHeads], [TotalSectors], [TotalTracks], [TracksPerCylinder], [LastChanged] FROM tblFloppy WHERE tblFloppy.AssetID = @AssetID'),
(N'Web50hwCdrom', N'Web50hwCdrom',
 N'SELECT [Caption], [Capability], [Drive], [Manufacturer], [ScsiBus], [ScsiLogicalUnit], [ScsiPort], [LastChanged] FROM tblCDROMDrive WHERE tblCDROMDrive.AssetID = @AssetID'),
(N'Web50hwlogoninfo', N'Web50hwlogoninfo',
 N'SELECT [Domain], [IpAddress], [LogonTime], [UserName] FROM tblCPlogoninfo WHERE tblCPlogoninfo.AssetID = @AssetID ORDER BY LogonTime DESC'),
(N'Web50hwusers', N'Web50hwusers',
 N'SELECT [Name], [AccountType], [Disabled], [FullName], [Lockout], [PasswordChangeable], [PasswordExpires], [PasswordRequired], [Status], [BuildInAdmin], [LastChanged] FROM tblUsers WHERE tblUsers.AssetID = @AssetID ORDER BY Name'),
(N'Web50hwgroups', N'Web50hwgroups',
 N'SELECT [Name], [Sid], [LastChanged] FROM tblGroups WHERE tblGroups.AssetID = @AssetID ORDER BY Name'),
(N'Web50hwuseringroups', N'Web50hwuseringroups',
 N'SELECT [AccountType], [AdminGroup], [DomainName], [GroupName], [UserName], [LastChanged] FROM tblUsersInGroup WHERE tblUsersInGroup.AssetID = @AssetID ORDER BY GroupName, UserName'),
(N'Web50hwactivex', N'Web50hwactivex',
 N'SELECT [CodeBase], [InfFile], [OsdFile], [LastChanged] FROM tblIEActiveX WHERE tblIEActiveX.AssetID = @AssetID'),
(N'Web50hwbars', N'Web50hwbars',
 N'SELECT [Control], [LastChanged] FROM tblIEBars WHERE tblIEBars.AssetID = @AssetID'),
(N'Web50hwbho', N'Web50hwbho',
 N'SELECT [Control], [LastChanged] FROM tblIEBHO WHERE tblIEBHO.AssetID = @AssetID'),
(N'Web50hwieextensions', N'Web50hwieextensions',
 N'SELECT [ButtonText], [Clsid], [Control], [Executable], [Menutext], [LastChanged] FROM tblIEExtensions WHERE tblIEExtensions.AssetID = @AssetID'),
(N'Web50hwProcessor', N'Web50hwProcessor',
 N'SELECT [Name], [Caption], [L2CacheSpeed], [Level], [Manufacturer], [MaxClockSpeed], [NumberOfCores], [NumberOfLogicalProcessors], [ProcessorInformation], [ProcessorType], [Revision], [SocketDesignation], [Stepping], [UpgradeMethod], [Version], [VoltageCaps], [AddressWidth], [Architecture], [CpuStatus], [DataWidth], [DeviceId], [ExtClock], [Family], [L2CacheSize], [LastChanged] FROM tblProcessor WHERE tblProcessor.AssetID = @AssetID'),
(N'Web50hwBaseboard', N'Web50hwBaseboard',
 N'SELECT [HostingBoard], [Manufacturer], [Product], [SerialNumber], [Version], [LastChanged] FROM tblBaseBoard WHERE tblBaseBoard.AssetID = @AssetID'),
(N'Web50hwScsi', N'Web50hwScsi',
 N'SELECT [Caption], [AvailabilityId], [Manufacturer], [ProtocolSupported], [LastChanged] FROM tblScsiController WHERE tblScsiController.AssetID = @AssetID'),
(N'Web50hwPcmcia', N'Web50hwPcmcia',
 N'SELECT [Caption], [ConfigManagerErrorCode], [ConfigManagerUserConfig], [Manufacturer], [ProtocolSupported], [LastChanged] FROM tblPCMCIAController WHERE tblPCMCIAController.AssetID = @AssetID'),
(N'Web50hwPortableBattery', N'Web50hwPortableBattery',
 N'SELECT [Name], [CapacityMultiPlier], [ChemisTry], [DesignCapacity], [DesignVoltage], [DeviceId], [Location], [ManufactureDate], [Manufacturer], [MaxBatteryError], [SmartBatteryVersion], [LastChanged] FROM tblPortableBattery WHERE tblPortableBattery.AssetID = @AssetID'),
(N'Web50hwSerialport', N'Web50hwSerialport',
 N'SELECT [AvailabilityId], [DeviceId], [Isbinary], [MaxBaudRate], [MaximumInputBufferSize], [MaximumOutputBufferSize], [OsAutoDiscovered], [ProviderType], [LastChanged] FROM tblSerialPort WHERE tblSerialPort.AssetID = @AssetID'),
(N'Web50hwBios', N'Web50hwBios',
 N'SELECT [Caption], [BiosCharacteristic], [CurrentLanguage], [InstallableLanguage], [Manufacturer], [PrimaryBios], [ReleaseDate], [SerialNumber], [SmbiosBiosVersion], [SmbiosMajorVersion], [SmbiosMinorVersion], [SmbiosPresent], [Version], [LastChanged] FROM tblBIOS WHERE tblBIOS.AssetID = @AssetID'),
(N'Web50hwMemory', N'Web50hwMemory',
 N'SELECT [Capacity], [ConfiguredClockSpeed], [ConfiguredVoltage], [DataWidth], [DeviceLocator], [FormFactor], [InterleaveDatadepth], [InterleavePosition], [Manufacturer], [MemoryName], [MemoryType], [PartNumber], [PositionInRow], [SerialNumber], [Sku], [Speed], [TotalWidth], [TypeDetail], [LastChanged] FROM tblPhysicalMemory WHERE tblPhysicalMemory.AssetID = @AssetID'),
(N'Web50hwChassis', N'Web50hwChassis',
 N'SELECT [ChassisName], [ChassisTypeId], [LockPresent], [Manufacturer], [SecurityStatus], [SerialNumber], [SmbiosAssetTag], [Version], [LastChanged] FROM tblSystemEnclosure WHERE tblSystemEnclosure.AssetID = @AssetID'),
(N'Web50hwOnboard', N'Web50hwOnboard',
 N'SELECT [Description], [DeviceTypeId], [Enabled], [Tag], [LastChanged] FROM tblOnBoardDevice WHERE tblOnBoardDevice.AssetID = @AssetID'),
(N'Web50hwSound', N'Web50hwSound',
 N'SELECT [Caption], [Manufacturer], [LastChanged] FROM tblSoundDevice WHERE tblSoundDevice.AssetID = @AssetID'),
(N'Web50hwUsb', N'Web50hwUsb',
 N'SELECT [Caption], [Manufacturer], [LastChanged] FROM tblUSBController WHERE tblUSBController.AssetID = @AssetID'),
(N'Web50hwInfrared', N'Web50hwInfrared',
 N'SELECT [Caption], [AvailabilityId], [ConfigManagerErrorCode], [ConfigManagerUserConfig], [Manufacturer], [ProtocolSupported], [LastChanged] FROM tblInfraredDevice WHERE tblInfraredDevice.AssetID = @AssetID'),
(N'Web50hwBattery', N'Web50hwBattery',
 N'SELECT [Name], [Availability], [BatteryStatus], [ChemisTry], [DesignCapacity], [DeviceId], [PowerManagementCapabilities], [PowerManagementSupported], [SmartBatteryVersion], [LastChanged] FROM tblBattery WHERE tblBattery.AssetID = @AssetID'),
(N'Web50hwParallelport', N'Web50hwParallelport',
 N'SELECT [Caption], [AvailabilityId], [ConfigManagerErrorCode], [ConfigManagerUserConfig], [OsAutoDiscovered], [PowerManagementSupported], [ProtocolSupported], [LastChanged] FROM tblParallelPort WHERE tblParallelPort.AssetID = @AssetID'),
(N'Web50hwBus', N'Web50hwBus',
 N'SELECT [BusNum], [BusType], [DeviceId], [LastChanged] FROM tblBus WHERE tblBus.AssetID = @AssetID'),
(N'Web50hwMemoryArray', N'Web50hwMemoryArray',
 N'SELECT [Location], [MaxCapacity], [MemoryDevices], [MemoryErrorCorrectIon], [Tag], [Use], [LastChanged] FROM tblPhysicalMemoryArray WHERE tblPhysicalMemoryArray.AssetID = @AssetID'),
(N'Web50hwtpm', N'Web50hwtpm',
 N'SELECT [IsActivatedInitialValue], [IsEnabledInitialValue], [IsOwnedInitialValue], [ManufacturerId], [ManufacturerVersion], [ManufacturerVersionInfo], [PhysicalPresenceVersionInfo], [SpecVersion], [LastChanged] FROM tblTPM WHERE tblTPM.AssetId = @AssetID'),
(N'Web50hwPortconnector', N'Web50hwPortconnector',
 N'SELECT [ConnectOrType], [ExternalReferenceDesignator], [InternalReferenceDesignator], [PortType], [LastChanged] FROM tblPortConnector WHERE tblPortConnector.AssetID = @AssetID'),
(N'Web50hwUSBDevices', N'Web50hwUSBDevices',
 N'SELECT [Name], [DeviceId], [Manufacturer], [LastChanged] FROM tblUSBDevices WHERE tblUSBDevices.AssetID = @AssetID'),
(N'Web50hwprocesses', N'Web50hwprocesses',
 N'SELECT [Caption], [CommandLine], [ExecutablePath], [PriorityId], [ProcessID], [ThreadCount], [LastChanged] FROM tblProcesses WHERE tblProcesses.AssetID = @AssetID ORDER BY Caption'),
(N'Web50hwquickfix', N'Web50hwquickfix',
 N'SELECT [InstalledOn], [Description], [FixComment], [HotFixId], [ServicePackInEffect], [InstalledBy], [LastChanged] FROM tblQuickFixEngineering WHERE tblQuickFixEngineering.AssetID = @AssetID ORDER BY HotFixId'),
(N'Web50hwautorun', N'Web50hwautorun',
 N'SELECT [AutorunLocationId], [Command], [CommandName], [Location], [LastChanged] FROM tblAutorun WHERE tblAutorun.AssetID = @AssetID ORDER BY CommandName'),
(N'Web50hwpagefile', N'Web50hwpagefile',
 N'SELECT [Caption], [Archive], [CreationDate], [FileSize], [Hidden], [InitialSize], [InstallDate], [Maximumsize], [Path], [Readable], [System], [Writeable], [LastChanged] FROM tblPageFile WHERE tblPageFile.AssetID = @AssetID'),
(N'Web50hwRecovery', N'Web50hwRecovery',
 N'SELECT [AutoReboot], [DebugFilepath], [DebugInfoType], [KernelDumpOnly], [MiniDumpDirectory], [OverwriteExistingDebugFile], [SendAdminAlert], [WriteDebugInfo], [WriteToSystemlog], [LastChanged] FROM tblOSRecoveryConfiguration WHERE tblOSRecoveryConfiguration.AssetID = @AssetID'),
(N'Web50hwPerformanceinfo', N'Web50hwPerformanceinfo',
 N'SELECT CpuScore AS CPUScore, [MemoryScore], [GraphicsScore], [D3DScore], [DiskScore], WinSprLevel AS WinSPRLevel, [WinSatAssessmentState], [LastChanged] FROM tblWinSAT WHERE tblWinSAT.AssetId = @AssetID'),
(N'Web50hwenvironment', N'Web50hwenvironment',
 N'SELECT [Caption], [Name], [SystemVariable], [UserName], [VariableValue], [LastChanged] FROM tblEnvironment WHERE tblEnvironment.AssetId = @AssetID ORDER BY Name'),
(N'Web50hwCom', N'Web50hwCom',
 N'SELECT [Caption], [LastChanged] FROM tblCOMApplication WHERE tblCOMApplication.AssetID = @AssetID'),
(N'Web50hwSystem', N'Web50hwSystem',
 N'SELECT [SystemType], [Domainrole], [Manufacturer], [Model] FROM tblComputersystem WHERE tblComputersystem.AssetID = @AssetID'),
(N'Web50hwservices', N'Web50hwservices',
 N'SELECT [Caption], [Name], [AcceptPause], [AcceptStop], [DesktopInteract], [Started], [PathName], [StartName], [StartMode], [State], [LastChanged] FROM tblServices WHERE tblServices.AssetID = @AssetID ORDER BY Caption'),
(N'Web50hwcodecs', N'Web50hwcodecs',
 N'SELECT [Caption], [Archive], [CodecFileClass], [Compressed], [CompressionMethod], [Description], [Drive], [Encrypted], [EncryptionMethod], [Extension], [FileName], [FileSize], [FileType], [FsName], [Hidden], [InstallDate], [Manufacturer], [Status], [System], [Version], [LastChanged] FROM tblCodecFile WHERE tblCodecFile.AssetID = @AssetID'),
(N'Web50hwBoot', N'Web50hwBoot',
 N'SELECT [Caption], [BootDirectory], [ConfigurationPath], [Hash], [ScratchDirectory], [TempDirectory], [LastChanged] FROM tblBootConfiguration WHERE tblBootConfiguration.AssetID = @AssetID'),
(N'Web50hwmappeddrives', N'Web50hwmappeddrives',
 N'SELECT [DriveID], [UserName], [DriveLetter], [RemotePath], [LastChanged] FROM tblMappedDrives WHERE tblMappedDrives.AssetID = @AssetID'),
(N'Web50hwencryptablevolumes', N'Web50hwencryptablevolumes',
 N'SELECT [DriveLetter], [ProtectionStatus], [LastChanged] FROM tblEncryptableVolume WHERE tblEncryptableVolume.AssetId = @AssetID'),
(N'Web50hwcomponentcategory', N'Web50hwcomponentcategory',
 N'SELECT [Caption], [CategoryId], [LastChanged] FROM tblComponentCategory WHERE tblComponentCategory.AssetID = @AssetID'),
(N'Web50hwdcom', N'Web50hwdcom',
 N'SELECT [Caption], [LastChanged] FROM tblDCOMApplication WHERE tblDCOMApplication.AssetID = @AssetID');
GO
-- Asset types: LS.Enums.AssetType (the console's names), and the service's AssetTypes.Device (214).
INSERT INTO tsysAssetTypes (AssetType, AssetTypename, AssetTypeIcon10, AssetTypeIcon16, AssetTypeIcon48) VALUES
(-1, N'Windows', N'', N'', N''),
(0, N'Unknown', N'', N'', N''),
(1, N'Networkdevice', N'', N'', N''),
(2, N'Firewall', N'', N'', N''),
(3, N'NAS', N'', N'', N''),
(4, N'Router', N'', N'', N''),
(5, N'SAN', N'', N'', N''),
(6, N'Switch', N'', N'', N''),
(10, N'VoipPhone', N'', N'', N''),
(11, N'Linux', N'', N'', N''),
(12, N'Unix', N'', N'', N''),
(13, N'Mac', N'', N'', N''),
(15, N'Webserver', N'', N'', N''),
(16, N'Printer', N'', N'', N''),
(18, N'Vmwareserver', N'', N'', N''),
(19, N'Fibreswitch', N'', N'', N''),
(20, N'UPS', N'', N'', N''),
(22, N'WindowsCE', N'', N'', N''),
(40, N'Hub', N'', N'', N''),
(41, N'Bridge', N'', N'', N''),
(52, N'XenServer', N'', N'', N''),
(53, N'Mailserver', N'', N'', N''),
(57, N'FtpServer', N'', N'', N''),
(66, N'Location', N'', N'', N''),
(68, N'IOS', N'', N'', N''),
(69, N'VCenter', N'', N'', N''),
(70, N'VmwareGuest', N'', N'', N''),
(71, N'CitrixPool', N'', N'', N''),
(72, N'CitrixGuest', N'', N'', N''),
(73, N'AzureResourceGroup', N'', N'', N''),
(74, N'AzureVM', N'', N'', N''),
(76, N'AwsEc2Vpc', N'', N'', N''),
(77, N'AwsEc2Classic', N'', N'', N''),
(78, N'AwsEc2Instance', N'', N'', N''),
(85, N'Chromecast', N'', N'', N''),
(86, N'GameDevice', N'', N'', N''),
(87, N'SmartTv', N'', N'', N''),
(88, N'DvdBluray', N'', N'', N''),
(89, N'HomeAutomation', N'', N'', N''),
(90, N'MediaSystem', N'', N'', N''),
(91, N'WindowsPhone', N'', N'', N''),
(200, N'Android', N'', N'', N''),
(201, N'CellPhone', N'', N'', N''),
(204, N'iPad', N'', N'', N''),
(205, N'iPod', N'', N'', N''),
(206, N'iPhone', N'', N'', N''),
(208, N'Monitor', N'', N'', N''),
(92, N'HyperVGuest', N'', N'', N''),
(209, N'Hypervisor', N'', N'', N''),
(210, N'Computer', N'', N'', N''),
(211, N'BlackBox', N'', N'', N''),
(212, N'XenCenter', N'', N'', N''),
(213, N'HyperVHost', N'', N'', N''),
(214, N'Device', N'', N'', N''),
(215, N'Windows Server', N'', N'', N''),
(216, N'HoloLens', N'', N'', N''),
(217, N'Tablet', N'', N'', N''),
(218, N'iMac', N'', N'', N''),
(219, N'Apple Mac Virtual Machine', N'', N'', N''),
(220, N'Raspberry Pi', N'', N'', N''),
(221, N'PLC', N'', N'', N''),
(222, N'HVAC System', N'', N'', N''),
(223, N'Telephone Phone Set', N'', N'', N''),
(224, N'Beamer', N'', N'', N''),
(225, N'Desktop', N'', N'', N''),
(226, N'DVR', N'', N'', N''),
(227, N'HVAC Thermostat', N'', N'', N''),
(228, N'Media Sharing Device', N'', N'', N''),
(229, N'Digital Billboard', N'', N'', N''),
(230, N'Manager Group', N'', N'', N''),
(231, N'Management Pack Device', N'', N'', N''),
(232, N'Medical Protocols', N'', N'', N''),
(233, N'Laptop', N'', N'', N''),
(234, N'Print Server', N'', N'', N''),
(235, N'OT Module', N'', N'', N''),
(236, N'Palm OS', N'', N'', N''),
(237, N'Import', N'', N'', N'');
GO

-- Asset group 0: the parent group the service's scans attach every asset they create to (GetAssetGroupById(0) in the
-- VMware, Citrix, AirWatch, Chrome OS and OT saves), under a placeholder name.
INSERT INTO [dbo].[AssetGroups] (AssetGroupId, Name, Builtin, CloudStatus) VALUES (0, N'[lost: asset group 0]', 1, N'');
GO

-- The package shares the deployers read (DeploymentConfig.GetShareName): an asset's is the share of the IP range location
-- its address falls in, the default one tsysConfig's, as the console's package share pages store them.
CREATE VIEW [dbo].[DeploymentPackageFiles]
AS
SELECT a.AssetID, l.PackageShare AS [Path], l.ShareUsername AS [Username], l.SharePassword AS [Password], l.ShareKeyHash AS [EncryptionHash]
FROM tblAssets a
JOIN tsysIPLocations l ON a.IPNumeric BETWEEN l.StartIP AND l.EndIP;
GO

CREATE VIEW [dbo].[DeploymentPackagePath]
AS
SELECT DefaultPackageShare AS [Path], DefaultShareUsername AS [Username], DefaultSharePassword AS [Password], DefaultShareKeyHash AS [EncryptionHash]
FROM TsysConfig;
GO

-- The deployments an asset's page lists (its deployments tab, the hover and the tab's count): the finished ones the
-- scanning service logs in DeploymentLog.
CREATE VIEW [dbo].[tsysPackageLogs]
AS
SELECT assetID AS AssetID, packageid AS PackageID, success AS Success, errorcode AS Errorcode, errormessage AS Errormessage,
       laststepid AS LastStepID, executor AS Executor, SM8Servername AS ServerName, version AS Version, DateTimeCompleted AS Added,
       IPAddress AS comp
FROM DeploymentLog
WHERE DateTimeCompleted IS NOT NULL;
GO
