/*
 * Copies a loosely typed network record into a strongly typed Ralvorix.Asset.GRPC Network message,
 * one known key at a time. The single method checks the dynamic source for each key and reads the
 * value through a TypesMapper getter picked by kind: string, date-time or default. It then casts
 * the result to the wrapper's data type and stores the wrapper on the message. Keys missing from
 * the source leave the matching message field unset, so a sparse source yields a sparse message.
 * The NullableString name is aliased to the Ralvorix.Stream.GRPC type, while the bool, float and
 * Int64 wrappers come from Ralvorix.Asset.GRPC.
 */
using Ralvorix.Asset.GRPC;
using NullableString = Ralvorix.Stream.GRPC.NullableString;
using lsNetwork = Ralvorix.Asset.GRPC.Network;

namespace PrineMex.Syncer.EntityMappers;

public static partial class AssetMapper
{
    /// <summary>
    /// The blocks are independent and their order carries no meaning. Any failing read or cast
    /// throws out of the method, so the caller never receives a partly filled message.
    /// </summary>
    private static lsNetwork DynamicToNetwork(dynamic entity)
    {
        // Starts with every field unset; only keys that pass their existence check below are
        // written.
        var item = new lsNetwork();
        // The key string checked here and the member read through entity inside the block must
        // name the same field with the same spelling, as in winsPrimaryserver and winsscopeId. The
        // check tests only the string, so a member name that differs from it makes the dynamic
        // member access throw at runtime.
        if (TypesMapper.CheckFieldExists(entity, "networkId"))
        {
            // The (string) cast on a dynamic result succeeds for a string or null and throws at
            // runtime for any other type the getter returns.
            NullableString networkId = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.networkId,"networkId")
            };
            item.NetworkId = networkId;
        }

        if (TypesMapper.CheckFieldExists(entity, "databasePath"))
        {
            NullableString databasePath = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.databasePath,"databasePath")
            };
            item.DatabasePath = databasePath;
        }

        if (TypesMapper.CheckFieldExists(entity, "defaultIpGateway"))
        {
            NullableString defaultIpGateway = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.defaultIpGateway,"defaultIpGateway")
            };
            item.DefaultIpGateway = defaultIpGateway;
        }

        if (TypesMapper.CheckFieldExists(entity, "description"))
        {
            NullableString description = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.description,"description")
            };
            item.Description = description;
        }

        // Bool fields go through GetDefaultProperty rather than a typed getter, and the (bool)
        // cast is resolved at runtime. A boxed bool passes, while null or a boxed number throws
        // and ends the whole mapping.
        if (TypesMapper.CheckFieldExists(entity, "dhcpEnabled"))
        {
            NullableBool dhcpEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.dhcpEnabled,"dhcpEnabled")
            };
            item.DhcpEnabled = dhcpEnabled;
        }

        if (TypesMapper.CheckFieldExists(entity, "dhcpServer"))
        {
            NullableString dhcpServer = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.dhcpServer,"dhcpServer")
            };
            item.DhcpServer = dhcpServer;
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsDomain"))
        {
            NullableString dnsDomain = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.dnsDomain,"dnsDomain")
            };
            item.DnsDomain = dnsDomain;
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsDomainSuffixSearchOrder"))
        {
            NullableString dnsDomainSuffixSearchOrder = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.dnsDomainSuffixSearchOrder,"dnsDomainSuffixSearchOrder")
            };
            item.DnsDomainSuffixSearchOrder = dnsDomainSuffixSearchOrder;
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsEnabledForWinsResolution"))
        {
            NullableBool dnsEnabledForWinsResolution = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.dnsEnabledForWinsResolution,"dnsEnabledForWinsResolution")
            };
            item.DnsEnabledForWinsResolution = dnsEnabledForWinsResolution;
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsHostName"))
        {
            NullableString dnsHostName = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.dnsHostName,"dnsHostName")
            };
            item.DnsHostName = dnsHostName;
        }

        if (TypesMapper.CheckFieldExists(entity, "dnsServerSearchOrder"))
        {
            NullableString dnsServerSearchOrder = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.dnsServerSearchOrder,"dnsServerSearchOrder")
            };
            item.DnsServerSearchOrder = dnsServerSearchOrder;
        }

        if (TypesMapper.CheckFieldExists(entity, "domainDnsRegistrationEnabled"))
        {
            NullableBool domainDnsRegistrationEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.domainDnsRegistrationEnabled,"domainDnsRegistrationEnabled")
            };
            item.DomainDnsRegistrationEnabled = domainDnsRegistrationEnabled;
        }

        if (TypesMapper.CheckFieldExists(entity, "fullDnsRegistrationEnabled"))
        {
            NullableBool fullDnsRegistrationEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.fullDnsRegistrationEnabled,"fullDnsRegistrationEnabled")
            };
            item.FullDnsRegistrationEnabled = fullDnsRegistrationEnabled;
        }

        // gatewayCostMetric is read as text, unlike ipConnectionMetric below, so a numeric source
        // value reaches the message only if GetStringProperty yields a string for it.
        if (TypesMapper.CheckFieldExists(entity, "gatewayCostMetric"))
        {
            NullableString gatewayCostMetric = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.gatewayCostMetric,"gatewayCostMetric")
            };
            item.GatewayCostMetric = gatewayCostMetric;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipAddress"))
        {
            NullableString ipAddress = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.ipAddress,"ipAddress")
            };
            item.IpAddress = ipAddress;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipConnectionMetric"))
        {
            // The runtime cast applies an explicit numeric conversion to whatever boxed number
            // comes back. A double 1.5 becomes 1.5f and a long 10 becomes 10f. Integers above
            // float's 24-bit mantissa lose precision: 16777217 turns into 16777216.
            NullableFloat ipConnectionMetric = new NullableFloat
            {
                Data = (float)TypesMapper.GetDefaultProperty(entity.ipConnectionMetric,"ipConnectionMetric")
            };
            item.IpConnectionMetric = ipConnectionMetric;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipEnabled"))
        {
            NullableBool ipEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.ipEnabled,"ipEnabled")
            };
            item.IpEnabled = ipEnabled;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipFilterSecurityEnabled"))
        {
            NullableBool ipFilterSecurityEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.ipFilterSecurityEnabled,"ipFilterSecurityEnabled")
            };
            item.IpFilterSecurityEnabled = ipFilterSecurityEnabled;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipPortSecurityEnabled"))
        {
            NullableBool ipPortSecurityEnabled = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.ipPortSecurityEnabled,"ipPortSecurityEnabled")
            };
            item.IpPortSecurityEnabled = ipPortSecurityEnabled;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipSecPermitIpProtocols"))
        {
            NullableString ipSecPermitIpProtocols = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.ipSecPermitIpProtocols,"ipSecPermitIpProtocols")
            };
            item.IpSecPermitIpProtocols = ipSecPermitIpProtocols;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipSecPermitTcpPorts"))
        {
            NullableString ipSecPermitTcpPorts = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.ipSecPermitTcpPorts,"ipSecPermitTcpPorts")
            };
            item.IpSecPermitTcpPorts = ipSecPermitTcpPorts;
        }

        if (TypesMapper.CheckFieldExists(entity, "ipSubnet"))
        {
            NullableString ipSubnet = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.ipSubnet,"ipSubnet")
            };
            item.IpSubnet = ipSubnet;
        }

        if (TypesMapper.CheckFieldExists(entity, "macAddress"))
        {
            NullableString macAddress = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.macAddress,"macAddress")
            };
            item.MacAddress = macAddress;
        }

        if (TypesMapper.CheckFieldExists(entity, "serviceName"))
        {
            NullableString serviceName = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.serviceName,"serviceName")
            };
            item.ServiceName = serviceName;
        }

        // Takes the same float path as ipConnectionMetric, so whole-number values up to 16777216
        // arrive exactly.
        if (TypesMapper.CheckFieldExists(entity, "tcpipNetbiosOptions"))
        {
            NullableFloat tcpipNetbiosOptions = new NullableFloat
            {
                Data = (float)TypesMapper.GetDefaultProperty(entity.tcpipNetbiosOptions,"tcpipNetbiosOptions")
            };
            item.TcpipNetbiosOptions = tcpipNetbiosOptions;
        }

        if (TypesMapper.CheckFieldExists(entity, "winsEnableLmHostsLookUp"))
        {
            NullableBool winsEnableLmHostsLookUp = new NullableBool
            {
                Data = (bool)TypesMapper.GetDefaultProperty(entity.winsEnableLmHostsLookUp,"winsEnableLmHostsLookUp")
            };
            item.WinsEnableLmHostsLookUp = winsEnableLmHostsLookUp;
        }

        if (TypesMapper.CheckFieldExists(entity, "winsPrimaryserver"))
        {
            NullableString winsPrimaryserver = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.winsPrimaryserver,"winsPrimaryserver")
            };
            item.WinsPrimaryserver = winsPrimaryserver;
        }

        if (TypesMapper.CheckFieldExists(entity, "winsscopeId"))
        {
            NullableString winsscopeId = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.winsscopeId,"winsscopeId")
            };
            item.WinsscopeId = winsscopeId;
        }

        if (TypesMapper.CheckFieldExists(entity, "winsSecondaryServer"))
        {
            NullableString winsSecondaryServer = new NullableString
            {
                Data = (string)TypesMapper.GetStringProperty(entity.winsSecondaryServer,"winsSecondaryServer")
            };
            item.WinsSecondaryServer = winsSecondaryServer;
        }

        // lastChanged is the only key read through GetDateTimeProperty; every other non-string
        // value here uses GetDefaultProperty.
        if (TypesMapper.CheckFieldExists(entity, "lastChanged"))
        {
            // The date-time getter's result is cast to string, so the timestamp travels as text
            // inside a NullableString. The cast throws at runtime if the getter hands back a
            // DateTime object instead of a string.
            NullableString lastChanged = new NullableString
            {
                Data = (string)TypesMapper.GetDateTimeProperty(entity.lastChanged,"lastChanged")
            };
            item.LastChanged = lastChanged;
        }

        if (TypesMapper.CheckFieldExists(entity, "index"))
        {
            // A boxed double is truncated toward zero by this cast, so 3.7 becomes 3 and -3.7
            // becomes -3, while a boxed int widens unchanged. Null throws, as for the other
            // value-type casts.
            NullableInt64 index = new NullableInt64
            {
                Data = (long)TypesMapper.GetDefaultProperty(entity.index,"index")
            };
            item.Index = index;
        }

        // Returns a fresh instance that the caller owns; nothing here keeps a reference to it or
        // to the source entity.
        return item;
    }
}
