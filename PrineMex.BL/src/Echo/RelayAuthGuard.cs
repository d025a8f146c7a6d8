using Ralvorix.EF.Toolkit;
using PrineMex.Domain.Echo;
using PrineMex.IBL.Echo;
using PrineMex.IDL.Echo;
using PrineMex.ISA;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Jobs;
using System;

namespace PrineMex.BL.Echo
{
    /// <summary>
    /// Decides how to react when the Relay rejects this scan server's credentials, and whether
    /// the Relay may be called at all.
    /// </summary>
    public class RelayAuthGuard : IRelayAuthGuard
    {
        public const string RelayJobName = "RelayJob";

        /// <summary>The name the Relay gives to the timestamp-too-old rejection.</summary>
        public const string StaleTimestampReason = "StaleTimestamp";

        /// <summary>The customer-side message for the timestamp-too-old rejection.</summary>
        public const string ClockMessage = "Scan server clock differs more than 5 minutes from the Relay. Check the system time and timezone setting.";

        /// <summary>The customer-side message for the wrong-credentials rejection.</summary>
        public const string KeepsRejectingMessage = "The Relay keeps rejecting this scan server's credentials. Check that no other Ralvorix installation uses the same database or installation key.";

        /// <summary>
        /// A two-minute delay, exposed for callers that schedule the data job.
        /// </summary>
        public static readonly TimeSpan DataJobStartupDelay = TimeSpan.FromMinutes(2);

        private readonly object syncRoot = new object();
        private readonly IRelayEnrolmentState state;
        private readonly IRelayCredentialProvider credentialProvider;
        private readonly IJobRunner jobRunner;
        private readonly IEchoRelayConfigRepository repository;
        private readonly IDateTimeService dateTimeService;

        public RelayAuthGuard(IRelayEnrolmentState state, IRelayCredentialProvider credentialProvider, IJobRunner jobRunner, IEchoRelayConfigRepository repository, IDateTimeService dateTimeService)
        {
            this.state = state ?? throw new ArgumentNullException(nameof(state));
            this.credentialProvider = credentialProvider ?? throw new ArgumentNullException(nameof(credentialProvider));
            this.jobRunner = jobRunner ?? throw new ArgumentNullException(nameof(jobRunner));
            this.repository = repository ?? throw new ArgumentNullException(nameof(repository));
            this.dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        }

        public bool MayCallRelay()
        {
            // Until the first attempt has finished, the Relay is only called when a secret is stored.
            return state.FirstAttemptFinished || !string.IsNullOrEmpty(credentialProvider.GetCurrent()?.Secret);
        }

        public int EnrolmentCount => state.EnrolmentCount;

        public void HandleRejection(RelayAuthRejectedException rejection, int enrolmentCountBeforeCall, EchoRelayConfig config, IDbContext context)
        {
            if (rejection.Reason == StaleTimestampReason)
            {
                // Another enrollment cannot fix the clock.
                FreezeAndReport(ClockMessage, rejection.Reason, config, context);
                return;
            }
            // The count check and the trigger claim run under one lock, so two callers rejected at
            // the same time cannot both decide alone.
            lock (syncRoot)
            {
                // Another caller enrolled during this request, so the rejection may predate the
                // new secret; nothing is frozen and the next cycle retries.
                if (state.EnrolmentCount != enrolmentCountBeforeCall)
                {
                    Logger.LogSection(LogSection.EchoConfigurationManager, LogLevel.Info, $"Relay rejected this scan server ({rejection.Reason}) after another caller had just enrolled it. Retrying in the next cycle.", LoggingType.File);
                }
                else if (state.TryClaimTriggeredEnrolment(dateTimeService.GetUtcDateTime()))
                {
                    Logger.LogSection(LogSection.EchoConfigurationManager, LogLevel.Error, $"Relay rejected this scan server ({rejection.Reason}). Enrolling it again once.", LoggingType.File);
                    jobRunner.TriggerJob(RelayJobName);
                }
                else
                {
                    FreezeAndReport(KeepsRejectingMessage, rejection.Reason, config, context);
                }
            }
        }

        public void HandleSuccess(EchoRelayConfig config)
        {
            // With no active problem the config message is left alone.
            if (!state.AuthProblemActive)
            {
                return;
            }
            // The Relay answered and accepted this scan server again, so the pairing is back.
            // The last message the Relay sent replaces the frozen one.
            config.RelayErrorMessage = state.RememberedRelayMessage;
            state.ClearAuthProblem();
        }

        /// <summary>
        /// Records an authentication failure on the customer page and marks the pairing as broken.
        /// </summary>
        private void FreezeAndReport(string message, string reason, EchoRelayConfig config, IDbContext context)
        {
            // Marks the problem and saves the message right away, without waiting for the caller
            // to save.
            Logger.LogSection(LogSection.EchoConfigurationManager, LogLevel.Error, $"{message} ({reason}) Run Enroll inventory from Scan Server Settings once the Relay is serving this scan server again.", LoggingType.File);
            state.SetAuthProblem();
            config.RelayErrorMessage = message;
            repository.AddOrUpdate(config, context);
            context.SaveChanges();
        }
    }
}
