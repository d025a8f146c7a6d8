/*
 * Holds the fixed error texts for connection, authentication, GSSAPI and tunnel failures as
 * compile-time constants; the private constructor keeps the class from being instantiated.
 */
namespace Rebex.Net
{
    internal class SshMessages
    {
        /// <summary>
        /// Being const, each string is copied into every caller at compile time, so a changed text
        /// appears only where callers are rebuilt.
        /// </summary>
        public const string PrivateKeyOrPasswordRequired = "Either private key or password must be specified.";
        public const string NotConnected = "Not connected to the server.";
        public const string NotAuthenticated = "Not authenticated to the server.";
        public const string AlreadyConnecting = "Already connecting to the server.";
        public const string AlreadyConnected = "Already connected to the server.";
        public const string AlreadyAuthenticated = "Already authenticated to the server.";
        public const string GssApiTargetHostRequired = "Target host name needs to be specified for GSSAPI authentication.";
        public const string DisposedDuringOperation = "Ssh object was disposed while an operation was in progress.";
        public const string AuthenticationRequestNotRegistered = "AuthenticationRequest event must be registered first.";
        public const string CustomForwardingRequestHandlerRegistered = "Unable to initialize incoming tunnel because a custom ForwardingRequest event handler has been registered.";

        private SshMessages()
        {
        }
    }
}
