/*
 * Holds one email account's settings as a flat set of public properties: address and display name,
 * incoming and outgoing server, port, credentials and protocol, OAuth client and tenant
 * identifiers, Graph endpoints, alias and folder lists, and the time of the last attempt. The
 * constructor copies its arguments into the properties one to one and does no checks or
 * conversions, so a null or out-of-range value passes through unchanged. Every property keeps a
 * public setter, so any holder of a row can change it after it is built.
 */
using System;
using System.Collections.Generic;

using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailAccountsCachedRow : ICachedData<int>
    {

        /// <summary>
        /// Identifier passed in by whoever builds the row; nothing here checks that it is positive
        /// or unique.
        /// </summary>
        public int Id { get; set; }
        public string Address { get; set; }
        public string DisplayName { get; set; }
        /// <summary>
        /// Kept as a raw int exactly as passed; no mapping to an enum or range check happens here.
        /// </summary>
        public int SslIncoming { get; set; }
        public bool AuthenticationIncoming { get; set; }
        public string UsernameIncoming { get; set; }
        /// <summary>
        /// Stored exactly as given; nothing in this class encodes or decodes it.
        /// </summary>
        public string PasswordIncoming { get; set; }
        public string ServerIncoming { get; set; }
        public int ServerPortIncoming { get; set; }
        public int SslOutgoing { get; set; }
        public bool AuthenticationOutgoing { get; set; }
        public string UsernameOutgoing { get; set; }
        /// <summary>
        /// A value separate from UsernameOutgoing; the constructor fills each from its own
        /// parameter.
        /// </summary>
        public string UsernameOutgoingReal { get; set; }
        public string PasswordOutgoing { get; set; }
        public string ServerOutgoing { get; set; }
        public int ServerPortOutgoing { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no value at all here, as distinct from zero.
        /// </summary>
        public int? PasswordKeyHash { get; set; }
        /// <summary>
        /// Filled from the constructor parameter named def.
        /// </summary>
        public bool Default { get; set; }
        public bool NoIncoming { get; set; }
        public bool NoOutgoing { get; set; }
        /// <summary>
        /// Holds the reference passed in, not a copy, so changes to the underlying collection show
        /// through this row.
        /// </summary>
        public IEnumerable<EmailAccountAlias> Aliases { get; set; }
        public IEnumerable<string> InboxFolders { get; set; }
        public string ArchiveFolder { get; set; }
        public string TrashFolder { get; set; }

        public IncomingMailProtocol ProtocolIncoming { get; set; }

        public OutgoingMailProtocol ProtocolOutgoing { get; set; }

        public Guid ClientIdIncoming { get; set; }

        public Guid TenantIdIncoming { get; set; }

        public string ClientSecretIncoming { get; set; }

        /// <summary>
        /// Not among the constructor's parameters, so it stays Guid.Empty unless assigned through
        /// the setter afterwards.
        /// </summary>
        public Guid AzureUserIdIncoming { get; set; }

        public Guid ClientIdOutgoing { get; set; }

        public Guid TenantIdOutgoing { get; set; }

        public string ClientSecretOutgoing { get; set; }

        /// <summary>
        /// Likewise absent from the constructor and Guid.Empty until set directly.
        /// </summary>
        public Guid AzureUserIdOutgoing { get; set; }

        public int GraphEndpointIncoming { get; set; }

        public int GraphEndpointOutgoing { get; set; }

        public DateTime? LastTried { get; set; }
        /// <summary>
        /// Most parameters share the types string, int, bool or Guid, so two swapped arguments at a
        /// call site still compile and silently land in the wrong properties; match call sites by
        /// position against this list.
        /// </summary>
        public HtblEmailAccountsCachedRow(int id, string address, string displayName, int sslIncoming, bool authenticationIncoming, string usernameIncoming,
            string passwordIncoming, string serverIncoming, int serverPortIncoming, int sslOutgoing, bool authenticationOutgoing, string usernameOutgoing, string usernameOutgoingReal,
            string passwordOutgoing, string serverOutgoing, int serverPortOutgoing, int? passwordKeyHash, bool def, bool noincoming, bool nooutgoing,

            IEnumerable<EmailAccountAlias> aliases, IEnumerable<string> inboxFolders, string archiveFolder, string trashFolder, IncomingMailProtocol protocolIncoming, OutgoingMailProtocol protocoloutgoing, Guid clientIdIncoming, Guid tenantIdIncoming, string clientSecretIncoming,
            Guid clientIdOutgoing, Guid tenantIdOutgoing, string clientSecretOutgoing, int graphEndpointIncoming, int graphEndpointOutgoing, DateTime? lastTried)
        {
            Id = id;
            Address = address;
            DisplayName = displayName;
            SslIncoming = sslIncoming;
            AuthenticationIncoming = authenticationIncoming;
            UsernameIncoming = usernameIncoming;
            PasswordIncoming = passwordIncoming;
            ServerIncoming = serverIncoming;
            ServerPortIncoming = serverPortIncoming;
            SslOutgoing = sslOutgoing;
            AuthenticationOutgoing = authenticationOutgoing;
            UsernameOutgoing = usernameOutgoing;
            UsernameOutgoingReal = usernameOutgoingReal;
            PasswordOutgoing = passwordOutgoing;
            ServerOutgoing = serverOutgoing;
            ServerPortOutgoing = serverPortOutgoing;
            PasswordKeyHash = passwordKeyHash;
            Default = def;
            NoIncoming = noincoming;
            NoOutgoing = nooutgoing;

            Aliases = aliases;
            InboxFolders = inboxFolders;
            ArchiveFolder = archiveFolder;
            TrashFolder = trashFolder;
            ProtocolIncoming = protocolIncoming;
            ProtocolOutgoing = protocoloutgoing;
            ClientIdIncoming = clientIdIncoming;
            TenantIdIncoming = tenantIdIncoming;
            ClientSecretIncoming = clientSecretIncoming;
            ClientIdOutgoing = clientIdOutgoing;
            TenantIdOutgoing = tenantIdOutgoing;
            ClientSecretOutgoing = clientSecretOutgoing;
            GraphEndpointIncoming = graphEndpointIncoming;
            GraphEndpointOutgoing = graphEndpointOutgoing;
            LastTried = lastTried;
        }
    }
}
