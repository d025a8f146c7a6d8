/*
 * Shared base for the IP configurations of VM network interfaces, scale-set network interfaces and
 * subnets. Its protected constructors let each subclass either start empty or copy another
 * configuration. Each subclass copy constructor then adds its own parent id on top of the base
 * copy.
 */
using System.Linq;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class IpConfiguration : AzureBaseType
    {
        /// <summary>
        /// Protected, so only subclasses can construct it; every property starts at its default
        /// value.
        /// </summary>
        protected IpConfiguration()
        { }

        /// <summary>
        /// Copies the listed inherited and own members from ipconfig; a null ipconfig throws
        /// NullReferenceException on the first assignment.
        /// </summary>
        protected IpConfiguration(IpConfiguration ipconfig)
        {
            AzureId = ipconfig.AzureId;
            Region = ipconfig.Region;
            Name = ipconfig.Name;
            ProvisioningState = ipconfig.ProvisioningState;
            // Tags is rebuilt as a new dictionary, so the copy and the source do not share one; a
            // null Tags stays null.
            Tags = ipconfig.Tags?.ToDictionary(x => x.Key, x => x.Value);
            PrivateIpAddress = ipconfig.PrivateIpAddress;
            PrivateIpAddressVersion = ipconfig.PrivateIpAddressVersion;
            PrivateIpAllocationMethod = ipconfig.PrivateIpAllocationMethod;
            PublicIpAddress = ipconfig.PublicIpAddress;
            PublicIpAddressVersion = ipconfig.PublicIpAddressVersion;
            PublicIpAllocationMethod = ipconfig.PublicIpAllocationMethod;
            Fqdn = ipconfig.Fqdn;
            ReverseFqdn = ipconfig.ReverseFqdn;
            LeafDomainLabel = ipconfig.LeafDomainLabel;
            IsPrimary = ipconfig.IsPrimary;
            IdleTimeoutInMinutes = ipconfig.IdleTimeoutInMinutes;
            HasAssignedLoadBalancer = ipconfig.HasAssignedLoadBalancer;
        }

        #region Properties

        public string PrivateIpAddress { get; set; }

        public string PrivateIpAddressVersion { get; set; }

        public string PrivateIpAllocationMethod { get; set; }

        public string PublicIpAddress { get; set; }

        public string PublicIpAddressVersion { get; set; }

        public string PublicIpAllocationMethod { get; set; }

        public string Fqdn { get; set; }

        public string ReverseFqdn { get; set; }

        public string LeafDomainLabel { get; set; }

        public bool IsPrimary { get; set; }

        public int IdleTimeoutInMinutes { get; set; }

        public bool HasAssignedLoadBalancer { get; set; }

        #endregion Properties
    }
}
