using System.Data;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;

namespace PrineMex.IBL.Privacy
{
    /// <summary>
    /// Server identity, metrics consent and metric sending.
    /// </summary>
    public interface IPrivacyManager
    {

        #region Code

        /// <summary>
        /// Returns the server name.
        /// </summary>
        /// <returns>The computer name of the server.</returns>
        string ServerName();

        #endregion

        #region CareAboutMetrics

        /// <summary>
        /// Runs when the core is running to run metrics.
        /// </summary>
        /// <param name="forceSendMetrics">Force send metrics to endpoint.</param>
        /// <param name="cloudPrerequisitesCheckDiff">Results of the license prerequisites check</param>
        /// <param name="licenseFailureMessage">A failure message coming from the license check if one is available.</param>
        Task<bool> RunMetricsAsync(ForceMetrics forceSendMetrics, CloudPrerequisitesCheckDiff? cloudPrerequisitesCheckDiff = null, string? licenseFailureMessage = null);

        #endregion

        #region CareAboutStorage

        /// <summary>
        /// Obsolete.
        /// </summary>
        Task RunNotificationsAsync();

        /// <summary>
        /// For new installs add is_web_server_type_captured to ralvorix system database table.
        /// </summary>
        /// <param name="isNewInstall">True if sql server was installed in the installation step.</param>
        /// <param name="connection">The sql connection</param>
        void FixWebServerTypeForSmartInstall(bool isNewInstall, IDbConnection connection);

        /// <summary>
        /// Checks if the initial question that allows sending metrics has been answered.
        /// </summary>
        /// <param name="connection">The sql connection.</param>
        /// <returns>True if allowed, false if not.</returns>
        bool AllowsMetrics(IDbConnection connection);

        #endregion
    }
}
