/*
 * Pairs a backup database name with a FullSyncStatus value; both are plain settable properties
 * with no checks.
 */
using PrineMex.Syncer.FullSync;

namespace PrineMex.LECServiceAgent.Domain
{
	public class PreviousFullSyncStatus
	{
		private string _backupDatabase;

		private FullSyncStatus _previousStatus;

		public string BackupDatabase
		{
			get
			{
				return _backupDatabase;
			}
			set
			{
				_backupDatabase = value;
			}
		}

		public FullSyncStatus PreviousStatus
		{
			get
			{
				return _previousStatus;
			}
			set
			{
				_previousStatus = value;
			}
		}
	}
}
