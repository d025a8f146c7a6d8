/*
 * Caches credential rows from the tsysCredentials table keyed by int, turning each loaded DataRow
 * into a Credential built with the scan configuration's encryption manager and its
 * RenameWorkgroupCredential setting.
 */
using System;
using System.Data;
using PrineMex.BL.Credentials;
using PrineMex.DL.Infrastructure;
using PrineMex.SA;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Credentials;

namespace PrineMex.BL.DatabaseCache
{
	[CLSCompliant(false)]
	public class TsysCredentialsCache : SimpleDataCache<int, ICredential>
	{
		private readonly IScanConfig _scanConfig;

		public TsysCredentialsCache(IScanConfig scanConfig)
		{
			this._scanConfig = scanConfig;
		}

		protected override DataTable LoadData(IDbConnection conn)
		{
			return DB.Instance.ExecuteDataset(conn, "SELECT * FROM tsysCredentials", Array.Empty<IDbDataParameter>());
		}

		protected override ICredential CreateData(DataRow data)
		{
			// The config values are read on each call rather than captured in the constructor.
			return new Credential(data, this._scanConfig.CredentialEncryptionManager, this._scanConfig.TsysConfig.Config.RenameWorkgroupCredential);
		}
	}
}
