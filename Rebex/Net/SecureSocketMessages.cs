/*
 * Holds the English texts for errors raised during TLS/SSL secure socket work, as compile-time
 * string constants in one internal class. Most are fixed sentences. A few contain composite-format
 * placeholders such as {0} and {1}, which the caller must fill with the matching number of
 * arguments before showing the text. A private constructor keeps the class from being
 * instantiated, so the texts are reached only through the class name, and only from inside the
 * assembly.
 */
namespace Rebex.Net 
{
    using System;

    /// <summary>
    /// Every member is a public const String. The C# compiler copies const values into each place
    /// that uses them, so an edited text shows up only in code that is rebuilt afterwards.
    /// </summary>
    internal class SecureSocketMessages
    {
        /// <summary>
        /// A fixed sentence with no braces, so it reads the same whether it is used as is or passed
        /// through String.Format.
        /// </summary>
        public const String CannotChangeParametersInUse = "Cannot change parameters that are being used for a socket at the moment.";

        /// <summary>
        /// The {0} placeholder completes the method name after "End". For example, the argument
        /// "Read" gives "EndRead was already called for this operation."
        /// </summary>
        public const String EndAlreadyCalled = "End{0} was already called for this operation.";

        /// <summary>
        /// This text and the next two each name a kind of socket the messages describe as
        /// unsupported: non-stream, non-blocking and non-TCP. None of them takes arguments.
        /// </summary>
        public const String OnlyStreamSocketsSupported = "Only stream sockets are supported.";

        public const String NonBlockingSocketsNotSupported = "Non-blocking sockets are not supported.";

        public const String OnlyTcpSocketsSupported = "Only TCP sockets are supported.";

        public const String UnableToListenOnSecuredSocket = "Unable to listen on a secured socket.";

        public const String SocketAlreadySecured = "Socket is already secured.";

        public const String SocketNotSecuredYet = "Socket has not been secured yet.";

        /// <summary>
        /// This text names both the policy setting and the missing list of authorities, so it fits
        /// only the case where a client certificate is requested and no accepted authority was
        /// given.
        /// </summary>
        public const String NoAcceptedCertificateAuthorities = "Certificate policy set to request client certificate, but no accepted certificate authorities were specified.";

        public const String SessionAlreadyInCache = "This session was already added into session cache.";

        public const String SecureCommunicationException = "An exception in secure communication has occurred.";

        public const String ProtocolVersionNotAllowed = "TLS/SSL protocol version not specified or not allowed.";

        /// <summary>
        /// The three ServerVersion texts speak from the client's side, and ClientVersionNotEnabled
        /// speaks from the server's side. The right one depends on which end reports the mismatch.
        /// </summary>
        public const String ServerVersionNotEnabled = "Server is trying to use a version of TLS/SSL protocol that is not enabled at the client.";

        public const String ServerVersionNotSupported = "Server is trying to use a version of TLS/SSL protocol that is not supported by the client.";

        public const String ServerVersionHigherThanRequested = "Server is trying to use a higher version of the TLS/SSL protocol that requested by the client.";

        public const String ClientVersionNotEnabled = "Client is trying to use a version of TLS/SSL protocol that is not enabled at the server.";

        public const String UnsupportedProtocolVersion = "Unsupported TLS/SSL protocol version.";

        public const String UnsupportedCipherSuite = "Unsupported cipher suite.";

        public const String UnsupportedMacAlgorithm = "Unsupported MAC algorithm.";

        public const String UnsupportedAlgorithm = "Unsupported algorithm.";

        public const String UnexpectedAlgorithm = "Unexpected algorithm.";

        public const String UnsupportedEntity = "Unsupported entity.";

        public const String UnsupportedKey = "Unsupported key.";

        public const String UnexpectedInput = "Unexpected input.";

        public const String SecureRenegotiationFailure = "Secure renegotiation failure.";

        public const String FinishedWithoutChangeCipherSpec = "Received Finished, but the preceding ChangeCipherSpec was missing.";

        public const String UnknownHandshakeMessage = "Received unknown handshake message.";

        /// <summary>
        /// The {0} placeholder takes the name of the message type. For example, "ServerHello" gives
        /// "Invalid ServerHello message."
        /// </summary>
        public const String InvalidMessage = "Invalid {0} message.";

        public const String InvalidSessionId = "Message with invalid SessionID.";

        public const String InvalidFinishedVerifyData = "Invalid Finished verify data.";

        public const String ClientProvidedNoSupportedCipher = "Client provided no supported cipher.";

        public const String AllCipherSuitesDisabled = "All usable cipher suites have been disabled.";

        public const String ClientOnlySupportsSsl20 = "Client only supports the deprecated SSL 2.0 protocol";

        /// <summary>
        /// The {0} placeholder is followed directly by a period. For example, "Certificate" gives
        /// "Received unexpected Certificate."
        /// </summary>
        public const String ReceivedUnexpected = "Received unexpected {0}.";

