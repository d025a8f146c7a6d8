/*
 * Gives the RelationsCache base the AirWatch scanning-target and credential ID pairs from the
 * relation table; there is no server filter, so every row is read.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysAirWatchScanningTargetCredentialCache : RelationsCache<int, int>
{
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT AirWatchScanningTargetID, AirWatchCredentialID FROM tsysAirWatchScanningTargetCredentialRel");

}
