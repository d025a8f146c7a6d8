/*
 * Pairs one scanning asset with its list of Warranty records in a plain mutable holder; both start
 * null, and the setters store whatever they are given without checks.
 */
using PrineMex.Domain.Scanning;
using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Helper
{
    public class AssetWarranty
    {
        private IScanningAsset scanningasset;
        private List<Warranty> warranties;

        public IScanningAsset ScanningAsset
        {
            get { return scanningasset; }
            set { scanningasset = value; }
        }

        public List<Warranty> Warranties
        {
            get { return warranties; }
            set { warranties = value; }
        }
    }
}
