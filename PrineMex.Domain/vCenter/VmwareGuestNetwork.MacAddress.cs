using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.vCenter
{
    public partial class VmwareGuestNetwork
    {
        /// <summary>The adapter's MAC address under the name the VMware guest save reads (Mac).</summary>
        [NotMapped]
        public string MacAddress { get => Mac; set => Mac = value; }
    }
}
