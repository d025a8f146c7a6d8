/*
 * Restores a virtual machine's disks to Google Compute Engine in the same two phases as the EC2
 * path. ProcessVirtualDisk queues a CopyJob per disk and records its DiskDriverRestore in
 * gceUploadedDisks, and ExecuteDiskUploads queues a GceRestoreStep over that list. Disks whose
 * file system contains a particular configuration file move to the front of both the list and the
 * Restorer queue. That file's presence also feeds the third DiskDriverRestore argument.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using DiscUtils;

internal class GceRestoreTask : VmRestoreJobBase
{
   private readonly GceRestoreService gceService;

   protected readonly List<DiskDriverRestore> gceUploadedDisks = new List<DiskDriverRestore>();

   public GceRestoreTask( RestoreVirtualMachinesToCloudPlan restorePlan )
      : base( restorePlan )
   {
      this.gceService = new GceRestoreService( new CloudConnection(), this.vmPlan.RestoreToGCE );
   }

   protected override void ConfigureChunkSize()
   {
      GceRestoreStep.A( this.gceService );
   }

   protected override void ProcessVirtualDisk( VirtualDisk disk, string destinationFilePath, DiskUploadContext fileParams )
   {
      this.vmPlan.RestoreToGCE.InstancePlanTag = this.vmPlan.Name;
      // Both tags come from the plan, not from the disk, so every disk writes the same values.
      // InstanceNameTag is replaced in ExecuteDiskUploads.
      this.vmPlan.RestoreToGCE.InstanceNameTag = this.Plan().GetActualConnection().BackupPath + StringTable.DP();

      Logger.a( StringTable.GetString421() );
      Logger.a( StringTable.GetString673() );

      // The lambda reports the file's existence as both fields of the result, and false is passed
      // as the last argument.
      bool insteadConf = DiskFileSystemChecks.A<bool>( disk, df =>
      {
         string configName = StringTable.GetString678();
         bool exists = df.Exists( configName );
         return new DiskFileSystemChecks.ExistenceResult<bool>( exists, exists );
      }, false );

      // Example: a Windows instance restore whose disk has the file gives false here, so
      // DiskDriverRestore receives true. A non-Windows OS type, the Disk restore type or a missing
      // file each give true here and pass false.
      var driverDownload = this.vmPlan.RestoreToGCE.OSType != OSType.Windows || this.vmPlan.RestoreToGCE.GCERestoreType == RestoreToGCEArgs.GCERestoreTypeEnum.Disk || !insteadConf;
      var gceRestoreTask = new DiskDriverRestore( new DiskStreamSource( disk.Content, destinationFilePath, disk.Geometry, fileParams.Btn ),
                                                  this.gceService,
                                                  !driverDownload,
                                                  this.gceService.BxQ.DriversUrl );
      var coreRestoreAction = new CopyJob( this.planStatus, gceRestoreTask, this.Connection2, new JobCallbacks.JobCallback( this.ToWebActionInfo ), false );
      coreRestoreAction.A( new EventHandler<EventArgs>( this.OnRestoreStopped ) );

      // Inserting at index 0 in both the list and Restorer keeps their orders in step. If several
      // disks have the file, the one processed last ends up first.
      if ( insteadConf )
      {
         this.gceUploadedDisks.Insert( 0, gceRestoreTask );
         this.Restorer.A( coreRestoreAction, 0 );
         return;
      }

      this.gceUploadedDisks.Add( gceRestoreTask );
      this.Restorer.A( coreRestoreAction );
   }

   protected override void ExecuteDiskUploads( string destinationPath )
   {
      this.vmPlan.RestoreToGCE.InstanceNameTag = destinationPath;
      ((CopyStatus)this.GetPlanStatus()).Save( ExecutionStatus.FINISHING );
      Logger.a( StringTable.GetString422() );

      this.Restorer.A( new GceRestoreStep( this.gceUploadedDisks, this.gceService, new GceRestoreStep.GceStepCallback( this.UpdateDescription ) ) );
      ((CopyStatus)this.GetPlanStatus()).Description = StringTable.W();

      this.Restorer.Q();

      Logger.a( StringTable.GetString423() );
   }

   private void UpdateDescription( string currentOperationDescription )
   {
      ((CopyStatus)this.GetPlanStatus()).Description = currentOperationDescription;
      ((CopyStatus)this.GetPlanStatus()).SaveAlways( false );
   }
}
