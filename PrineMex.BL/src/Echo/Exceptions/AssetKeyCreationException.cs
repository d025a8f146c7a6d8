/*
 * Serializable exception type with the three usual constructors: none, message only, and message
 * plus inner exception.
 */
using System;

namespace PrineMex.BL.Echo.Exceptions
{
    [Serializable]
    public class AssetKeyCreationException : Exception
    {
        public AssetKeyCreationException() : base()
        {
        }

        public AssetKeyCreationException(string message) : base(message)
        {
        }

        public AssetKeyCreationException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
