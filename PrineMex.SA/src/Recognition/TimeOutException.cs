using System;

namespace PrineMex.SA.Recognition;

public class TimeOutException : Exception
{
    /// <summary>
    /// The url is concatenated as given; a null url leaves an empty gap in the message.
    /// </summary>
    public TimeOutException(string url)
        : base("Time out when communicating with " + url + ". The catalog's most recent version will be applied.")
    {
    }

    /// <summary>
    /// With the failure that ended the last try; a message, when given, is put after the url's.
    /// </summary>
    public TimeOutException(string url, Exception innerException, string message)
        : base("Time out when communicating with " + url + "." + (string.IsNullOrEmpty(message) ? string.Empty : " " + message), innerException)
    {
    }
}
