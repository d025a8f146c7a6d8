/*
 * Carries a user name, domain and password as wide-string pointers for native calls, with each
 * length stored beside its string and a fixed flag value.
 */
using System;
using System.Runtime.InteropServices;

namespace Rebex.Security.Authentication
{
    internal struct AuthIdentity
    {
        internal AuthIdentity(string user, string password, string domain)
        {
            this.User = user;
            // Lengths count UTF-16 characters, and a null string gives 0.
            this.UserLength = ((user == null) ? 0 : user.Length);
            this.Password = password;
            this.PasswordLength = ((password == null) ? 0 : password.Length);
            this.Domain = domain;
            this.DomainLength = ((domain == null) ? 0 : domain.Length);
            this.Flags = 2;
        }

        /// <summary>
        /// Fields are laid out in declaration order, not in the order the constructor assigns them,
        /// so reordering them changes the native layout.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        internal string User;

        internal int UserLength;

        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Domain;

        internal int DomainLength;

        [MarshalAs(UnmanagedType.LPWStr)]
        internal string Password;

        internal int PasswordLength;

        internal int Flags;
    }
}
