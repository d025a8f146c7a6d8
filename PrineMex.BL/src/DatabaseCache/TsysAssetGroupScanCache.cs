/*
 * Caches asset-group scan schedules for this server, keyed by AssetGroupID. Each row passes its
 * scan state to CachedSchedule and converts its recurrence into seconds. It also picks one private
 * IScanStrategy from the ScanType column at construction time. getRange then hands the connection
 * to that strategy, which yields AssetScanInfo entries describing which assets to scan and how.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache;

public class TsysAssetGroupScanCache(IScanConfig scanConfig) : SimpleDataCache<int, TsysAssetGroupScanCachedRow>
{
	private readonly IScanConfig scanConfig = scanConfig;

	/// <summary>
	/// This uses the same server filter as the domain caches: rows pinned to this server, or
	/// unpinned rows whose cloud identity last ran here.
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) =>
		DB.Instance.ExecuteDataset(
			conn,
			"SELECT AssetGroupID, Enabled, ScanNow, LastScanned" +
			", ScanType, Recurring, Recurringminute, ScanAsDNS, RealID, CloudIdentity.CloudID" +
			" FROM tsysAssetGroup" +
			" INNER JOIN CloudIdentity ON tsysAssetGroup.CloudID = CloudIdentity.CloudID" +
			" WHERE ThisServer = @server OR (ThisServer IS NULL AND CloudIdentity.LastKnownServer = @server)",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

	/// <summary>
	/// scanConfig is passed into each row because the chosen strategy needs it.
	/// </summary>
	protected override TsysAssetGroupScanCachedRow CreateData(DataRow row) => new(row, scanConfig);
}

public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
{
	public int Id { get; private set; }

	public bool Recurring { get; private set; }

	public int RecurringSeconds { get; private set; }

	public bool UseDns { get; private set; }

	public string CloudId { get; private set; }

	private readonly IScanStrategy scanStrategy;
	public bool Updated { get; private set; }

	public TsysAssetGroupScanCachedRow(DataRow row, IScanConfig scanConfig)
		: base(
				row,
				Utils.FixDbNullNullableDateTime(row["LastScanned"]),
				Utils.FixDbNull<bool>(row["ScanNow"]))
	{
		this.Id = Utils.FixDbNullInt(row["AssetGroupID"]);
		this.Recurring = Utils.FixDbNull<bool>(row["Recurring"]);

		// With CronBasedSchedule set, RecurringMinute is scaled by 60; otherwise it is scaled by
		// 3600. For example, a value of 15 gives 900 or 54000 seconds.
		const int minutesToSeconds = 60;
		int multiplier = Utils.FixDbNull<bool>(row["CronBasedSchedule"]) ? minutesToSeconds : 60 * minutesToSeconds;
		this.RecurringSeconds = multiplier * Utils.FixDbNullInt(row["RecurringMinute"]);

		this.UseDns = Utils.FixDbNull<bool>(row["ScanAsDNS"]);
		this.CloudId = Utils.FixDbNull<string>(row["CloudID"]);

		// ScanType 1 builds an asset-group strategy from RealId, 2 an asset-type strategy, and 3 a
		// report strategy. Any other value leaves scanStrategy null.
		switch(Utils.FixDbNullInt(row["ScanType"]))
		{
			case 1:
			{
				scanStrategy = new AssetGroupScanRowsIterator(Utils.FixDbNullInt(row["RealId"]), scanConfig);
				break;
			}
			case 2:
			{
				scanStrategy = new AssetTypeScanRowsIterator(Utils.FixDbNullInt(row["AssetType"]), scanConfig);
				break;
			}
			case 3:
			{
				scanStrategy = new ReportScanRowsIterator(Utils.FixDbNull<string>(row["ServiceTag"]), scanConfig);
				break;
			}
		}
	}

	/// <summary>
	/// The result comes entirely from the strategy chosen in the constructor, and each call queries
	/// through the given connection.
	/// </summary>
	public IEnumerable<AssetScanInfo> getRange(IDbConnection conn) => this.scanStrategy.GetRange(conn);

	protected override string EnabledColumnNamePrefix => "Enabled";

	protected override string EnabledColumnNameSuffix => string.Empty;

	protected override string ScheduleColumnNamePrefix => "Enabled";

	protected override string ScheduleColumnNameSuffix => "Sched";

	private static object syncRoot = new();

	/// <summary>
	/// One asset to scan: its ID, its address and DNS name, its type, and a text description of the
	/// scan method.
	/// </summary>
	public struct AssetScanInfo
	{
		public int AssetID;
		public string IPAddress;
		public string DNSName;
		public AssetTypes Assettype;
		public string ScanMethodDescription;
	}

	/// <summary>
	/// Common contract for the three strategies, so getRange does not depend on which ScanType was
	/// chosen.
	/// </summary>
	private interface IScanStrategy
	{
		IEnumerable<AssetScanInfo> GetRange(IDbConnection conn);
	}

	private sealed partial class AssetGroupScanRowsIterator : IScanStrategy
	{
		private readonly int assetId;
		private readonly IScanConfig scanConfig;

		public AssetGroupScanRowsIterator(int assetId, IScanConfig scanConfig)
		{
			this.assetId = assetId;
			this.scanConfig = scanConfig;
		}
	}

	private sealed partial class AssetTypeScanRowsIterator : IScanStrategy
	{
		private int assetTypeId;
		private readonly IScanConfig scanConfig;

		public AssetTypeScanRowsIterator(int assetTypeId, IScanConfig scanConfig)
		{
			this.assetTypeId = assetTypeId;
			// Only this strategy rejects a null scanConfig; the other two store it as given.
			this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
		}
	}

	private sealed partial class ReportScanRowsIterator : IScanStrategy
	{
		private readonly string workgroup;
		private readonly IScanConfig scanConfig;

		public ReportScanRowsIterator(string workgroup, IScanConfig scanConfig)
		{
			this.workgroup = workgroup;
			this.scanConfig = scanConfig;
		}
	}
}
