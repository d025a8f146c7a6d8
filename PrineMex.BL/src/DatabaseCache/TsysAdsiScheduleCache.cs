/*
 * Caches ADSI scan targets keyed by AdsiID: the query joins each tsysAdsi row to its cloud
 * identity, and CreateData turns each DataRow into a TsysAdsiScheduleCachedRow. That row passes
 * LastScanned and ScanNow to CachedSchedule, which holds the scheduling state. It then copies the
 * IDs, the normalized ADSI path, the username and the cloud ID into its own read-only properties.
 */
using System.Data;
using System.Diagnostics.CodeAnalysis;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache;

public class TsysAdsiScheduleCache(IScanConfig scanConfig) : SimpleDataCache<int, TsysAdsiScheduleCachedRow>
{
	private readonly IScanConfig scanConfig = scanConfig;

	/// <summary>
	/// The inner join drops any tsysAdsi row whose CloudID has no matching CloudIdentity row.
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset( 
			conn, 
			"SELECT AdsiID, Enabled, LastScanned" +
			", ScanTypeID, AdsiPath" +
			", Username, Password" +
			", CloudIdentity.CloudID" +
			", ScanSched, ScanNow" + 
			" FROM tsysAdsi" +
			" INNER JOIN CloudIdentity ON tsysAdsi.CloudID = CloudIdentity.CloudID",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

	protected override TsysAdsiScheduleCachedRow CreateData(DataRow data) => new(data);
}

[SuppressMessage( 
		"Minor", 
		"S2094", 
		Justification = "To refactor: Need to fix CachedRow to separate general functionality from test site specific behavior")]
public class TsysAdsiScheduleCachedRow : CachedSchedule, ICachedData<int>
{
	/// <summary>
	/// The base constructor gets the whole row, so CachedSchedule can read its own columns from the
	/// same DataRow.
	/// </summary>
	public TsysAdsiScheduleCachedRow(DataRow row)
		: base(
				row,
				Utils.FixDbNullNullableDateTime(row["LastScanned"]),
				Utils.FixDbNull<bool>(row["ScanNow"]))
	{
		Id = Utils.FixDbNullInt(row["AdsiID"]);
		ScanType = Utils.FixDbNullInt(row["ScanTypeID"]);
		// The raw AdsiPath text goes through StringHelpers.FixAdsiPath, so ScanTarget holds the
		// normalized form rather than the stored column value.
		ScanTarget = StringHelpers.FixAdsiPath(Utils.FixDbNull<string>(row["AdsiPath"]));
		// NetbiosDomain is filled from the Username column.
		NetbiosDomain = Utils.FixDbNull<string>(row["Username"]);
		CloudId = Utils.FixDbNull<string>(row["CloudID"]);
	}

	public int Id { get; private set; }
	public int ScanType { get; private set; }
	public string ScanTarget { get; private set; }
	public string NetbiosDomain { get; private set; }
	public string CloudId { get; private set; }

	/// <summary>
	/// These prefix and suffix pairs name the enabled and schedule columns for CachedSchedule:
	/// "Enabled" with no suffix, and "Enabled" with "Sched".
	/// </summary>
	protected override string EnabledColumnNamePrefix => "Enabled";
	
	protected override string EnabledColumnNameSuffix => string.Empty;

	protected override string ScheduleColumnNamePrefix => "Enabled";
	
	protected override string ScheduleColumnNameSuffix => "Sched";
}
