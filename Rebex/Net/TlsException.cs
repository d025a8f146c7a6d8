namespace Rebex.Net
{
    using System;
    using System.Globalization;
    using System.Runtime.Serialization;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The exception that is thrown when there is a problem with the received TLS data/alerts.
    /// </summary>
    [Serializable]
    [ComVisible(false)]
    public class TlsException : NetworkSessionException
    {
        const string AlertExceptionField = "TlsAlert";
        const string ErrorOriginField = "TlsIsRemote";
        const string ErrorFatalField = "TlsIsFatal";
        const string RawDataExceptionField = "TlsData";

        /// <summary>
        /// Initializes a new instance of the <see cref="TlsException"/> class from serialized data.
        /// </summary>
        /// <param name="info">
        /// The <b>SerializationInfo</b> that holds the serialized object data.
        /// </param>
        /// <param name="context">
        /// The <b>StreamingContext</b> that contains contextual information about the source or destination.
        /// </param>
        public TlsException(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// The message always describes a local error, whatever the level.
        /// </summary>
        internal TlsException(AlertLevel aLevel, AlertDescription aDescription)
            : this(aLevel, aDescription, ConstructMessage(aDescription), null)
        {
        }

        internal TlsException(AlertDescription aDescription, Exception inner)
            : this(AlertLevel.Fatal, aDescription, ConstructMessage(aDescription), inner)
        {
        }

        internal TlsException(AlertDescription aDescription)
            : this(AlertLevel.Fatal, aDescription, ConstructMessage(aDescription), null)
        {
        }

        internal TlsException(AlertDescription aDescription, string aMessage)
            : this(AlertLevel.Fatal, aDescription, aMessage, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TlsException"/> class with a specified error message.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        public TlsException(string message)
            : this(message, null)
        {
        }

        internal TlsException(bool isRemote, string message)
            : this(message, null)
        {
            // This runs after the chained constructor has set IsRemote to false, so it overrides
            // that value and the Status derived from it.
            this.IsRemote = isRemote;
        }

        internal TlsException(AlertLevel level, AlertDescription description, string message, Exception inner)
            : base(message, inner)
        {
            this.Alert = new Alert(level, description);
            // Setting the origin after the alert fixes Status at OperationFailure for every
            // alert-based constructor.
            this.IsRemote = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TlsException"/> class with a specified error message and a reference to the inner exception that is the cause of this exception.
        ///
        /// If inner is <b>not null</b>, the current exception is raised in a <see langword="catch"/> block that handles the inner exception.
        /// </summary>
        /// <param name="inner">The exception that is the cause of the current exception.</param>
        public TlsException(string message, Exception inner)
            : base(message, inner)
        {
            // Only a wrapped TlsException passes on alert, origin and raw data; any other inner
            // exception leaves the alert empty and the origin local.
            var tex = inner as TlsException;
            if (tex == null)
            {
                this.Alert = null;
                this.IsRemote = false;
                return;
            }
            this.Alert = tex.Alert;
            this.IsRemote = tex.IsRemote;
            // Raw data is copied only when present, so a missing entry never adds a null key.
            object data = tex.Data[RawDataExceptionField];
            if (data != null)
                Data[RawDataExceptionField] = data;
        }

        internal Alert Alert
        {
            // Alert and origin live in the Data dictionary rather than in fields, so they travel
            // with it; the serialization constructor restores nothing else for them.
            get { return Data[AlertExceptionField] as Alert; }
            set
            {
                if (value != null)
                {
                    Data[AlertExceptionField] = value;
                    // The fatal flag is stored beside the alert so that it can be read from Data
                    // without the Alert type.
                    Data[ErrorFatalField] = value.IsFatal;
                    // ProtocolCode gets the numeric alert value and ProtocolMessage gets its name.
                    // For example, a description of 40 gives the code "40" and the name
                    // "HandshakeFailure".
                    this.ProtocolCode = value.Description.ToString(CultureInfo.InvariantCulture);
                    this.ProtocolMessage = TlsException.ErrorTypeToCode((AlertDescription)value.Description);
                }
                else
                {
                    // A null alert clears the protocol code and message but leaves any earlier
                    // Data entries in place.
                    this.ProtocolCode = null;
                    this.ProtocolMessage = null;
                }
            }
        }

        internal bool IsRemote
        {
            get
            {
                var val = Data[ErrorOriginField];
                // A missing or non-boolean entry reads as false, which means local.
                return val is bool && (bool)val;
            }
            set
            {
                this.Data[ErrorOriginField] = value;
                // Setting the origin always overwrites Status: remote gives ProtocolError and
                // local gives OperationFailure. A later SetStatus call is needed to keep a
                // different status.
                if (value)
                    this.Status = NetworkSessionExceptionStatus.ProtocolError;
                else
                    this.Status = NetworkSessionExceptionStatus.OperationFailure;
            }
        }

        static string ErrorTypeToCode(AlertDescription aDescription)
        {
            switch (aDescription)
            {
                case AlertDescription.CloseNotify: return "CloseNotify";
                case AlertDescription.UnexpectedMessage: return "UnexpectedMessage";
                case AlertDescription.BadRecordMac: return "BadRecordMac";
                case AlertDescription.DecryptionFailed: return "DecryptionFailed";
                case AlertDescription.RecordOverflow: return "RecordOverflow";
                case AlertDescription.DecompressionFailure: return "DecompressionFailure";
                case AlertDescription.HandshakeFailure: return "HandshakeFailure";
                case AlertDescription.NoCertificate: return "NoCertificate";
                case AlertDescription.BadCertificate: return "BadCertificate";
                case AlertDescription.UnsupportedCertificate: return "UnsupportedCertificate";
                case AlertDescription.CertificateRevoked: return "CertificateRevoked";
                case AlertDescription.CertificateExpired: return "CertificateExpired";
                case AlertDescription.CertificateUnknown: return "CertificateUnknown";
                case AlertDescription.IllegalParameter: return "IllegalParameter";
                case AlertDescription.UnknownCa: return "UnknownCa";
                case AlertDescription.AccessDenied: return "AccessDenied";
                case AlertDescription.DecodeError: return "DecodeError";
                case AlertDescription.DecryptError: return "DecryptError";
                case AlertDescription.ExportRestriction: return "ExportRestriction";
                case AlertDescription.ProtocolVersion: return "ProtocolVersion";
                case AlertDescription.InsufficientSecurity: return "InsufficientSecurity";
                case AlertDescription.InternalError: return "InternalError";
                case AlertDescription.UserCanceled: return "UserCanceled";
                case AlertDescription.NoRenegotiation: return "NoRenegotiation";
                // Any description not listed here, including values outside the enum, maps to
                // "UnknownError".
                default: return "UnknownError";
            }
        }

        /// <summary>
        /// The text always says "Fatal", even when the alert level given to a constructor is not
        /// fatal.
        /// </summary>
        internal static string ConstructMessage(AlertDescription aDescription, bool isRemote)
        {
            if (isRemote)
                return string.Format("Fatal error '{0}' has been reported by the remote connection end.", TlsException.ErrorTypeToCode(aDescription));
            else
                return string.Format("Fatal error '{0}' has been encountered on the local connection end.", TlsException.ErrorTypeToCode(aDescription));
        }

        static string ConstructMessage(AlertDescription aDescription)
        {
            return ConstructMessage(aDescription, false);
        }

        internal void SetStatus(NetworkSessionExceptionStatus aStatus)
        {
            this.Status = aStatus;
        }
    }
}
