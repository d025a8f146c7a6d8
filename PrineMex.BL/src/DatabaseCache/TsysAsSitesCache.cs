/*
 * Supplies domain ID and site name pairs for a case-insensitive relations cache. Rows are limited
 * to domains assigned to this server, or unassigned domains whose cloud identity last ran here.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysAsSitesCache : CaseInsensitiveRelationsCache<string>
{
	private readonly IScanConfig scanConfig;

	public TsysAsSitesCache(IScanConfig scanConfig)
	{
		// Null config is rejected because the query's @server parameter comes from
		// scanConfig.ThisServer.
		this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
	}

	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT tsysAsSites.asdomainid, tsysAsSites.assitename" +
			" FROM tsysAsSites" +
			" INNER JOIN tsysAsDomains ON tsysAsDomains.asdomainid = tsysAsSites.asdomainid" +
			" INNER JOIN CloudIdentity ON tsysAsDomains.CloudID = CloudIdentity.CloudID" +
			" WHERE ThisServer = @server OR (ThisServer IS NULL AND CloudIdentity.LastKnownServer = @server)",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));
}
