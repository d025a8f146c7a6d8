namespace Rebex.Net 
{
    using System.Net;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Contains information about socket.
    /// </summary>
    [ComVisible(false)]
    public class SocketInformation 
    {
        /// <summary>
        /// Endpoints are read from this socket on every access, not stored; a null socket fails
        /// only at the first property read.
        /// </summary>
        private readonly ISocket socket;

        // Constructors
        /// <summary>
        /// Contains information about socket.
        /// </summary>
        /// <param name="socket">Socket.</param>
        public SocketInformation(ISocket socket) 
        {
            this.socket = socket;
        }
        
        /// <summary>
        /// Get local endpoint.
        /// </summary>
        public EndPoint LocalEndPoint {
            get { return this.socket.LocalEndPoint; }
        }

        /// <summary>
        /// Get remote endpoint.
        /// </summary>
        public EndPoint RemoteEndPoint {
            get { return this.socket.RemoteEndPoint; }
        }
    }
}
