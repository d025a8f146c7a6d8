/*
 * Builds a disk-image restore-test plan from an open archive session and saved test settings, then
 * starts it. CreateTestPlan fixes the restore mode and turns off deletion options and interaction.
 * It copies timing, VM and cold-file options from the settings, and takes the disk info,
 * connection, H() value and history path from the session. RunTestPlan passes the finished plan to
 * PlanCleaner.C before calling Start.
 */
using App.Strings;
using TorbeRo.Backup.Engine.Plan;

public class DiskImageTestPlans
{
  public static RestoreDiskImageTestPlan CreateTestPlan(ArchiveRestoreSession session, RestoreTestPlan settings, string encryptionPassword)
  {
    RestoreDiskImageTestPlan restoreDiskImageTestPlan = new RestoreDiskImageTestPlan();
    restoreDiskImageTestPlan.RestoreType = RestoreType.FilesOrFolders;
    restoreDiskImageTestPlan.DeletePlan = DeletePlan.NoOptions;
    restoreDiskImageTestPlan.InteractiveMode = false;
    restoreDiskImageTestPlan.FrameRate = settings.FrameRate;
    restoreDiskImageTestPlan.CheckTime = settings.CheckTime;
    restoreDiskImageTestPlan.IsArchive = true;
    restoreDiskImageTestPlan.TestVmSettings = settings.TestVmSettings;
    restoreDiskImageTestPlan.DiskInfo = session.A().DiskInfo;
    // The same H() value sets PointInTime and, converted to local time, goes into the plan name
    // beside the connection's BackupPath.
    restoreDiskImageTestPlan.ConnectionID = ((ArchiveSizeInfo)session).A().ID;
    restoreDiskImageTestPlan.PointInTime = ((ArchiveContext)session).H();
    restoreDiskImageTestPlan.Name = string.Format(StringTable.LookupString1010(), ((ArchiveSizeInfo)session).A().BackupPath, ((ArchiveContext)session).H().ToLocalTime());
    // The session's HistoryPath is both the restore point and the only plan item.
    restoreDiskImageTestPlan.RestorePoint = ((ArchiveSizeInfo)session).HistoryPath;
    PlanItems planItems = new PlanItems();
    planItems.Add(new PlanItem(((ArchiveSizeInfo)session).HistoryPath));
    restoreDiskImageTestPlan.Items = planItems;
    restoreDiskImageTestPlan.EncryptionPassword = encryptionPassword;
    // Encryption is switched on only when the password is neither null nor empty.
    restoreDiskImageTestPlan.UseEncryption = !string.IsNullOrEmpty(encryptionPassword);
    restoreDiskImageTestPlan.ProceedIfColdFilesExists = settings.ProceedIfColdFilesExists;
    return restoreDiskImageTestPlan;
  }

  public static void RunTestPlan(RestoreDiskImageTestPlan plan)
  {
    PlanCleaner.C(plan);
    plan.Start(false, false, false);
  }
}
