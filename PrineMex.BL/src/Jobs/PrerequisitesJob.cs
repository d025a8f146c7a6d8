/*
 * Base class for jobs that run one prerequisites check per interval, 60 seconds by default.
 * Execute loads this server's check record through a context manager and stops if there is no
 * record or the record reports finished. Otherwise it calls the subclass's PerformCheck, saves the
 * record with AddOrUpdateAsync on the same context and stores the UTC time. Subclasses call
 * LogResult and LogAction to write lines prefixed with the check name into the configured log
 * section.
 */
using System;
using System.Threading.Tasks;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs
{
    public abstract class PrerequisitesJob<T> : JobDefinition where T : class, IPrerequisitesCheck
    {
        private readonly LogSection _logSection;
        private readonly IDbContextFactory _dbContextFactory;
        private readonly ICanRetrievePrerequisitesCheck<T> _canRetrievePrerequisitesChecks;
        protected readonly IScanConfig _scanConfig;
        protected readonly IDateTimeService _dateTimeService;
        private readonly string _nameOfCheck;

        /// <summary>
        /// Starts at DateTime.MinValue and changes only after a check has run and been saved, so a
        /// run that returns early or throws leaves it unchanged.
        /// </summary>
        protected DateTime _lastExecutionTime;

        /// <summary>
        /// Implementations set result fields on the passed record; Execute saves the record
        /// afterwards, so they need not save it themselves.
        /// </summary>
        protected abstract Task PerformCheck(T check);

        protected PrerequisitesJob(
            IDbContextFactory dbContextFactory,
            ICanRetrievePrerequisitesCheck<T> canRetrievePrerequisitesChecks,
            IScanConfig scanConfig,
            IDateTimeService dateTimeService,
            LogSection section,
            string nameOfCheck,
            int intervalInSeconds = 60) : base(TimeSpan.FromSeconds(intervalInSeconds))
        {
            _dbContextFactory = dbContextFactory ?? throw new ArgumentNullException(nameof(dbContextFactory));
            _canRetrievePrerequisitesChecks = canRetrievePrerequisitesChecks ?? throw new ArgumentNullException(nameof(canRetrievePrerequisitesChecks));
            _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
            _logSection = section;
            _nameOfCheck = nameOfCheck;
            _lastExecutionTime = DateTime.MinValue;
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // A using declaration keeps the context alive until Execute ends, so retrieval and
            // save share it.
            using var contextManager = new ContextManager(_dbContextFactory);
            
            var prerequisitesCheck = _canRetrievePrerequisitesChecks.RetrievePrerequisites(_scanConfig.ThisServer, contextManager.Context).GetAwaiter().GetResult();
            if (prerequisitesCheck == null || prerequisitesCheck.IsFinished())
            {
                return;
            }
            PerformCheck(prerequisitesCheck).GetAwaiter().GetResult();
            _canRetrievePrerequisitesChecks.AddOrUpdateAsync(prerequisitesCheck, contextManager.Context).GetAwaiter().GetResult();
            _lastExecutionTime = _dateTimeService.GetUtcDateTime();
        }

        protected void LogResult(string checkName, PrerequisiteResultStatus resultStatus)
        {
            // For example, with check name "Recognition", checkName "internet" and status Ok, this
            // logs "Recognition check internet result: Ok".
            Logger.LogSection(_logSection, LogLevel.Info, $"{_nameOfCheck} check {checkName} result: {resultStatus}", LoggingType.NoDuplicates);
        }

        protected void LogAction(string checkName, string action, Exception ex = null)
        {
            Logger.LogSection(_logSection, LogLevel.Info, ex, $"{_nameOfCheck} check {checkName}: {action}", LoggingType.NoDuplicates);
        }
    }
}
