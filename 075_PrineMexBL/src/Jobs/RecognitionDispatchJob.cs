using System;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    /// <summary>
    /// Holds the dispatcher, first-run helper and scan configuration, each required non-null, and
    /// runs on a 30 second interval.
    /// </summary>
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

        private static void LogDispatchStep(string step)
        {
            // The step text comes first, for example "Starting" gives "Starting recognition
            // dispatch".
            Logger.LogSection(LogSection.RecognitionFunctionality, LogLevel.Info, step + " recognition dispatch", LoggingType.NoDuplicates);
        }
    }
}
