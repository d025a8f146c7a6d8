using PrineMex.LECServiceAgent.Domain.Dto;
using System;
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.BL.MessageHandling
{
    /// <summary>
    /// Base for inbound LEC message handlers.
    /// Holds the DTO type names for which no cloud ID check is required.
    /// </summary>
    public abstract class MessageHandlerBase
    {
        /// <summary>
        /// The result message of a failed acknowledgement that carries no exception of its own (a placeholder).
        /// </summary>
        protected const string ExceptionMessage = "[ExceptionMessage]";

        /// <summary>
        /// The comparison ignores case, so a type name matches here whatever its casing.
        /// </summary>
        protected static readonly HashSet<string> AcceptedDtoTypeNamesToSkipCloudId = new(StringComparer.InvariantCultureIgnoreCase)
        {
            nameof(IpLocationDto),
            nameof(SubnetDto),
            nameof(DiscoveryRunDto),
            nameof(LiveUpdateProfileDto),
            nameof(SnmpCredentialsDto),
            nameof(DiscoveryIpRangeDto)
        };
    }
}
