/*
 * Members shared by VM and scale-set network interfaces. Each of the two DNS server lists is held
 * both as a list and as a comma-joined string. Every setter rewrites the partner form, so
 * whichever form was set last decides both.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public abstract class NetworkInterfaceBase : AzureBaseType
    {
        /// <summary>
        /// These assignments go through the setters, so both internal strings are also filled from
        /// the empty lists at construction.
        /// </summary>
        protected NetworkInterfaceBase()
        {
            DnsServers = new List<string>();
            AppliedDnsServers = new List<string>();
        }

        #region Properties

        public string MacAddress { get; set; }

        public bool IsPrimaryNetworkInterface { get; set; }

        public bool IsAcceleratedNetworkingEnabled { get; set; }

        public bool IsIpForwardingEnabled { get; set; }

        public string InternalDnsNameLabel { get; set; }

        public string InternalFqdn { get; set; }
        
        public string InternalDomainNameSuffix { get; set; }
        
        public NetworkSecurityGroup NetworkSecurityGroup { get; set; }

        /// <summary>
        /// Nullable, so an interface may have no security group id.
        /// </summary>
        public int? NetworkSecurityGroupId { get; set; }

        /// <summary>
        /// NotMapped keeps this list out of the data model, which leaves DnsServersInternal as the
        /// mapped form. Only this setter syncs the two, so calling Add on the returned list does
        /// not reach DnsServersInternal.
        /// </summary>
        [NotMapped]
        public List<string> DnsServers
        {
            get { return _dnsServers; }
            set
            {
                _dnsServers = value;
                _dnsServersInternal = MappingHelpers.GetStringFromList(_dnsServers, ",");
            }
        }
        private string _dnsServersInternal;
        private List<string> _dnsServers;

        /// <summary>
        /// Setting the string reparses it into _dnsServers, using a comma as the separator.
        /// </summary>
        public string DnsServersInternal
        {
            get { return _dnsServersInternal; }
            set
            {
                _dnsServersInternal = value;
                _dnsServers = MappingHelpers.GetListFromString(_dnsServersInternal, ",");
            }
        }

        /// <summary>
        /// Uses the same two-form scheme as DnsServers, kept separately for the applied DNS
        /// servers.
        /// </summary>
        [NotMapped]
        public List<string> AppliedDnsServers
        {
            get { return _appliedDnsServers; }
            set
            {
                _appliedDnsServers = value;
                _appliedDnsServersInternal = MappingHelpers.GetStringFromList(_appliedDnsServers, ",");
            }
        }
        private string _appliedDnsServersInternal;
        private List<string> _appliedDnsServers;

        public string AppliedDnsServersInternal
        {
            get { return _appliedDnsServersInternal; }
            set
            {
                _appliedDnsServersInternal = value;
                _appliedDnsServers = MappingHelpers.GetListFromString(_appliedDnsServersInternal, ",");
            }
        }

        #endregion Properties
    }
}
