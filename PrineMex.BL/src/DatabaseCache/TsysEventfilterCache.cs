/*
 * Caches event filter rows from tsysEventfilter keyed by ID. Each row carries the AlertID column,
 * which tsysEventAlert also uses as its key, plus a compare field, an operator and a compare
 * value.
 */
using System;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysEventfilterCache : SimpleDataCache<int, TsysEventfilterCachedRow>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT ID, AlertID, Compare, Operator, CompareValue FROM tsysEventfilter", Array.Empty<IDbDataParameter>());
	}

	protected override TsysEventfilterCachedRow CreateData(DataRow data)
	{
		// Compare and Operator stay as raw integers, and the constructor expects its arguments in
		// the same id, alertID, compare, operator, compareValue order as the query's columns.
		return new TsysEventfilterCachedRow(data["ID"].FixDbNullInt(), data["AlertID"].FixDbNullInt(), data["Compare"].FixDbNullInt(), data["Operator"].FixDbNullInt(), data["CompareValue"].FixDbNull<string>());
	}
}
public class TsysEventfilterCachedRow : ICachedData<int>
{
	public int Id { get; private set; }

	public int AlertID { get; private set; }

	public int Compare { get; private set; }

	public int Operator { get; private set; }

	public string CompareValue { get; private set; }

	public TsysEventfilterCachedRow(int id, int alertID, int compare, int oper, string compareValue)
	{
		Id = id;
		AlertID = alertID;
		Compare = compare;
		Operator = oper;
		CompareValue = compareValue;
	}
}
