/*
 * Caches excluded domain names from tsysDomainExclude, keyed by the trimmed Name column, using the
 * same server filter as the domain controller cache.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysDomainExcludeCache : CaseInsensitiveSimpleDataCache<ITsysDomainExcludeCachedRow>, ITsysDomainExcludeCache, IDataCache<string, ITsysDomainExcludeCachedRow>
{
	private readonly IScanConfig _scanConfig;

	public TsysDomainExcludeCache(IScanConfig scanConfig)
	{
		_scanConfig = scanConfig;
	}

	protected override DataTable LoadData(IDbConnection conn)
	{
		// A row applies when DomainControllerDns equals ThisServer, when ThisServer is null or
		// empty, or when ThisServer contains DomainControllerDns, such as "srv.corp.local" against
		// "corp.local".
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysDomainExclude WHERE DomainControllerDns = @Server OR ISNULL(@Server,'') = '' OR @Server LIKE '%' + DomainControllerDns + '%' ESCAPE '\\'", DB.Instance.NewDBParameter("@Server", _scanConfig.ThisServer));
	}

	protected override ITsysDomainExcludeCachedRow CreateData(DataRow data)
	{
		return new TsysDomainExcludeCachedRow(data["Name"].FixDbNull<string>());
	}
}
public class TsysDomainExcludeCachedRow : ITsysDomainExcludeCachedRow, ICachedData<string>
{
	public string Id { get; private set; }

	public TsysDomainExcludeCachedRow(string domain)
	{
		// The Id is trimmed so that padded names key the same as unpadded ones.
		Id = domain.Trim();
	}
}
