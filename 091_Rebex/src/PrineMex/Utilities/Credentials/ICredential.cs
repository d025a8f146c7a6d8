using PrineMex.Utilities.Caching;
using System;
using System.Security;

namespace PrineMex.Utilities.Credentials
{
    public interface ICredential : IComparable<ICredential>, ICachedData<int>
    {
        string Username { get; }
        /// <summary>
        /// Reading these SecureString values needs marshalling to unmanaged memory, unlike the
        /// plain-string ApiURL.
        /// </summary>
        SecureString Password { get; }
        SecureString Password2 { get; }
        CredentialType Type { get; }
        bool IsGlobal { get; }
        string DisplayName { get; }
        byte Flags { get; }
        SecureString SSHKey { get; }
        /// <summary>
        /// Nullable, so a credential may carry no application id.
        /// </summary>
        Guid? AzureApplicationId { get; }
        Guid? IntuneApplicationId { get; }
        string ApiURL { get; }
        SecureString JsonKey { get; }
        SecureString ApiKey { get; }
        string Context { get; }
        SshCredentialSubType SshSubType { get; }
        string LapsServer { get; }
        string LapsGpo { get; }

    }
}
