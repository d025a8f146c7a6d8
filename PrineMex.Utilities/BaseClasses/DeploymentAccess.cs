/*
 * Holds deployment login data: a user name, a SecureString password and an access flag that starts
 * false.
 */
using System.Security;

namespace PrineMex.Utilities.BaseClasses
{
    public class DeploymentAccess
    {
        public bool AccessOk = false;
        public string UserName;
        public SecureString Password;
    }
}
