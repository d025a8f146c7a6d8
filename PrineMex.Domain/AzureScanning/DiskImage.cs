/*
 * Plain holder for the four strings that name a disk image (offer, SKU, publisher and version); it
 * has no id and no links.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class DiskImage
    {
        #region Properties

        public string Offer { get; set; }

        public string Sku { get; set; }

        public string Publisher { get; set; }

        public string Version { get; set; }

        #endregion Properties
    }
}
