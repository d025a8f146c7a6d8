using System;

namespace GarraLia.RemotingSharedLib
{
    /// <summary>
    /// A log that takes composite format strings ("{0}") with their arguments.
    /// </summary>
    public interface ILogService
    {
        void Info(string format, params object[] parameters);
        void Warn(string format, params object[] parameters);
        void Error(Exception ex, string format, params object[] parameters);
    }
}
