/*
 * Gives the RelationsCache base the AWS scanning-region and credential ID pairs from the relation
 * table, with no server filter.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysAwsScanningRegionCredentialCache : RelationsCache<int, int>
{
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT AwsScanningRegionID, AwsCredentialID FROM tsysAwsScanningRegionCredentialRel");
}
