using System;
using System.Net;

namespace GarraLia.RemotingSharedLib.Business.Exceptions
{
    /// <summary>
    /// A failure reported by the VMware host or its disk library, with the library's error code or the network status when it gave one.
    /// </summary>
    [Serializable]
    public class VMWareException : Exception
    {
        public int ErrorCode { get; }

        public VMWareException(string message) : base(message)
        {
        }

        public VMWareException(string message, int errorCode) : base(message)
        {
            ErrorCode = errorCode;
        }

        // A failure to reach the host, with the network status.
        public VMWareException(string message, WebExceptionStatus status) : base(message)
        {
            Status = status;
        }

        public WebExceptionStatus? Status { get; }
    }
}
