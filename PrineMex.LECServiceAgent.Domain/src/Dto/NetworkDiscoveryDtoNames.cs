namespace PrineMex.LECServiceAgent.Domain.Dto
{
    // The network-discovery payloads whose type names the message handlers accept without a cloud id
    // (071 MessageHandlerBase.AcceptedDtoTypeNamesToSkipCloudId names them with nameof). Their handlers and fields are
    // not part of this code: only the names are used.
    public class SubnetDto { }

    public class DiscoveryRunDto { }

    public class LiveUpdateProfileDto { }

    public class SnmpCredentialsDto { }

    public class DiscoveryIpRangeDto { }
}
