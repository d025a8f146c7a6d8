/*
 * Decides whether a backup plan may run as a forward incremental (synthetic) generation and, if
 * so, builds that generation on top of an older base generation. Callers configure an instance
 * through the With* methods, then call CanRunForwardIncremental, which chooses baseArchive;
 * Execute and its helpers read that base, so the check must come first. Execute creates the new
 * generation, backs up the local archive folder into a tmp subfolder, writes padding, synthetic
 * and then log entries through the reporter, verifies the base, deletes older generations and
 * swaps in a rebuilt index. On failure the newArchiveCreated and sourceArchiveBackedUp flags drive
 * the rollback, and RecoverUnfinishedBackup repairs the same state when a tmp folder was left
 * behind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorbeRo.Backup.Engine.Cloud.Connection;
using TorbeRo.Backup.Engine.DBUtils.Archive;
using TorbeRo.Backup.Engine.EfficiencyEstimation;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Plan;
using TorbeRo.Backup.Engine.Plan.GFS;
using TorbeRo.Backup.Engine.Status;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils;
using TorbeRo.Base.StreamImpl;
using TorbeRo.Base.Options;
using TorbeRo.Client.Archiving.JsonSyntax;
using TorbeRo.Client.Archiving.v3;
using Directory = System.IO.Directory;
using TorbeRo.Backup.BackupService.Engines.Archives;
using TorbeRo.Backup.Engine.BackupBrowser.ProgressLines;
using TorbeRo.Backup.Engine.Properties;
using App.Strings;

/// <summary>
/// One instance serves one run: baseArchive, the history writer and newArchiveCreated are set
/// during CanRunForwardIncremental and Execute and are never cleared afterwards.
/// </summary>
internal class ForwardIncrementalEngine
{
	private const string TempFolderName = "tmp";

	private readonly ArchiveBackupEngine engine;

	private readonly ErrorReporter reporter;

	private readonly ICancelable cancelable;

	/// <summary>
	/// Chosen by CanRunForwardIncremental and null until then; CreateArchive, CreateGeneration and
	/// Execute dereference it.
	/// </summary>
	private ArchiveContext baseArchive;

	private string backupFolderPath;

	private StorageIoProvider archiveTree;

	private DateTime startTime;

	private BaseConnection connection;

	private EfficiencyEstimation efficiencyEstimation;

	/// <summary>
	/// Set only once CreateArchive has produced the archive, so the rollback in Execute removes a
	/// generation only when one was really created.
	/// </summary>
	private bool newArchiveCreated;

	/// <summary>
	/// True between BackupSourceArchive and RemoveBackupFolder; while it holds, a failure in
	/// Execute restores the archive folder from the tmp copy.
	/// </summary>
	private bool sourceArchiveBackedUp;

	private ErrorCreator errorCreator;

	/// <summary>
	/// Set only by CheckGfsGeneration when it refuses the run, so callers can tell this refusal
	/// from the others through IsGfsGenerationDetected.
	/// </summary>
	private bool gfsGenerationDetected;

	/// <summary>
	/// Created in Execute before CreateSyntheticFiles, which reads its padding and synthetic
	/// entries, so it must exist before that call.
	/// </summary>
	private GenerationHistoryWriter historyWriter;

	/// <exception cref="T:System.ArgumentNullException">If packBackupController is null.</exception>
	public ForwardIncrementalEngine(ArchiveBackupEngine packBackupController, ErrorReporter backupBrowser, ICancelable cancelable)
	{
		if (packBackupController == null)
		{
			throw new ArgumentNullException("packBackupController");
		}
		engine = packBackupController;
		reporter = backupBrowser;
		this.cancelable = cancelable;
		// Default reference time for the retention cutoff, the fee windows and the GFS check;
		// WithStartTime replaces it.
		startTime = DateTime.UtcNow;
	}

	/// <exception cref="T:System.ArgumentNullException">If status is null.</exception>
	public ForwardIncrementalEngine WithArchiveTree(StorageIoProvider status)
	{
		if (status == null)
		{
			throw new ArgumentNullException("status");
		}
		archiveTree = status;
		return this;
	}

	/// <exception cref="T:System.ArgumentNullException">If errorCreator is null.</exception>
	public ForwardIncrementalEngine WithErrorCreator(ErrorCreator errorCreator)
	{
		if (errorCreator == null)
		{
			throw new ArgumentNullException("errorCreator");
		}
		SetErrorCreator(errorCreator);
		return this;
	}

	public ForwardIncrementalEngine WithStartTime(DateTime l)
	{
		startTime = l;
		return this;
	}

	public ForwardIncrementalEngine WithConnection(BaseConnection l)
	{
		connection = l;
		return this;
	}

	public ForwardIncrementalEngine WithEfficiencyEstimation(EfficiencyEstimation l)
	{
		efficiencyEstimation = l;
		return this;
	}

	private PlanStatus Status()
	{
		return ((BackupEngine)engine).GetPlanStatus();
	}

	internal BackupGeneration CurrentArchive()
	{
		return engine.GetPendingBytes();
	}

	private ArchiveContext TargetArchive()
	{
		return engine.GetBackupSettings2();
	}

	public string ArchivePath()
	{
		return CurrentArchive().aF();
	}

	private string BackupFolderPath()
	{
		// Computed on first use and cached: the tmp subfolder of the archive path, shared by
		// backup, restore and removal, and the same folder RecoverUnfinishedBackup looks for.
		return backupFolderPath ?? (backupFolderPath = PathHelper.A(ArchivePath(), "tmp"));
	}

	public BaseConnection GetConnection()
	{
		// A connection given through WithConnection takes precedence over the engine's own.
		return connection ?? engine.Connection();
	}

	public ArchiveContext BaseArchive()
	{
		return baseArchive;
	}

	public ErrorCreator ErrorReporter()
	{
		return errorCreator;
	}

	private void SetErrorCreator(ErrorCreator L)
	{
		errorCreator = L;
	}

	public bool IsGfsGenerationDetected()
	{
		return gfsGenerationDetected;
	}

	private void SetGfsGenerationDetected(bool L)
	{
		gfsGenerationDetected = L;
	}

	public bool CanRunForwardIncremental()
	{
		Logger.A("Check chain");
		BaseBackupPlan baseBackupPlan = ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget();
		if (!baseBackupPlan.ForwardIncremental)
		{
			return false;
		}
		DateTime maxEndUtcTime;
		bool? isSyntheticSupported = baseBackupPlan.IsSyntheticSupported;
		// A null IsSyntheticSupported counts as supported; only an explicit false refuses the run.
		if (!(isSyntheticSupported ?? true))
		{
			string text = "This data source doesn't support Forward Incremental backups because it doesn't support synthetic backup.";
			Logger.A("Forward Incremental error: " + text);
			if (ErrorReporter() != null)
			{
				ErrorReporter().CreateError(new zX(text), ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget());
			}
			return false;
		}
		Logger.A(string.Format("DateTime.UtcNow: {0}, backupPlan.RetentionTime: {1}", startTime, baseBackupPlan.RetentionTime));
		// DateTime subtraction throws ArgumentOutOfRangeException when the result would fall
		// before DateTime.MinValue, for example with a very large RetentionTime; that case is
		// reported as a retention settings error.
		try
		{
			maxEndUtcTime = startTime - baseBackupPlan.RetentionTime;
		}
		catch (ArgumentOutOfRangeException)
		{
			string text2 = "Cannot create incremental backup because of incorrect retention settings. Limit chain length or increase retention time and start backup job again.";
			Logger.A("Forward Incremental error: " + text2);
			if (ErrorReporter() != null)
			{
				ErrorReporter().CreateError(new Exception(text2), ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget());
			}
			return false;
		}
		Logger.A(string.Format("maxEndUtcTime = {0}", maxEndUtcTime));
		// Candidates are generations where c() holds and x() is not Tree, newest first, so
		// FirstOrDefault picks the newest one old enough to lie outside retention. Example: with
		// 30 days of retention and generations 5, 20 and 40 days older than startTime, the 40-day
		// one becomes the base.
		ArchiveContext[] array = (from l in CurrentArchive().n()
			where l.c() && l.x() != ArchiveBrokenTypes.Tree
			orderby l.H() descending
			select l).ToArray();
		baseArchive = array.FirstOrDefault((ArchiveContext l) => l.H() <= maxEndUtcTime);
		if (BaseArchive() == null)
		{
			Logger.A("Forward Incremental check error: there is no full generation. Running full backup.");
			return false;
		}
		// CurrentArchive().a may supply another context for the chosen base; a null result keeps
		// the original.
		baseArchive = CurrentArchive().a(baseArchive) ?? baseArchive;
		// Gathers every abg entry under CurrentArchive().F() in the archive tree; archiveTree must
		// have been set through WithArchiveTree, and both storage checks below share this list.
		abg[] array2 = archiveTree.GetAllFlatDescendantsOnDemand(CurrentArchive().F(), cancelable, (aTN)null).OfType<abg>().ToArray();
		// The checks run in this order and stop at the first refusal, so each call reports at most
		// one error; baseArchive stays set even when a check refuses.
		if (HasProhibitedStorageClass(array2))
		{
			return false;
		}
		if (HasEarlyDeletionFee(array2))
		{
			return false;
		}
		if (CheckGfsGeneration())
		{
			return false;
		}
		Logger.A(string.Format("A new FI generation starting from {0}", BaseArchive()));
		return true;
	}

	private bool HasProhibitedStorageClass(abg[] files)
	{
		// Storage classes are compared by their integer A() ids, and files whose C() is null never
		// match.
		int[] array2 = (from l in GetConnection().GetStorageClassesProhibitedForSynthetic()
			select l.A()).ToArray();
		if (files.Any((abg l) => l.C() != null && array2.Contains(l.C().A())))
		{
			string text = "Incremental forever backup is not supported with storage classes such as Glacier or Deep Archive in AWS, or Archive and Deep Archive in Azure.";
			Logger.A("Forward Incremental error: " + text);
			if (ErrorReporter() != null)
			{
				ErrorReporter().CreateError(new zV(text), ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget());
			}
			return true;
		}
		return false;
	}

	private bool HasEarlyDeletionFee(abg[] files)
	{
		// Fee checking is opt-in per plan; without it this check always passes.
		if (!((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget().AutomaticallyReduceEarlyDeletionFee)
		{
			return false;
		}
		// Groups the first generation's files that have a class by class id, turns each group into
		// its oldest date and its fee period, drops classes with no period, and refuses when any
		// class's oldest file is still inside its period.
		if (GetFilesWithinFirstArchive(files).Where((abg l) => l.C() != null).GroupBy((abg l) => l.C().A(), (abg l) => l).Select(ToFeeWindow).Where((mb<DateTime, TimeSpan> l) => l.EarlyDeletionFeePeriod > TimeSpan.Zero).Any(IsWithinFeePeriod))
		{
			string text = "Your current backup plan includes an early deletion fee. You have the option to change the Forward Incremental options or wait until oldest files are deleted after appropriate period.";
			Logger.A("Forward Incremental error: " + text);
			if (ErrorReporter() != null)
			{
				ErrorReporter().CreateError(new zv(text), ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget());
			}
			return true;
		}
		return false;
	}

	private bool CheckGfsGeneration()
	{
		// Refuses only for GFS-enabled storage when D() holds a date later than startTime; a null
		// D() passes.
		if (CurrentArchive().C() != GFSStorageTypes.None)
		{
			DateTime? dateTime = CurrentArchive().D();
			DateTime lK = startTime;
			if (dateTime.HasValue && dateTime.GetValueOrDefault() > lK)
			{
				string text = string.Format(Resources.errorGfsGenerationDetectedErrorDescription, CurrentArchive().D());
				Logger.A("Forward Incremental error: " + text);
				if (ErrorReporter() != null)
				{
					ErrorCreator errorCreator = ErrorReporter();
					DateTime? dateTime2 = CurrentArchive().D();
					errorCreator.CreateError(new GfsGenerationDetectedException(dateTime2.Value), ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget());
				}
				SetGfsGenerationDetected(true);
				return true;
			}
		}
		return false;
	}

	private IEnumerable<abg> GetFilesWithinFirstArchive(abg[] files2)
	{
		// Only the first generation's files can carry an early-deletion fee here. Files newer
		// than that generation are filtered out, so the list need not be in date order.
		ArchiveContext firstArchive = CurrentArchive().n().First((ArchiveContext l) => l.c());
		return files2.Where((abg l) => ((abf)l).b() && ((abf)l).B().C<aiW>()).Where((abg l) => ((abf)l).B().b<aiW>().a() <= firstArchive.H());
	}

	private ArchiveContext CreateArchive()
	{
		CurrentArchive().A().A(Status());
		// The new generation is dated one second after the base, so by H() it sorts directly after
		// the base.
		DateTime archiveDate = BaseArchive().H().AddSeconds(1.0);
		SequenceNumber sequence = ComputeNextSequence(BaseArchive(), CurrentArchive().n());
		Logger.a(string.Format(StringTable.LR(), sequence.Value(), archiveDate));
		BackupSessionInfo session = engine.GetHandlers().s();
		ArchiveContext result = CurrentArchive().A(archiveDate, sequence.Value(), true, session?.A(), BaseArchive().W(), BaseArchive().v());
		newArchiveCreated = true;
		return result;
	}

	internal static SequenceNumber ComputeNextSequence(ArchiveContext target, IEnumerable<ArchiveContext> archives)
	{
		// When target's number equals that of G().p(), the next number is simply one higher.
		if (target.I() == target.G().p().I())
		{
			return new SequenceNumber(target.I() + 1);
		}
		// Example: with generations numbered 1, 2 and 5 in date order and target 5, the list holds
		// 1 to 4, removing 1 and 2 leaves 3, which is free and returned; with 3, 4 and 5 and
		// target 5 no gap remains, so 3 minus 1 gives 2. An empty sequence makes First throw
		// InvalidOperationException.
		ArchiveContext[] array = archives.OrderBy((ArchiveContext a) => a.H()).ToArray();
		SequenceNumber dG = new SequenceNumber(array.First().I());
		int d = target.I();
		List<int> list = new List<int>();
		// Lists every number from the oldest generation's number up to, but not including,
		// target's.
		while (d != dG)
		{
			list.Add(dG.Value());
			dG++;
		}
		// Drops numbers already used by generations dated at or before target; the first gap left
		// over is taken.
		int[] array2 = list.Except(from a in array
			where a.H() <= target.H()
			select a.I()).ToArray();
		SequenceNumber dG2;
		if (array2.Any())
		{
			dG2 = new SequenceNumber(array2.First());
		}
		else
		{
			// With no gap left, the search starts one below the oldest generation's number.
			dG2 = new SequenceNumber(array.First().I());
			dG2--;
		}
		// Steps down past any number still in use by any generation, whether dated before or after
		// target.
		while (array.Any((ArchiveContext a) => a.I() == dG2.Value()))
		{
			dG2--;
		}
		return dG2;
	}

	private void CreateGeneration()
	{
		Logger.b("Create new generation", new object[0]);
		engine.UnsubscribeTocEvents();
		// The full reason set here is copied into the TOC builder's FullBackupReason a few lines
		// below, so it must be set first.
		Status().ReasonFullArchivingMode = FullReason.BackupChainNotSupported;
		Status().IsFull = true;
		// C# evaluates this chain left to right, so TargetArchive() is read before CreateArchive()
		// runs; the newly created archive becomes the previous restore point.
		engine.WithRestorePoint(TargetArchive()).WithPreviousRestorePoint(CreateArchive());
		int num = 0;
		// The TOC builder is fed by a FilteredItemProvider over the base generation.
		aUi tocBuilder = new aUi(CurrentArchive().G().InternalVersion, new FilteredItemProvider(BaseArchive(), true));
		((aUg)tocBuilder).A().FullBackupReason = Status().ReasonFullArchivingMode;
		BackupOptions backupSettings = ((BackupPlanRunner<ErrorReporter>)engine).GetRestoreBudget().GetBackupSettings();
		ArchiveMetadata archiveMetadata = aiB.A(engine.GetBackupSettings2());
		TOCMetadata tOCMetadata = null;
		// TOC metadata is carried over from the base only when its b() string is non-empty;
		// otherwise null is passed.
		if (!string.IsNullOrEmpty(((ArchiveNode)BaseArchive()).b()))
		{
			tOCMetadata = new TOCMetadata
			{
				Xml = ItemMetadata.FromString(((ArchiveNode)BaseArchive()).b()).Xml
			};
		}
		// num stays 0; the base's d() string passed here is the same one Execute later parses for
		// checksums.
		reporter.A(engine.Connection(), backupSettings, archiveMetadata, (aUU)engine.SendAfterStart(), tocBuilder, engine.GetBackupSettings2(), tOCMetadata, false, true, engine.GetInstanceMutex(), BaseArchive().d(), engine.UsesPreviousGeneration(), num, false, engine.RemainingSpace, ((BackupEngine)engine).GetPendingBytes(), (IRetryHandler)null, archiveTree, cancelable);
		engine.GetMbsBackupStatus();
		Logger.A("New generation created");
	}

	private void AddEntry(ArchiveEntryRecord fileItem)
	{
		reporter.A(fileItem);
	}

	private void AddPaddingEntry(ArchiveEntryRef fileItem)
	{
		// Each padding entry wraps the referenced log entry with the base generation's date H().
		arH archivePaddingFile = new arH(uB.A(fileItem.CSr as LogEntry, new DateTime?(BaseArchive().H())));
		reporter.A((are)archivePaddingFile);
	}

	public void Execute()
	{
		// On an interrupted engine Execute does nothing: no phase change and no rollback.
		if (engine.IsInterrupted())
		{
			return;
		}
		Logger.A("Run Forward Incremental");
		engine.WithPhase(BackupPhases.ForwardIncremental);
		Status().ProgressLines.A((IProgressLine)new aIC(ProgressLineKeys.CxC));
		try
		{
			// CreateGeneration runs before BackupSourceArchive, so if it fails no folder is
			// restored, but the new archive is still removed when CreateArchive had finished.
			CreateGeneration();
			BackupSourceArchive();
			// This process-wide option is not reset here, even on failure.
			GeneralOptions.Instance.UseLongRetries = true;
			ArchiveContext aFi2 = CurrentArchive().p();
			engine.ToWebActionInfo(aiB.A(aFi2));
			// NonSyntheticSize comes from SizeOnCloud of CurrentArchive().p() and is handed to the
			// history writer.
			Status().NonSyntheticSize = aFi2.a().SizeOnCloud;
			historyWriter = new GenerationHistoryWriter(engine.Connection(), engine.GetInstanceMutex().D(), BaseArchive(), TargetArchive(), Status().NonSyntheticSize, cancelable);
			CreateSyntheticFiles();
			// The history scope is closed and the writer finalized even when log processing
			// throws.
			var historyScope = historyWriter.qe.E();
			try
			{
				ProcessLogFiles();
			}
			finally
			{
				historyScope.A();
				historyWriter.e();
			}
			CloudTypeMatcher.A(cancelable);
			// Fails when the reporter holds an error in B() or any operation reports F(); the
			// progress line is marked as error before B() is thrown, and the catch below rolls
			// back.
			if (((ArchiveErrorContext)reporter).B() != null || !((ArchiveErrorContext)reporter).b().All((BackupOperation l) => l.F() == null))
			{
				Status().ProgressLines.A<aIw>(ProgressLineIds.CwL, (aIw l) => ((IProgressLine)l).A(ProgressLineStatus.Error));
				Status().Description = string.Empty;
				Logger.A(StringTable.Lv());
				throw ((ArchiveErrorContext)reporter).B();
			}
			Status().ProgressLines.A<aIw>(ProgressLineIds.CwL, UpdateLogProgress);
			// Checksums parsed from the base's d() string are checked against the target; an empty
			// string only logs a warning and the run goes on.
			if (!string.IsNullOrEmpty(BaseArchive().d()))
			{
				IEnumerable<Tuple<CheckSumTypes, string>> c = uj.A(BaseArchive().d());
				aiG.A(TargetArchive(), c, archiveTree, cancelable);
				Logger.A("Synthetic base verified");
			}
			else
			{
				Logger.B("Synthetic base didn't verified");
			}
			// TakeWhile stops at the first generation not dated strictly before the target, so
			// only a leading run of older generations, in n() order, is deleted.
			ArchiveContext[] array = CurrentArchive().n().TakeWhile(IsBeforeTargetArchive).ToArray();
			Logger.A("Generations to delete: " + uI.A(array, (ArchiveContext l) => l.I(), null));
			CollectionExtensions.A(array, (ArchiveContext l) => l.aG());
			// When LK() has a value, the instance given through WithEfficiencyEstimation is used
			// and must not be null.
			if (((ArchiveSizeInfo)TargetArchive()).LK().HasValue)
			{
				efficiencyEstimation.ExecuteFFI(startTime, ((ArchiveSizeInfo)TargetArchive()).LK().Value);
				CurrentArchive().A().A(efficiencyEstimation);
			}
			else
			{
				Logger.B("Parent generation didn't have commit sequence property");
			}
			MoveNewIndex();
			Status().Description = string.Empty;
			engine.ToWebActionInfo((ArchiveMetadata)null);
			// The tmp copy is dropped only after every other step succeeded; until then
			// RecoverUnfinishedBackup can still restore from it.
			RemoveBackupFolder();
			Logger.A("Forward Incremental successfully completed");
		}
		catch (Exception ex)
		{
			Logger.b((object)"Forward Incremental failed", ex);
			// Rollback order: the archive folder is restored first, then the new generation is
			// removed and the previous restore point reset; the exception is then rethrown
			// unchanged.
			if (sourceArchiveBackedUp)
			{
				RestoreSourceArchive();
			}
			if (newArchiveCreated)
			{
				Logger.b((object)$"Remove newly created generation {TargetArchive().I()}");
				TargetArchive().aG();
				CancelState obj = new CancelState();
				// aG() followed by B(CancelState) is the same pair RecoverUnfinishedBackup uses to
				// remove a generation.
				TargetArchive().B(obj);
			}
			engine.WithPreviousRestorePoint(engine.GetHandlers());
			engine.ToWebActionInfo((ArchiveMetadata)null);
			Logger.b((object)string.Format("Re-download all remote missing files by removing flag \"{0}\"", engine.IsReady()));
			throw;
		}
	}

	private void BackupSourceArchive()
	{
		// The flag is set only after FileOps.a returns, so a backup that failed is never restored
		// from.
		FileOps.a(ArchivePath(), BackupFolderPath());
		sourceArchiveBackedUp = true;
		Logger.A("Source archive is backed up");
	}

	private void RestoreSourceArchive()
	{
		RestoreArchiveFolder(ArchivePath(), BackupFolderPath());
	}

	/// <summary>
	/// Removes folder l with FileOps.b, the call RemoveBackupFolder uses to remove a folder, then
	/// FileOps.B restores l from the saved folder m.
	/// </summary>
	private static void RestoreArchiveFolder(string l, string m)
	{
		FileOps.b(l);
		FileOps.B(m, l);
		Logger.A("Source archive is restored");
	}

	private void RemoveBackupFolder()
	{
		FileOps.b(BackupFolderPath());
		// Clearing the flag keeps the failure path from restoring a copy that no longer exists.
		sourceArchiveBackedUp = false;
		Logger.A("Backup folder is removed");
	}

	private void CreateSyntheticFiles()
	{
		Logger.A("Create synthetic files");
		Status().IsSyntheticPreparing = true;
		Status().IsSyntheticRunning = false;
		// Stage one writes a padding entry for each entry from historyWriter.c(); reporter.A(null)
		// is called before the status switches from preparing to running.
		foreach (ArchiveEntryRef item in historyWriter.c())
		{
			CloudTypeMatcher.A(cancelable);
			AddPaddingEntry(item);
		}
		reporter.A((Exception)null);
		Status().IsSyntheticPreparing = false;
		Status().IsSyntheticRunning = true;
		try
		{
			// Each synthetic entry adds its size b() to SyntheticSize before going to
			// reporter.A(), so the progress line shows a running total.
			foreach (aGg l in ((BaseGenerationTask)historyWriter).A(false))
			{
				CloudTypeMatcher.A(cancelable);
				PlanStatus obj = Status();
				obj.SyntheticSize += ((ArchiveEntryRecord)l).b();
				reporter.A().A(l);
				Status().ProgressLines.A<aIC>(ProgressLineIds.Cwl, UpdateSyntheticProgress);
			}
			reporter.A().A();
		}
		catch
		{
			// On failure the base generation's database sessions are closed; an error there is
			// only logged, so the original exception is the one rethrown.
			try
			{
				engine.GetInstanceMutex().D().CloseSessions(new DBGeneration[] { BaseArchive().G().a() });
			}
			catch (Exception exception)
			{
				Logger.B((object)"Error occurs while closing sessions", exception);
			}
			throw;
		}
		finally
		{
			((BaseGenerationTask)historyWriter).A(reporter.A().CSS);
			historyWriter.F();
		}
		// CSt is set only after every synthetic entry was written without error.
		reporter.A().CSt = true;
		Status().ProgressLines.A<aIC>(ProgressLineIds.Cwl, CompleteSyntheticProgress);
	}

	private void ProcessLogFiles()
	{
		Logger.A("Process log files");
		Status().ProgressLines.A((IProgressLine)new aIw(ProgressLineKeys.Cxb));
		// Adds every entry collected in CSS during the synthetic stage through AddEntry, then
		// reporter.a(null) and o() close this stage.
		foreach (aGg log in reporter.A().CSS)
		{
			CloudTypeMatcher.A(cancelable);
			AddEntry((ArchiveEntryRecord)log);
		}
		reporter.a((Exception)null);
		((ArchiveErrorContext)reporter).o();
	}

	private void MoveNewIndex()
	{
		Logger.A("Move new index to main folder");
		// Rebuilds the index beside the current one in a folder with the _new suffix, copying data
		// for block ids referenced by the written entries and for ids from G().A past aL().Item2,
		// then replaces the old folder.
		string text2 = engine.SendAfterStart().A();
		string text = text2 + "_new";
		IEnumerable<long> dataFileIds = reporter.A().CSS.SelectMany((aGg l) => l.CSu, (aGg l, BlockTableEntry m) => m.BlockId);
		afd.A(text2, text, dataFileIds);
		// LW() is read before and after the rebuild; the difference is logged as the count of new
		// ids.
		int lw = engine.SendAfterStart().LW();
		engine.SendAfterStart().LV();
		Tuple<long?, long?, long?> tuple = TargetArchive().aL();
		// Ids start one past Item2 from aL(); Item2 must have a value, or Value throws
		// InvalidOperationException.
		IEnumerable<long> dataFileIds2 = TargetArchive().G().A(tuple.Item2.Value + 1);
		afd.A(text2, text, dataFileIds2);
		// The old folder is deleted first because Directory.Move fails when the destination
		// already exists.
		Directory.Delete(text2, recursive: true);
		Directory.Move(text, text2);
		int lw2 = engine.SendAfterStart().LW();
		Logger.A(string.Format("Get block and commit seq id. After: {0}; New ids count: {1}", lw2, lw - lw2));
	}

	public static bool RecoverUnfinishedBackup(BackupGeneration generation)
	{
		if (generation == null)
		{
			return false;
		}
		string cW = generation.aF();
		string text = PathHelper.A(cW, "tmp");
		// A tmp folder under the generation path is what BackupSourceArchive creates and
		// RemoveBackupFolder removes; when one is found, the archive folder is restored from it.
		if (FileOps.C(text))
		{
			Logger.B((object)$"Remove unfinished backup folder {((IMetadataFile)new MetadataFile(text)).g()}");
			RestoreArchiveFolder(cW, text);
			((ArchiveSizeInfo)generation).kK();
			// Generations where J() holds, newest first; with only one, nothing more is removed,
			// otherwise the newest is deleted. Both paths return true.
			ArchiveContext[] array = (from l in generation.n()
				where l.J()
				orderby l.H() descending
				select l).ToArray();
			Logger.B((object)("Generation chain: " + uI.A(array, (ArchiveContext l) => string.Format("Generation: {0}, Date: {1}", l.I(), l.H()), null)));
			if (array.Length == 1)
			{
				return true;
			}
			ArchiveContext aFi2 = array.First();
			Logger.b((object)$"Remove last forward incremental generation {aFi2.I()}");
			aFi2.aG();
			CancelState obj = new CancelState();
			aFi2.B(obj);
			((ArchiveSizeInfo)generation).kK();
			Logger.b((object)"Forward Incremental check completed");
			return true;
		}
		return false;
	}

	private mb<DateTime, TimeSpan> ToFeeWindow(IGrouping<int, abg> group)
	{
		// The window starts at the earliest a() in the class group; the fee period comes in days
		// from the connection for that class, a null period reads as 0, and the caller then
		// ignores that class.
		return new mb<DateTime, TimeSpan>(group.Min((abg l) => l.a()), TimeSpan.FromDays(GetConnection().GetEarlyDeletionFeePeriod(group.First().C()).GetValueOrDefault()));
	}

	private bool IsWithinFeePeriod(mb<DateTime, TimeSpan> l)
	{
		// Example: with a 90-day period and an oldest file 30 days before startTime, 30 days ago
		// is at or after 90 days ago, so the fee still applies; at 100 days it no longer does.
		return l.MinModifiedDateUTC >= startTime - l.EarlyDeletionFeePeriod;
	}

	private void UpdateLogProgress(aIw l)
	{
		l.CYW = Status().SyntheticSize;
		l.CYw = reporter.A().CST;
		((IProgressLine)l).A(ProgressLineStatus.Processed);
	}

	private bool IsBeforeTargetArchive(ArchiveContext l)
	{
		// Strict less-than keeps the target itself and any generation dated the same.
		return l.H() < TargetArchive().H();
	}

	private void UpdateSyntheticProgress(aIC l)
	{
		// A zero size leaves the line's previous value as it was.
		if (Status().SyntheticSize > 0)
		{
			l.CWi = Status().SyntheticSize;
		}
	}

	private void CompleteSyntheticProgress(aIC l)
	{
		// Marks synthetic progress as processed at 100 with the final size and switches the line
		// to size type.
		l.CWi = Status().SyntheticSize;
		((IProgressLine)l).A(ProgressLineStatus.Processed);
		((IProgressLine)l).CYr = ProgressLineType.Size;
		((IProgressLine)l).A(100);
	}
}
