namespace PrineMex.IBL.Helper
{
    /// <summary>
    /// First-run detection and waiting. Callers should not expect an exception when the wait gives
    /// up.
    /// </summary>
    public interface IFirstRunHelper
    {
        /// <summary>
        /// Waits in 30 second intervals until the first run mode is deactivated. Does not throw an error on timeout.
        /// </summary>
        Task WaitForFirstRun();

        /// <summary>
        /// Checks if the system has computerstatistics. This is an indicator for determining if the system is running in first run mode or not.
        /// </summary>
        /// <returns>True if not set in config, false otherwise.</returns>
        bool IsSystemInFirstRunMode();

        /// <summary>
        /// Retrieves first_seen from the ralvorix system database.
        /// </summary>
        /// <returns>Maybe a value.</returns>
        DateTime? GetFirstFirstSeen();
    }
}
