namespace PrineMex.Utilities.Logging
{
    public interface ILogger
    {
        void Log(LogLevel level, string message, Exception e = null);
    }
}
