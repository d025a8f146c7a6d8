/*
 * Carries a scanning asset plus two flags; the asset and forceHpe are fixed at construction, while
 * ForceStartDate can still be changed afterwards.
 */
using PrineMex.Domain.Scanning;

namespace Ralvorix.WarrantyScanning.Helper
{
    public class NormalWarranty
    {
        private readonly IScanningAsset scanningAsset;
        private readonly bool forceHpe;
        private bool forceStartDate;

        /// <summary>
        /// This form leaves the asset null and both flags false, so code reading ScanningAsset must
        /// allow for null.
        /// </summary>
        public NormalWarranty()
        {

        }

        public NormalWarranty(IScanningAsset scanningAsset, bool forceHpe = false, bool forceStartDate = false)
        {
            this.scanningAsset = scanningAsset;
            this.forceHpe = forceHpe;
            // Goes through the property setter, which is the only writable member.
            ForceStartDate = forceStartDate;
        }

        public IScanningAsset ScanningAsset
        {
            get
            {
                return scanningAsset;
            }
        }

        public bool ForceHpe
        {
            get
            {
                return forceHpe;
            }
        }

        public bool ForceStartDate
        {
            get
            {
                return forceStartDate;
            }
            set
            {
                forceStartDate = value;
            }
        }
    }
}
