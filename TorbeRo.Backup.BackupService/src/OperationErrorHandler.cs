/*
 * Turns the final status of each backup operation into counters, error records and report rows for
 * one plan. HandleOperationStatus is the entry point. It skips user cancellations. For a failed
 * operation it maps the raised exception to a more specific engine exception, passes that to an
 * ErrorCreator backed by the ErrorCollector, tallies the failure per exception type and writes a
 * failed Record through ReportWriter2. Folder failures, successes and unknown outcomes only raise
 * counters and log. The plan handed to CreateError stays null until SetPlanId is called.
 */
using System;
using System.IO;
using App.Strings;
using TorbeRo.Backup.Engine.Exceptions;
using TorbeRo.Backup.Engine.Status.Error;
using TorbeRo.Backup.Engine.Utils.Report;

/// <summary>
/// Per-exception-type tally: the message of the first failure of that type, and how many failures
/// of that type have been seen.
/// </summary>
class ErrorTally
{
  private string message;
  private int count;
  public string GetMessage()
  {
    return message;
  }
  public void SetMessage(string value)
  {
    message = value;
  }
  public int GetCount()
  {
    return count;
  }
  public void SetCount(int value)
  {
    count = value;
  }
}
class OperationErrorHandler
{
  private readonly TorbeRo.Backup.Engine.Status.Error.ErrorCreator errorCreator;
  private System.Guid planId;
  private BackupTaskContext engine;
  private int attempts;
  private int retryLimit;
  private int errorCount;
  private bool isRetrying;
  private bool isPaused;
  private int warningCount;
  private bool isInterrupted;
  private TorbeRo.Backup.Engine.Plan.BasePlan plan;
  /// <summary>
  /// Keyed by the runtime type of the raw exception, not the mapped one, so two raw types mapped to
  /// the same engine exception get separate entries.
  /// </summary>
  private readonly System.Collections.Generic.Dictionary<System.Type, ErrorTally> errorTallies = new System.Collections.Generic.Dictionary<System.Type, ErrorTally>();
  public BackupTaskContext GetEngine()
  {
    return engine;
  }
  private void SetEngine(BackupTaskContext value)
  {
    engine = value;
  }
  /// <summary>
  /// Field initializers run before the constructor body, so this collector already exists when the
  /// constructor wraps it in the ErrorCreator; it is built with a null PlanStatus.
  /// </summary>
  private readonly TorbeRo.Backup.Engine.Status.Error.ErrorCollector errorCollector = new TorbeRo.Backup.Engine.Status.Error.ErrorCollector((TorbeRo.Backup.Engine.Status.PlanStatus)null);

  /// <summary>
  /// Constructor.
  /// </summary>
  public OperationErrorHandler(BackupTaskContext context)
  {
    SetEngine(context);

    errorCreator = new ErrorCreator(errorCollector);
  }

  public System.Collections.Generic.Dictionary<System.Type, ErrorTally> GetErrorTallies()
  {
    return errorTallies;
  }

  public int GetAttempts()
  {
    return attempts;
  }
  private void SetAttempts(int value)
  {
    attempts = value;
  }
  public int GetRetryLimit()
  {
      return retryLimit;
  }
  private void SetRetryLimit(int value)
  {
      retryLimit = value;
  }
  public int GetErrorCount()
  {
    return errorCount;
  }
  private void SetErrorCount(int value)
  {
    errorCount = value;
  }
  public bool GetIsRetrying()
  {
    return isRetrying;
  }
  private void SetIsRetrying(bool value)
  {
    isRetrying = value;
  }
  public bool GetIsPaused()
  {
    return isPaused;
  }
  private void SetIsPaused(bool value)
  {
    isPaused = value;
  }
  public int GetWarningCount()
  {
    return warningCount;
  }
  private void SetWarningCount(int value)
  {
    warningCount = value;
  }
  public bool GetIsInterrupted()
  {
    return isInterrupted;
  }
  private void SetIsInterrupted(bool value)
  {
    isInterrupted = value;
  }

