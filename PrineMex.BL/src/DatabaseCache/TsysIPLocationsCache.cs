/*
 * Maps IP addresses to location IDs using start and end address pairs from tsysIPLocations. Each
 * row wraps its pair in an IPInterval and tests numeric addresses. Both lookup methods convert the
 * address with IPAddressToNumber before scanning all cached rows. Loading and lookups are logged
 * at debug level under the track sensor section.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.IDL;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.IpAddresses;

namespace PrineMex.BL.DatabaseCache;

public class TsysIPLocationsCache : SimpleDataCache<int, TsysIPLocationsCachedRow>, ITsysIpLocations
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		Logger.LogSection(LogSection._219_TRACK_SENSOR, LogLevel.DEBUG, "Iploclist fetching", LoggingType.dbg);
		return DB.Instance.ExecuteDataset(conn, "SELECT ID, StartIP, EndIP FROM tsysIPLocations");
	}

	protected override TsysIPLocationsCachedRow CreateData(DataRow data)
	{
		TsysIPLocationsCachedRow row = new TsysIPLocationsCachedRow(data["ID"].FixDbNullInt(), data["StartIP"].FixDbNull<string>(), data["EndIP"].FixDbNull<string>());
		Logger.LogSection(LogSection._219_TRACK_SENSOR, LogLevel.DEBUG, "Fetched from database: " + row, LoggingType.dbg);
		return row;
	}

	public IEnumerable<TsysIPLocationsCachedRow> GetLocationsForIP(string ip)
	{
		if (string.IsNullOrWhiteSpace(ip))
		{
			return Array.Empty<TsysIPLocationsCachedRow>();
		}
		uint iPAddressToNumber = ip.IPAddressToNumber();
		// Every overlapping range is returned, and ToArray finishes the scan before the method
		// returns. Exceptions from the conversion are not caught here.
		return GetData().Where((TsysIPLocationsCachedRow row) => row.In(iPAddressToNumber)).ToArray();
	}

	/// <summary>
	/// Returns the Id of the first matching row in GetData order. It returns -1 for blank input,
	/// for no match or for any exception, so callers cannot tell those cases apart by the result.
	/// </summary>
	public virtual int GetLocationIdForIp(string ip)
	{
		try
		{
			if (string.IsNullOrWhiteSpace(ip))
			{
				return -1;
			}
			uint iPAddressToNumber = ip.IPAddressToNumber();
			TsysIPLocationsCachedRow tsysIPLocationsCachedRow = GetData().FirstOrDefault((TsysIPLocationsCachedRow row) => row.In(iPAddressToNumber));
			if (tsysIPLocationsCachedRow == null)
			{
				Logger.LogSection(LogSection._219_TRACK_SENSOR, LogLevel.DEBUG, "Not found: " + ip, LoggingType.dbg);
				return -1;
			}
			Logger.LogSection(LogSection._219_TRACK_SENSOR, LogLevel.DEBUG, "Location ID lookup for " + ip + ": " + tsysIPLocationsCachedRow, LoggingType.dbg);
			return tsysIPLocationsCachedRow.Id;
		}
		catch (Exception ex)
		{
			Logger.LogSection(LogSection._219_TRACK_SENSOR, LogLevel._1_NORMAL, "Get Location Id for Ip failed: " + ip + ": " + ex.Message, LoggingType.dbg);
			return -1;
		}
	}
}
public class TsysIPLocationsCachedRow : ICachedData<int>
{
	public int Id { get; private set; }

	readonly IPInterval _interval;
	readonly string _stringified;

	public TsysIPLocationsCachedRow(int id, string startIP, string endIP)
	{
		Id = id;
		_interval = new IPInterval(startIP, endIP);
		// The text is built once so that the debug logs printing each row do not rebuild it.
		_stringified = "Id:" + id + " Range: " + startIP + " - " + endIP;
	}

	public bool In(uint ip)
	{
		return _interval.In(ip);
	}

	public override string ToString()
	{
		return _stringified;
	}
}
