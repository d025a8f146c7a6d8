/*
 * Loads the whole tsysIPRangeCredentialMap table into an int-to-int relations cache; only the
 * loading query is defined here.
 */
using System;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysIPRangeCredentialsCache : RelationsCache<int, int>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysIPRangeCredentialMap", Array.Empty<IDbDataParameter>());
	}
}
