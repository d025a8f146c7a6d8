/*
 * Loads Active Directory OU paths per domain ID for the RelationsCache base. It uses the same
 * this-server-or-last-known-server filter as the domain cache, reached through the tsysAsDomains
 * join, and normalizes each path in place before returning the table.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.DatabaseCache;

public class TsysAsOUCache : RelationsCache<int, string> 
{
	private readonly IScanConfig scanConfig;

	public TsysAsOUCache(IScanConfig scanConfig)
	{
		this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
	}

	protected override DataTable LoadData(IDbConnection conn) 
	{
		DataTable dataTable = DB.Instance.ExecuteDataset(
		conn,
		"SELECT tsysAsOU.AsDomainID, tsysAsOU.AsOUPath" +
		" FROM tsysAsOU" +
		" INNER JOIN tsysAsDomains ON tsysAsDomains.AsDomainID = tsysAsOU.AsDomainID" +
		" INNER JOIN CloudIdentity ON tsysAsDomains.CloudID = CloudIdentity.CloudID" +
		" WHERE ThisServer = @server OR (ThisServer IS NULL AND CloudIdentity.LastKnownServer = @server)",
		DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

		// A null or empty result is returned as is, so the path loop only runs when there are
		// rows.
		if (dataTable == null || dataTable.Rows.Count <= 0)
		{
			return dataTable;
		}

		foreach (DataRow dataRow in dataTable.Rows)
		{
			// Each path is rewritten in the DataTable with StringHelpers.FixAdsiPath, so the base
			// cache only sees normalized OU paths.
			dataRow["AsOUPath"] = StringHelpers.FixAdsiPath(Utils.FixDbNull<string>(dataRow["AsOUPath"]));
		}

		return dataTable;
	}
}
