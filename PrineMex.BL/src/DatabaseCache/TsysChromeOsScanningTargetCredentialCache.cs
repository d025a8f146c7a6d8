/*
 * Derives ChromeOS target-to-credential ID pairs by matching ChromeOSClientId to a credential's
 * ClientID. A target yields one pair per matching credential, and targets with no match yield
 * none.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysChromeOsScanningTargetCredentialCache : RelationsCache<int, int> 
{
	protected override DataTable LoadData(IDbConnection conn) =>DB.Instance.ExecuteDataset(
			conn,
			"SELECT tsysChromeOSScanningTarget.ChromeOSScanningTargetID, tsysChromeOSCredential.ChromeOSCredentialID" +
			" FROM tsysChromeOSScanningTarget" +
			" INNER JOIN tsysChromeOSCredential ON tsysChromeOSScanningTarget.ChromeOSClientId = tsysChromeOSCredential.ClientID");
}
