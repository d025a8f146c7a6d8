/*
 * Holds the algorithm name lists an SSH server offers in each negotiation category: key exchange,
 * host key, and encryption, MAC and compression for each direction. An instance is built either
 * from eight arrays passed in by the caller or from a KexInitMessage, whose arrays are cloned.
 * After construction the lists are only read, through getters that return the stored array itself
 * rather than a copy.
 */
namespace Rebex.Net
{
    /// <summary>
    /// Hides this type from COM clients even when the assembly as a whole is exposed to COM.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public class SshServerInfo
    {
        /// <summary>
        /// Each field backs the public property of the same name. The ClientToServer and
        /// ServerToClient pairs are kept apart because each direction has its own list.
        /// </summary>
        private string[] m_CompressionAlgorithmsClientToServer;

        private string[] m_CompressionAlgorithmsServerToClient;

        private string[] m_EncryptionAlgorithmsClientToServer;

        private string[] m_EncryptionAlgorithmsServerToClient;

        private string[] m_KeyExchangeAlgorithms;

        private string[] m_MacAlgorithmsClientToServer;

        private string[] m_MacAlgorithmsServerToClient;

        private string[] m_ServerHostKeyAlgorithms;

        /// <summary>
        /// Stores the arrays as given, with no copying and no null checks. A null argument leaves
        /// the matching property null, and the caller keeps sharing each array it passed. The
        /// parameter order differs from the field order: key exchange and host key come first.
        /// </summary>
        internal SshServerInfo(string[] keyExchangeAlgorithms, string[] serverHostKeyAlgorithms, string[] encryptionAlgorithmsClientToServer, string[] encryptionAlgorithmsServerToClient, string[] macAlgorithmsClientToServer, string[] macAlgorithmsServerToClient, string[] compressionAlgorithmsClientToServer, string[] compressionAlgorithmsServerToClient)
        {
            KeyExchangeAlgorithms = keyExchangeAlgorithms;
            ServerHostKeyAlgorithms = serverHostKeyAlgorithms;
            EncryptionAlgorithmsClientToServer = encryptionAlgorithmsClientToServer;
            EncryptionAlgorithmsServerToClient = encryptionAlgorithmsServerToClient;
            MacAlgorithmsClientToServer = macAlgorithmsClientToServer;
            MacAlgorithmsServerToClient = macAlgorithmsServerToClient;
            CompressionAlgorithmsClientToServer = compressionAlgorithmsClientToServer;
            CompressionAlgorithmsServerToClient = compressionAlgorithmsServerToClient;
        }

        /// <summary>
        /// Copies each list out of the key-exchange init message with Array.Clone, which makes a
        /// shallow copy. Because strings are immutable, the result shares no mutable state with the
        /// message. A null message, or a null list inside it, throws NullReferenceException.
        /// </summary>
        internal SshServerInfo(KexInitMessage info)
        {
            CompressionAlgorithmsClientToServer = (string[])info.CompressionAlgorithmsClientToServer.Clone();
            CompressionAlgorithmsServerToClient = (string[])info.CompressionAlgorithmsServerToClient.Clone();
            EncryptionAlgorithmsClientToServer = (string[])info.EncryptionAlgorithmsClientToServer.Clone();
            EncryptionAlgorithmsServerToClient = (string[])info.EncryptionAlgorithmsServerToClient.Clone();
            // The message calls this list KexAlgorithms, and it maps to KeyExchangeAlgorithms
            // here.
            KeyExchangeAlgorithms = (string[])info.KexAlgorithms.Clone();
            MacAlgorithmsClientToServer = (string[])info.MacAlgorithmsClientToServer.Clone();
            MacAlgorithmsServerToClient = (string[])info.MacAlgorithmsServerToClient.Clone();
            ServerHostKeyAlgorithms = (string[])info.ServerHostKeyAlgorithms.Clone();
        }

        public string[] CompressionAlgorithmsClientToServer
        {
            get
            {
                return m_CompressionAlgorithmsClientToServer;
            }
            // The setter is private, so only this class can replace a list, and it does so only
            // from its constructors.
            private set
            {
                m_CompressionAlgorithmsClientToServer = value;
            }
        }

        public string[] CompressionAlgorithmsServerToClient
        {
            get
            {
                return m_CompressionAlgorithmsServerToClient;
            }
            private set
            {
                m_CompressionAlgorithmsServerToClient = value;
            }
        }

        public string[] EncryptionAlgorithmsClientToServer
        {
            get
            {
                return m_EncryptionAlgorithmsClientToServer;
            }
            private set
            {
                m_EncryptionAlgorithmsClientToServer = value;
            }
        }

        public string[] EncryptionAlgorithmsServerToClient
        {
            get
            {
                return m_EncryptionAlgorithmsServerToClient;
            }
            private set
            {
                m_EncryptionAlgorithmsServerToClient = value;
            }
        }

        public string[] KeyExchangeAlgorithms
        {
            get
            {
                return m_KeyExchangeAlgorithms;
            }
            private set
            {
                m_KeyExchangeAlgorithms = value;
            }
        }

        public string[] MacAlgorithmsClientToServer
        {
            get
            {
                return m_MacAlgorithmsClientToServer;
            }
            private set
            {
                m_MacAlgorithmsClientToServer = value;
            }
        }

        public string[] MacAlgorithmsServerToClient
        {
            get
            {
                return m_MacAlgorithmsServerToClient;
            }
            private set
            {
                m_MacAlgorithmsServerToClient = value;
            }
        }

        /// <summary>
        /// Lists the host key types the server can present during key exchange.
        /// </summary>
        public string[] ServerHostKeyAlgorithms
        {
            get
            {
                return m_ServerHostKeyAlgorithms;
            }
            private set
            {
                m_ServerHostKeyAlgorithms = value;
            }
        }
    }
}
