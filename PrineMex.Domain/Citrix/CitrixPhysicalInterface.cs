/*
 * Describes a network interface in a pool: hardware identity (MAC, PCI bus path, vendor), IPv4 and
 * IPv6 addressing with their configuration modes, and link state and role flags. Most values are
 * nullable or strings, so an attribute that was not reported stays null instead of taking a
 * default. Hosts and Networks have no initializer and stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixPhysicalInterface
    {
        public int InterfaceId { get; set; }
        
        public int PoolId { get; set; }
        
        public string DeviceName { get; set; }
        
        public string Mac { get; set; }
        
        /// <summary>
        /// Mtu and Speed are nullable longs, so a reported zero and a missing value stay distinct.
        /// </summary>
        public long? Mtu { get; set; }
        
        public string Dns { get; set; }
        
        public string Ip { get; set; }
        
        public string Netmask { get; set; }
        
        public string Gateway { get; set; }
        
        public string Vendor { get; set; }
        
        public long? Speed { get; set; }
        
        public DateTime? LastUpdated { get; set; }
        
        public bool? CurrentlyAttached { get; set; }
        
        public bool? DisallowUnplug { get; set; }
        
        public string IpV6 { get; set; }
        
        public string Device { get; set; }
        
        public string IpConfigurationMode { get; set; }
        
        public string IpV6ConfigurationMode { get; set; }
        
        public string IpV6Gateway { get; set; }
        
        public bool? Managed { get; set; }
        
        public bool? Management { get; set; }
        
        public bool? Physical { get; set; }
        
        public string PrimaryAddressType { get; set; }
        
        public bool? Carier { get; set; }
        
        public bool? Duplex { get; set; }
        
        public string DeviceId { get; set; }
        
        public string PciBusPath { get; set; }
        
        public string VendorId { get; set; }
        
        public string VendorName { get; set; }
        
        /// <summary>
        /// HostUuid and InterfaceUuid hold identifiers as text, while PoolId is the numeric link to
        /// the owning pool.
        /// </summary>
        public string HostUuid { get; set; }

        public string InterfaceUuid { get; set; }
        
        public List<CitrixHost> Hosts { get; set; }
        
        public List<CitrixNetwork> Networks { get; set; }
    }
}
