/*
 * Builds Azure AD target-to-credential ID pairs by joining targets to credentials on client ID,
 * not from a link table. A target pairs with every credential that shares its ClientID, and
 * targets with no matching credential are left out.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysAzureAdScanningTargetCredentialCache : RelationsCache<int, int>
{
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
		conn,
		"SELECT tsysAzureScanningTarget.AzureScanningTargetID, tsysAzureCredential.AzureCredentialID" +
		" FROM tsysAzureScanningTarget" +
		" INNER JOIN tsysAzureCredential ON tsysAzureScanningTarget.AzureClientId = tsysAzureCredential.ClientID");
}
