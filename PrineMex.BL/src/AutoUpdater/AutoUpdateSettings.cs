/*
 * Holds fixed cycle lengths for the auto-update jobs, plus two values read from configuration
 * once, when the class is first used. Those two are a range-checked maximum attempt count and the
 * environment to update against.
 */
using PrineMex.Domain.Enums;
using System;

namespace PrineMex.BL.AutoUpdater
{
    public static class AutoUpdateSettings
    {
        public static double AutoUpdateCheckPendingUpdateCycleInMinutes { get; } = 1;
        public static double AutoUpdateCheckServiceUpdateCycleInHours { get; } = 10;
        public static double AutoUpdateRequisitesJobCycleInHours { get; } = 1;
        public static double AutoUpdateCheckForUserTriggeredUpdatesJobCycleInSeconds { get; } = 15;
        /// <summary>
        /// 60 * 24 minutes makes this cycle one day.
        /// </summary>
        public static double AutoUpdatePhoneHomeJobCycleInMinutes { get; } = 60 * 24;
        /// <summary>
        /// A configured 0 or 11 falls outside the accepted range and yields 5.
        /// </summary>
        public static double AutoUpdateMaxAttempts { get; } = AutoUpdateMaxAttemptsValidator(AutoUpdateMaxAttemptsConfiguration.Instance.MaxAttempts);
        /// <summary>
        /// A missing setting falls back to Production. Otherwise the name is matched ignoring case,
        /// and a name matching no enum member makes Enum.Parse throw.
        /// </summary>
        public static ConfigurationEnvironment AutoUpdateEnvironment { get; } = AutoupdaterEnvironmentConfiguration.Instance.Environment is null ? ConfigurationEnvironment.Production : (ConfigurationEnvironment)Enum.Parse(typeof(ConfigurationEnvironment), AutoupdaterEnvironmentConfiguration.Instance.Environment, true);

        private static int AutoUpdateMaxAttemptsValidator(int maxAttemptFromConfig)
        {
            const int defaultMaxAttempts = 5;
            const int minimumMaxAttempts = 1;
            const int maximumMaxAttempts = 10;

            // Both bounds are inclusive, so a configured 1 or 10 is kept as is.
            if (maxAttemptFromConfig >= minimumMaxAttempts && maxAttemptFromConfig <= maximumMaxAttempts)
            {
                return maxAttemptFromConfig;
            }

            return defaultMaxAttempts;
        }
    }
}
