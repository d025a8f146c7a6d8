namespace PrineMex.Logging
{
    /// <summary>
    /// Something a log entry can be about (a scanned asset, say): its description is put in front of
    /// the message.
    /// </summary>
    public interface IHasLoggingDescription
    {
        string LoggingDescription { get; }
    }
}
