/*
 * Gives the RelationsCache base the Azure scanning-target and credential ID pairs read from the
 * relation table, with no server filter.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysAzureScanningTargetCredentialCache : RelationsCache<int, int> 
{
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT AzureScanningTargetID, AzureCredentialID" + " FROM tsysAzureScanningTargetCredentialRel");
}
