using System.Runtime.InteropServices;

namespace PrineMex.Domain.Warranty
{
    [ComVisible(false)]
    public class WarrantyPrerequisites
    {
        public int WarrantyPrerequisitesCheckId { get; set; }
        public string ServerName { get; set; }
        public bool HasInternetAccess { get; set; }
        public DateTime CheckStarted { get; set; }
    }
}
