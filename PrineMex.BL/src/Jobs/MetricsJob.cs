/*
 * Runs privacy metrics on the one server whose name matches the privacy manager's server name,
 * with a state machine following first-run progress. Each execution runs metrics unless it is
 * waiting for first-run mode to end, then tries the state transitions. It then sets the job
 * interval from the polling table for the new state. In the first-hours state metrics run with the
 * MetricsTimer force option; in every other state they run with Disable.
 */
using PrineMex.IBL.Helper;
using PrineMex.IBL.Privacy;
using PrineMex.Utilities;
using PrineMex.Utilities.FSM;
using PrineMex.Utilities.Jobs;
using System;
using System.Collections.Generic;
using PrineMex.IBL;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Enums;

namespace PrineMex.BL.Jobs
{
    public class MetricsJob : JobDefinition
    {
        private readonly IFirstRunHelper _firstRunHelper;
        private readonly IPrivacyManager _privacyManager;
        private readonly IScanConfig _scanConfig;
        private readonly IDateTimeService _dateTimeService;
        private readonly ConditionalFSM<MetricsJobState> _stateMachine = new ConditionalFSM<MetricsJobState>();
        /// <summary>
        /// Minutes between runs per state: 1, 5, 60 and 720 (12 hours). Every reachable state needs
        /// an entry, or UpdateInterval throws KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<MetricsJobState, int> PollingIntervals = new Dictionary<MetricsJobState, int>
        {
            {MetricsJobState.FirstJobRun, 1},
            {MetricsJobState.PollingForFirstRunEnd, 5},
            {MetricsJobState.FirstHoursUsage, 60},
            {MetricsJobState.NormalUsage, 720}
        };

        public MetricsJob(IPrivacyManager privacyManager, IScanConfig scanConfiguration, IFirstRunHelper firstRunHelper, IDateTimeService dateTimeService) :
            base(TimeSpan.FromMinutes(5))
        {
            TriggerOnStartup = true;
            _firstRunHelper = firstRunHelper ?? throw new ArgumentNullException("firstRunHelper");
            _privacyManager = privacyManager ?? throw new ArgumentNullException("privacyManager");
            _scanConfig = scanConfiguration ?? throw new ArgumentNullException("scanConfiguration");
            _dateTimeService = dateTimeService ?? throw new ArgumentNullException("dateTimeService");

            // FirstJobRun moves to PollingForFirstRunEnd while in first-run mode. Outside that
            // mode it moves to FirstHoursUsage before the 2-hour expiry, or straight to
            // NormalUsage after it. PollingForFirstRunEnd moves to FirstHoursUsage when first-run
            // mode ends, and FirstHoursUsage moves to NormalUsage once expired.
            _stateMachine
                .AddConditionalTransition(MetricsJobState.FirstJobRun, IsFirstRunMode,
                    MetricsJobState.PollingForFirstRunEnd)
                .AddConditionalTransition(MetricsJobState.FirstJobRun,
                    () => NotFirstRunModeAndFirstJobRunNotExpired(), MetricsJobState.FirstHoursUsage)
                .AddConditionalTransition(MetricsJobState.PollingForFirstRunEnd,
                    FirstRunModeEnded, MetricsJobState.FirstHoursUsage)
                .AddConditionalTransition(MetricsJobState.FirstHoursUsage,
                    FirstJobRunHasExpired, MetricsJobState.NormalUsage)
                .AddConditionalTransition(MetricsJobState.FirstJobRun,
                    NotFirstRunModeAndFirstJobRunHasExpired, MetricsJobState.NormalUsage)
                .AddStartState(MetricsJobState.FirstJobRun);
        }

        public override void Execute(JobExecutionResultEventArgs e)
        {
            // Other servers return here, so their state and interval never change.
            if (!string.Equals(_scanConfig.ThisServer, _privacyManager.ServerName(), StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }

            // Metrics run before transitions, so the first execution in FirstJobRun runs with
            // Disable, even if it then moves to FirstHoursUsage.
            if (_stateMachine.CurrentState != MetricsJobState.PollingForFirstRunEnd) RunMetrics();

            _stateMachine.TryApplyTransitions();

            UpdateInterval(e);
        }

        private void RunMetrics()
        {
            var forceMetrics = _stateMachine.CurrentState == MetricsJobState.FirstHoursUsage ? ForceMetrics.MetricsTimer : ForceMetrics.Disable;
            _privacyManager.RunMetricsAsync(forceMetrics, null).GetAwaiter().GetResult();
        }

        private bool FirstJobRunHasExpired()
        {
            var firstFirstSeen = _firstRunHelper.GetFirstFirstSeen();

            // Expired once the database time is at least 2 hours past the first first-seen time; a
            // null time never expires. With first seen at 08:00, 09:59 gives 07:59 < 08:00, so not
            // expired. At 10:00 it gives 08:00, which is not < 08:00, so expired.
            if (firstFirstSeen == null || _dateTimeService.GetDatabaseDateTime().AddHours(-2.0) < firstFirstSeen)
                return false;

            return true;
        }

        private void UpdateInterval(JobExecutionResultEventArgs e)
        {
            // Read after the transitions, so a move into NormalUsage sets the 720-minute interval
            // on the same execution.
            var timeSpan = TimeSpan.FromMinutes(PollingIntervals[_stateMachine.CurrentState]);
            if (Interval == timeSpan)
                return;

            // DefinitionModified is reported only when the interval actually changes.
            e.ReturnStatus = JobReturnStatus.DefinitionModified;
            Interval = timeSpan;
        }

        private bool IsFirstRunMode() => _firstRunHelper.IsSystemInFirstRunMode();

        private bool NotFirstRunModeAndFirstJobRunNotExpired() => !_firstRunHelper.IsSystemInFirstRunMode() && !FirstJobRunHasExpired();

        private bool FirstRunModeEnded() => !IsFirstRunMode();

        private bool NotFirstRunModeAndFirstJobRunHasExpired() => !_firstRunHelper.IsSystemInFirstRunMode() && FirstJobRunHasExpired();
    }
}
