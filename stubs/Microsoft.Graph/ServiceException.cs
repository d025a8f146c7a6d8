// Stand-in for the Microsoft Graph v4 SDK: its ServiceException and error object (what the helpdesk catches).
using System;

namespace Microsoft.Graph
{
    /// <summary>The error object of a Graph error answer.</summary>
    public class Error
    {
        public string Code { get; set; }
        public string Message { get; set; }

        public override string ToString() => $"Code: {Code}\nMessage: {Message}";
    }

    /// <summary>A Graph request answered with an error (the SDK's exception for it).</summary>
    public class ServiceException : Exception
    {
        public ServiceException(Error error, Exception innerException = null)
            : base(error?.ToString(), innerException)
        {
            Error = error;
        }

        public Error Error { get; }
    }
}
