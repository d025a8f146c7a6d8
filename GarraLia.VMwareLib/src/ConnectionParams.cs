/*
 * Holds the settings for one connection: a host, a user name and password, and two port numbers,
 * all set once in the constructor and read-only afterwards.
 */
using System.Runtime.Remoting;
using System.Security.Principal;

namespace GarraLia.VMwareLib
{
    class ConnectionParams
    {
        public string Host { get; }
        public string UserName { get; }
        public string Password { get; }
        public int Port { get; }
        public int NfcPort { get; }

        /// <summary>
        /// The nfcHostPort argument is stored as NfcPort.
        /// </summary>
        public ConnectionParams(string host, string userName, string password, int port, int nfcHostPort)
        {
            Host = host;
            UserName = userName;
            Password = password;
            Port = port;
            NfcPort = nfcHostPort;
        }
    }
}
