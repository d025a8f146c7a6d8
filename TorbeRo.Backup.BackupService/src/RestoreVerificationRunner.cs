/*
 * Tests backed-up disks by mounting them, layering differencing VHDX files over them and running a
 * test machine named vmName from those files through UQ calls. It then polls the machine's disks
 * and screenshots until success, deadline or cancellation. Run creates a unique working folder
 * with three subfolders and mounts the disks. It then calls RunVirtualMachine, which calls
 * MonitorVirtualMachine, and each layer's finally block undoes only what that layer set up. All
 * helpers mutate one shared result object. ReportProgress logs each message and sends the callback
 * a copy of that object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using App.Strings;
using TorbeRo.Backup.BackupService.RestoreVerification;
using TorbeRo.Backup.DiskImage.data;
using TorbeRo.Backup.Engine;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.VM;
using TorbeRo.Base.StreamImpl;
using TorbeRo.CbfsInterface;

internal class RestoreVerificationRunner
{
  /// <summary>
  /// Order matters: mount items and differencing-disk paths follow this order, and the first
  /// entry's partition table decides the GPT flag, so the list must not be empty.
  /// </summary>
  private readonly List<DiskEntry> disks;

  /// <summary>
  /// Deadline counted from startTime, not from when monitoring begins; it ends the loop only
  /// outside continuous mode.
  /// </summary>
  private readonly TimeSpan maxRunTime;

  /// <summary>
  /// Pause before every polling iteration, slept by Wait in one-second steps.
  /// </summary>
  private readonly TimeSpan checkInterval;

  private readonly BaseConnection connection;

  private readonly Guid planId;

  private readonly DateTime backupDate;

  /// <summary>
  /// When true, monitoring runs until cancellation even after success, and a Timeout status does
  /// not make Run throw.
  /// </summary>
  private readonly bool continuousMode;

  private readonly ItemCallback itemCallback;

  private readonly StateChangedHandler stateChanged;

  /// <summary>
  /// Base for elapsed time, the deadline and every snapshot's StartTime.
  /// </summary>
  private readonly DateTime startTime;

  private readonly ICancelable cancelable;

  private readonly TestVmSettings vmSettings;

  /// <summary>
  /// Only this object is mutated; callbacks get separate copies from CreateResultSnapshot.
  /// </summary>
  private readonly VerificationResult result;

  /// <summary>
  /// Builds a new result named after the progress message, so later changes to the shared result
  /// don't alter what a callback already holds; StartTime comes from the runner's field.
  /// </summary>
  private VerificationResult CreateResultSnapshot(string name)
  {
    var snapshot = new VerificationResult();
    snapshot.Name = name;
    snapshot.Location = result.Location;
    snapshot.Status = result.Status;
    snapshot.StartTime = startTime;
    snapshot.ArchivePath = result.ArchivePath;
    snapshot.Thumbnail = result.Thumbnail;
    snapshot.ErrorMessage = result.ErrorMessage;
    snapshot.IterationCount = result.IterationCount;
    snapshot.RequiredSpace = result.RequiredSpace;
    return snapshot;
  }

  public RestoreVerificationRunner(List<DiskEntry> disks, TimeSpan maxRunTime, TimeSpan checkInterval, BaseConnection connection, Guid planId, DateTime backupDate, bool continuousMode, TestVmSettings vmSettings, ItemCallback itemCallback, StateChangedHandler stateChanged, DateTime startTime, ICancelable cancelable)
  {
    this.disks = disks;
    this.maxRunTime = maxRunTime;
    this.checkInterval = checkInterval;
    this.connection = connection;
    this.planId = planId;
    this.backupDate = backupDate;
    this.continuousMode = continuousMode;
    this.itemCallback = itemCallback;
    this.stateChanged = stateChanged;
    this.startTime = startTime;
    this.cancelable = cancelable;
    // A null vmSettings is replaced by a default instance, so later reads of CPU and memory never
    // hit null.
    this.vmSettings = vmSettings ?? new TestVmSettings();
    result = new VerificationResult();
  }

  private void SetLocation(string location)
  {
    result.Location = location;
  }

  private void SetSuccess()
  {
    result.Status = RunStatusEnum.Success;
  }

  private void SetStatus(RunStatusEnum status)
  {
    result.Status = status;
  }

  /// <summary>
  /// Clearing ErrorMessage matters because SetThumbnail stores the screenshots folder path there.
  /// </summary>
  private void SetArchivePath(string archivePath)
  {
    result.ArchivePath = archivePath;
    result.ErrorMessage = string.Empty;
  }

  public void Run(string vmName)
  {
    var workingFolder = GetTemporaryFolder();
    // stateChanged brackets the mount-item build: false before, true after; if a CreateMountItem
    // call throws, the true call is never made.
    stateChanged.Invoke(false);
    // ToArray forces CreateMountItem to run for every disk right here, before any folder exists.
    var mountItems = disks.Select(new Func<DiskEntry, Sp>(CreateMountItem)).ToArray();
    stateChanged.Invoke(true);
    // A new GUID in the folder name keeps repeated runs with the same VM name from sharing a
    // folder.
    workingFolder = PathHelper.a(workingFolder, vmName + StringTable.GetString437() + Guid.NewGuid());
    CreateDirectories(workingFolder);
    Logger.A(string.Format(StringTable.LookupString1011(), new object[] { vmSettings.NumCpu, vmSettings.MemoryInMb, vmSettings.DynamicMemoryEnabled, vmSettings.MinMemoryInMb, vmSettings.MaxMemoryInMb, maxRunTime, checkInterval }));
    ReportProgress(string.Format(StringTable.LookupString1012(), workingFolder));
    // The outer finally removes the three subfolders and then the working folder even when
    // mounting or the machine run throws.
    try
    {
      // The first subfolder becomes the mount point for all disks; CreateDifferencingDisks later
      // uses files under it as parents.
      var drive = So.A(PathHelper.a(workingFolder, StringTable.LookupString1013()), mountItems);
      try
      {
        RunVirtualMachine(vmName, workingFolder, drive);
      }
      finally
      {
        ((IDisposable)drive)?.Dispose();
      }
    }
    finally
    {
      ReportProgress(string.Format(StringTable.LookupString1014(), workingFolder));
      DeleteDirectory(PathHelper.a(workingFolder, StringTable.LookupString1013()));
      DeleteDirectory(PathHelper.a(workingFolder, StringTable.LookupString1015()));
      DeleteDirectory(PathHelper.a(workingFolder, StringTable.LookupString1016()));
      DeleteDirectory(workingFolder);
    }
    // Cancellation is checked only after cleanup, so the folders are gone before
    // OperationCanceledException leaves Run.
    ReportProgress(StringTable.LookupString1017() + result.Status.ToString());
    if (cancelable.Cancelled)
    {
      SetStatus(RunStatusEnum.Interrupt);
      throw new OperationCanceledException();
    }
    // A timeout outside continuous mode becomes an exception carrying maxRunTime.Minutes and the
    // memory and CPU settings.
    if (result.Status == RunStatusEnum.Timeout && !continuousMode)
    {
      throw new TorbeRo.Backup.Engine.DiskImage.CannotCompleteRestoreVerificationByTimeException(PlanCleaner.A(planId) is BaseBackupPlan, maxRunTime.Minutes, vmSettings.MemoryInMb, vmSettings.NumCpu);
    }
  }

  /// <summary>
  /// Failures are logged, not thrown, so Run's cleanup always reaches the next folder and an
  /// earlier exception is not replaced.
  /// </summary>
  private static void DeleteDirectory(string path)
  {
    try
    {
      ArchivePathHelper.a(path, true);
    }
    catch (Exception ex)
    {
      Logger.B((object)string.Format(StringTable.LookupString1018(), path), ex);
    }
  }

  /// <summary>
  /// Opens the machine, runs it under monitoring and then undoes its setup, leaving location,
  /// machine and drive reset.
  /// </summary>
  private void RunVirtualMachine(string vmName, string workingFolder, So drive)
  {
    // These flags record how far setup got. If the first UQ call fails, neither undo call runs. If
    // the second fails, only the undo guarded by created runs.
    var created = false;
    var started = false;
    try
    {
      Logger.a(StringTable.LookupString1019(), workingFolder);
      // Differencing disks must exist before the first UQ call, which receives their paths.
      var diskPaths = CreateDifferencingDisks(workingFolder);
      ReportProgress(string.Format(StringTable.LookupString1020(), vmName));
      // disks.First() throws on an empty list; its partition table type supplies the GPT flag.
      UQ.A(StringTable.LookupString1021(), vmName, ((DiskRestoreJobBase)disks.First()).C() == PartitionTableType.GPT, diskPaths, vmSettings);
      created = true;
      ReportProgress(string.Format(StringTable.LookupString1022(), vmName));
      UQ.C(StringTable.LookupString1021(), vmName);
      started = true;
      // Location holds the VM name only once the machine steps succeed; the finally resets it.
      SetLocation(vmName);
      ReportProgress(string.Format(StringTable.LookupString1023(), vmName));
      MonitorVirtualMachine(workingFolder, vmName, diskPaths);
    }
    finally
    {
      SetLocation(StringTable.W());
      if (started)
      {
        ReportProgress(string.Format(StringTable.LookupString1024(), vmName));
        UQ.c(StringTable.LookupString1021(), vmName);
      }
      if (created)
      {
        ReportProgress(string.Format(StringTable.LookupString1025(), vmName));
        UQ.D(StringTable.LookupString1021(), vmName);
      }
      // The drive is unmounted last, after the machine steps are undone; Run also disposes it
      // afterwards.
      ReportProgress(string.Format(StringTable.LookupString1026(), PathHelper.a(workingFolder, StringTable.LookupString1013())));
      ((Cbfs.VirtualDrive)drive).Unmount();
    }
  }

  /// <summary>
  /// Calling it with no arguments clears thumbnail and message and sets the iteration count to
  /// zero.
  /// </summary>
  private void SetThumbnail(byte[] thumbnail = null, string message = null, long iteration = 0L)
  {
    result.Thumbnail = thumbnail;
    result.ErrorMessage = message;
    result.IterationCount = iteration;
  }

  private void ReportProgress(string message)
  {
    Logger.A(message);
    itemCallback.Invoke(CreateResultSnapshot(message));
  }

  /// <summary>
  /// Prefers the configured memory-manager temporary folder and falls back to the system temp path
  /// when it is null or empty.
  /// </summary>
  private static string GetTemporaryFolder()
  {
    if (!string.IsNullOrEmpty(EngineSettings.Instance.MemoryManagerTemporaryFolder))
    {
      return EngineSettings.Instance.MemoryManagerTemporaryFolder;
    }
    return Path.GetTempPath();
  }

  /// <summary>
  /// Creates the mount subfolder, the differencing-disk subfolder and the screenshots subfolder, in
  /// that order.
  /// </summary>
  private static void CreateDirectories(string workingFolder)
  {
    Logger.a(StringTable.LookupString1027(), new object[] { workingFolder });
    ArchivePathHelper.A(PathHelper.a(workingFolder, StringTable.LookupString1013()));
    ArchivePathHelper.A(PathHelper.a(workingFolder, StringTable.LookupString1015()));
    ArchivePathHelper.A(PathHelper.a(workingFolder, StringTable.LookupString1016()), true);
  }

  /// <summary>
  /// For each disk, creates a differencing VHDX in the second subfolder with the disk's file in the
  /// mount folder as parent. The using block disposes it at once, leaving only the file. Paths come
  /// back in disk order.
  /// </summary>
  private string[] CreateDifferencingDisks(string workingFolder)
  {
    return disks.Select(delegate(DiskEntry disk)
    {
      var path = PathHelper.A(workingFolder, StringTable.LookupString1013(), disk.A());
      var fileName = PathHelper.A(disk.A(), StringTable.GetString688());
      var text = PathHelper.A(workingFolder, StringTable.LookupString1015(), fileName);
      using (DiscUtils.Vhdx.Disk.InitializeDifferencing(text, path))
      {
      }
      return text;
    }).ToArray();
  }

  private void MonitorVirtualMachine(string workingFolder, string vmName, string[] diskPaths)
  {
    var screenshotsFolder = PathHelper.a(workingFolder, StringTable.LookupString1016());
    var screenshotPattern = screenshotsFolder + StringTable.LookupString1028();
    var runTime = maxRunTime;
    var interval = checkInterval;
    // First times diskState.a() and diskState.B() were seen true; never reset, so a later false
    // reading does not restart either clock.
    DateTime? bootableSince = default(DateTime?);
    DateTime? userDirSince = default(DateTime?);
    var succeeded = false;
    var iteration = 0;
    SetStatus(RunStatusEnum.Running);
    try
    {
      // Each iteration waits first, then checks cancellation and UQ.b. A false UQ.b throws an
      // exception that is not caught here, which skips the zip step.
      do
      {
        Wait(interval);
        if (cancelable.Cancelled)
        {
          throw new OperationCanceledException();
        }
        if (!UQ.b(StringTable.LookupString1021(), vmName))
        {
          Logger.a(StringTable.LookupString1029(), vmName);
          throw new TorbeRo.Backup.Engine.DiskImage.CannotCompleteRestoreVerificationByUnexpectedVmStopException(PlanCleaner.A(planId) is BaseBackupPlan);
        }
        var elapsed = DateTime.Now - startTime;
        // Counts from 1 and names each screenshot; checked makes an overflow throw rather than
        // wrap.
        iteration = checked(iteration + 1);
        Logger.a(StringTable.LookupString1030(), vmName);
        var diskState = GetDiskState(diskPaths);
        // With no state found, a placeholder whose FRM is the connection's backup path keeps the
        // caption text filled.
        if (diskState == null)
        {
          diskState = new BWk.BWL();
          diskState.FRM = connection.BackupPath;
        }
        if (diskState.a() && !bootableSince.HasValue)
        {
          bootableSince = DateTime.Now;
        }
        // Status becomes Success the first time B() holds, but the Timeout rule below can still
        // replace it.
        if (diskState.B() && !userDirSince.HasValue)
        {
          SetSuccess();
          Logger.A(StringTable.LookupString1031() + diskState.FRM + StringTable.LookupString1032() + connection.BackupPath + StringTable.GetString622());
          userDirSince = DateTime.Now;
        }
        // ready: a() held over 15 minutes since first seen, else B() held over 1 minute. Example,
        // 30 s interval: B() first true at 10:00:00; 10:00:30 gives 0.5, no; 10:01:00 gives 1.0,
        // not above 1.0; 10:01:30 is ready.
        bool ready;
        if (!diskState.a() || !((DateTime.Now - bootableSince.GetValueOrDefault(DateTime.Now)).TotalMinutes > 15.0))
        {
          if (diskState.B())
          {
            ready = (DateTime.Now - userDirSince.GetValueOrDefault(DateTime.Now)).TotalMinutes > 1.0;
          }
          else
          {
            ready = false;
          }
        }
        else
        {
          ready = true;
        }
        succeeded = ready;
        if (succeeded)
        {
          SetSuccess();
          Logger.A(StringTable.LookupString1033());
        }
        // Lines for false a() or B() are null and dropped by Where before joining.
        var caption = string.Join(StringTable.GetString478(), new string[]
        {
          StringTable.LookupString1034() + EngineSettings.ProductName,
          StringTable.LookupString1035() + diskState.FRM + StringTable.LookupString1032() + connection.BackupPath + StringTable.GetString622(),
          StringTable.LookupString1036() + backupDate.ToString(),
          StringTable.LookupString1037() + elapsed.ToString(StringTable.LookupString1038()),
          diskState.a() ? StringTable.LookupString1039() : null,
          diskState.B() ? StringTable.LookupString1040() : null
        }.Where(line => line != null));
        // Refreshed every iteration so each snapshot carries the current space estimate.
        UpdateRequiredSpace(diskPaths);
        var screenshotPath = string.Format(screenshotPattern, iteration, elapsed.ToString(StringTable.LookupString1041()));
        // The thumbnail changes only when the screenshot call returns true; the screenshots folder
        // path goes into ErrorMessage and the iteration into IterationCount.
        if (UQ.A(StringTable.LookupString1021(), vmName, 640, 480, screenshotPath, caption))
        {
          Logger.a((object)string.Format(StringTable.LookupString1042(), screenshotPath));
          var thumbnail = FileOps.J(screenshotPath);
          SetThumbnail(thumbnail, screenshotsFolder, iteration);
        }
        if (!continuousMode)
        {
          // Remaining time turns negative once the deadline passes; continuous mode reports
          // elapsed time instead.
          ReportProgress(string.Format(StringTable.LookupString1043(), startTime + runTime - DateTime.Now));
        }
        else
        {
          ReportProgress(string.Format(StringTable.LookupString1044(), elapsed));
        }
        // Outside continuous mode the loop ends on success or once startTime + runTime is no
        // longer in the future. Example: start 10:00, limit 20 minutes, 60 s interval: the
        // iteration near 10:20 stops it.
        if (!continuousMode && (succeeded || !(startTime + runTime > DateTime.Now)))
        {
          break;
        }
      }
      while (!cancelable.Cancelled);
    }
    catch (OperationCanceledException ex)
    {
      // Cancellation inside the loop is absorbed here; Run still throws because Cancelled stays
      // true.
      Logger.a((object)StringTable.LookupString1045(), ex);
      SetStatus(RunStatusEnum.Interrupt);
    }
    // Order matters: a last iteration that was not ready means Timeout even after an earlier
    // Success, and cancellation then overrides with Interrupt.
    if (!succeeded)
    {
      SetStatus(RunStatusEnum.Timeout);
    }
    if (cancelable.Cancelled)
    {
      SetStatus(RunStatusEnum.Interrupt);
    }
    var archivePath = EngineSettings.GetThumbnailsArchivePath(string.Format(StringTable.LookupString1046(), vmName, DateTime.UtcNow));
    // With no screenshots, no zip is written and ArchivePath gets StringTable.W().
    SetArchivePath(CreateZipArchive(screenshotsFolder, archivePath) ? archivePath : StringTable.W());
  }

  /// <summary>
  /// Adds metadataFile.G() for every differencing disk and stores twice the sum. For example,
  /// values 300 and 100 give 800. A disk that fails, including an overflow while adding it, is
  /// logged and left out. An overflow in the final doubling throws.
  /// </summary>
  private void UpdateRequiredSpace(string[] diskPaths)
  {
    long total = 0L;
    foreach (var diskPath in diskPaths)
    {
      try
      {
        var metadataFile = new MetadataFile(diskPath);
        total = checked(total + metadataFile.G());
      }
      catch (Exception ex)
      {
        Logger.B((object)string.Format(StringTable.LookupString1047(), diskPath), ex);
      }
    }
    result.RequiredSpace = checked(total * 2);
  }

  /// <summary>
  /// Sleeps in one-second steps so cancellation is noticed within a second. Example: 2.5 s sleeps
  /// three times, at 2.5, 1.5 and 0.5 remaining. Zero or negative does not sleep.
  /// </summary>
  private void Wait(TimeSpan duration)
  {
    var step = TimeSpan.FromSeconds(1.0);
    while (duration.TotalSeconds > 0.0)
    {
      Thread.Sleep(step);
      if (cancelable.Cancelled)
      {
        throw new OperationCanceledException();
      }
      duration -= step;
    }
  }

  /// <summary>
  /// Adds every file from the folder, each named by PathHelper.c, and writes the archive only if
  /// something was added. It returns whether a file was written.
  /// </summary>
  private bool CreateZipArchive(string folder, string archivePath)
  {
    var archive = new aRv();
    var added = false;
    foreach (var file in ArchivePathHelper.E(folder))
    {
      archive.a(file, PathHelper.c(file));
      added = true;
    }
    if (added)
    {
      archive.a(archivePath);
    }
    return added;
  }

  /// <summary>
  /// Copies each differencing disk to a sibling path, reads the copy and deletes it, stopping at
  /// the first disk that yields a state. If none does, it returns null. Any failure is wrapped in
  /// DiskImageFatalException, which MonitorVirtualMachine does not catch.
  /// </summary>
  private BWk.BWL GetDiskState(string[] diskPaths)
  {
    try
    {
      BWk.BWL state = null;
      foreach (var diskPath in diskPaths)
      {
        var copyPath = PathHelper.A(diskPath, StringTable.LookupString1048() + PathHelper.C(diskPath));
        FileOps.A(diskPath, copyPath, true);
        using (var disk = DiscUtils.VirtualDisk.OpenDisk(copyPath, FileAccess.ReadWrite))
        {
          Logger.A(StringTable.LookupString1049() + diskPath);
          state = new BWk().a(disk);
          var registryValue = new Bvj().a(disk);
          Logger.A(string.Format(StringTable.LookupString1050(), registryValue));
          // A positive value ensures a state exists. Bits shared with mask 3855 set a(...). Bits
          // shared with mask 240 set A(...), and ORing in state.B() keeps a true B() reading in
          // that argument.
          if (registryValue > 0L)
          {
            state = (state ?? new BWk.BWL());
            state.a((registryValue & 3855L) != 0L);
            state.A((registryValue & 240L) != 0L || state.B());
            Logger.A(string.Format(StringTable.LookupString1051(), state.a(), state.B()));
          }
        }
        FileOps.b(copyPath);
        if (state != null)
        {
          break;
        }
      }
      return state;
    }
    catch (Exception ex)
    {
      Logger.b((object)StringTable.LookupString1052(), ex);
      throw new TorbeRo.Backup.Engine.DiskImage.DiskImageFatalException(StringTable.LookupString1053(), ex);
    }
  }

  /// <summary>
  /// Opens the disk's stream under the runner's cancelable and pairs it with disk.A() for mounting.
  /// </summary>
  private Sp CreateMountItem(DiskEntry disk)
  {
    return new Sp(disk.A(cancelable, (aSL)null, (DiskRestoreJobBase.BVT)null), disk.A(), DiscUtils.Ownership.Dispose, false);
  }
}
