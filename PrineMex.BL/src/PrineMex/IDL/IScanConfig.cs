/*
 * Declares the contract for the scanner's shared runtime configuration. It covers the scan
 * server's identity and domain, config flags, SQL Server details, credential encryption, license
 * state, dozens of database table caches and a set of lookup tables. Most members are plain
 * get/set properties. The caches, the processed counter and the lookup tables are read-only
 * through this interface, so only an implementation can replace them. Members such as the Init
 * methods and the last-scanned getters receive an IDbConnection from the caller, while the rest
 * take none. Each shared Hashtable, and the local IP address list, is declared next to an Object
 * property with a matching Lock name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Ralvorix.Scanning;
using PrineMex.BL.DatabaseCache;
using PrineMex.Domain;
using PrineMex.Domain.Constants.Enums;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.License;
using PrineMex.Utilities.Sql;

namespace PrineMex.IDL
{
	public interface IScanConfig
	{
		string ThisServer { get; set; }
		Boolean IsDomain { get; set; }
		Boolean ScanServerIsVistaOrLater { get; set; }
		String CurrentDnsDomain { get; set; }
		String CurrentDomain { get; set; }
		String CurrentUser { get; set; }
		String SiteId { get; set; }
		/// <summary>
		/// LockLocalIpAddresses sits beside LocalIpAddresses. Both are get-only, so a caller can
		/// change the list's contents but cannot replace the list itself.
		/// </summary>
		Object LockLocalIpAddresses { get; }
		List<IPv4AndMask> LocalIpAddresses { get; }
		String InterfaceName { get; set; }
		String StartIpRange { get; set; }
		String EndIpRange { get; set; }
		/// <summary>
		/// TotalProcessed has no setter here. Through this interface the count changes only by
		/// IncrementTotalProcessed and ResetTotalProcessed.
		/// </summary>
		long TotalProcessed { get; }
		void IncrementTotalProcessed();
		void ResetTotalProcessed();

		// Config options
		Boolean ModeDebug { get; set; }
		Boolean ShowQueueStatus { get; set; }
		Boolean DisableScanQueue { get; set; }
		Boolean WWWHeaders { get; set; }
		Boolean NoGCCollect { get; set; }
		Boolean EnableServicePortOnHttp { get; set; }
		Boolean UseCustomSSLCertificate { get; set; }
		String CertificateThumbPrint { get; set; }
		String CertificateHashAlgorithm { get; set; }
		int ListenPort { get; set; }
		Boolean IsSqlServer { get; set; }
		int SqlServerVersion { get; set; }
		String SqlServerVersionFull { get; set; }
		String ServiceVersion { get; set; }
		SqlServerEngines SqlServerEngine { get; set; }
		/// <summary>
		/// There are two exclusion checks. One takes a whole Asset, the other only an asset type
		/// and a name string.
		/// </summary>
		bool AssetIsExcluded(Asset myAsset);
		bool AssetIsExcludedOnAssetType(AssetTypes assetType, String assetName);
		/// <summary>
		/// The credential manager and both password encoders are get-only. InitCredentialEncryption
		/// receives a connection from the caller, and CredentialEncryptionHash is nullable, so it
		/// can report no value.
		/// </summary>
		ICredentialManager CredentialManager { get; }
		IPasswordEncoder StaticKeyEncryption { get; }
		IPasswordEncoder CredentialEncryption { get; }
		int? CredentialEncryptionHash { get; }
		void InitCredentialEncryption(IDbConnection conn);
		/// <summary>
		/// LicenseCache can be replaced by callers, but AboveAssetLimit is read-only, so the limit
		/// state is worked out by the implementation.
		/// </summary>
		ILicenseCache LicenseCache { get; set; }
		Boolean AboveAssetLimit { get; }
		String ConnectionString { get; set; }
		String GetDomainNetBios(string adsiPath);
		/// <summary>
		/// LastLicense is nullable, while LastDeployment and LastRelayRequestExecution always hold
		/// a DateTime.
		/// </summary>
		DateTime? LastLicense { get; set; }
		DateTime LastDeployment { get; set; }
		DateTime LastRelayRequestExecution { get; set; }
		/// <summary>
		/// Last-event and last-uptime state follow the same shape. Each has a setter keyed by asset
		/// id that takes no connection, a getter that also receives a connection and returns a
		/// nullable DateTime, and an Init method that takes a connection.
		/// </summary>
		void SetLastScannedEvent(int assetId, DateTime lastEvent);
		DateTime? GetLastScannedEvent(int assetId, IDbConnection conn);
		void InitLastScannedEvents(IDbConnection conn);
		void SetLastScannedUptime(int assetId, DateTime lastEvent);
		DateTime? GetLastScannedUptime(int assetId, IDbConnection conn);
		void InitLastScannedUptimes(IDbConnection conn);
		MemoryStream GetMemConfigZippedStream();

		/// <summary>
		/// Every table cache below is exposed get-only, so callers can work with a cache but cannot
		/// swap it for another instance.
		/// </summary>
		TblAssetGroupsCache TblAssetGroups { get; }

		TsysAdsiScheduleCache TsysAdsiSchedule { get; }
		TsysAsDomainsCache TsysAsDomains { get; }
		TsysAsOUCache TsysAsOU { get; }
		TsysASServersCache TsysAsServersCache { get; }
		TsysAssetGroupScanCache TsysAssetGroupScan { get; }
		TsysAssetTypeExcludeCache TsysAssetTypeExclude { get; }
		TsysAsSitesCache TsysAsSites { get; }
		TsysAsWorkgroupsCache TsysAsWorkgroups { get; }
		TsysConfigCache TsysConfig { get; }
		TsysCredentialsCache TsysCredentials { get; }
		TsysDomainControllersCache TsysDomainControllers { get; }
		TsysDomainCredentialsCache TsysDomainCredentials { get; }
		TsysDomainExcludeCache TsysDomainExclude { get; }
		TsysDoNotScanCache TsysDoNotScan { get; }
		TsysEventAlertsCache TsysEventAlerts { get; }
		TsysEventfilterCache TsysEventfilter { get; }
		TsysEventIgnoreCache TsysEventIgnore { get; }
		TsysFilesCache TsysFiles { get; }
		TsysIPExcludeCache TsysIPExclude { get; }
		TsysIPLocationsCache TsysIPLocations { get; }
		TsysIPRangeCredentialsCache TsysIPRangeCredentials { get; }
		TsysIPScanRangesCache TsysIpScanRanges { get; }
		TsysLogScheduleCache TsysLogSchedule { get; }
		TsysMacBlacklistCache TsysMacBlacklist { get; }
		TsysMailConfigCache TsysMailConfig { get; }
		HtblEmailAccountsCache HtblEmailAccounts { get; }
		HtblEmailFiltersCache HtblEmailFilters { get; }
		HtblEmailTemplateCache HtblEmailTemplates { get; }
		HtblAgentOptionsCache HtblAgentOptions { get; }
		TsysManufacturerTranslationCache TsysManufacturerTranslation { get; }
		TsysModelTranslationCache TsysModelTranslation { get; }
		TsysOidLookupCache TsysOidLookup { get; }
		TsysRegistryCache TsysRegistry { get; }
		TsysSerialsCache TsysSerialsCache { get; }
		TsysSerialTranslationCache TsysSerialTranslation { get; }
		TsysSystemSkuTranslationCache TsysSystemSkuTranslation { get; }
		TsysUniqueIPCredentialsCache TsysUniqueIpCredentials { get; }
		TsysUniqueWindowsCredentialsCache TsysUniqueWindowsCredentials { get; }
		TsysUserScheduleCache TsysUserSchedule { get; }
		TsysWaitTimeCache TsysWaitTime { get; }

		HtblFooterAttachmentsCache HtblFooterAttachements { get; }

		// O365/AWS/Azure/Intune ////////////////////////////
		Office365Cache Office365Cache { get; }
		TsysO365ScanningTargetCredentialCache TsysO365ScanningTargetCredentials { get; }
		AwsScanningRegionCache AwsScanningRegions { get; }
		TsysAwsScanningRegionCredentialCache TsysAwsScanningRegionCredentials { get; }
		AzureCache AzureCache { get; }
		PerformanceCounterTargetsCache PerformanceCounterTargetsCache { get; }
		TsysAzureScanningTargetCredentialCache TsysAzureScanningTargetCredentials { get; }
		IntuneCache IntuneCache { get; }
		TsysIntuneScanningTargetCredentialCache TsysIntuneScanningTargetCredentials { get; }

		/// <summary>
		/// Refresh takes neither arguments nor a connection, unlike the Init methods above.
		/// </summary>
		void Refresh();
		IEnumerable<EventAlertDefinition> EventAlerts { get; }
		List<string> GetAllowedSites(string netBiosDomainName);
		/// <summary>
		/// The thread counts are settable ints, and this interface states no range for them.
		/// </summary>
		int ComputerThreads { get; set; }
		int IpScanThreads { get; set; }
		int MaxDeploymentThreads { get; set; }
		int DeploymentThreads { get; set; }
		void LoadMacVendors();
		void LoadVendorOids();
		/// <summary>
		/// Each Translate method maps one string field, whether manufacturer, model, serial or
		/// system SKU, to a returned string.
		/// </summary>
		string TranslateManufacturer(string manufacturer);
		string TranslateModel(string model);
		string TranslateSerial(string serial);
		string TranslateSystemSku(string systemSku);
		void InitTsysOsList(IDbConnection conn);

		/// <summary>
		/// Each Hashtable is get-only and has its own Lock object, rather than one lock shared by
		/// all tables.
		/// </summary>
		Hashtable SoftwareUniTable { get; }
		Object LockSoftwareUniTable { get; }
		Hashtable ShareUniTable { get; }
		Object LockShareUniTable { get; }
		Hashtable GroupUniTable { get; }
		Object LockGroupUniTable { get; }
		Hashtable BootConfigurationUniTable { get; }
		Object LockBootConfigurationUniTable { get; }
		Hashtable AutorunUniTable { get; }
		Object LockAutorunUniTable { get; }
		Hashtable AutorunLocTable { get; }
		Object LockAutorunLocTable { get; }
		Hashtable ServiceUniTable { get; }
		Object LockServiceUniTable { get; }
		Hashtable NTLogFileTable { get; }
		Object LockNTLogFileTable { get; }
		Hashtable NTLogMessageTable { get; }
		Object LockNTLogMessageTable { get; }
		Hashtable NTLogSourceTable { get; }
		Object LockNTLogSourceTable { get; }
		Hashtable NTLogUserTable { get; }
		Object LockNTLogUserTable { get; }
		Hashtable QFEinstalledByTable { get; }
		Object LockQFEinstalledByTable { get; }
		Hashtable QFEtable { get; }
		Object LockQFEtable { get; }
		Hashtable FeatureUniTable { get; }
		Object LockFeatureUniTable { get; }
		
	}
}
