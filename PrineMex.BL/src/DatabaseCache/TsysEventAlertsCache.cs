/*
 * Caches event alert definitions from tsysEventAlert keyed by AlertID, each row holding only the
 * alert's name and recipient text as read from the database.
 */
using System;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysEventAlertsCache : SimpleDataCache<int, TsysEventAlertsCachedRow>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		// Only the three columns that CreateData reads are selected, so adding a field needs both
		// the query and the row constructor changed.
		return DB.Instance.ExecuteDataset(conn, "SELECT AlertID, Name, Recipients FROM tsysEventAlert", Array.Empty<IDbDataParameter>());
	}

	protected override TsysEventAlertsCachedRow CreateData(DataRow data)
	{
		return new TsysEventAlertsCachedRow(data["AlertID"].FixDbNullInt(), data["Name"].FixDbNull<string>(), data["Recipients"].FixDbNull<string>());
	}
}
public class TsysEventAlertsCachedRow : ICachedData<int>
{
	public int Id { get; private set; }

	public string AlertName { get; private set; }

	public string Recipients { get; private set; }

	public TsysEventAlertsCachedRow(int id, string alertName, string recipients)
	{
		Id = id;
		AlertName = alertName;
		Recipients = recipients;
	}
}
