namespace Ralvorix.WarrantyScanning.Dell
{
    /// <summary>
    /// One asset of Dell's asset-entitlements response; names match its JSON fields.
    /// </summary>
    internal class DellEntitlementRecord
    {
        public string serviceTag { get; set; }

        public DateTime? shipDate { get; set; }

        /// <summary>
        /// Dell's country code, mapped to ISO through <see cref="DellCountries"/>.
        /// </summary>
        public string countryCode { get; set; }

        public List<DellEntitlement> entitlements { get; set; }
    }

    /// <summary>
    /// One coverage period of an asset.
    /// </summary>
    internal class DellEntitlement
    {
        public DateTime? startDate { get; set; }

        public DateTime? endDate { get; set; }

        public string serviceLevelDescription { get; set; }

        public Warranty ToWarranty(DellEntitlementRecord record, string isoCountryCode)
        {
            return new Warranty
            {
                WarrantyStartDate = startDate,
                WarrantyEndDate = endDate,
                ServiceType = serviceLevelDescription,
                PurchaseCountry = isoCountryCode,
                ShipDate = record.shipDate
            };
        }
    }
}
