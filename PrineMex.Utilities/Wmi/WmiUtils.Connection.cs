using System.Management;

namespace PrineMex.Utilities.Wmi
{
    public static partial class WmiUtils
    {
        /// <summary>
        /// Lets go of a scope's connection to the remote machine, as the deployers do once done with it: the options
        /// lose the remote user, so the connection is not reused under its credentials.
        /// </summary>
        public static void CloseScopeConnection(ManagementScope scope)
        {
            if (scope != null && scope.IsConnected)
                scope.Options.Username = ".";
        }
    }
}
