/*
 * Restores a virtual machine's disks to EC2 in two phases that share one client factory. Each
 * ProcessVirtualDisk call wraps the disk in a DiskRestoreTask, keeps it in uploadedDisks and
 * queues a CopyJob for it on Restorer. ExecuteDiskUploads then queues one CompositeJob over the
 * disks collected so far, so it must run after every disk has been processed. It turns that job's
 * progress reports into progress lines and the plan status description.
 */
using System;
using System.Collections.Generic;
using App.Strings;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Backup.Engine.Status;
using DiscUtils;

internal class Ec2RestoreTask : VmRestoreJobBase
{
   private readonly Ec2ClientFactory clientFactory;

   protected readonly List<DiskRestoreTask> uploadedDisks = new List<DiskRestoreTask>();

   public Ec2RestoreTask( RestoreVirtualMachinesToCloudPlan restorePlan )
      : base( restorePlan )
   {
      this.clientFactory = new Ec2ClientFactory( new CloudConnection(), this.vmPlan.RestoreToEC2 );
      FeatureUsageTracker.A( StatisticsFeature.EC2Restore );
   }

   protected override void ConfigureChunkSize()
   {
      this.clientFactory.gc( false ).SetChunkSize( -1L );
   }

   protected override void ProcessVirtualDisk( VirtualDisk disk, string destinationFilePath, DiskUploadContext fileParams )
   {
      // Both tags take the current disk's destination path, so when there are several disks the
      // last one processed wins. ExecuteDiskUploads later overwrites InstanceNameTag again.
      this.vmPlan.RestoreToEC2.InstancePlanTag = destinationFilePath;
      this.vmPlan.RestoreToEC2.InstanceNameTag = destinationFilePath;
      Logger.a( StringTable.GetString547() );
      // The third argument is true for every EC2 restore type except RestoreToDisk.
      var restoreTask = new DiskRestoreTask( new DiskStreamSource( disk.Content, destinationFilePath, disk.Geometry, fileParams.Btn ),
                                             this.clientFactory,
                                             this.vmPlan.RestoreToEC2.EC2RestoreType != RestoreToEC2Args.EC2RestoreTypeEnum.RestoreToDisk,
                                             this.vmPlan.DiskPrepareOptions );
      this.uploadedDisks.Add( restoreTask );

      var restoreToAgentAction = new CopyJob( this.planStatus, restoreTask, this.Connection2, new JobCallbacks.JobCallback( this.ToWebActionInfo ), false );
      restoreToAgentAction.A( new EventHandler<EventArgs>( this.OnRestoreStopped ) );
      this.Restorer.A( restoreToAgentAction );
   }

   protected override void ExecuteDiskUploads( string destinationPath )
   {
      this.vmPlan.RestoreToEC2.InstanceNameTag = destinationPath;
      ((CopyStatus)this.GetPlanStatus()).Save( ExecutionStatus.FINISHING );
      Logger.a( StringTable.GetString422() );
      this.Restorer.A( new CompositeJob( this.uploadedDisks, this.clientFactory, ( message, isWarning, isError, currentOperationDescription ) =>
      {
         this.GetPlanStatus().ProgressLines.A( new ProgressLine( message, destinationPath ) );
         // A report flagged as both a warning and an error is marked only as a warning. Either
         // flag also changes the line's type to a restoring report. Plain reports keep their type
         // but still receive the operation description.
         this.GetPlanStatus().ProgressLines.A<ProgressLine>( message, progress =>
         {
            if ( isWarning )
            {
               ((IProgressLine)progress).A( ProgressLineStatus.Warning );
               ((IProgressLine)progress).CYr = ProgressLineType.RestoringReport;
            }
            else if ( isError )
            {
               ((IProgressLine)progress).A( ProgressLineStatus.Error );
               ((IProgressLine)progress).CYr = ProgressLineType.RestoringReport;
            }
            progress.CWp = currentOperationDescription;
         } );
         ((CopyStatus)this.GetPlanStatus()).Description = currentOperationDescription;
         ((CopyStatus)this.GetPlanStatus()).SaveAlways( false );
      } ) );
      ((CopyStatus)this.GetPlanStatus()).Description = StringTable.W();
      this.SaveStatus();
      this.Restorer.Q();
      Logger.a( StringTable.GetString423() );
   }
}
