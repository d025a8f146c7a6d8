/*
 * Loads the whole tsysDomainCredentialMap table into a relations cache with int values; only the
 * loading query is defined here.
 */
using System;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysDomainCredentialsCache : CaseInsensitiveRelationsCache<int>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDomainCredentialMap", Array.Empty<IDbDataParameter>());
	}
}
