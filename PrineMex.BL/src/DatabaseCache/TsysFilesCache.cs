/*
 * Caches file specifications from tsysFiles keyed by FileID and can flatten them into one string.
 * Each path in that string is trimmed, stripped of every colon and backslash, and ended with a
 * single backslash.
 */
using System;
using System.Data;
using System.Linq;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache;

public class TsysFilesCache : SimpleDataCache<int, TsysFilesCachedRow>
{
	protected override DataTable LoadData(IDbConnection conn)
	{
		return DB.Instance.ExecuteDataset(conn, "SELECT FileID, FileSpec FROM tsysFiles ORDER BY FileOrder", Array.Empty<IDbDataParameter>());
	}

	protected override TsysFilesCachedRow CreateData(DataRow data)
	{
		return new TsysFilesCachedRow(data["FileID"].FixDbNullInt(), data["FileSpec"].FixDbNull<string>());
	}

	public string CreateString()
	{
		return string.Join(string.Empty, from row in GetData()
			select row.CreateString());
	}
}
public class TsysFilesCachedRow : ICachedData<int>
{
	public int Id { get; private set; }

	public string Path { get; private set; }

	public TsysFilesCachedRow(int id, string path)
	{
		Id = id;
		Path = path;
	}

	public string CreateString()
	{
		// For example, " C:\Windows\win.ini " becomes "CWindowswin.ini\". The trailing backslash
		// is then the only separator left between entries in the joined string.
		return Path.Trim().Replace(":", string.Empty).Replace("\\", string.Empty) + "\\";
	}
}
