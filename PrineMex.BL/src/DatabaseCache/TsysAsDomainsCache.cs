/*
 * Caches the Active Directory domains this server should scan, keyed case-insensitively by name.
 * LoadData selects domain rows joined to their cloud identity and keeps those assigned to this
 * server, or unassigned rows whose cloud identity last ran here. CreateData maps each DataRow to
 * an immutable TsysAsDomainsCachedRow, and GetCachedRows exposes the cached values to callers.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache;

public class TsysAsDomainsCache : CaseInsensitiveSimpleDataCache<TsysAsDomainsCachedRow>
{
	private readonly IScanConfig scanConfig;

	public TsysAsDomainsCache(IScanConfig scanConfig)
	{
		// Null config is rejected up front because LoadData needs scanConfig.ThisServer for the
		// @server parameter.
		this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
	}

	/// <summary>
	/// The identity Select wraps Cache.Values in a lazy iterator, so callers get a plain sequence
	/// they cannot cast back to the underlying collection. The sequence is evaluated when
	/// enumerated.
	/// </summary>
	public virtual IEnumerable<TsysAsDomainsCachedRow> GetCachedRows() =>
		Cache.Values.Select(item => item);

	/// <summary>
	/// Example: with ThisServer "A", a row pinned to "A" is kept, a row pinned to "B" is dropped,
	/// and an unpinned row is kept only if CloudIdentity.LastKnownServer is "A".
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT" +
			" AsDomainID, AsDomainName, Enabled, ScanNow, LastScanned" +
			", CloudIdentity.CloudID, Intervalinsecs, MinRescantimeinsecs, MaxRescantimeinsecs" +
			" FROM tsysAsDomains" +
			" INNER JOIN CloudIdentity ON tsysAsDomains.cloudid = CloudIdentity.CloudID" +
			" WHERE ThisServer = @server" +
			" OR (ThisServer IS NULL AND CloudIdentity.LastKnownServer = @server)",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

	/// <summary>
	/// The first argument, AsDomainName, becomes the row's Id, so the domain name is the cache key.
	/// </summary>
	protected override TsysAsDomainsCachedRow CreateData(DataRow data) => new(
		Utils.FixDbNull<string>(data["AsDomainName"]),
		Utils.FixDbNullInt(data["AsDomainId"]),
		Utils.FixDbNull<string>(data["NetBiosName"]),
		Utils.FixDbNull<bool>(data["Enabled"]),
		Utils.FixDbNull<bool>(data["ScanNow"]),
		Utils.FixDbNullNullableDateTime(data["LastScanned"]),
		Utils.FixDbNull<string>(data["CloudID"]),
		Utils.FixDbNullInt(data["Intervalinsecs"]),
		Utils.FixDbNullInt(data["MinRescantimeinsecs"]),
		Utils.FixDbNullInt(data["MaxRescantimeinsecs"])
	);
}

/// <summary>
/// Immutable snapshot of one domain row; the three timing values default to 0 when a caller omits
/// them.
/// </summary>
public class TsysAsDomainsCachedRow : ICachedData<string>
{
	public TsysAsDomainsCachedRow(
		string id,
		int asDomainId,
		string netBiosName,
		bool enabled,
		bool scanNow,
		DateTime? lastScanned,
		string cloudId,
		int intervalInSeconds = 0,
		int minRescanTimeInSeconds = 0,
		int maxRescanTimeInSeconds = 0)
	{
		this.Id = id;
		// Surrounding whitespace is removed from the NetBIOS name before it is stored.
		this.NetBiosName = netBiosName.Trim();
		this.Enabled = enabled;
		this.ScanNow = scanNow;
		this.LastScanned = lastScanned;
		this.AsDomainId = asDomainId;
		this.CloudId = cloudId;
		this.IntervalInSeconds = intervalInSeconds;
		this.MinRescanTimeInSeconds = minRescanTimeInSeconds;
		this.MaxRescanTimeInSeconds = maxRescanTimeInSeconds;
	}

	public string Id { get; private set; }

	public string NetBiosName { get; private set; }

	public bool Enabled { get; private set; }

	public bool ScanNow { get; private set; }

	public DateTime? LastScanned { get; private set; }

	public int AsDomainId { get; private set; }

	public string CloudId { get; private set; }

	public int MinRescanTimeInSeconds { get; private set; }

	public int MaxRescanTimeInSeconds { get; private set; }

	public int IntervalInSeconds { get; private set; }
}
