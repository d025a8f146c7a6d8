using System;

namespace GarraLia.RemotingSharedLib.Exceptions
{
    /// <summary>
    /// A configuration from the control station could not be applied.
    /// </summary>
    [Serializable]
    public class ControlStationUpdateException : Exception
    {
        public ControlStationUpdateException(string message) : base(message)
        {
        }

        public ControlStationUpdateException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
