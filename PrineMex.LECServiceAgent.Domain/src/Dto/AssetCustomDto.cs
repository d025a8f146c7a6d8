/*
 * Holds the user-editable and custom fields attached to an asset and travels inside AssetDto as
 * its AssetCustom part. Nearly every field is nullable, so an unset value stays distinguishable
 * from an empty string or false. Several plain fields come paired with a nullable bool "Lock" flag
 * of matching name, for example Location with LocationLock and Model with ModelLock. The flags are
 * only carried here, and their effect is decided wherever the DTO is read.
 */
using System;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetCustomDto
    {
        public AssetStateDto State { get; set; }
        public DateTime? PurchaseDate { get; set; }
        public DateTime? WarrantyDate { get; set; }
        public DateTime? LastFullBackup { get; set; }
        public DateTime? LastPatched { get; set; }
        public DateTime? LastFullImage { get; set; }
        public string OrderNumber { get; set; }
        public string Comments { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// A null lock flag means no value was supplied, which is different from an explicit false.
        /// </summary>
        public bool? LocationLock { get; set; }
        public string Building { get; set; }
        public string Department { get; set; }
        public string BranchOffice { get; set; }
        public string BarCode { get; set; }
        public string Manufacturer { get; set; }
        public bool? ManufacturerLock { get; set; }
        public string Contact { get; set; }
        public bool? ContactLock { get; set; }
        public string Model { get; set; }
        public bool? ModelLock { get; set; }
        public string Serialnumber { get; set; }
        public bool? SerialnumberLock { get; set; }
        /// <summary>
        /// Twenty free-form text slots with no fixed meaning in this type.
        /// </summary>
        public string Custom1 { get; set; }
        public string Custom2 { get; set; }
        public string Custom3 { get; set; }
        public string Custom4 { get; set; }
        public string Custom5 { get; set; }
        public string Custom6 { get; set; }
        public string Custom7 { get; set; }
        public string Custom8 { get; set; }
        public string Custom9 { get; set; }
        public string Custom10 { get; set; }
        public string Custom11 { get; set; }
        public string Custom12 { get; set; }
        public string Custom13 { get; set; }
        public string Custom14 { get; set; }
        public string Custom15 { get; set; }
        public string Custom16 { get; set; }
        public string Custom17 { get; set; }
        public string Custom18 { get; set; }
        public string Custom19 { get; set; }
        public string Custom20 { get; set; }
        public string DnsName { get; set; }
        /// <summary>
        /// These two flags belong to the date fields declared near the top, PurchaseDate and
        /// WarrantyDate.
        /// </summary>
        public bool? PurchaseDateLock { get; set; }
        public bool? WarrantyDateLock { get; set; }
        public string SystemSku { get; set; }
        public bool? PreventCleanup { get; set; }
        public bool? LockSystemSku { get; set; }
    }
}
