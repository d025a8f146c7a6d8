using System;
namespace Rebex.Net

{
    /// <summary>
    /// Represents the state of the server connection.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SshConnectionState
    {
        private readonly bool _connected;
        private readonly int _errorCode;
        internal SshConnectionState(bool connected, int errorCode)
        {
            _connected = connected;
            _errorCode = errorCode;
        }

        internal static readonly SshConnectionState ConnectedState =
            new SshConnectionState(true, 0);

        /// <summary>
        /// Gets the connected flag indicating whether the Ssh object is connected to the server.
        /// </summary>
        /// <value><c>true</c> if the <see cref="Ssh"/> object is connected; otherwise, <c>false</c>.</value>
        public bool Connected
        {
            get { return _connected; }
        }

        /// <summary>
        /// Gets the native SSH protocol error(s). If there were no error,
        /// the <see cref="SshNativeErrorCode.NoError" /> member is returned.
        /// </summary>
        public int NativeErrorCode
        {
            get { return _errorCode; }
        }
    }
}
