namespace PrineMex.IBL.Helper
{
    /// <summary>
    /// Resource checks run before work that needs memory or disk.
    /// </summary>
    public interface ISystemInfoHelper
    {
        /// <summary>
        /// Checks if the system has enough memory available to perform an upgrade.
        /// </summary>
        /// <param name="logCallback">An Action to perform when the system does not have enough memory. e.g. Writing to Logs.</param>
        /// <returns>True if enough memory is available, false otherwise.</returns>
        bool IsEnoughMemoryAvailable(Action<string> logCallback);

        /// <summary>
        /// sizeNeededInMb is in megabytes, for example 500 means 500 MB must be free in directory.
        /// </summary>
        bool IsEnoughDiskSpaceAvailable(string directory, int sizeNeededInMb);
    }
}
