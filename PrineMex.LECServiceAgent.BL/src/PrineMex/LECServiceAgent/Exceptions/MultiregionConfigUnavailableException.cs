/*
 * Declares a serializable exception type whose two constructors forward a message, and optionally
 * a wrapped cause, to Exception unchanged.
 */
using System;

namespace PrineMex.LECServiceAgent.Exceptions
{
    [Serializable]
    public class MultiregionConfigUnavailableException: Exception
    {
        public MultiregionConfigUnavailableException(string message) : base(message)
        {
        }

        public MultiregionConfigUnavailableException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
