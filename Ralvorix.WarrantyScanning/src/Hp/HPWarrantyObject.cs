using Ralvorix.WarrantyScanning.Helper;
using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// Class representing an HP warranty object including product info and offers.
    /// </summary>
    public class HPWarrantyObject
    {
        /// <summary>
        /// Null until set; callers must check before reading product details.
        /// </summary>
        private Product _product;
        /// <summary>
        /// May be null rather than empty when no offers were assigned.
        /// </summary>
        private List<Offer> _offers;

        /// <summary>
        /// Product information.
        /// </summary>
        public Product product { get => _product; set => _product = value; }

        /// <summary>
        /// List of offers.
        /// </summary>
        public List<Offer> offers { get => _offers; set => _offers = value; }
    }
}
