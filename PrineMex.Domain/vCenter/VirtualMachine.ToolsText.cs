using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.vCenter
{
    public partial class VirtualMachine
    {
        /// <summary>
        /// The VMware Tools states as the vSphere API names them (e.g. "toolsOk", "guestToolsRunning",
        /// "guestToolsCurrent"): ToolsStatus and its two neighbours hold them as StatusMapper's codes, the VMware guest
        /// save translates these into the *AsByte columns (TranslateToolsFields). Not stored.
        /// </summary>
        [NotMapped]
        public string ToolsStatusText { get; set; }

        [NotMapped]
        public string ToolsRunningStatusText { get; set; }

        [NotMapped]
        public string ToolsVersionStatusText { get; set; }
    }
}
