/*
 * Defines a protobuf message that holds 31 optional network-configuration values, each carried as
 * a wrapper sub-message whose presence is marked by a non-null reference. Bytes come in through
 * Parser or either MergeFrom overload and end up in InternalMergeFrom, which dispatches on each
 * tag. Data goes out through WriteTo, which reaches InternalWriteTo, and CalculateSize must
 * predict exactly the bytes that method emits. The copy constructor, Equals, GetHashCode,
 * MergeFrom and both wire methods walk the same field list, so a new field has to be added to
 * every one of them. Tags that no case recognizes are kept in _unknownFields and written back
 * after the known fields.
 */
using pb = Google.Protobuf;
using scg = System.Collections.Generic;

namespace Ralvorix.Asset.GRPC {

    /// <summary>
    /// Implements IBufferMessage as well as IMessage, so the protobuf runtime can parse and
    /// serialize through the span-based ParseContext and WriteContext paths below instead of the
    /// stream-only ones.
    /// </summary>
    public sealed class Network : pb::IMessage<Network>
        , pb::IBufferMessage
    {
        /// <summary>
        /// Stays null until an unrecognized tag is parsed or merged in, and every method that
        /// touches it checks for null first; it takes part in equality, hashing, size and output,
        /// so preserved unknown data makes two otherwise identical messages differ.
        /// </summary>
        private pb::UnknownFieldSet _unknownFields;

        /// <summary>
        /// Shared static parser; its factory supplies an empty Network that parsing then fills
        /// through InternalMergeFrom, so each parse yields a fresh instance with absent fields left
        /// null.
        /// </summary>
        public static pb::MessageParser<Network> Parser { get; } = new pb::MessageParser<Network>(() => new Network());

        public static pb::Reflection.MessageDescriptor Descriptor {
            // 626 is a position in the message list of AssetReflection's file descriptor, so it
            // must keep matching where this message sits there; reflection-based features such as
            // the JSON text in ToString read field names from this descriptor.
            get { return AssetReflection.Descriptor.MessageTypes[626]; }
        }

        /// <summary>
        /// Explicit interface member so code holding a plain IMessage reaches the same static
        /// descriptor without a cast.
        /// </summary>
        pb::Reflection.MessageDescriptor pb::IMessage.Descriptor {
            get { return Descriptor; }
        }

        /// <summary>
        /// Leaves every field and _unknownFields null, so a new instance has all 31 fields absent
        /// and CalculateSize returns 0 for it.
        /// </summary>
        public Network() {}

        /// <summary>
        /// Deep copy: each present wrapper is cloned rather than shared, which matters because
        /// MergeFrom and InternalMergeFrom change wrappers in place, and a shared instance would
        /// let edits to the copy leak into the source; the null-conditional calls keep absent
        /// fields absent.
        /// </summary>
        public Network(Network other) : this() {
            networkId_ = other.networkId_?.Clone();
            databasePath_ = other.databasePath_?.Clone();
            defaultIpGateway_ = other.defaultIpGateway_?.Clone();
            description_ = other.description_?.Clone();
            dhcpEnabled_ = other.dhcpEnabled_?.Clone();
            dhcpServer_ = other.dhcpServer_?.Clone();
            dnsDomain_ = other.dnsDomain_?.Clone();
            dnsDomainSuffixSearchOrder_ = other.dnsDomainSuffixSearchOrder_?.Clone();
            dnsEnabledForWinsResolution_ = other.dnsEnabledForWinsResolution_?.Clone();
            dnsHostName_ = other.dnsHostName_?.Clone();
            dnsServerSearchOrder_ = other.dnsServerSearchOrder_?.Clone();
            domainDnsRegistrationEnabled_ = other.domainDnsRegistrationEnabled_?.Clone();
            fullDnsRegistrationEnabled_ = other.fullDnsRegistrationEnabled_?.Clone();
            gatewayCostMetric_ = other.gatewayCostMetric_?.Clone();
            ipAddress_ = other.ipAddress_?.Clone();
            ipConnectionMetric_ = other.ipConnectionMetric_?.Clone();
            ipEnabled_ = other.ipEnabled_?.Clone();
            ipFilterSecurityEnabled_ = other.ipFilterSecurityEnabled_?.Clone();
            ipPortSecurityEnabled_ = other.ipPortSecurityEnabled_?.Clone();
            ipSecPermitIpProtocols_ = other.ipSecPermitIpProtocols_?.Clone();
            ipSecPermitTcpPorts_ = other.ipSecPermitTcpPorts_?.Clone();
            ipSubnet_ = other.ipSubnet_?.Clone();
            macAddress_ = other.macAddress_?.Clone();
            serviceName_ = other.serviceName_?.Clone();
            tcpipNetbiosOptions_ = other.tcpipNetbiosOptions_?.Clone();
            winsEnableLmHostsLookUp_ = other.winsEnableLmHostsLookUp_?.Clone();
            winsPrimaryserver_ = other.winsPrimaryserver_?.Clone();
            winsscopeId_ = other.winsscopeId_?.Clone();
            winsSecondaryServer_ = other.winsSecondaryServer_?.Clone();
            lastChanged_ = other.lastChanged_?.Clone();
            index_ = other.index_?.Clone();
            // Unknown fields are cloned as well, so a copy re-serializes to the same bytes as its
            // source, including data this class does not model.
            _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
        }

        /// <summary>
        /// Returns an independent deep copy through the copy constructor; the result is equal to
        /// this instance under Equals until either one is changed.
        /// </summary>
        public Network Clone() {
            return new Network(this);
        }

        /// <summary>Field number for the "network_id" field.</summary>
        public const int NetworkIdFieldNumber = 1;
        /// <summary>
        /// Field 1 goes on the wire as tag 10, that is 1 shifted left three bits plus wire type 2
        /// for a length-delimited sub-message; null means absent and is skipped by the writer, the
        /// size count and the hash.
        /// </summary>
        private Stream.GRPC.NullableString networkId_;
        /// <summary>
        /// Like every property below, the setter stores the given reference as is, with no copy and
        /// no null check: assigning null clears the field, and an assigned wrapper stays shared
        /// with the caller, so later changes through either reference show up in both.
        /// </summary>
        public Stream.GRPC.NullableString NetworkId {
            get { return networkId_; }
            set {
                networkId_ = value;
            }
        }

        /// <summary>Field number for the "database_path" field.</summary>
        public const int DatabasePathFieldNumber = 2;
        /// <summary>
        /// Field 2 uses tag 18 (2*8+2); a null reference here means the value is absent rather than
        /// empty.
        /// </summary>
        private Stream.GRPC.NullableString databasePath_;
        public Stream.GRPC.NullableString DatabasePath {
            get { return databasePath_; }
            set {
                databasePath_ = value;
            }
        }

        /// <summary>Field number for the "default_ip_gateway" field.</summary>
        public const int DefaultIpGatewayFieldNumber = 3;
        /// <summary>
        /// Field 3 uses tag 26 (3*8+2), stored as a string wrapper like most fields in this
        /// message.
        /// </summary>
        private Stream.GRPC.NullableString defaultIpGateway_;
        public Stream.GRPC.NullableString DefaultIpGateway {
            get { return defaultIpGateway_; }
            set {
                defaultIpGateway_ = value;
            }
        }

        /// <summary>Field number for the "description" field.</summary>
        public const int DescriptionFieldNumber = 4;
        /// <summary>
        /// Field 4 uses tag 34 (4*8+2); an empty wrapper and a null one differ, since only the null
        /// one is left out of the output and Equals treats the two as different.
        /// </summary>
        private Stream.GRPC.NullableString description_;
        public Stream.GRPC.NullableString Description {
            get { return description_; }
            set {
                description_ = value;
            }
        }

        /// <summary>Field number for the "dhcp_enabled" field.</summary>
        public const int DhcpEnabledFieldNumber = 5;
        /// <summary>
        /// Field 5 uses tag 42 (5*8+2) and holds a NullableBool wrapper, so on the wire it is a
        /// length-delimited sub-message and not a bare varint.
        /// </summary>
        private NullableBool dhcpEnabled_;
        public NullableBool DhcpEnabled {
            get { return dhcpEnabled_; }
            set {
                dhcpEnabled_ = value;
            }
        }

        /// <summary>Field number for the "dhcp_server" field.</summary>
        public const int DhcpServerFieldNumber = 6;
        /// <summary>
        /// Field 6 uses tag 50 (6*8+2).
        /// </summary>
        private Stream.GRPC.NullableString dhcpServer_;
        public Stream.GRPC.NullableString DhcpServer {
            get { return dhcpServer_; }
            set {
                dhcpServer_ = value;
            }
        }

        /// <summary>Field number for the "dns_domain" field.</summary>
        public const int DnsDomainFieldNumber = 7;
        /// <summary>
        /// Field 7 uses tag 58 (7*8+2).
        /// </summary>
        private Stream.GRPC.NullableString dnsDomain_;
        public Stream.GRPC.NullableString DnsDomain {
            get { return dnsDomain_; }
            set {
                dnsDomain_ = value;
            }
        }

        /// <summary>Field number for the "dns_domain_suffix_search_order" field.</summary>
        public const int DnsDomainSuffixSearchOrderFieldNumber = 8;
        /// <summary>
        /// Field 8 uses tag 66 (8*8+2); the value is a single string wrapper, not a repeated field,
        /// so any ordering is carried inside that one string.
        /// </summary>
        private Stream.GRPC.NullableString dnsDomainSuffixSearchOrder_;
        public Stream.GRPC.NullableString DnsDomainSuffixSearchOrder {
            get { return dnsDomainSuffixSearchOrder_; }
            set {
                dnsDomainSuffixSearchOrder_ = value;
            }
        }

        /// <summary>Field number for the "dns_enabled_for_wins_resolution" field.</summary>
        public const int DnsEnabledForWinsResolutionFieldNumber = 9;
        /// <summary>
        /// Field 9 uses tag 74 (9*8+2) with a NullableBool wrapper.
        /// </summary>
        private NullableBool dnsEnabledForWinsResolution_;
        public NullableBool DnsEnabledForWinsResolution {
            get { return dnsEnabledForWinsResolution_; }
            set {
                dnsEnabledForWinsResolution_ = value;
            }
        }

        /// <summary>Field number for the "dns_host_name" field.</summary>
        public const int DnsHostNameFieldNumber = 10;
        /// <summary>
        /// Field 10 uses tag 82 (10*8+2).
        /// </summary>
        private Stream.GRPC.NullableString dnsHostName_;
        public Stream.GRPC.NullableString DnsHostName {
            get { return dnsHostName_; }
            set {
                dnsHostName_ = value;
            }
        }

        /// <summary>Field number for the "dns_server_search_order" field.</summary>
        public const int DnsServerSearchOrderFieldNumber = 11;
        /// <summary>
        /// Field 11 uses tag 90 (11*8+2) and, like field 8, is one string wrapper, not a list.
        /// </summary>
        private Stream.GRPC.NullableString dnsServerSearchOrder_;
        public Stream.GRPC.NullableString DnsServerSearchOrder {
            get { return dnsServerSearchOrder_; }
            set {
                dnsServerSearchOrder_ = value;
            }
        }

        /// <summary>Field number for the "domain_dns_registration_enabled" field.</summary>
        public const int DomainDnsRegistrationEnabledFieldNumber = 12;
        /// <summary>
        /// Field 12 uses tag 98 (12*8+2) with a NullableBool wrapper.
        /// </summary>
        private NullableBool domainDnsRegistrationEnabled_;
        public NullableBool DomainDnsRegistrationEnabled {
            get { return domainDnsRegistrationEnabled_; }
            set {
                domainDnsRegistrationEnabled_ = value;
            }
        }

        /// <summary>Field number for the "full_dns_registration_enabled" field.</summary>
        public const int FullDnsRegistrationEnabledFieldNumber = 13;
        /// <summary>
        /// Field 13 uses tag 106 (13*8+2) with a NullableBool wrapper.
        /// </summary>
        private NullableBool fullDnsRegistrationEnabled_;
        public NullableBool FullDnsRegistrationEnabled {
            get { return fullDnsRegistrationEnabled_; }
            set {
                fullDnsRegistrationEnabled_ = value;
            }
        }

        /// <summary>Field number for the "gateway_cost_metric" field.</summary>
        public const int GatewayCostMetricFieldNumber = 14;
        /// <summary>
        /// Field 14 uses tag 114 (14*8+2); it is typed as a string wrapper, not a numeric one, so
        /// any number in it is carried as text.
        /// </summary>
        private Stream.GRPC.NullableString gatewayCostMetric_;
        public Stream.GRPC.NullableString GatewayCostMetric {
            get { return gatewayCostMetric_; }
            set {
                gatewayCostMetric_ = value;
            }
        }

        /// <summary>Field number for the "ip_address" field.</summary>
        public const int IpAddressFieldNumber = 15;
        /// <summary>
        /// Field 15 uses tag 122 (15*8+2), the last tag that still fits in one varint byte, which
        /// is why CalculateSize adds 1 for fields 1 to 15.
        /// </summary>
        private Stream.GRPC.NullableString ipAddress_;
        public Stream.GRPC.NullableString IpAddress {
            get { return ipAddress_; }
            set {
                ipAddress_ = value;
            }
        }

        /// <summary>Field number for the "ip_connection_metric" field.</summary>
        public const int IpConnectionMetricFieldNumber = 16;
        /// <summary>
        /// Field 16 is the first whose tag, 16*8+2 = 130, exceeds 127, so it is written as the two
        /// varint bytes 130, 1 and sized with 2; it holds a NullableFloat wrapper.
        /// </summary>
        private NullableFloat ipConnectionMetric_;
        public NullableFloat IpConnectionMetric {
            get { return ipConnectionMetric_; }
            set {
                ipConnectionMetric_ = value;
            }
        }

        /// <summary>Field number for the "ip_enabled" field.</summary>
        public const int IpEnabledFieldNumber = 17;
        /// <summary>
        /// Field 17 uses tag 138 (17*8+2), written as the bytes 138, 1 because the low seven bits
        /// are 10 with the continuation bit set and the remaining high part is 1.
        /// </summary>
        private NullableBool ipEnabled_;
        public NullableBool IpEnabled {
            get { return ipEnabled_; }
            set {
                ipEnabled_ = value;
            }
        }

        /// <summary>Field number for the "ip_filter_security_enabled" field.</summary>
        public const int IpFilterSecurityEnabledFieldNumber = 18;
        /// <summary>
        /// Field 18 uses tag 146 (18*8+2), two bytes on the wire; NullableBool wrapper.
        /// </summary>
        private NullableBool ipFilterSecurityEnabled_;
        public NullableBool IpFilterSecurityEnabled {
            get { return ipFilterSecurityEnabled_; }
            set {
                ipFilterSecurityEnabled_ = value;
            }
        }

        /// <summary>Field number for the "ip_port_security_enabled" field.</summary>
        public const int IpPortSecurityEnabledFieldNumber = 19;
        /// <summary>
        /// Field 19 uses tag 154 (19*8+2), two bytes on the wire; NullableBool wrapper.
        /// </summary>
        private NullableBool ipPortSecurityEnabled_;
        public NullableBool IpPortSecurityEnabled {
            get { return ipPortSecurityEnabled_; }
            set {
                ipPortSecurityEnabled_ = value;
            }
        }

        /// <summary>Field number for the "ip_sec_permit_ip_protocols" field.</summary>
        public const int IpSecPermitIpProtocolsFieldNumber = 20;
        /// <summary>
        /// Field 20 uses tag 162 (20*8+2); it is one string wrapper, not a repeated field.
        /// </summary>
        private Stream.GRPC.NullableString ipSecPermitIpProtocols_;
        public Stream.GRPC.NullableString IpSecPermitIpProtocols {
            get { return ipSecPermitIpProtocols_; }
            set {
                ipSecPermitIpProtocols_ = value;
            }
        }

        /// <summary>Field number for the "ip_sec_permit_tcp_ports" field.</summary>
        public const int IpSecPermitTcpPortsFieldNumber = 21;
        /// <summary>
        /// Field 21 uses tag 170 (21*8+2); as with field 20 the value is a single string wrapper.
        /// </summary>
        private Stream.GRPC.NullableString ipSecPermitTcpPorts_;
        public Stream.GRPC.NullableString IpSecPermitTcpPorts {
            get { return ipSecPermitTcpPorts_; }
            set {
                ipSecPermitTcpPorts_ = value;
            }
        }

        /// <summary>Field number for the "ip_subnet" field.</summary>
        public const int IpSubnetFieldNumber = 22;
        /// <summary>
        /// Field 22 uses tag 178 (22*8+2), written as 178, 1.
        /// </summary>
        private Stream.GRPC.NullableString ipSubnet_;
        public Stream.GRPC.NullableString IpSubnet {
            get { return ipSubnet_; }
            set {
                ipSubnet_ = value;
            }
        }

        /// <summary>Field number for the "mac_address" field.</summary>
        public const int MacAddressFieldNumber = 23;
        /// <summary>
        /// Field 23 uses tag 186 (23*8+2), written as 186, 1; the value is kept as a string wrapper
        /// with no format check in this class.
        /// </summary>
        private Stream.GRPC.NullableString macAddress_;
        public Stream.GRPC.NullableString MacAddress {
            get { return macAddress_; }
            set {
                macAddress_ = value;
            }
        }

        /// <summary>Field number for the "service_name" field.</summary>
        public const int ServiceNameFieldNumber = 24;
        /// <summary>
        /// Field 24 uses tag 194 (24*8+2), written as 194, 1.
        /// </summary>
        private Stream.GRPC.NullableString serviceName_;
        public Stream.GRPC.NullableString ServiceName {
            get { return serviceName_; }
            set {
                serviceName_ = value;
            }
        }

        /// <summary>Field number for the "tcpip_netbios_options" field.</summary>
        public const int TcpipNetbiosOptionsFieldNumber = 25;
        /// <summary>
        /// Field 25 uses tag 202 (25*8+2) and, like field 16, holds a NullableFloat wrapper rather
        /// than a string.
        /// </summary>
        private NullableFloat tcpipNetbiosOptions_;
        public NullableFloat TcpipNetbiosOptions {
            get { return tcpipNetbiosOptions_; }
            set {
                tcpipNetbiosOptions_ = value;
            }
        }

        /// <summary>Field number for the "wins_enable_lm_hosts_look_up" field.</summary>
        public const int WinsEnableLmHostsLookUpFieldNumber = 26;
        /// <summary>
        /// Field 26 uses tag 210 (26*8+2) with a NullableBool wrapper.
        /// </summary>
        private NullableBool winsEnableLmHostsLookUp_;
        public NullableBool WinsEnableLmHostsLookUp {
            get { return winsEnableLmHostsLookUp_; }
            set {
                winsEnableLmHostsLookUp_ = value;
            }
        }

        /// <summary>Field number for the "wins_primaryserver" field.</summary>
        public const int WinsPrimaryserverFieldNumber = 27;
        /// <summary>
        /// Field 27 uses tag 218 (27*8+2); the member names keep the lower-case "server" of the
        /// wire name "wins_primaryserver".
        /// </summary>
        private Stream.GRPC.NullableString winsPrimaryserver_;
        public Stream.GRPC.NullableString WinsPrimaryserver {
            get { return winsPrimaryserver_; }
            set {
                winsPrimaryserver_ = value;
            }
        }

        /// <summary>Field number for the "winsscope_id" field.</summary>
        public const int WinsscopeIdFieldNumber = 28;
        /// <summary>
        /// Field 28 uses tag 226 (28*8+2); the C# name WinsscopeId follows the wire name
        /// "winsscope_id".
        /// </summary>
        private Stream.GRPC.NullableString winsscopeId_;
        public Stream.GRPC.NullableString WinsscopeId {
            get { return winsscopeId_; }
            set {
                winsscopeId_ = value;
            }
        }

        /// <summary>Field number for the "wins_secondary_server" field.</summary>
        public const int WinsSecondaryServerFieldNumber = 29;
        /// <summary>
        /// Field 29 uses tag 234 (29*8+2), written as 234, 1.
        /// </summary>
        private Stream.GRPC.NullableString winsSecondaryServer_;
        public Stream.GRPC.NullableString WinsSecondaryServer {
            get { return winsSecondaryServer_; }
            set {
                winsSecondaryServer_ = value;
            }
        }

        /// <summary>Field number for the "last_changed" field.</summary>
        public const int LastChangedFieldNumber = 30;
        /// <summary>
        /// Field 30 uses tag 242 (30*8+2); it is typed as a string wrapper, so no date or time
        /// parsing happens in this class.
        /// </summary>
        private Stream.GRPC.NullableString lastChanged_;
        public Stream.GRPC.NullableString LastChanged {
            get { return lastChanged_; }
            set {
                lastChanged_ = value;
            }
        }

        /// <summary>Field number for the "index" field.</summary>
        public const int IndexFieldNumber = 31;
        /// <summary>
        /// Field 31 uses tag 250 (31*8+2), the highest tag here and still two bytes (250, 1); it is
        /// the only field with a NullableInt64 wrapper.
        /// </summary>
        private NullableInt64 index_;
        public NullableInt64 Index {
            get { return index_; }
            set {
                index_ = value;
            }
        }

        /// <summary>
        /// The as-cast turns any object that is not a Network, including null, into null, which the
        /// typed overload answers with false.
        /// </summary>
        public override bool Equals(object other) {
            return Equals(other as Network);
        }

        /// <summary>
        /// Compares field by field in field-number order and stops at the first difference; the
        /// reference check returns early when both sides are the same instance.
        /// </summary>
        public bool Equals(Network other) {
            if (ReferenceEquals(other, null)) {
                return false;
            }
            if (ReferenceEquals(other, this)) {
                return true;
            }
            // The static object.Equals treats two nulls as equal and one null as unequal, and
            // otherwise calls the wrapper's own Equals, so an absent field never equals a present
            // but empty one.
            if (!object.Equals(NetworkId, other.NetworkId)) return false;
            if (!object.Equals(DatabasePath, other.DatabasePath)) return false;
            if (!object.Equals(DefaultIpGateway, other.DefaultIpGateway)) return false;
            if (!object.Equals(Description, other.Description)) return false;
            if (!object.Equals(DhcpEnabled, other.DhcpEnabled)) return false;
            if (!object.Equals(DhcpServer, other.DhcpServer)) return false;
            if (!object.Equals(DnsDomain, other.DnsDomain)) return false;
            if (!object.Equals(DnsDomainSuffixSearchOrder, other.DnsDomainSuffixSearchOrder)) return false;
            if (!object.Equals(DnsEnabledForWinsResolution, other.DnsEnabledForWinsResolution)) return false;
            if (!object.Equals(DnsHostName, other.DnsHostName)) return false;
            if (!object.Equals(DnsServerSearchOrder, other.DnsServerSearchOrder)) return false;
            if (!object.Equals(DomainDnsRegistrationEnabled, other.DomainDnsRegistrationEnabled)) return false;
            if (!object.Equals(FullDnsRegistrationEnabled, other.FullDnsRegistrationEnabled)) return false;
            if (!object.Equals(GatewayCostMetric, other.GatewayCostMetric)) return false;
            if (!object.Equals(IpAddress, other.IpAddress)) return false;
            if (!object.Equals(IpConnectionMetric, other.IpConnectionMetric)) return false;
            if (!object.Equals(IpEnabled, other.IpEnabled)) return false;
            if (!object.Equals(IpFilterSecurityEnabled, other.IpFilterSecurityEnabled)) return false;
            if (!object.Equals(IpPortSecurityEnabled, other.IpPortSecurityEnabled)) return false;
            if (!object.Equals(IpSecPermitIpProtocols, other.IpSecPermitIpProtocols)) return false;
            if (!object.Equals(IpSecPermitTcpPorts, other.IpSecPermitTcpPorts)) return false;
            if (!object.Equals(IpSubnet, other.IpSubnet)) return false;
            if (!object.Equals(MacAddress, other.MacAddress)) return false;
            if (!object.Equals(ServiceName, other.ServiceName)) return false;
            if (!object.Equals(TcpipNetbiosOptions, other.TcpipNetbiosOptions)) return false;
            if (!object.Equals(WinsEnableLmHostsLookUp, other.WinsEnableLmHostsLookUp)) return false;
            if (!object.Equals(WinsPrimaryserver, other.WinsPrimaryserver)) return false;
            if (!object.Equals(WinsscopeId, other.WinsscopeId)) return false;
            if (!object.Equals(WinsSecondaryServer, other.WinsSecondaryServer)) return false;
            if (!object.Equals(LastChanged, other.LastChanged)) return false;
            if (!object.Equals(Index, other.Index)) return false;
            // Unknown fields count too: two messages with identical known fields but different
            // preserved unknown data are not equal.
            return Equals(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Starts at 1 and XORs in the hash of each present field, so a message with nothing set
        /// hashes to 1; it reads the same fields Equals compares, so equal messages always give
        /// equal hashes.
        /// </summary>
        public override int GetHashCode() {
            int hash = 1;
            if (networkId_ != null) hash ^= NetworkId.GetHashCode();
            if (databasePath_ != null) hash ^= DatabasePath.GetHashCode();
            if (defaultIpGateway_ != null) hash ^= DefaultIpGateway.GetHashCode();
            if (description_ != null) hash ^= Description.GetHashCode();
            if (dhcpEnabled_ != null) hash ^= DhcpEnabled.GetHashCode();
            if (dhcpServer_ != null) hash ^= DhcpServer.GetHashCode();
            if (dnsDomain_ != null) hash ^= DnsDomain.GetHashCode();
            if (dnsDomainSuffixSearchOrder_ != null) hash ^= DnsDomainSuffixSearchOrder.GetHashCode();
            if (dnsEnabledForWinsResolution_ != null) hash ^= DnsEnabledForWinsResolution.GetHashCode();
            if (dnsHostName_ != null) hash ^= DnsHostName.GetHashCode();
            if (dnsServerSearchOrder_ != null) hash ^= DnsServerSearchOrder.GetHashCode();
            if (domainDnsRegistrationEnabled_ != null) hash ^= DomainDnsRegistrationEnabled.GetHashCode();
            if (fullDnsRegistrationEnabled_ != null) hash ^= FullDnsRegistrationEnabled.GetHashCode();
            if (gatewayCostMetric_ != null) hash ^= GatewayCostMetric.GetHashCode();
            if (ipAddress_ != null) hash ^= IpAddress.GetHashCode();
            if (ipConnectionMetric_ != null) hash ^= IpConnectionMetric.GetHashCode();
            if (ipEnabled_ != null) hash ^= IpEnabled.GetHashCode();
            if (ipFilterSecurityEnabled_ != null) hash ^= IpFilterSecurityEnabled.GetHashCode();
            if (ipPortSecurityEnabled_ != null) hash ^= IpPortSecurityEnabled.GetHashCode();
            if (ipSecPermitIpProtocols_ != null) hash ^= IpSecPermitIpProtocols.GetHashCode();
            if (ipSecPermitTcpPorts_ != null) hash ^= IpSecPermitTcpPorts.GetHashCode();
            if (ipSubnet_ != null) hash ^= IpSubnet.GetHashCode();
            if (macAddress_ != null) hash ^= MacAddress.GetHashCode();
            if (serviceName_ != null) hash ^= ServiceName.GetHashCode();
            if (tcpipNetbiosOptions_ != null) hash ^= TcpipNetbiosOptions.GetHashCode();
            if (winsEnableLmHostsLookUp_ != null) hash ^= WinsEnableLmHostsLookUp.GetHashCode();
            if (winsPrimaryserver_ != null) hash ^= WinsPrimaryserver.GetHashCode();
            if (winsscopeId_ != null) hash ^= WinsscopeId.GetHashCode();
            if (winsSecondaryServer_ != null) hash ^= WinsSecondaryServer.GetHashCode();
            if (lastChanged_ != null) hash ^= LastChanged.GetHashCode();
            if (index_ != null) hash ^= Index.GetHashCode();
            // Unknown data affects the hash only when some was read or merged in, which keeps the
            // hash in step with the last check in Equals.
            if (_unknownFields != null) {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        /// <summary>
        /// Produces JSON through the descriptor for logging and debugging; the text is for people,
        /// not a stable format to parse back.
        /// </summary>
        public override string ToString() {
            return pb::JsonFormatter.ToDiagnosticString(this);
        }

        /// <summary>
        /// Hands this message to the output stream, which calls back into InternalWriteTo below, so
        /// the field order and tags used for every write come from that one method.
        /// </summary>
        public void WriteTo(pb::CodedOutputStream output) {
            output.WriteRawMessage(this);
        }
        /// <summary>
        /// Writes present fields in ascending field-number order, each as its tag followed by the
        /// wrapper's length prefix and body; absent fields produce no bytes at all, so an empty
        /// message writes nothing.
        /// </summary>
        void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
            if (networkId_ != null) {
                // 10 is field 1 with wire type 2 (1*8+2); it must match case 10 in
                // InternalMergeFrom or the value will not be read back into this field.
                output.WriteRawTag(10);
                output.WriteMessage(NetworkId);
            }
            if (databasePath_ != null) {
                output.WriteRawTag(18);
                output.WriteMessage(DatabasePath);
            }
            // Each block from here to field 15 has the same shape, differing only in the one-byte
            // tag, which rises by 8 per field number.
            if (defaultIpGateway_ != null) {
                output.WriteRawTag(26);
                output.WriteMessage(DefaultIpGateway);
            }
            if (description_ != null) {
                output.WriteRawTag(34);
                output.WriteMessage(Description);
            }
            // Boolean wrappers are written as sub-messages like the strings, so the tag still
            // carries wire type 2 (42 = 5*8+2).
            if (dhcpEnabled_ != null) {
                output.WriteRawTag(42);
                output.WriteMessage(DhcpEnabled);
            }
            if (dhcpServer_ != null) {
                output.WriteRawTag(50);
                output.WriteMessage(DhcpServer);
            }
            if (dnsDomain_ != null) {
                output.WriteRawTag(58);
                output.WriteMessage(DnsDomain);
            }
            if (dnsDomainSuffixSearchOrder_ != null) {
                output.WriteRawTag(66);
                output.WriteMessage(DnsDomainSuffixSearchOrder);
            }
            if (dnsEnabledForWinsResolution_ != null) {
                output.WriteRawTag(74);
                output.WriteMessage(DnsEnabledForWinsResolution);
            }
            if (dnsHostName_ != null) {
                output.WriteRawTag(82);
                output.WriteMessage(DnsHostName);
            }
            if (dnsServerSearchOrder_ != null) {
                output.WriteRawTag(90);
                output.WriteMessage(DnsServerSearchOrder);
            }
            if (domainDnsRegistrationEnabled_ != null) {
                output.WriteRawTag(98);
                output.WriteMessage(DomainDnsRegistrationEnabled);
            }
            if (fullDnsRegistrationEnabled_ != null) {
                output.WriteRawTag(106);
                output.WriteMessage(FullDnsRegistrationEnabled);
            }
            if (gatewayCostMetric_ != null) {
                output.WriteRawTag(114);
                output.WriteMessage(GatewayCostMetric);
            }
            if (ipAddress_ != null) {
                output.WriteRawTag(122);
                output.WriteMessage(IpAddress);
            }
            if (ipConnectionMetric_ != null) {
                // The varint tag 130 needs two bytes: 130 & 127 = 2 with the continuation bit
                // gives 130, then 130 >> 7 = 1; this is why the matching size line adds 2.
                output.WriteRawTag(130, 1);
                output.WriteMessage(IpConnectionMetric);
            }
            if (ipEnabled_ != null) {
                output.WriteRawTag(138, 1);
                output.WriteMessage(IpEnabled);
            }
            if (ipFilterSecurityEnabled_ != null) {
                output.WriteRawTag(146, 1);
                output.WriteMessage(IpFilterSecurityEnabled);
            }
            if (ipPortSecurityEnabled_ != null) {
                output.WriteRawTag(154, 1);
                output.WriteMessage(IpPortSecurityEnabled);
            }
            if (ipSecPermitIpProtocols_ != null) {
                output.WriteRawTag(162, 1);
                output.WriteMessage(IpSecPermitIpProtocols);
            }
            // Fields 16 to 31 all have tags from 130 to 250, so every one of them takes the
            // two-byte form ending in 1.
            if (ipSecPermitTcpPorts_ != null) {
                output.WriteRawTag(170, 1);
                output.WriteMessage(IpSecPermitTcpPorts);
            }
            if (ipSubnet_ != null) {
                output.WriteRawTag(178, 1);
                output.WriteMessage(IpSubnet);
            }
            if (macAddress_ != null) {
                output.WriteRawTag(186, 1);
                output.WriteMessage(MacAddress);
            }
            if (serviceName_ != null) {
                output.WriteRawTag(194, 1);
                output.WriteMessage(ServiceName);
            }
            if (tcpipNetbiosOptions_ != null) {
                output.WriteRawTag(202, 1);
                // Float wrappers go out as length-delimited sub-messages too, so the wire type in
                // tag 202 is still 2.
                output.WriteMessage(TcpipNetbiosOptions);
            }
            if (winsEnableLmHostsLookUp_ != null) {
                output.WriteRawTag(210, 1);
                output.WriteMessage(WinsEnableLmHostsLookUp);
            }
            if (winsPrimaryserver_ != null) {
                output.WriteRawTag(218, 1);
                output.WriteMessage(WinsPrimaryserver);
            }
            if (winsscopeId_ != null) {
                output.WriteRawTag(226, 1);
                output.WriteMessage(WinsscopeId);
            }
            if (winsSecondaryServer_ != null) {
                output.WriteRawTag(234, 1);
                output.WriteMessage(WinsSecondaryServer);
            }
            if (lastChanged_ != null) {
                output.WriteRawTag(242, 1);
                output.WriteMessage(LastChanged);
            }
            if (index_ != null) {
                output.WriteRawTag(250, 1);
                // Last known field; a field 32 would need tag 258, written as 130, 2, so the
                // pattern of a trailing 1 would not continue.
                output.WriteMessage(Index);
            }
            // Unknown data is written after every known field, so a round trip keeps it but may
            // move it from its original position among the known fields.
            if (_unknownFields != null) {
                _unknownFields.WriteTo(ref output);
            }
        }

        /// <summary>
        /// Must return exactly the number of bytes InternalWriteTo produces, because the runtime
        /// relies on it to size buffers and length prefixes; any field added to one method has to
        /// be added to the other.
        /// </summary>
        public int CalculateSize() {
            int size = 0;
            if (networkId_ != null) {
                // 1 byte for tag 10 plus ComputeMessageSize, which counts the wrapper's own length
                // prefix and body; for example a wrapper whose body is 5 bytes adds 1 + 1 + 5 = 7.
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(NetworkId);
            }
            if (databasePath_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DatabasePath);
            }
            if (defaultIpGateway_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DefaultIpGateway);
            }
            if (description_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(Description);
            }
            // Same shape as the string fields: the size of a boolean wrapper also includes its
            // length prefix, since it travels as a sub-message.
            if (dhcpEnabled_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DhcpEnabled);
            }
            if (dhcpServer_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DhcpServer);
            }
            if (dnsDomain_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsDomain);
            }
            if (dnsDomainSuffixSearchOrder_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsDomainSuffixSearchOrder);
            }
            if (dnsEnabledForWinsResolution_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsEnabledForWinsResolution);
            }
            if (dnsHostName_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsHostName);
            }
            if (dnsServerSearchOrder_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DnsServerSearchOrder);
            }
            if (domainDnsRegistrationEnabled_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(DomainDnsRegistrationEnabled);
            }
            if (fullDnsRegistrationEnabled_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(FullDnsRegistrationEnabled);
            }
            if (gatewayCostMetric_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(GatewayCostMetric);
            }
            // Field 15 is the last to use a one-byte tag, matching tag 122 in the writer.
            if (ipAddress_ != null) {
                size += 1 + pb::CodedOutputStream.ComputeMessageSize(IpAddress);
            }
            if (ipConnectionMetric_ != null) {
                // 2 tag bytes from here on, because tags 130 to 250 need two varint bytes; with a
                // 5-byte body this field adds 2 + 1 + 5 = 8.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpConnectionMetric);
            }
            if (ipEnabled_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpEnabled);
            }
            if (ipFilterSecurityEnabled_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpFilterSecurityEnabled);
            }
            if (ipPortSecurityEnabled_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpPortSecurityEnabled);
            }
            if (ipSecPermitIpProtocols_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpSecPermitIpProtocols);
            }
            if (ipSecPermitTcpPorts_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpSecPermitTcpPorts);
            }
            if (ipSubnet_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(IpSubnet);
            }
            if (macAddress_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(MacAddress);
            }
            if (serviceName_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(ServiceName);
            }
            // Float wrapper sized the same way as every other sub-message: 2 tag bytes plus
            // prefixed body.
            if (tcpipNetbiosOptions_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(TcpipNetbiosOptions);
            }
            if (winsEnableLmHostsLookUp_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(WinsEnableLmHostsLookUp);
            }
            if (winsPrimaryserver_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(WinsPrimaryserver);
            }
            if (winsscopeId_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(WinsscopeId);
            }
            if (winsSecondaryServer_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(WinsSecondaryServer);
            }
            if (lastChanged_ != null) {
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(LastChanged);
            }
            if (index_ != null) {
                // Last known field; the running total is still missing only the unknown data added
                // below.
                size += 2 + pb::CodedOutputStream.ComputeMessageSize(Index);
            }
            if (_unknownFields != null) {
                // Adds the exact size of the preserved unknown data, which InternalWriteTo writes
                // last.
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        /// <summary>
        /// Merges, not replaces: each field present in other is merged into this message's wrapper,
        /// and fields absent in other leave this message untouched, so merging an empty message
        /// changes nothing.
        /// </summary>
        public void MergeFrom(Network other) {
            // A null source is a silent no-op rather than an error.
            if (other == null) {
                return;
            }
            if (other.networkId_ != null) {
                if (networkId_ == null) {
                    // A fresh wrapper is created and then merged into, instead of taking other's
                    // reference, so this message never ends up sharing a wrapper instance with
                    // other.
                    NetworkId = new Stream.GRPC.NullableString();
                }
                // Delegates to the wrapper's own MergeFrom, so how two present values combine is
                // decided by the wrapper type, not here.
                NetworkId.MergeFrom(other.NetworkId);
            }
            if (other.databasePath_ != null) {
                if (databasePath_ == null) {
                    DatabasePath = new Stream.GRPC.NullableString();
                }
                DatabasePath.MergeFrom(other.DatabasePath);
            }
            if (other.defaultIpGateway_ != null) {
                if (defaultIpGateway_ == null) {
                    DefaultIpGateway = new Stream.GRPC.NullableString();
                }
                DefaultIpGateway.MergeFrom(other.DefaultIpGateway);
            }
            if (other.description_ != null) {
                if (description_ == null) {
                    Description = new Stream.GRPC.NullableString();
                }
                Description.MergeFrom(other.Description);
            }
            if (other.dhcpEnabled_ != null) {
                if (dhcpEnabled_ == null) {
                    // Boolean fields follow the same create-then-merge rule, using a new
                    // NullableBool when none is present yet.
                    DhcpEnabled = new NullableBool();
                }
                DhcpEnabled.MergeFrom(other.DhcpEnabled);
            }
            if (other.dhcpServer_ != null) {
                if (dhcpServer_ == null) {
                    DhcpServer = new Stream.GRPC.NullableString();
                }
                DhcpServer.MergeFrom(other.DhcpServer);
            }
            if (other.dnsDomain_ != null) {
                if (dnsDomain_ == null) {
                    DnsDomain = new Stream.GRPC.NullableString();
                }
                DnsDomain.MergeFrom(other.DnsDomain);
            }
            if (other.dnsDomainSuffixSearchOrder_ != null) {
                if (dnsDomainSuffixSearchOrder_ == null) {
                    DnsDomainSuffixSearchOrder = new Stream.GRPC.NullableString();
                }
                DnsDomainSuffixSearchOrder.MergeFrom(other.DnsDomainSuffixSearchOrder);
            }
            if (other.dnsEnabledForWinsResolution_ != null) {
                if (dnsEnabledForWinsResolution_ == null) {
                    DnsEnabledForWinsResolution = new NullableBool();
                }
                DnsEnabledForWinsResolution.MergeFrom(other.DnsEnabledForWinsResolution);
            }
            if (other.dnsHostName_ != null) {
                if (dnsHostName_ == null) {
                    DnsHostName = new Stream.GRPC.NullableString();
                }
                DnsHostName.MergeFrom(other.DnsHostName);
            }
            if (other.dnsServerSearchOrder_ != null) {
                if (dnsServerSearchOrder_ == null) {
                    DnsServerSearchOrder = new Stream.GRPC.NullableString();
                }
                DnsServerSearchOrder.MergeFrom(other.DnsServerSearchOrder);
            }
            if (other.domainDnsRegistrationEnabled_ != null) {
                if (domainDnsRegistrationEnabled_ == null) {
                    DomainDnsRegistrationEnabled = new NullableBool();
                }
                DomainDnsRegistrationEnabled.MergeFrom(other.DomainDnsRegistrationEnabled);
            }
            if (other.fullDnsRegistrationEnabled_ != null) {
                if (fullDnsRegistrationEnabled_ == null) {
                    FullDnsRegistrationEnabled = new NullableBool();
                }
                FullDnsRegistrationEnabled.MergeFrom(other.FullDnsRegistrationEnabled);
            }
            if (other.gatewayCostMetric_ != null) {
                if (gatewayCostMetric_ == null) {
                    GatewayCostMetric = new Stream.GRPC.NullableString();
                }
                GatewayCostMetric.MergeFrom(other.GatewayCostMetric);
            }
            if (other.ipAddress_ != null) {
                if (ipAddress_ == null) {
                    IpAddress = new Stream.GRPC.NullableString();
                }
                IpAddress.MergeFrom(other.IpAddress);
            }
            if (other.ipConnectionMetric_ != null) {
                if (ipConnectionMetric_ == null) {
                    // Float fields get a new NullableFloat before merging, matching the type
                    // written under tag 130.
                    IpConnectionMetric = new NullableFloat();
                }
                IpConnectionMetric.MergeFrom(other.IpConnectionMetric);
            }
            if (other.ipEnabled_ != null) {
                if (ipEnabled_ == null) {
                    IpEnabled = new NullableBool();
                }
                IpEnabled.MergeFrom(other.IpEnabled);
            }
            if (other.ipFilterSecurityEnabled_ != null) {
                if (ipFilterSecurityEnabled_ == null) {
                    IpFilterSecurityEnabled = new NullableBool();
                }
                IpFilterSecurityEnabled.MergeFrom(other.IpFilterSecurityEnabled);
            }
            if (other.ipPortSecurityEnabled_ != null) {
                if (ipPortSecurityEnabled_ == null) {
                    IpPortSecurityEnabled = new NullableBool();
                }
                IpPortSecurityEnabled.MergeFrom(other.IpPortSecurityEnabled);
            }
            if (other.ipSecPermitIpProtocols_ != null) {
                if (ipSecPermitIpProtocols_ == null) {
                    IpSecPermitIpProtocols = new Stream.GRPC.NullableString();
                }
                IpSecPermitIpProtocols.MergeFrom(other.IpSecPermitIpProtocols);
            }
            if (other.ipSecPermitTcpPorts_ != null) {
                if (ipSecPermitTcpPorts_ == null) {
                    IpSecPermitTcpPorts = new Stream.GRPC.NullableString();
                }
                IpSecPermitTcpPorts.MergeFrom(other.IpSecPermitTcpPorts);
            }
            if (other.ipSubnet_ != null) {
                if (ipSubnet_ == null) {
                    IpSubnet = new Stream.GRPC.NullableString();
                }
                IpSubnet.MergeFrom(other.IpSubnet);
            }
            if (other.macAddress_ != null) {
                if (macAddress_ == null) {
                    MacAddress = new Stream.GRPC.NullableString();
                }
                MacAddress.MergeFrom(other.MacAddress);
            }
            if (other.serviceName_ != null) {
                if (serviceName_ == null) {
                    ServiceName = new Stream.GRPC.NullableString();
                }
                ServiceName.MergeFrom(other.ServiceName);
            }
            if (other.tcpipNetbiosOptions_ != null) {
                if (tcpipNetbiosOptions_ == null) {
                    TcpipNetbiosOptions = new NullableFloat();
                }
                // When both sides already hold a wrapper, the existing instance in this message is
                // changed in place; any caller that kept a reference to it through the setter sees
                // the change.
                TcpipNetbiosOptions.MergeFrom(other.TcpipNetbiosOptions);
            }
            if (other.winsEnableLmHostsLookUp_ != null) {
                if (winsEnableLmHostsLookUp_ == null) {
                    WinsEnableLmHostsLookUp = new NullableBool();
                }
                WinsEnableLmHostsLookUp.MergeFrom(other.WinsEnableLmHostsLookUp);
            }
            if (other.winsPrimaryserver_ != null) {
                if (winsPrimaryserver_ == null) {
                    WinsPrimaryserver = new Stream.GRPC.NullableString();
                }
                WinsPrimaryserver.MergeFrom(other.WinsPrimaryserver);
            }
            if (other.winsscopeId_ != null) {
                if (winsscopeId_ == null) {
                    WinsscopeId = new Stream.GRPC.NullableString();
                }
                WinsscopeId.MergeFrom(other.WinsscopeId);
            }
            if (other.winsSecondaryServer_ != null) {
                if (winsSecondaryServer_ == null) {
                    WinsSecondaryServer = new Stream.GRPC.NullableString();
                }
                WinsSecondaryServer.MergeFrom(other.WinsSecondaryServer);
            }
            if (other.lastChanged_ != null) {
                if (lastChanged_ == null) {
                    LastChanged = new Stream.GRPC.NullableString();
                }
                LastChanged.MergeFrom(other.LastChanged);
            }
            if (other.index_ != null) {
                if (index_ == null) {
                    // The only NullableInt64 field; created on demand like the others before
                    // merging.
                    Index = new NullableInt64();
                }
                Index.MergeFrom(other.Index);
            }
            // Unknown data from both sides is combined, so nothing other preserved is lost by
            // merging.
            _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        /// <summary>
        /// Feeds the stream through the runtime, which calls InternalMergeFrom below; reading into
        /// an already populated message merges rather than clears.
        /// </summary>
        public void MergeFrom(pb::CodedInputStream input) {
            input.ReadRawMessage(this);
        }
        /// <summary>
        /// Reads tag after tag and routes each to its field; a field that appears more than once is
        /// merged into the same wrapper, so later occurrences combine with earlier ones instead of
        /// replacing them.
        /// </summary>
        void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
            uint tag;
            // ReadTag returns 0 at the end of the input, or at the end of the current
            // length-limited region when this message is nested, which ends the loop.
            while ((tag = input.ReadTag()) != 0) {
            switch(tag) {
                    default:
                        // Any tag with no case is kept, including a known field number sent with
                        // another wire type; for example tag 8 (field 1 as a varint) lands here,
                        // not in case 10.
                        _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                    // Tag 10 is field 1 as a length-delimited sub-message, the same value
                    // InternalWriteTo writes.
                    case 10: {
                        if (networkId_ == null) {
                            // The wrapper is created only when missing, so existing content from
                            // earlier reads or merges is kept and read into.
                            NetworkId = new Stream.GRPC.NullableString();
                        }
                        // ReadMessage reads the length prefix and then merges that many bytes into
                        // the wrapper.
                        input.ReadMessage(NetworkId);
                        break;
                    }
                    case 18: {
                        if (databasePath_ == null) {
                            DatabasePath = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DatabasePath);
                        break;
                    }
                    case 26: {
                        if (defaultIpGateway_ == null) {
                            DefaultIpGateway = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DefaultIpGateway);
                        break;
                    }
                    case 34: {
                        if (description_ == null) {
                            Description = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(Description);
                        break;
                    }
                    // Boolean fields arrive as sub-messages as well, so their case value also
                    // carries wire type 2 (42 = 5*8+2).
                    case 42: {
                        if (dhcpEnabled_ == null) {
                            DhcpEnabled = new NullableBool();
                        }
                        input.ReadMessage(DhcpEnabled);
                        break;
                    }
                    case 50: {
                        if (dhcpServer_ == null) {
                            DhcpServer = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DhcpServer);
                        break;
                    }
                    case 58: {
                        if (dnsDomain_ == null) {
                            DnsDomain = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DnsDomain);
                        break;
                    }
                    case 66: {
                        if (dnsDomainSuffixSearchOrder_ == null) {
                            DnsDomainSuffixSearchOrder = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DnsDomainSuffixSearchOrder);
                        break;
                    }
                    case 74: {
                        if (dnsEnabledForWinsResolution_ == null) {
                            DnsEnabledForWinsResolution = new NullableBool();
                        }
                        input.ReadMessage(DnsEnabledForWinsResolution);
                        break;
                    }
                    case 82: {
                        if (dnsHostName_ == null) {
                            DnsHostName = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DnsHostName);
                        break;
                    }
                    case 90: {
                        if (dnsServerSearchOrder_ == null) {
                            DnsServerSearchOrder = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(DnsServerSearchOrder);
                        break;
                    }
                    case 98: {
                        if (domainDnsRegistrationEnabled_ == null) {
                            DomainDnsRegistrationEnabled = new NullableBool();
                        }
                        input.ReadMessage(DomainDnsRegistrationEnabled);
                        break;
                    }
                    case 106: {
                        if (fullDnsRegistrationEnabled_ == null) {
                            FullDnsRegistrationEnabled = new NullableBool();
                        }
                        input.ReadMessage(FullDnsRegistrationEnabled);
                        break;
                    }
                    case 114: {
                        if (gatewayCostMetric_ == null) {
                            GatewayCostMetric = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(GatewayCostMetric);
                        break;
                    }
                    // Last case with a one-byte tag; from here on ReadTag has already decoded two
                    // bytes into one value.
                    case 122: {
                        if (ipAddress_ == null) {
                            IpAddress = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(IpAddress);
                        break;
                    }
                    // ReadTag returns the decoded varint, so the two bytes 130, 1 arrive as the
                    // single value 130 and match this case.
                    case 130: {
                        if (ipConnectionMetric_ == null) {
                            // Creates a NullableFloat here, matching the type the writer uses for
                            // field 16; a different wrapper type would misread the bytes.
                            IpConnectionMetric = new NullableFloat();
                        }
                        input.ReadMessage(IpConnectionMetric);
                        break;
                    }
                    case 138: {
                        if (ipEnabled_ == null) {
                            IpEnabled = new NullableBool();
                        }
                        input.ReadMessage(IpEnabled);
                        break;
                    }
                    case 146: {
                        if (ipFilterSecurityEnabled_ == null) {
                            IpFilterSecurityEnabled = new NullableBool();
                        }
                        input.ReadMessage(IpFilterSecurityEnabled);
                        break;
                    }
                    case 154: {
                        if (ipPortSecurityEnabled_ == null) {
                            IpPortSecurityEnabled = new NullableBool();
                        }
                        input.ReadMessage(IpPortSecurityEnabled);
                        break;
                    }
                    case 162: {
                        if (ipSecPermitIpProtocols_ == null) {
                            IpSecPermitIpProtocols = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(IpSecPermitIpProtocols);
                        break;
                    }
                    case 170: {
                        if (ipSecPermitTcpPorts_ == null) {
                            IpSecPermitTcpPorts = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(IpSecPermitTcpPorts);
                        break;
                    }
                    case 178: {
                        if (ipSubnet_ == null) {
                            IpSubnet = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(IpSubnet);
                        break;
                    }
                    case 186: {
                        if (macAddress_ == null) {
                            MacAddress = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(MacAddress);
                        break;
                    }
                    case 194: {
                        if (serviceName_ == null) {
                            ServiceName = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(ServiceName);
                        break;
                    }
                    // Float wrapper for field 25; like field 16, the case value uses wire type 2
                    // (25*8+2 = 202).
                    case 202: {
                        if (tcpipNetbiosOptions_ == null) {
                            TcpipNetbiosOptions = new NullableFloat();
                        }
                        input.ReadMessage(TcpipNetbiosOptions);
                        break;
                    }
                    case 210: {
                        if (winsEnableLmHostsLookUp_ == null) {
                            WinsEnableLmHostsLookUp = new NullableBool();
                        }
                        input.ReadMessage(WinsEnableLmHostsLookUp);
                        break;
                    }
                    // Tags keep rising by 8 per field number, so each case value is its field
                    // number times 8 plus 2.
                    case 218: {
                        if (winsPrimaryserver_ == null) {
                            WinsPrimaryserver = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(WinsPrimaryserver);
                        break;
                    }
                    case 226: {
                        if (winsscopeId_ == null) {
                            WinsscopeId = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(WinsscopeId);
                        break;
                    }
                    case 234: {
                        if (winsSecondaryServer_ == null) {
                            WinsSecondaryServer = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(WinsSecondaryServer);
                        break;
                    }
                    // String wrapper for field 30; the text is stored as read, with no parsing.
                    case 242: {
                        if (lastChanged_ == null) {
                            LastChanged = new Stream.GRPC.NullableString();
                        }
                        input.ReadMessage(LastChanged);
                        break;
                    }
                    // Highest known tag; anything above 250, or any other wire type for these
                    // fields, falls to the default case and is preserved.
                    case 250: {
                        if (index_ == null) {
                            Index = new NullableInt64();
                        }
                        // Merged like every other sub-message, so a repeated field 31 in the input
                        // combines into one NullableInt64.
                        input.ReadMessage(Index);
                        break;
                    }
                }
            }
        }
    }
}
