/*
 * Polls the scan progress queue every second, starting as soon as the job starts, with the thread
 * culture set to invariant for each run. When ProcessScanQueue reports ignore through its out
 * parameter, the job thread sleeps for four seconds.
 */
using System.Globalization;
using System.Threading;
using PrineMex.IBL;
using PrineMex.Utilities.Jobs;
using PrineMex.Utilities.Threading;

namespace PrineMex.BL.Jobs;

public class ScanProgressJob : JobDefinition
{
    #region Fields

    private readonly IScanProgress _scanProgress;

    #endregion

    #region Constructors

    public ScanProgressJob(IScanProgress scanProgress)
        : base(TimeSpan.FromSeconds(1))
    {
        _scanProgress = scanProgress ?? throw new ArgumentNullException(nameof(scanProgress));
        TriggerOnStartup = true;
    }

    #endregion

    #region Methods

    public override void Execute(JobExecutionResultEventArgs args)
    {
        Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        // ReSharper disable once UnusedVariable
        var threadExceptionHandler = new ThreadExceptionHandler();

        _scanProgress.ProcessScanQueue(out bool ignore);
        
        // The sleep blocks inside Execute, so the next one-second tick is delayed too.
        if (ignore) Thread.Sleep(4000);
    }

    #endregion

}
