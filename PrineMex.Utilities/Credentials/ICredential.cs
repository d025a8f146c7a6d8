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
        /// <summary>
        /// The AWS region an AWS IAM credential is limited to; null or empty when it may scan any region.
        /// </summary>
        string AwsRegionCode { get; }
        /// <summary>
        /// For MS cloud credentials the user name carries the tenant id; null when it is no GUID.
        /// </summary>
        Guid? TenantId => Guid.TryParse(Username, out var tenantId) ? tenantId : null;
        /// <summary>
        /// True for a credential made for one scan (a LAPS password read for the asset), which its user disposes after
        /// the scan; the cached credentials are shared and stay.
        /// </summary>
        bool NeedsDispose => false;
        void Dispose() => (this as IDisposable)?.Dispose();

    }
}
