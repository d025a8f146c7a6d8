/*
 * Caches domain controller entries keyed by the trimmed DomainNetbios name, each keeping its
 * trimmed DomainControllerDns.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysDomainControllersCache : CaseInsensitiveSimpleDataCache<TsysDomainControllersCachedRow>
{
	private readonly IScanConfig _scanConfig;

	public TsysDomainControllersCache(IScanConfig scanConfig)
	{
		_scanConfig = scanConfig;
	}

	protected override DataTable LoadData(IDbConnection conn)
	{
		// A row is kept when DomainControllerDns equals this server's name, or when the name
		// contains it, so server "dc1.corp.local" keeps a row for "corp.local". When the server
		// name is null or empty, every row is kept.
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDomainControllers WHERE DomainControllerDns = @Server OR ISNULL(@Server, '') = '' OR @Server LIKE '%' + DomainControllerDns + '%' ESCAPE '\\'", DB.Instance.NewDBParameter("@Server", _scanConfig.ThisServer));
	}

	protected override TsysDomainControllersCachedRow CreateData(DataRow data)
	{
		return new TsysDomainControllersCachedRow(data["DomainNetbios"].FixDbNull<string>(), data["DomainControllerDns"].FixDbNull<string>());
	}
}
public class TsysDomainControllersCachedRow : ICachedData<string>
{
	public string Id { get; private set; }

	public string DomainControllerDns { get; private set; }

	public TsysDomainControllersCachedRow(string domainNetbios, string domainControllerDns)
	{
		// Trimming keeps stray padding in the stored names out of the key.
		Id = domainNetbios.Trim();
		DomainControllerDns = domainControllerDns.Trim();
	}
}
