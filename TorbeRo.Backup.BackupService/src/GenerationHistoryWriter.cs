/*
 * Rebuilds the usage history of a generation by replaying usage data from older generations into a
 * new timestamped databases folder. The constructor picks that folder, which is the generation's
 * databases path plus its creation time as yyyyMMddHHmmss, and creates it if it is missing.
 * ComputeRange gives the base task its range by walking back from the generation to the first one
 * that has a lower-limit end value. DoApplyUsages clears the daily usage index, then feeds each
 * applicable generation, oldest first, through ProcessGenerationUsages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.PlanHistory;
using TorbeRo.Backup.Engine.PlanHistory.Generation;
using TorbeRo.Backup.Engine.PlanHistory.Storages.Data;
using TorbeRo.Base.Arguments;
using TorbeRo.Base.IO;
using TorbeRo.Base.StreamImpl;

public class GenerationHistoryWriter : BaseGenerationTask
{
    /// <summary>
    /// The earliest generation to replay; IsApplicableGeneration compares each candidate's creation
    /// time against this one.
    /// </summary>
    readonly ArchiveContext generationStorage;

    public ArchiveContext Generation { get; private set; }

    public GenerationHistoryWriter(BaseConnection conn, ArchiveAccessor accessor, ArchiveContext fullGeneration, ArchiveContext firstGenerationToUpdate, long planChecksum, ICancelable cancelable)
      : base(conn, accessor, fullGeneration.GenerationId, fullGeneration.GenerationId, fullGeneration.GetPlanId(), planChecksum, cancelable)
    {
      if (fullGeneration == null)
        throw new ArgumentNullException(nameof(fullGeneration));
      if (firstGenerationToUpdate == null)
        throw new ArgumentNullException("firstToUpdate");
      this.generationStorage = firstGenerationToUpdate;
      this.Generation = fullGeneration;
      // The subfolder name is a 14-digit timestamp, so sibling folders made this way sort by
      // creation time.
      this.DatabasesPath = PathHelper.CombineUrl(HistoryPathHelper.GetGenerationDatabasesPath(fullGeneration.GenerationId, true), fullGeneration.GetCreationTime().ToString("yyyyMMddHHmmss"));
      if (!this.DatabasesPath.EndsWith("/"))
        this.DatabasesPath += "/";
      if (!ArchivePathHelper.IsExists(this.DatabasesPath))
        ArchivePathHelper.CreateDirectory(this.DatabasesPath);
    }
    private void CleanupDatabasesPath()
    {
      string databasesPath = HistoryPathHelper.GetGenerationDatabasesPath(this.Generation.GenerationId, true);
      // Only subfolders whose names start with 2 are kept, which fits the yyyyMMddHHmmss names the
      // constructor creates for years in the 2000s.
      string[] array = ArchivePathHelper.GetDirectories(databasesPath).Where(d => PathHelper.UrlFileName(d).StartsWith("2")).ToArray();
      if (!array.Any())
        return;
      // Any existing backup folder is deleted recursively and then recreated, so afterwards it
      // holds only the folders moved in below.
      string path = PathHelper.CombineUrl(databasesPath, MdConstants.BackupName);
      if (ArchivePathHelper.IsExists(path))
        ArchivePathHelper.DeleteDirectory(path, true);
      ArchivePathHelper.CreateDirectory(path);
      CollectionExtensions.ForEach(array, d => FileOps.MoveDirectory(d, PathHelper.CombineUrl(path, PathHelper.UrlFileName(d))));
    }

    protected override ArchiveContext GetDataHolder()
    {
      return this.Generation;
    }

    protected override BaseGenerationTask.Range ComputeRange(
      long? frstApplicabledDate,
      long? lastApplicabledDate)
    {
      ArchiveContext generationStorage = this.Generation;
      Logger.Info(string.Format("Analyzing generations, starting with generation {0}", (object) generationStorage.GetId()));
      // The first generation whose lower limit has a value in its second item ends the search; if
      // the chain of previous generations runs out first, the method throws.
      while (generationStorage != null)
      {
        Tuple<long?, long?, long?> tuple = generationStorage.GetLowerLimitGeneration();
        // The range start stays as the caller gave it; only the range end comes from the
        // generation.
        if (tuple.Item2.HasValue)
          return new BaseGenerationTask.Range(frstApplicabledDate, tuple.Item2);
        Logger.Info(string.Format("Analyzing generations, skiping generation {0}", (object) generationStorage.GetId()));
        generationStorage = generationStorage.GetPreviousGeneration();
      }
      throw new Exception("Invalid: should always find applicable generation");
    }

    protected override void DoApplyUsages()
    {
      Logger.Trace("Apply usage md from start");
      // Deleting the day usage index first makes the replay start from nothing instead of adding
      // to earlier totals.
      DirectoryHelper.DeleteIndexFile(this.DatabasesPath, "Usages_day.md", true);
      // Generations are replayed oldest first, starting with firstGenerationToUpdate itself.
      foreach (ArchiveContext generation in this.Generation.GenerationId.GetAllGenerationsByTimeDesc().OrderBy(p => p.GetCreationTime()).Where(new Func<ArchiveContext, bool>(this.IsApplicableGeneration)))
      {
        Logger.Info("Processing {0}, creation date={1}, master id={2}", (object) generation.GetCreationTime(), (object) generation.GetId(), (object) generation.GetParent().Id);
        foreach (ArchiveEntryRef entryRef in this.ProcessGenerationUsages(generation, true))
        {
          ArchiveEntry entry = entryRef.Holder as ArchiveEntry;
          if (entry != null)
          {
            Logger.Debug("Processing({0}) MachineSpecificUsagesStatHolder; table name = {1}", (object) ((ArchiveSizeInfo) entry).GetId(), (object) entry.GetName(), (object) entry.GetDayTable().GetTableName());
          }
          // Tables are flushed after every entry, not once per generation, using the task's
          // timeout.
          CloudTypeMatcher.FlushTablesWithLogging(this.GetTimeoutSec());
        }
      }
    }

    private bool IsApplicableGeneration(ArchiveContext generation)
    {
      // An inclusive comparison, so firstGenerationToUpdate itself is replayed and anything older
      // is not.
      return generation.GetCreationTime() >= this.generationStorage.GetCreationTime();
    }
  }
