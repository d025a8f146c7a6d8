/*
 * Holds three data-only entity classes for scanned assets. AssetCustom carries an asset's extended
 * details: purchase and warranty dates, placement, vendor data, service banners, twenty free-form
 * custom fields and per-field lock flags. AssetMacAddress keeps one MAC row per address, and
 * AssetType keeps a type name, icon strings and a cloud id. The classes share no state and link
 * only through the AssetID values they store. Apart from the AssetCustom constructor defaults and
 * its Id alias, none of them has behaviour.
 */
using System;
using System.Runtime.InteropServices;
using PrineMex.Domain.ExtendedDisplay;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public partial class AssetCustom {
        /// <summary>
        /// Defaults: State 1, Lastchanged set to construction time, all custom fields empty rather
        /// than null, and both cleanup and dmidecode flags off.
        /// </summary>
        public AssetCustom() {
            // State starts at 1 instead of the int default of 0, so a new record never carries 0
            // unless a caller sets it.
            State = 1;
            // DateTime.Now gives local time, so Lastchanged compares correctly only with other
            // local-time stamps; nothing here updates it after construction, so later edits must
            // set it again.
            Lastchanged = DateTime.Now;

            // Empty strings let callers concatenate or compare custom fields without null checks,
            // but the public setters still accept null afterwards.
            Custom1 = "";
            Custom2 = "";
            Custom3 = "";
            Custom4 = "";
            Custom5 = "";
            Custom6 = "";
            Custom7 = "";
            Custom8 = "";
            Custom9 = "";
            Custom10 = "";
            Custom11 = "";
            Custom12 = "";
            Custom13 = "";
            Custom14 = "";
            Custom15 = "";
            Custom16 = "";
            Custom17 = "";
            Custom18 = "";
            Custom19 = "";
            Custom20 = "";
            // PreventCleanup is nullable, so false here is an explicit value and not unset.
            PreventCleanup = false;
            // DmidecodeError is a plain bool, unlike PreventCleanup, so it can only be true or
            // false.
            DmidecodeError = false;
        }
        /// <summary>
        /// Id reads and writes AssetID directly, so setting either one changes both.
        /// </summary>
        public int Id { get => AssetID; set => AssetID = value; }
        public int AssetID { get; set; }
        public int State { get; set; }
        /// <summary>
        /// Nullable date fields use null for a date that was never recorded; the constructor gives
        /// none of them a default.
        /// </summary>
        public DateTime? PurchaseDate { get; set; }
        public DateTime? Warrantydate { get; set; }
        public DateTime? LastPatched { get; set; }
        public DateTime? LastFullbackup { get; set; }
        public DateTime? LastFullimage { get; set; }
        public string OrderNumber { get; set; }
        public string Comments { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Each nullable *Lock flag pairs with the field before it; null means no lock was
        /// recorded.
        /// </summary>
        public bool? LocationLock { get; set; }
        public string Building { get; set; }
        public string Department { get; set; }
        public string Branchoffice { get; set; }
        public string BarCode { get; set; }
        public string Manufacturer { get; set; }
        public bool? ManufacturerLock { get; set; }
        public string Contact { get; set; }
        public bool? ContactLock { get; set; }
        public string Model { get; set; }
        public bool? ModelLock { get; set; }
        public string HttpTitle { get; set; }
        public string HttpServer { get; set; }
        public string HttpsServer { get; set; }
        public string SnmpOid { get; set; }
        public string SmtPheader { get; set; }
        public string FtPheader { get; set; }
        public DateTime Lastchanged { get; set; }
        public string Serialnumber { get; set; }
        public bool? SerialnumberLock { get; set; }
        /// <summary>
        /// Nullable because not every asset reports a page count.
        /// </summary>
        public decimal? Printedpages { get; set; }
        public string Printerstatus { get; set; }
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
        public string SshServer { get; set; }
        /// <summary>
        /// These two locks sit apart from PurchaseDate and Warrantydate, whose names they carry.
        /// </summary>
        public bool? PurchaseDateLock { get; set; }
        public bool? WarrantyDateLock { get; set; }
        public string SystemSku { get; set; }
        public bool? PreventCleanup { get; set; }
        public bool? LockSystemSku { get; set; }
        public bool DmidecodeError { get; set; }
        public string CouldScanNtLogEvent { get; set; }
        /// <summary>
        /// The ExtendedDisplayUni object and ExtendedDisplayUniId are separate properties that
        /// nothing here keeps in step, so setting one does not update the other.
        /// </summary>
        public ExtendedDisplayUni ExtendedDisplayUni { get; set; }
        public int? ExtendedDisplayUniId { get; set; }
        public string FirmwareVersion { get; set; }
        public bool? IsNetworkNode { get; set; }
        public string SerialNumberScanned { get; set; }
        public string VesaManufacturerCode { get; set; }
    }

    /// <summary>
    /// One row per MAC address of an asset, apart from the single Mac field on Asset.
    /// </summary>
    [ComVisible(false)]
    public partial class AssetMacAddress {
        /// <summary>
        /// MacID is a long while AssetID is an int, so MAC rows can outnumber the asset ids they
        /// point to.
        /// </summary>
        public long MacID { get; set; }
        public int AssetID { get; set; }
        public string Mac { get; set; }
        public DateTime LastChanged { get; set; }
        public ScannedBy FoundByLastScanTypeBitmask { get; set; }
        public bool IsSvi { get; set; }
    }

    [ComVisible(false)]
    public class AssetType : ICloud {
        public int Id { get; set; }
        public string AssetTypename { get; set; }
        public string AssetTypeIcon10 { get; set; }
        public string AssetTypeIcon16 { get; set; }
        public string AssetTypeIcon48 { get; set; }
        public DateTime LastChanged { get; set; }
        public string CloudId { get; set; }
    }
}
