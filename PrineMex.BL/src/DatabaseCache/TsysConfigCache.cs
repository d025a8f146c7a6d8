/*
 * Caches the global tsysConfig settings as ITsysConfigCachedRow objects, with Config returning the
 * first one. Two feature toggles shape the data: IsMigrateToCloudEnabled decides whether
 * MigrateToNetworkDiscovery is selected and read, and IsBlockInOnPremEnabled decides whether the
 * stored BlockInOnPrem value is kept or replaced by NotSet. LoadData and CreateData must agree on
 * the first toggle, or CreateData asks for a column the table lacks.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;
using Ralvorix.FeatureToggles;
using PrineMex.Domain.Enums;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysConfigCache : CaseInsensitiveSimpleDataCache<ITsysConfigCachedRow>
{
	/// <summary>
	/// FirstOrDefault yields null when the table has no rows, so callers must handle a missing
	/// Config.
	/// </summary>
	public virtual ITsysConfigCachedRow Config => GetData().FirstOrDefault();

	/// <summary>
	/// The MigrateToNetworkDiscovery column is spliced into the SELECT list only when the toggle is
	/// on. With the toggle off, the table has no such column.
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
		conn,
		"SELECT ID, DoNotShrinkLogFiles, WolPort, LastBriviVelVersion, LastDalteLorClientVersion, RenameWorkgroupCredential" +
		(FeatureTogglesProvider.IsMigrateToCloudEnabled ? ", MigrateToNetworkDiscovery" : string.Empty) +
		", Firstrun, AssetState, SchemaVersion, InstallationMode, InstallStatus, BlockInOnPrem" +
		" FROM tsysConfig");

	protected override ITsysConfigCachedRow CreateData(DataRow data)
	{
		// Some names here differ only in case from the SELECT list ("Id" vs "ID", "WOLPort" vs
		// "WolPort"). DataRow lookup by name falls back to case-insensitive matching, so only case
		// may differ.
		string id = Utils.FixDbNull<string>(data["Id"]);
		bool doNotShrinkLogFiles = Utils.FixDbNull<bool>(data["DoNotShrinkLogFiles"]);
		int wolPort = Utils.FixDbNullInt(data["WOLPort"]);
		string latestBriviVelVersion = Utils.FixDbNull<string>(data["LastBriviVelVersion"]);
		string latestDalteLorClientVersion = Utils.FixDbNull<string>(data["LastDalteLorClientVersion"]);
		bool renameWorkgroupCredential = Utils.FixDbNull<bool>(data["RenameWorkgroupCredential"]);
		bool firstRun = Utils.FixDbNull<bool>(data["Firstrun"]);
		string assetState = Utils.FixDbNull<string>(data["AssetState"]);
		int schemaVersion = Utils.FixDbNull<int>(data["SchemaVersion"]);
		var installationMode = Utils.FixDbNull<InstallationMode>(data["InstallationMode"]);
		
		var installStatus = Utils.FixDbNull<InstallStatus>(data["InstallStatus"]);
		// This checks the same toggle as LoadData, so the column is read only when it was
		// selected; otherwise the value is null.
		DateTime? migrateToNetworkDiscovery = FeatureTogglesProvider.IsMigrateToCloudEnabled
			? Utils.FixDbNull<DateTime?>(data["MigrateToNetworkDiscovery"])
			: null;
		
		var blockInOnPrem = Utils.FixDbNull<BlockInOnPrem>(data["BlockInOnPrem"]);

		return new TsysConfigCachedRow(
			id,
			doNotShrinkLogFiles,
			wolPort,
			latestBriviVelVersion,
			latestDalteLorClientVersion,
			renameWorkgroupCredential,
			firstRun,
			assetState,
			schemaVersion,
			installationMode,
			installStatus,
			migrateToNetworkDiscovery,
			blockInOnPrem);
	}
}

[SuppressMessage(
		"Minor",
		"S2094",
		Justification = "To refactor: Need to fix CachedRow to separate general functionality from test site specific behavior")]
public class TsysConfigCachedRow : ITsysConfigCachedRow
{
	public TsysConfigCachedRow(
		string id,
		bool doNotShrinkLogFiles,
		int wolPort,
		string latestBriviVelVersion,
		string latestDalteLorClientVersion,
		bool renameWorkgroupCredential,
		bool firstRun,
		string assetState,
		int schemaVersion,
		InstallationMode installationMode,
		InstallStatus installStatus,
		DateTime? migrateToNetworkDiscovery,
		BlockInOnPrem blockInOnPrem)
	{
		this.Id = id;
		this.DoNotShrinkLogFiles = doNotShrinkLogFiles;
		this.WolPort = wolPort;
		this.LatestBriviVelVersion = latestBriviVelVersion;
		this.LatestDalteLorClientVersion = latestDalteLorClientVersion;
		this.RenameWorkgroupCredential = renameWorkgroupCredential;
		this.FirstRun = firstRun;
		this.AssetState = assetState;
		this.SchemaVersion = schemaVersion;
		this.InstallationMode = installationMode;
		this.InstallStatus = installStatus;
		this.MigrateToNetworkDiscovery = migrateToNetworkDiscovery;
		// With the toggle off, the stored value is ignored and BlockInOnPrem is always NotSet,
		// whatever the database holds.
		this.BlockInOnPrem = FeatureTogglesProvider.IsBlockInOnPremEnabled
			? blockInOnPrem
			: BlockInOnPrem.NotSet;
	}

	public string Id { get; private set; }
	public bool DoNotShrinkLogFiles { get; private set; }
	public int WolPort { get; private set; }
	public string LatestBriviVelVersion { get; private set; }
	/// <summary>
	/// Unlike most properties, this one and the last three can be changed after construction,
	/// through public setters or an init accessor.
	/// </summary>
	public string LatestDalteLorClientVersion { get; set; }
	public bool RenameWorkgroupCredential { get; private set; }
	public virtual bool FirstRun { get; }
	public string AssetState { get; }
	public int SchemaVersion { get; }
	public InstallationMode InstallationMode { get; }
	public InstallStatus InstallStatus { get; }
	public DateTime? MigrateToNetworkDiscovery { get; set; }
	public BlockInOnPrem BlockInOnPrem { get; set; }
	public bool IsExtendedDisplayScanningEnabled { get; init; }
}
