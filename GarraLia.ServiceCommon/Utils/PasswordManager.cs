using System;
using System.Security.Cryptography;
using System.Text;

namespace GarraLia.ServiceCommon.Utils
{
    /// <summary>
    /// Passwords are stored protected for the account the service runs as (DPAPI), base64-encoded.
    /// </summary>
    public class PasswordManager
    {
        public string Decrypt(string encrypted)
        {
            return encrypted == null ? null : Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(encrypted), null, DataProtectionScope.CurrentUser));
        }
    }
}
