using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Warranty
{
    [ComVisible(false)]
    public class WarrantyPrerequisites : IPrerequisitesCheck
    {
        public int WarrantyPrerequisitesCheckId { get; set; }
        public string ServerName { get; set; }
        public PrerequisiteResultStatus HasInternetAccess { get; set; }
        public DateTime CheckStarted { get; set; }

        /// <summary>
        /// Finished once the internet check has a result.
        /// </summary>
        public bool IsFinished() => HasInternetAccess != PrerequisiteResultStatus.Unknown;
    }
}
