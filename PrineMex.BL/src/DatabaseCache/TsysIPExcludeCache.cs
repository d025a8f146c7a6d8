/*
 * Caches IP exclusion entries that apply to this server or to servers marked ALL, keyed by the raw
 * Value text. Each row parses its value once with IPInterval.Parse at construction. When parsing
 * yields null, the row logs a debug message, reports no address as in range, enumerates no
 * addresses and describes itself as invalid.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using PrineMex.DL.Infrastructure;
using PrineMex.IBL.DatabaseCache;
using PrineMex.Logging;
using PrineMex.SA;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.BL.DatabaseCache;

public class TsysIPExcludeCache : CaseInsensitiveSimpleDataCache<ITsysIPExcludeCachedRow>, ITsysIPExcludeCache, IDataCache<string, ITsysIPExcludeCachedRow>
{
	private readonly IScanConfig _scanConfig;

	public TsysIPExcludeCache(IScanConfig scanConfig)
	{
		// A null config fails here instead of later inside LoadData.
		_scanConfig = scanConfig ?? throw new ArgumentNullException("scanConfig");
	}

	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysIPExclude WHERE Server=@Server or Server='ALL'", DB.Instance.NewDBParameter("@Server", _scanConfig.ThisServer));
	}

	protected override ITsysIPExcludeCachedRow CreateData(DataRow data)
	{
		return new TsysIPExcludeCachedRow(data["Value"].FixDbNull<string>());
	}
}
public class TsysIPExcludeCachedRow : ITsysIPExcludeCachedRow, ICachedData<string>
{
	public string Id { get; private set; }

	private readonly IPInterval? myIpInterval;

	public TsysIPExcludeCachedRow(string id)
	{
		// The Id is not trimmed here, so the key keeps any padding the Value column has.
		Id = id;
		myIpInterval = IPInterval.Parse(id);
		if (myIpInterval == null)
		{
			Logger.DBG("Invalid IP or IP range: " + Id + " Pattern will not be used and will not block a scan");
		}
	}

	public IEnumerable<string> getRange()
	{
		if (myIpInterval == null)
		{
			return new string[0];
		}
		// The interval itself is the string sequence that gets returned.
		return myIpInterval;
	}

	public bool InRange(IPAddress address)
	{
		if (myIpInterval == null)
		{
			return false;
		}
		return myIpInterval.In(address);
	}

	public bool InRange(string address)
	{
		if (myIpInterval == null)
		{
			return false;
		}
		return myIpInterval.In(address);
	}

	public override string ToString()
	{
		if (myIpInterval == null)
		{
			return "Invalid IP or IP Range: " + Id;
		}
		return myIpInterval.ToString();
	}
}