  public TorbeRo.Backup.Engine.Status.Error.ErrorCollector GetErrorCollector()
  {
    return errorCollector;
  }

  public System.Guid GetPlanId()
  {
    return planId;
  }
  public void SetPlanId(System.Guid value)
  {
    planId = value;
    // Setting the id also replaces the plan with what PlanCleaner.A returns for it.
    SetPlan(PlanCleaner.A(value));
  }

  protected TorbeRo.Backup.Engine.Plan.BasePlan GetPlan()
  {
    return plan;
  }
  protected void SetPlan(TorbeRo.Backup.Engine.Plan.BasePlan value)
  {
    plan = value;
  }

  /// <summary>
  /// Counters and tallies accumulate across calls and are never reset in this class.
  /// </summary>
  public virtual void HandleOperationStatus(BackupOperation operation, TorbeRo.Backup.BackupService.EngineInterruptedReason reasonInterrupted)
  {
    if (operation.e() == TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.CancelledByUser)
      return;

    // Null when the operation is not a FileOperation; only the Successful case reads it.
    var qOperation = operation as FileOperation;

    switch (operation.e())
    {
      case TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.Failed:

        var exception = operation.F();
        var reportedException = exception;

        // A failure without an exception is recorded as UnexpectedError but gets no tally, count
        // or report row.
        if (exception == null)
        {
          Logger.b(StringTable.GetString730());
          GetErrorCollector().AddError(TorbeRo.Backup.Engine.Status.Error.General.UnexpectedError.GetInstance());
          return;
        }

        // Cancellations, aborted requests, an exception that is the same object as
        // GetEngine().a(), and missing directories all end handling silently, with no error,
        // tally, count or report row.
        if (exception is OperationCanceledException)
          return;

        if (exception is TorbeRo.Base.Exceptions.RequestAbortedException)
          return;

        if (exception == GetEngine().a())
          return;

        if (exception is DirectoryNotFoundException)
          return;

        // The mapping steps run in order and each may overwrite reportedException, so the last
        // match wins; an exception accepted by BackupTaskContext.a that is also exactly an
        // UnauthorizedAccessException ends as UnauthorizedAccessToPathException.
        if (BackupTaskContext.a(exception))
        {
          reportedException = new FileUseAnotherProcessException(operation.F())
          {
            Path = operation.C()
          };
        }

        // Exact type comparison, so subclasses are not mapped; this is the only branch that sets
        // the retrying flag, and nothing here clears it.
        if (operation.F() != null && typeof(UnauthorizedAccessException) == operation.F().GetType())
        {
          TorbeRo.Backup.Engine.Exceptions.UnauthorizedAccessToPathException accessException = new TorbeRo.Backup.Engine.Exceptions.UnauthorizedAccessToPathException(operation.F());
          accessException.Path = operation.C();
          reportedException = accessException;
          SetIsRetrying(true);
        }

        // Also an exact type match, so derived exception types pass through unchanged.
        if (typeof(TorbeRo.Base.HttpUtil.Light.LightWebException) == exception.GetType())
        {
          reportedException = new TorbeRo.Backup.Engine.Exceptions.InternetConnectionIsNotAvailableException(exception);
        }

        if (exception is TorbeRo.S3Client.Exceptions.S3WebException)
        {
          var webEx = (TorbeRo.S3Client.Exceptions.S3WebException)exception;
          // Two parts of the S3 error response must match string-table entries, one by equality
          // and one by substring, before the failure is reported as UnsupportedSymbolException.
          if (webEx.S3ErrorResponse != null && webEx.S3ErrorResponse.A() == StringTable.GetString731() && webEx.S3ErrorResponse.a().Contains(StringTable.GetString732()))
          {
            reportedException = new TorbeRo.Backup.Engine.Exceptions.UnsupportedSymbolException(exception, operation.iy());
          }
        }

        var currError = errorCreator.CreateError(reportedException, GetPlan());
        // Only created errors with code 1003 raise the error count; other failed files are still
        // tallied and reported.
        if ((int)currError.Code == 1003)
        {
          int currentErrorCount = GetErrorCount();
          SetErrorCount(currentErrorCount + 1);
        }
        if (!errorTallies.ContainsKey(exception.GetType()))
        {
          ErrorTally tally = new ErrorTally();
          // Only the first failure of a type stores its message; later ones just raise the count,
          // so three IOExceptions give one tally with count 3.
          tally.SetMessage(operation.f());
          tally.SetCount(1);
          errorTallies[exception.GetType()] = tally;
        }
        else
        {
          ErrorTally tally = errorTallies[exception.GetType()];
          int tallyCount = tally.GetCount();
          tally.SetCount(tallyCount + 1);
        }

        // Saving error occurred during processing.
        ReportWriter2.A(new Record(operation.B(), exception.Message, OperationTypes.UploadFile, operation.iy(), operation.D(), GetPlanId(), DateTime.Now, 0, EnumResult.Failed));

        break;

      case TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.FailedFolder:

        // An empty string stands in for the message when the operation carries no exception.
        Logger.B(StringTable.GetString733(), operation.C(), operation.F() == null ? string.Empty : operation.F().Message);

        // Every folder failure is counted, unlike file failures, which need code 1003.
        int folderErrorCount = GetErrorCount();
        SetErrorCount(folderErrorCount + 1);

        break;
      case TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.Successful:

        // Only non-file operations finishing while the engine was not interrupted are counted, and
        // they use the retry-limit field as the counter.
        if (reasonInterrupted == TorbeRo.Backup.BackupService.EngineInterruptedReason.InterruptedNone && qOperation == null)
        {
          // The counter starts at 0, so the first 11 such successes (values 0 through 10) are
          // logged; later ones are only counted.
          if (GetRetryLimit() <= 10)
            Logger.b(string.Format(StringTable.GetString734(), operation.C()));

          int succeededCount = GetRetryLimit();
          SetRetryLimit(succeededCount + 1);
        }
        break;
      case TorbeRo.Backup.Engine.Cloud.Operation.OperationStatus.Unknown:
        // Unknown outcomes use the attempts counter with the same 11-entry logging cap, and file
        // operations count here too.
        if (reasonInterrupted == TorbeRo.Backup.BackupService.EngineInterruptedReason.InterruptedNone)
        {
          if (GetAttempts() <= 10)
            Logger.b(string.Format(StringTable.GetString735(), operation.C()));

          int failedCount = GetAttempts();
          SetAttempts(failedCount + 1);
        }
        break;
    }
  }
}
/// <summary>
/// Holds the three collaborators given to the constructor; every setter is public, so any of them
/// can be replaced later.
/// </summary>
class OperationHandlers
{
  private ProgressReporter primaryHandler;
  private DiskRecord secondaryHandler;
  private ThrottleGate fallbackHandler;

  public OperationHandlers(ProgressReporter primary, DiskRecord secondary, ThrottleGate fallback)
  {
    SetPrimaryHandler(primary);
    SetSecondaryHandler(secondary);
    SetFallbackHandler(fallback);

  }
  public ProgressReporter GetPrimaryHandler()
  {
    return primaryHandler;
  }

  public void SetPrimaryHandler(ProgressReporter value)
  {
    primaryHandler = value;
  }
  public DiskRecord GetSecondaryHandler()
  {
    return secondaryHandler;
  }

  public void SetSecondaryHandler(DiskRecord value)
  {
    secondaryHandler = value;
  }

  public ThrottleGate GetFallbackHandler()
  {
    return fallbackHandler;
  }

  public void SetFallbackHandler(ThrottleGate value)
  {
    fallbackHandler = value;
  }
}
