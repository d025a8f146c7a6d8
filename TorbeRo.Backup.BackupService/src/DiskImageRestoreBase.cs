/*
 * Base for disk image restore runners. For a non-archive disk image plan, the constructor picks
 * one backup revision from the storage listing: the last one when PointInTimeUTC is MaxValue,
 * otherwise the newest whose time is not after that point. GetRestoreBudget then turns the plan
 * into a restore session plus image metadata. It uses an archive session for archive plans; for
 * others, the loaded metadata decides between QK for block-level backups and Qk.
 */
using System;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine.DiskImage;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Base.Encryption;

abstract class DiskImageRestoreBase : RestoreRunner
{
	#region Members

	protected readonly IDiskImageBackupSource SelectedRevision;
	
	#endregion

	#region Constructor

	protected DiskImageRestoreBase(BaseRestorePlan plan) : base(plan)
	{
		diskImagePlan = plan as RestoreDiskImagePlan;
		// SelectedRevision stays null for archive plans and for plans that are not a
		// RestoreDiskImagePlan.
		if (plan.IsArchive || diskImagePlan == null)
		{
			return;
		}
		using (VmwareQuery query = new VmwareQuery())
		{
			DateTime pointInTime = plan.PointInTimeUTC;
			bool useLatest = pointInTime == DateTime.MaxValue;

			query.A().B(TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment.ContentKinds.DiskImage);
			query.A().B(TorbeRo.Backup.Engine.BackupBrowser.SuperBrowserEnvironment.ContentTypes.Backups);
			query.A().C(true);
			
			// An empty RestoreSourcePrefix falls back to the connection's BackupPath.
			string sourcePrefix = (string.IsNullOrEmpty(plan.RestoreSourcePrefix) ? Connection().BackupPath : plan.RestoreSourcePrefix);
			if (useLatest)
			{
				// Last() throws InvalidOperationException when the listing is empty.
				SelectedRevision = query.A<IDiskImageBackupSource>(
					VmwareQuery.A
					(
						new object[]
						{
							diskImagePlan.ConnectionID.ToString(),
							sourcePrefix,
							DiskImageBrowserData.Cvj
						}
					), null)
				.Last();
			}
			else
			{
				// Times are compared after CloudTypeMatcher.F; FirstOrDefault leaves
				// SelectedRevision null if no revision is old enough.
				SelectedRevision = query.A<IDiskImageBackupSource>(
						VmwareQuery.A
						(
							new object[]
							{
								diskImagePlan.ConnectionID.ToString(),
								sourcePrefix,
								DiskImageBrowserData.Cvj
							}
						), null)
					.Where(m => CloudTypeMatcher.F(m.Mf()) <= CloudTypeMatcher.F(pointInTime))
					.OrderByDescending(m => m.Mf())
					.FirstOrDefault();
			}
		}
	}

	#endregion

	#region Public methods

	/// <summary>
	/// Creates restore image engine.
	/// </summary>
	protected new Tuple<DiskImageSession, DiskImageBackupData> GetRestoreBudget()
	{
		if (diskImagePlan == null)
		{
			throw new Exception(StringTable.GetString391());
		}
		DiskImageSession restore;
		DiskImageBackupData imageInfo;

		if (diskImagePlan.IsArchive)
		{
			// G().A and kK are called only when B(false) and b(false) both yield nothing, before
			// A() reads the image info.
			var archiveImage = A<ArchiveRestoreSession>((string)null);
			if (!archiveImage.B(false).Any() && !archiveImage.b(false).Any())
			{
				archiveImage.G().A(planStatus, RestorePlan.EncryptionPassword, cancelState);
				archiveImage.kK();
			}
			imageInfo = archiveImage.A();
			restore = new sl(archiveImage, cancelState, GetAvailableRestore(),
				IsIncremental());
		}
		else
		{
			// The cast reaches the inherited GetRestoreBudget rather than this method, which hides
			// it.
			var selGen = new DiskImageMetadataLoader(diskImagePlan, BackupJob, Restorer, ((BackupEngine)this).GetRestoreBudget(), StorageLimits, SelectedRevision);
			
			imageInfo = selGen.GetDiskImageMetadata();

			if(imageInfo.BlockLevelBackup)
			{
				// The restore limit is StorageLimits.RestoreLimit, or long.MaxValue when no limits
				// are set.
				restore = new QK(BackupJob, imageInfo, Catalog, Connection2, new
					BYF(RestorePlan.EncryptionPassword), diskImagePlan.SkipLostRevisions, cancelState, false,
					new DiskRestoreLimit
					(
						StorageLimits != null
						? StorageLimits.RestoreLimit
						: long.MaxValue, ((BackupEngine)this).GetRestoreBudget()
					));
			}
			else
			{
				restore = new Qk(BackupJob, imageInfo, Connection2, cancelState);
			}
		}
		return Tuple.Create(restore, imageInfo);
	}
	
	#endregion

	#region Members

	readonly RestoreDiskImagePlan diskImagePlan;
	
	#endregion
}