        public const String UnencryptedApplicationData = "Received unencrypted application data.";

        public const String UnsupportedSsl20Message = "Received unsupported and deprecated SSL 2.0 message.";

        public const String ConnectionClosedByRemoteEnd = "Connection was closed by the remote connection end.";

        public const String SocketClosed = "Socket was closed.";

        /// <summary>
        /// Same "End{0}" pattern as EndAlreadyCalled: pass the method suffix only, or the text reads "EndEnd...".
        /// </summary>
        public const String InvalidEndArgument = "Invalid argument for End{0} method.";

        public const String CertificateVerifierException = "An exception occurred in certificate verifier.";

        public const String CertificateRequestHandlerException = "An exception occurred in certificate request handler.";

        /// <summary>
        /// This text and the other ServerCertificate texts below each name one reason the verifier
        /// gave for rejecting the certificate, so exactly one of them fits a given rejection.
        /// </summary>
        public const String ServerCertificateBad = "Server certificate was rejected by the verifier because it is bad (certificate is corrupt, contains signatures that do not verify correctly, etc.)";

        public const String ServerCertificateUnsupported = "Server certificate was rejected by the verifier because it is unsupported.";

        public const String ServerCertificateRevoked = "Server certificate was rejected by the verifier because it is revoked.";

        public const String ServerCertificateExpired = "Server certificate was rejected by the verifier because it has expired.";

        public const String ServerCertificateUnknownAuthority = "Server certificate was rejected by the verifier because of an unknown certificate authority.";

        /// <summary>
        /// The argument order matters: {0} is the certificate's common name and {1} is the
        /// hostname. For example, ("a.example", "b.example") gives "...common name 'a.example' does
        /// not match the hostname 'b.example'." Swapping the two arguments reverses the meaning.
        /// </summary>
        public const String ServerCertificateNameMismatch = "Server certificate was rejected by the verifier because the certificate's common name '{0}' does not match the hostname '{1}'.";

        public const String ServerCertificateOtherProblem = "Server certificate was rejected by the verifier because of other problem.";

        public const String UnableToCheckRevocation = "Unable to perform revocation check of the server certificate.";

        public const String UnsupportedCertificateHashAlgorithm = "Server certificate signature uses a hash algorithm that is not supported on this platform.";

        /// <summary>
        /// ReceivedFromClient and ReceivedFromServer differ only in the peer named, so pick the one matching the side that sent the
        /// {0} message.
        /// </summary>
        public const String ReceivedFromClient = "Received {0} from a client.";

        public const String ReceivedFromServer = "Received {0} from a server.";

        public const String ServerHelloDoneWithoutCertificate = "Received ServerHelloDone, but the certificate was not received from the server.";

        public const String UnexpectedCertificateForAnonymousCipher = "Received unexpected Certificate while negotiating anonymous cipher.";

        public const String ServerHelloDoneWhileHandshakePending = "Received ServerHelloDone, but another handshake is already pending.";

        public const String UnableToVerifyServerKeyExchange = "Unable to verify ServerKeyExchange signature.";

        public const String ServerKeyExchangeNotSent = "ServerKeyExchange message was not sent by the server.";

        /// <summary>
        /// "Exportable cipher" in this text refers to the key length check, not to the protocol
        /// version or the cipher suite choice, which have their own texts above.
        /// </summary>
        public const String InvalidExportableKeyLength = "Invalid key length for exportable cipher.";

        /// <summary>
        /// Of all these texts, only this one gives its cause in the text itself: sending or
        /// receiving is in progress.
        /// </summary>
        public const String SilentUnprotectNotPossible = "Silent unprotect is not possible at the moment, because sending or receiving is in progress.";

        public const String OperationTimedOut = "The operation was not completed within the specified time limit.";

        public const String TimeoutOutOfRange = "Timeout is out of range of valid values.";

        /// <summary>
        /// This text and the next one both concern a certificate chain. One covers a chain with no
        /// certificates, and the other covers a first certificate that lacks a private key.
        /// </summary>
        public const String EmptyChain = "The chain is empty.";

        public const String FirstCertificateWithoutPrivateKey = "The first certificate in the chain does not have an associated private key.";

        public const String OperationNotSupportedOnSocket = "The operation is not supported on the underlying socket type.";

        public const String WeakDiffieHellmanPrime = "Ephemeral Diffie-Hellman prime received from the server is considered weak.";

        public const String UnsupportedCurve = "Unsupported curve.";

        public const String ServerCertificateWithoutPrivateKey = "Server certificate with a private key not specified.";

        /// <summary>
        /// Being the only constructor, and private, it stops any code outside the class from
        /// creating an instance.
        /// </summary>
        private SecureSocketMessages() {}
    }
}
