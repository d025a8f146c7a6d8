/*
 * Caches IP scan ranges for this server or for servers marked ALL, or every range when no server
 * name is set. The ranges are ordered with the longest ExclusionRange text first.
 */
using System;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysIPScanRangesCache : SimpleDataCache<int, TsysIPScanRangesCachedRow>
{
	private readonly IScanConfig _scanConfig;

	public TsysIPScanRangesCache(IScanConfig scanConfig)
	{
		_scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
	}

	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysIPScanRange WHERE Server = @Server OR ISNULL(@Server, '') = '' OR Server = 'ALL' ORDER BY LEN(ExclusionRange) DESC", DB.Instance.NewDBParameter("@Server", _scanConfig.ThisServer));
	}

	protected override TsysIPScanRangesCachedRow CreateData(DataRow row)
	{
		return new TsysIPScanRangesCachedRow(row);
	}

	protected override bool IsValid(TsysIPScanRangesCachedRow data)
	{
		// A row is valid when its range yields at least one entry. Any stops after the first
		// entry, so large ranges are not enumerated.
		return data.getRange().Any();
	}
}
