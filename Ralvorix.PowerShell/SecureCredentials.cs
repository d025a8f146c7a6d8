/*
 * Holds a user name and password as SecureStrings, plus a plain-text copy of the user name used
 * for PSCredential and log messages. Both constructors leave all three properties set. Dispose
 * disposes both SecureStrings, after which they can't be used to build a connection.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Ralvorix.PowerShell
{
    [ComVisible(false)]
    public sealed class SecureCredentials : IDisposable
    {
        public SecureCredentials(SecureString username,SecureString password) {
            UserName = username ?? throw new ArgumentNullException(nameof(username));
            Password = password ?? throw new ArgumentNullException(nameof(password));
            PlainUserName = CommonFunctions.DecryptSecureString(username);
        }

        /// <summary>
        /// Unlike the SecureString overload, this one rejects an empty user name; an empty password
        /// string is still accepted.
        /// </summary>
        public SecureCredentials(string username, string password)
        {
            if (string.IsNullOrEmpty(username))
            {
                throw new ArgumentNullException(nameof(username));    
            }

            if (password == null)
            {
                throw new ArgumentNullException(nameof(password));
            }

            PlainUserName = username;
            UserName = CommonFunctions.CreateSecureString(username);
            Password = CommonFunctions.CreateSecureString(password);
        }

        public SecureString UserName { get; }

        public SecureString Password { get; }

        public string PlainUserName { get; }

        public override string ToString() { 
            return PlainUserName;
        }

        public void Dispose() {
            UserName.Dispose();
            Password.Dispose();
        }
    }
}
