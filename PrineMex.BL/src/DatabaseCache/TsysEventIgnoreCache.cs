/*
 * Caches event-ignore entries from tsysEventIgnore keyed by ID, each pairing a source name with an
 * event code.
 */
using System;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysEventIgnoreCache : SimpleDataCache<int, TsysEventIgnoreCachedRow>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysEventIgnore", Array.Empty<IDbDataParameter>());
	}

	protected override TsysEventIgnoreCachedRow CreateData(DataRow data)
	{
		// The constructor takes sourceName before eventCode, the reverse of the property order,
		// but their different types keep the arguments from being swapped silently.
		return new TsysEventIgnoreCachedRow(data["ID"].FixDbNullInt(), data["SourceName"].FixDbNull<string>(), data["EventCode"].FixDbNullInt());
	}
}
public class TsysEventIgnoreCachedRow : ICachedData<int>
{
	public int Id { get; private set; }

	public int EventCode { get; private set; }

	public string SourceName { get; private set; }

	public TsysEventIgnoreCachedRow(int id, string sourceName, int eventCode)
	{
		Id = id;
		EventCode = eventCode;
		SourceName = sourceName;
	}
}
