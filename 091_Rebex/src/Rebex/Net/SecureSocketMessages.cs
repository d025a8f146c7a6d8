namespace Rebex.Net 
{
    using System;

    /// <summary>
    /// Holds message texts only, as compile-time constants that are embedded wherever they are
    /// used, so changed wording appears only after the using code is rebuilt. Entries with
    /// placeholders are String.Format patterns: supplying fewer arguments than the highest index
    /// needs throws FormatException.
    /// </summary>
    internal class SecureSocketMessages
    {
        public const String D = "Cannot change parameters that are being used for a socket at the moment.";

        /// <summary>
        /// {0} completes the method name after "End", so passing "Read" yields "EndRead was already
        /// called for this operation."
        /// </summary>
        public const String C = "End{0} was already called for this operation.";

        public const String O = "Only stream sockets are supported.";

        public const String A = "Non-blocking sockets are not supported.";

        public const String T = "Only TCP sockets are supported.";

        public const String J = "Unable to listen on a secured socket.";

        public const String R = "Socket is already secured.";

        public const String Q = "Socket has not been secured yet.";

        public const String U = "Certificate policy set to request client certificate, but no accepted certificate authorities were specified.";

        public const String L = "This session was already added into session cache.";

        public const String N = "An exception in secure communication has occurred.";

        public const String V = "TLS/SSL protocol version not specified or not allowed.";

        public const String Z = "Server is trying to use a version of TLS/SSL protocol that is not enabled at the client.";

        public const String I = "Server is trying to use a version of TLS/SSL protocol that is not supported by the client.";

        public const String B = "Server is trying to use a higher version of the TLS/SSL protocol that requested by the client.";

        public const String M = "Client is trying to use a version of TLS/SSL protocol that is not enabled at the server.";

        public const String DC = "Unsupported TLS/SSL protocol version.";

        public const String WC = "Unsupported cipher suite.";

        public const String YC = "Unsupported MAC algorithm.";

        public const String OC = "Unsupported algorithm.";

        public const String AC = "Unexpected algorithm.";

        public const String TC = "Unsupported entity.";

        public const String JC = "Unsupported key.";

        public const String RC = "Unexpected input.";

        public const String QC = "Secure renegotiation failure.";

        public const String KC = "Received Finished, but the preceding ChangeCipherSpec was missing.";

        public const String UC = "Received unknown handshake message.";

        /// <summary>
        /// {0} is the message name; "Finished" gives "Invalid Finished message."
        /// </summary>
        public const String GC = "Invalid {0} message.";

        public const String LC = "Message with invalid SessionID.";

        public const String NC = "Invalid Finished verify data.";

        public const String EC = "Client provided no supported cipher.";

        public const String SC = "All usable cipher suites have been disabled.";

        public const String VC = "Client only supports the deprecated SSL 2.0 protocol";

        public const String ZC = "Received unexpected {0}.";

        public const String HC = "Received unencrypted application data.";

        public const String PC = "Received unsupported and deprecated SSL 2.0 message.";

        public const String IC = "Connection was closed by the remote connection end.";

        public const String BC = "Socket was closed.";

        /// <summary>
        /// Same "End{0}" pattern as C: pass the method suffix only, or the text reads "EndEnd...".
        /// </summary>
        public const String FC = "Invalid argument for End{0} method.";

        public const String XC = "An exception occurred in certificate verifier.";

        public const String MC = "An exception occurred in certificate request handler.";

        public const String DW = "Server certificate was rejected by the verifier because it is bad (certificate is corrupt, contains signatures that do not verify correctly, etc.)";

        public const String CW = "Server certificate was rejected by the verifier because it is unsupported.";

        public const String WW = "Server certificate was rejected by the verifier because it is revoked.";

        public const String YW = "Server certificate was rejected by the verifier because it has expired.";

        public const String OW = "Server certificate was rejected by the verifier because of an unknown certificate authority.";

        /// <summary>
        /// Two arguments in this order: {0} is the certificate's common name, {1} the hostname;
        /// swapping them reverses the report.
        /// </summary>
        public const String AW = "Server certificate was rejected by the verifier because the certificate's common name '{0}' does not match the hostname '{1}'.";

        public const String TW = "Server certificate was rejected by the verifier because of other problem.";

        public const String JW = "Unable to perform revocation check of the server certificate.";

        public const String RW = "Server certificate signature uses a hash algorithm that is not supported on this platform.";

        /// <summary>
        /// QW and KW differ only in the peer named, so pick the one matching the side that sent the
        /// {0} message.
        /// </summary>
        public const String QW = "Received {0} from a client.";

        public const String KW = "Received {0} from a server.";

        public const String UW = "Received ServerHelloDone, but the certificate was not received from the server.";

        public const String GW = "Received unexpected Certificate while negotiating anonymous cipher.";

        public const String LW = "Received ServerHelloDone, but another handshake is already pending.";

        public const String NW = "Unable to verify ServerKeyExchange signature.";

        public const String EW = "ServerKeyExchange message was not sent by the server.";

        public const String SW = "Invalid key length for exportable cipher.";

        public const String VW = "Silent unprotect is not possible at the moment, because sending or receiving is in progress.";

        public const String ZW = "The operation was not completed within the specified time limit.";

        public const String HW = "Timeout is out of range of valid values.";

        public const String PW = "The chain is empty.";

        public const String IW = "The first certificate in the chain does not have an associated private key.";

        public const String BW = "The operation is not supported on the underlying socket type.";

        public const String FW = "Ephemeral Diffie-Hellman prime received from the server is considered weak.";

        public const String XW = "Unsupported curve.";

        public const String MW = "Server certificate with a private key not specified.";

        /// <summary>
        /// Private so the class is never instantiated; it exists only for its constants.
        /// </summary>
        private SecureSocketMessages() {}
    }
}
