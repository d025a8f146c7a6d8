/*
 * Restores each disk of a virtual machine to an image file under the plan's Destination instead of
 * to a cloud. ExecuteDiskUploads is empty, so the CopyJob that ProcessVirtualDisk queues on
 * Restorer is the whole work for each disk. Before queueing, the method derives the image name and
 * rejects unsupported image formats. It also looks up whether the backup's snapshot was consistent
 * and picks a builder or a generic upload job from the format's UseBuilder flag.
 */
using System;
using System.Globalization;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.VM;
using DiscUtils;

internal class VirtualDiskRestoreTask : VmRestoreJobBase
{
   protected RestoreVirtualMachinesToCloudPlan restorePlan;

   public VirtualDiskRestoreTask( RestoreVirtualMachinesToCloudPlan restorePlan )
      : base( restorePlan )
   {
      this.restorePlan = restorePlan;
   }

   protected override void ExecuteDiskUploads( string destinationPath )
   {
   }

   protected override void ProcessVirtualDisk( VirtualDisk disk, string fileName, DiskUploadContext fileParams )
   {
      string destinationPath = PathFormatter.E( this.restorePlan.Destination );
      EngineSettings.Instance.FindShareAndConnect( destinationPath );

      string vDiskName = RestoreDiskImagePlan.FormatVDiskName( PathHelper.D( fileName ) );
      // For a file name ending in either of two suffixes, the name comes from the parent disk that
      // HyperVSnapshotConfig reports, not from the file itself.
      if ( fileName.EndsWith( StringTable.GetString687(), true, CultureInfo.InvariantCulture ) || fileName.EndsWith( StringTable.GetString688(), true, CultureInfo.InvariantCulture ) )
         vDiskName = PathHelper.D( HyperVSnapshotConfig.GetParentDiskName( fileName ) );

      // This check runs before the destination path checks. A null format, or one missing from
      // VirtualDiskFileFormatList, stops this disk with an exception, which also guarantees
      // DiskImageFileFormat is non-null below.
      if ( this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat == null ||
           !RestoreDiskImagePlan.VirtualDiskFileFormatList.Contains( this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat ) )
      {
         throw new Exception( string.Format( StringTable.GetString521(), this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat ) );
      }

      if ( !ArchivePathHelper.B( destinationPath ) )
      {
         ArchivePathHelper.A( destinationPath );
      }

      bool consistentZip = false;

      // Only the first host and its first VM are inspected. An empty sequence makes First throw,
      // and the catch logs it and leaves consistentZip false. A provider of another type also
      // leaves it false.
      try
      {
         var serviceProvider = this.ToWebActionInfo( (string)null ) as BackupServiceProvider;
         if ( serviceProvider != null )
         {
            BackupHostNode hostNode = serviceProvider.a().First();
            if ( hostNode != null )
            {
               BackupVMNode vmNode = hostNode.A().First();
               if ( vmNode != null && vmNode.A().SnapshotType == BackupSnapshotType.Consistent )
               {
                  consistentZip = true;
                  Logger.B( String.Format( StringTable.GetString689() ) );
               }
            }
         }
      }
      catch ( Exception e )
      {
         Logger.B( String.Format( StringTable.GetString690(), e ) );
      }

      var diskStream = new DiskStreamSource( disk.Content, fileName, disk.Geometry, fileParams.Btn );
      PlanStatus backupPlanStatus = this.planStatus;
      DiskRestoreJobBase closingStream;
      if ( !this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.UseBuilder )
      {
         // The generic job receives the full file name, vDiskName joined with the format's Name,
         // while the builder job below receives vDiskName alone.
         closingStream = new GenericDiskUploadJob( this.restorePlan.RestoreToVirtualDisk.GenericDiskAdapterType, diskStream, destinationPath, vDiskName + StringTable.ch() +
                                                                                                                         this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.Name,
                                         this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.Name, this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.VariantName, this.restorePlan.DiskPrepareOptions );
      }
      else
      {
         closingStream = new BuilderDiskUploadJob( this.restorePlan.RestoreToVirtualDisk.GenericDiskAdapterType, diskStream, destinationPath, vDiskName,
                                                  this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.Name,
                                                  this.restorePlan.RestoreToVirtualDisk.DiskImageFileFormat.VariantName, this.restorePlan.DiskPrepareOptions );
      }
      // The last argument is true only when GetRestoreBudget returns true and the snapshot was not
      // found to be consistent.
      var restoreAction = new CopyJob( backupPlanStatus, closingStream, this.Connection2, new JobCallbacks.JobCallback( this.ToWebActionInfo ), this.GetRestoreBudget() && !consistentZip );
      restoreAction.A( new EventHandler<EventArgs>( this.OnRestoreStopped ) );
      this.Restorer.A( restoreAction );
   }
}
