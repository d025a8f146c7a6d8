/*
 * Declares an exception with one message-only constructor and no Serializable attribute.
 */
using System;

namespace PrineMex.LECServiceAgent.Exceptions
{
    public class SecurityTokenInvalidInstallationException : Exception
    {
        public SecurityTokenInvalidInstallationException(string message) : base(message)
        {
        }
    }
}
