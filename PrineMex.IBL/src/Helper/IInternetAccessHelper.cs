using PrineMex.Logging;
using PrineMex.Utilities;

namespace PrineMex.IBL.Helper
{
    /// <summary>
    /// Connectivity and TLS checks. Errors are logged under the caller's section, level and prefix
    /// rather than thrown.
    /// </summary>
    public interface IInternetAccessHelper
    {
        /// <summary>
        /// Checks if Ralvorix has internet access.
        /// Will try to connect to a list and returns true is one of the connection attempts is succesful
        /// </summary>
        /// <param name="urlsToTest">Array of URLs to connect to and to test for Ralvorix internet access</param>
        /// <param name="logSection">Log section to use when writing error messages</param>
        /// <param name="logLevel">LogLevel to use when writing error messages</param>
        /// <param name="messagePrefix">Message prefix to use when writing error messages</param>
        /// <param name="callingClass">Calling class to use when writing debug messages</param>
        /// <returns>True if Lanwsweeper has internet access and false if there is no internet access</returns>
        bool ServiceHasInternetAccess(string[] urlsToTest, LogSection logSection, LogLevel logLevel,
            string messagePrefix, string callingClass);

        /// <summary>
        /// Checks if Ralvorix has internet access and returns a list of failed connections.
        /// SHOULD ONLY BE USED FOR TESTING PURPOSES
        /// </summary>
        /// <param name="urlsToTest">Array of URLs to connect to and to test for Ralvorix internet access</param>
        /// <param name="logSection">Log section to use when writing error messages</param>
        /// <param name="logLevel">LogLevel to use when writing error messages</param>
        /// <param name="messagePrefix">Message prefix to use when writing error messages</param>
        /// <param name="callingClass">Calling class to use when writing debug messages</param>
        /// <returns>Key value pair where the key is a boolean and the value is a list of failed connections</returns>
        KeyValuePair<bool, List<string>>
            ServiceHasInternetAccessWithUnreachableUrls(string[] urlsToTest, LogSection logSection, LogLevel logLevel,
                string messagePrefix, string callingClass = null);

        /// <summary>
        /// Checks if Tls1.2 is configured or not
        /// </summary>
        /// <param name="registryManager">Registry manager to use when reading registry keys</param>
        /// <param name="logSection">Log section to use when writing error messages</param>
        /// <param name="logLevel">LogLevel to use when writing error messages</param>
        /// <returns>True if tls1.2 is configured, false otherwise</returns>
        bool ServiceHasTls1Dot2Available(IRegistryManager registryManager, LogSection logSection, LogLevel logLevel);
    }
}
