/*
 * Caches the workgroups assigned to this server, keyed case-insensitively by the trimmed workgroup
 * name; each row carries its ScanNow flag and its last scan time.
 */
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;

namespace PrineMex.BL.DatabaseCache; 

public class TsysAsWorkgroupsCache(IScanConfig scanConfig) : CaseInsensitiveSimpleDataCache<TsysAsWorkgroupsCachedRow>
{
	private readonly IScanConfig scanConfig = scanConfig;

	/// <summary>
	/// Unlike the domain caches, there is no cloud-identity fallback: only rows whose ThisServer
	/// equals this server are loaded.
	/// </summary>
	protected override DataTable LoadData(IDbConnection conn) => DB.Instance.ExecuteDataset(
			conn,
			"SELECT Workgroup, Enabled, ScanNow, LastScanned" +
			" FROM tsysAsWorkgroups" +
			" WHERE ThisServer = @server",
			DB.Instance.NewDBParameter("@server", scanConfig.ThisServer));

	protected override TsysAsWorkgroupsCachedRow CreateData(DataRow data) => new(
			Utils.FixDbNull<string>(data["Workgroup"]),
			Utils.FixDbNull<bool>(data["ScanNow"]),
			Utils.FixDbNullNullableDateTime(data["LastScanned"]));
}

public class TsysAsWorkgroupsCachedRow : ICachedData<string> 
{
	public TsysAsWorkgroupsCachedRow(
			string workgroup,
			bool scannow,
			DateTime? lastscanned) 
		{
			// The name is trimmed before it becomes the key, so "WG " and "WG" map to the same
			// entry.
			this.Id = workgroup.Trim();
			this.ScanNow = scannow;
			this.LastScanned = lastscanned;
		}

		public string Id { get; private set; }

		public bool ScanNow { get; private set; }
		public DateTime? LastScanned { get; private set; }
}
