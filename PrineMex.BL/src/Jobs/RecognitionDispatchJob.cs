/*
 * Every 30 seconds, after waiting once for the first run, sends queued recognition data through
 * the dispatcher when this server has asset recognition enabled. Dispatch errors are logged and
 * not rethrown, so the job keeps its schedule. Start and finish lines bracket each attempt.
 */
using System;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public class RecognitionDispatchJob : JobDefinition
    {
        private readonly IRecognitionDataDispatcher _dispatcher;
        private readonly IFirstRunHelper firstRunHelper;
        private readonly IScanConfig scanConfig;

        public RecognitionDispatchJob(IRecognitionDataDispatcher dispatcher, IFirstRunHelper firstRunHelper, IScanConfig scanConfig) : base(TimeSpan.FromSeconds(30))
        {
            this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
            _dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
            this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
        }

        /// <summary>
        /// Set only after the first wait succeeds, so only the first run blocks.
        /// </summary>
        private bool isFirstRunExecuted;

        /// <summary>
        /// Once the first run is over, sends the recognition queue when this server has recognition on.
        /// </summary>
        public override void Execute(JobExecutionResultEventArgs e)
        {
            if (!isFirstRunExecuted)
            {
                // Task.Wait wraps any failure in an AggregateException; the flag then stays false.
                firstRunHelper.WaitForFirstRun().Wait();
                isFirstRunExecuted = true;
            }

            // Read on every run, so a change to the server setting takes effect on the next
            // interval; disabled runs log nothing.
            if (!scanConfig.TsysAsServersCache.ThisServer.EnableAssetRecognition)
                return;

            LogDispatchStep("Starting");
            try
            {
                _dispatcher.DispatchUsingPeek().GetAwaiter().GetResult();
            }
            catch (Exception exception)
            {
                Logger.LogSection(LogSection.RecognitionFunctionality, LogLevel.Error, exception, "Unhandled exception whilst executing RecognitionDispatchJob", LoggingType.NoDuplicates);
            }
            // Placed after the catch, so "Finished" is logged whether dispatch succeeded or
            // failed.
            LogDispatchStep("Finished");
        }

        private static void LogDispatchStep(string step)
        {
            Logger.LogSection(LogSection.RecognitionFunctionality, LogLevel.Info, step + " recognition dispatch", LoggingType.NoDuplicates);
        }
    }
}
