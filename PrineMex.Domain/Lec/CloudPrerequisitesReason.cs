using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public class CloudPrerequisitesReason
    {
        public int ReasonId { get; set; }
        public int CloudPrerequisitesCheckId { get; set; }
        public CloudPrerequisite PrerequisiteType { get; set; }
        public string Reason { get; set; }
        public CloudPrerequisitesCheck CloudPrerequisitesCheck { get; set; }
    }
}
