/*
 * Dispatches recognition data while the system is in first-run mode, every 10 seconds by default
 * or at the NewInstallDispatcherInterval setting in seconds. It waits once for the first run to
 * finish. On the first run that finds first-run mode off, it reports Finished instead of
 * dispatching. Dispatch errors are logged and not rethrown.
 */
using System;
using System.Configuration;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class RecognitionNewInstallDispatchJob : JobDefinition
    {
        private readonly IRecognitionDataDispatcher _dispatcher;
        private readonly IFirstRunHelper firstRunHelper;
        private bool isFirstRunExecuted;

        public RecognitionNewInstallDispatchJob(IRecognitionDataDispatcher dispatcher, IFirstRunHelper firstRunHelper) : base(TimeSpan.FromSeconds(10))
        {
            var intervalString = ConfigurationManager.AppSettings["NewInstallDispatcherInterval"];
            // A missing or non-integer setting keeps the ten-second base interval; any parsed
            // integer is used as it stands, so "5" gives five seconds.
            if (intervalString != null && int.TryParse(intervalString, out var interval))
            {
                Interval = TimeSpan.FromSeconds(interval);
            }

            TriggerOnStartup = true;
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            _dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!isFirstRunExecuted)
            {
                firstRunHelper.WaitForFirstRun().Wait();
                isFirstRunExecuted = true;
            }

            if (!firstRunHelper.IsSystemInFirstRunMode())
            {
                // This is the only path that sets a return status; every run that dispatches
                // leaves it untouched.
                e.ReturnStatus = JobReturnStatus.Finished;
                return;
            }
            try
            {
                _dispatcher.DispatchUsingPeek().GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.RecognitionFunctionality, LogLevel.Error, exception, "Unhandled exception whilst executing NewInstallDispatchJob", LoggingType.NoDuplicates);
            }
        }
    }
}
