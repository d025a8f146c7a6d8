/*
 * Exception for IMAP failures that keeps an IMAP-specific status and, for server rejections, the
 * server's response, both stored in the inherited Data dictionary rather than in fields. Each
 * write of the IMAP status also sets the base NetworkSessionException status through a fixed
 * mapping, so callers that only know the base type still see a matching category. Constructors
 * either take a message, inner exception and status, build the message from a socket error, or
 * copy the code, text and response from a NO or BAD reply.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace Rebex.Net
{
    [Serializable]
    [ComVisible(false)]
    public class ImapException : NetworkSessionException
    {
        /// <summary>
        /// Data key under which the IMAP status is stored; the Status getter and setter both rely
        /// on it.
        /// </summary>
        private const string StatusPropertyName = "ImapStatus";

        /// <summary>
        /// Data key for the server response; it is written only when the exception is built from an
        /// ImapResponse.
        /// </summary>
        private const string ResponsePropertyName = "ImapResponse";

        /// <summary>
        /// Restores only what the base class restores; Status and Response come back with the Data
        /// dictionary, so no extra fields are read here.
        /// </summary>
        protected ImapException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public ImapException()
            : this("Unclassifiable IMAP error.", null, ImapExceptionStatus.UnclassifiableError)
        {
        }

        public ImapException(string message)
            : this(message, null, ImapExceptionStatus.UnclassifiableError)
        {
        }

        public ImapException(string message, ImapExceptionStatus status)
            : this(message, null, status)
        {
        }

        /// <summary>
        /// A NO or BAD completion of a command: the server's text, code and response.
        /// </summary>
        internal ImapException(ImapResponse response)
            : this(response.Description, null, ImapExceptionStatus.ProtocolError)
        {
            // Runs after the chained constructor has already set Status to ProtocolError, then
            // copies the response code, text and object onto the exception.
            UpdateServerInfo(response);
        }

        /// <summary>
        /// Wraps another ImapException, keeping it as the inner exception and copying its IMAP
        /// status and response.
        /// </summary>
        internal ImapException(ImapException ex)
            : base(ex.Message, ex)
        {
            Status = ex.Status;
            Response = ex.Response;
            // The Status setter has just mapped the IMAP status to a base status; this overwrites
            // that with the wrapped exception's exact base status, which may differ if it was set
            // another way.
            base.Status = ((NetworkSessionException)ex).Status;
        }

        public ImapException(string message, Exception innerException)
            : this(message, innerException, ImapExceptionStatus.UnclassifiableError)
        {
        }

        public ImapException(string message, Exception innerException, ImapExceptionStatus status)
            : base(message, innerException)
        {
            Status = status;
        }

        /// <summary>
        /// Message text comes from the socket error, which is also kept as the inner exception.
        /// </summary>
        internal ImapException(SocketException sx, ImapExceptionStatus status)
            : this(DnsHelper.FormatErrorMessage(sx), sx, status)
        {
        }

        public ImapExceptionStatus Status
        {
            get
            {
                // Missing key or a value of another type yields UnclassifiableError, so the getter
                // never throws.
                object data = Data[StatusPropertyName];
                if (data is ImapExceptionStatus)
                {
                    return (ImapExceptionStatus)data;
                }
                return ImapExceptionStatus.UnclassifiableError;
            }
            private set
            {
                Data[StatusPropertyName] = value;
                // Keeps the base status in step with every IMAP status change; skipping it would
                // leave the base status at its previous value.
                UpdateNetworkExceptionStatus();
            }
        }

        public ImapResponse Response
        {
            get
            {
                // Null unless the exception was created from a server response or copied from one
                // that had it.
                object data = Data[ResponsePropertyName];
                if (data is ImapResponse)
                {
                    return (ImapResponse)data;
                }
                return null;
            }
            private set
            {
                Data[ResponsePropertyName] = value;
            }
        }

        private void UpdateServerInfo(ImapResponse response)
        {
            // The response code is stored as its string form, the description as the protocol
            // message.
            ProtocolCode = response.Code.ToString();
            ProtocolMessage = response.Description;
            Response = response;
        }

        /// <summary>
        /// Maps IMAP statuses onto base statuses, several to one: Pending, LoginRequired and
        /// OperationFailure become OperationFailure, and ParsingError joins
        /// ServerProtocolViolation. Values not listed fall to UnclassifiableError.
        /// </summary>
        private void UpdateNetworkExceptionStatus()
        {
            switch (Status)
            {
                case ImapExceptionStatus.Pending:
                case ImapExceptionStatus.LoginRequired:
                case ImapExceptionStatus.OperationFailure:
                    base.Status = NetworkSessionExceptionStatus.OperationFailure;
                    break;
                case ImapExceptionStatus.ConnectFailure:
                    base.Status = NetworkSessionExceptionStatus.ConnectFailure;
                    break;
                case ImapExceptionStatus.ConnectionClosed:
                    base.Status = NetworkSessionExceptionStatus.ConnectionClosed;
                    break;
                case ImapExceptionStatus.SocketError:
                    base.Status = NetworkSessionExceptionStatus.SocketError;
                    break;
                case ImapExceptionStatus.NameResolutionFailure:
                case ImapExceptionStatus.ProxyNameResolutionFailure:
                    base.Status = NetworkSessionExceptionStatus.NameResolutionFailure;
                    break;
                case ImapExceptionStatus.ProtocolError:
                    base.Status = NetworkSessionExceptionStatus.ProtocolError;
                    break;
                case ImapExceptionStatus.OperationAborted:
                    base.Status = NetworkSessionExceptionStatus.OperationAborted;
                    break;
                case ImapExceptionStatus.UnclassifiableError:
                    base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
                    break;
                case ImapExceptionStatus.ServerProtocolViolation:
                case ImapExceptionStatus.ParsingError:
                    base.Status = NetworkSessionExceptionStatus.ServerProtocolViolation;
                    break;
                case ImapExceptionStatus.Timeout:
                    base.Status = NetworkSessionExceptionStatus.Timeout;
                    break;
                case ImapExceptionStatus.AsyncError:
                    base.Status = NetworkSessionExceptionStatus.AsyncError;
                    break;
                default:
                    base.Status = NetworkSessionExceptionStatus.UnclassifiableError;
                    break;
            }
        }
    }
}
