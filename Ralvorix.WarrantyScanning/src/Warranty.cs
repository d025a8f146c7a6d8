/*
 * Carries one warranty entry's coverage dates, service type, purchase country, ship date and a
 * flag as public fields. The dates are nullable, so absent values stay null.
 */
using System;

namespace Ralvorix.WarrantyScanning
{
    public class Warranty
    {
        # region Constructors

        public Warranty()
        {
        }

        # endregion

        # region Variables

        public DateTime? WarrantyStartDate;
        public DateTime? WarrantyEndDate;
        public string ServiceType;
        public string PurchaseCountry;
        public DateTime? ShipDate;
        public bool IsSilly;

        # endregion
    }
}
