/*
 * Models one scanned device as a mutable record of identity, network, scan-time and hardware
 * fields, plus lists of related rows such as MAC addresses, SNMP interfaces and operating systems.
 * Its main logic builds AssetUnique, the key that identifies a device. The instance method passes
 * its own type, domain, name, MAC, IP and first custom entry to the static builder. The model
 * overload also passes uuid, region and host type, and can substitute a device id. Keys built from
 * names or addresses come out the same on every call, but the fallback keys are new random GUIDs
 * each time.
 */
using PrineMex.Domain.Enums;
using PrineMex.Domain.WindowsCluster;
using PrineMex.Utilities.BaseClasses;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using PrineMex.Domain.Softwares;

namespace PrineMex.Domain {
    /// <summary>
    /// Represents a single asset
    /// </summary>
    [ComVisible(false)]
    public partial class Asset : ICloud {
        /// <summary>
        /// WindowsClusterNodes is also set in its initializer, but AssetCustom is left null until
        /// it is assigned.
        /// </summary>
        public Asset() {
            // The three lists start empty so scans can add rows at once, which is why only
            // AssetCustom needs the ?. guard in the instance CreateAssetUnique.
            AssetMacAddresses = new List<AssetMacAddress>();
            SnmpInfos = new List<SnmpInfo>();
            Operatingsystems = new List<OperatingSystem>();
        }

        public const string AzureManufacturer = "Microsoft Corporation";
        public const string AwsManufacturer = "Amazon";
        public const string GoogleManufacturer = "Google";

        public List<WindowsClusterNode> WindowsClusterNodes { get; set; } = new List<WindowsClusterNode>();
        public int Id { get; set; }
        public string AssetUnique { get; set; }
        public string Domain { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string FQDN { get; set; }
        public string IPAddress { get; set; }
        public decimal? IPNumeric { get; set; }
        public decimal? SiteID { get; set; }
        public string Scanserver { get; set; }
        public string OScode { get; set; }
        public decimal? SP { get; set; }
        public string Description { get; set; }
        public bool? Descriptionlock { get; set; }
        public AssetTypes Assettype { get; set; }
        public bool? AssetTypeLock { get; set; }
        public string AssetName { get; set; }
        public bool? AssetNameLock { get; set; }
        public string Mac { get; set; }
        public DateTime? Firstseen { get; set; }
        public DateTime? Lastseen { get; set; }
        public DateTime? Lasttried { get; set; }
        /// <summary>
        /// When performance counters were last scanned; no column holds it, so it is not mapped.
        /// </summary>
        public DateTime? PerformanceLastScanDate { get; set; }
        public DateTime? Lasttriggered { get; set; }
        public DateTime? LastScheduled { get; set; }
        public DateTime? LastActiveScan { get; set; }
        public DateTime? LastIPScan { get; set; }
        public DateTime? LastBriviVel { get; set; }
        public DateTime? LastSaved { get; set; }
        public DateTime? LastPerformanceScan { get; set; }
        public decimal? Uptime { get; set; }
        public decimal? Memory { get; set; }
        public decimal? NrProcessors { get; set; }
        public string Processor { get; set; }
        public string ServiceVersion { get; set; }
        public string BriviVelVersion { get; set; }
        public DateTime? lastWorkgroupScan { get; set; }
        public int LocationID { get; set; }
        public bool ManualMAC { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? LastLsFallBack { get; set; }
        public string BuildNumber { get; set; }
        public string Version { get; set; }
        public string DalteLorVersion { get; set; }
        public DateTime? LastDalteLor { get; set; }

        public List<AssetCustom> AssetCustom { get; set; }
        public List<SnmpInfo> SnmpInfos { get; set; }
        public List<AssetMacAddress> AssetMacAddresses { get; set; }
        public List<OperatingSystem> Operatingsystems { get; set; }
        public HostType? HostType { get; set; }

        public string CreateAssetUnique() {
            // Only the first AssetCustom entry counts, and with AssetCustom null or empty the
            // manufacturer and serial are "". No uuid, region or host type is passed, so the
            // Azure/Intune branch is never taken and a VMware asset gets a new GUID on each call.
            // Example: Windows, Domain "CORP", AssetName "PC1" gives "CORP\PC1\1".
            var assetUnique = CreateAssetUnique(Assettype, Domain, AssetName, Mac, IPAddress, AssetCustom?.Count > 0 ? AssetCustom[0].Manufacturer : "", AssetCustom?.Count > 0 ? AssetCustom[0].Serialnumber : "");
            return assetUnique;
        }
        /// <summary>
        /// Builds the key that identifies a device. Checks run in order and the first match wins,
        /// so reordering them changes keys for existing devices.
        /// </summary>
        /// <summary>
        /// The values an asset unique is built from, as CreateAssetUnique(type, domain, ...) takes them.
        /// </summary>
        public class CreateAssetUniqueModel {
            public AssetTypes AssetType { get; set; }
            public string Domain { get; set; }
            public string AssetName { get; set; }
            /// <summary>
            /// These "" defaults match the optional parameters of the full overload, so a field
            /// left unset acts as if it were omitted.
            /// </summary>
            public string Mac { get; set; } = "";
            public string Ip { get; set; } = "";
            public string Manufacturer { get; set; } = "";
            public string SerialNumber { get; set; } = "";
            public string Uuid { get; set; } = "";
            public string Region { get; set; } = "";
            /// <summary>
            /// Unknown skips the Azure/Intune branch, so the key comes from the asset type rules
            /// alone.
            /// </summary>
            public HostType HostType { get; set; } = Enums.HostType.Unknown;
            /// <summary>
            /// The id the device's directory (Azure AD, Intune) gives it; it stands for the random key.
            /// </summary>
            public Guid? DeviceGuid { get; set; }
        }

        public static string CreateAssetUnique(CreateAssetUniqueModel model) {
            // Any result that parses as a GUID is swapped for a non-empty DeviceGuid, so the key
            // stays the same across calls. This also applies to a VMware or AWS uuid given in GUID
            // form.
            string unique = CreateAssetUnique(model.AssetType, model.Domain, model.AssetName, model.Mac, model.Ip, model.Manufacturer, model.SerialNumber, model.Uuid, model.Region, model.HostType);
            // A key that came out as a GUID (no name, address or uuid rule matched) is the device's own id when it has one.
            return model.DeviceGuid is Guid deviceGuid && deviceGuid != Guid.Empty && Guid.TryParse(unique, out _) ? deviceGuid.ToString() : unique;
        }

        public static string CreateAssetUnique(AssetTypes type, string domain, string assetname, string mac = "", string ip = "", string manufacturer = "", string serialnumber = "", string uuid = "", string region = "", HostType hostType = Enums.HostType.Unknown) {
            // Azure and Intune devices try domain\name\1, then MAC, then IP\1, then the bare name.
            // The domain test uses IsNullOrWhiteSpace while the others use IsNullOrEmpty, so a
            // domain of only spaces is skipped. If none of these is set, break falls through to
            // the type rules.
            switch (hostType)
            {
                case Enums.HostType.Azure:
                case Enums.HostType.Intune:
                    if (!string.IsNullOrWhiteSpace(domain)) {
                        return domain + "\\" + assetname + "\\1";
                    }

                    if (!string.IsNullOrEmpty(mac)) {
                        return mac;
                    }

                    if (!string.IsNullOrEmpty(ip)) {
                        return ip + "\\1";
                    }

                    if (!string.IsNullOrEmpty(assetname)) {
                        return assetname;
                    }

                    break;
            }

            // The Windows key is built even when domain or name is null, since concatenation turns
            // null into "": Domain null and AssetName "PC1" give "\PC1\1".
            if (type == AssetTypes.Windows)
                return domain + "\\" + assetname + "\\1";
            // A Citrix pool always keys on "Cip:" plus the MAC, so an empty MAC gives just "Cip:".
            if (type == AssetTypes.CitrixPool)
                return "Cip:" + mac;
            // Monitors skip the MAC and IP rules so they key on manufacturer and serial; for every
            // other type a MAC wins over an IP.
            if (type != AssetTypes.Monitor && !string.IsNullOrEmpty(mac))
                return mac;
            if (type != AssetTypes.Monitor && !string.IsNullOrEmpty(ip))
                return ip + "\\1";
            // Only a three-character manufacturer qualifies: "ABC" with serial "123" gives
            // "Mon:ABC:123". A monitor that fails this test ends at the random GUID below.
            if (type == AssetTypes.Monitor && !string.IsNullOrEmpty(manufacturer) && manufacturer.Length == 3 && !string.IsNullOrEmpty(serialnumber))
                return "Mon:" + manufacturer + ":" + serialnumber;
            // A Macintosh gets here only when MAC and IP are both null or empty, because the rules
            // above return any non-empty one.
            if (type == AssetTypes.Macintosh)
                return CreateAssetUniqueForMacintosh(mac, ip);

            // VMware guests and servers keep their uuid; without one they get a fresh GUID on
            // every call.
            if (type == AssetTypes.VmwareGuest || type == AssetTypes.Vmwareserver)
                return string.IsNullOrWhiteSpace(uuid) ? Guid.NewGuid().ToString() : uuid;

            // EC2 instances and VPCs return uuid exactly as given, even when it is null or empty.
            if (type == AssetTypes.AwsEc2Instance || type == AssetTypes.AwsEc2Vpc)
                return uuid;
            // Concatenation uses the enum member name, so region "eu-west-1" gives "AwsEc2Classic:
            // eu-west-1".
            if (type == AssetTypes.AwsEc2Classic)
                return AssetTypes.AwsEc2Classic + ": " + region;


            // Every other case gets a new random GUID, so two calls for the same device give
            // different keys.
            return Guid.NewGuid().ToString();
        }

        public static string CreateAssetUniqueForMacintosh(string macAddress, string ipAddress) {
            // Tests only for null: the MAC if present, else the IP with "\1" appended, else a new
            // GUID.
            return macAddress != null ? macAddress : ipAddress != null ? ipAddress + "\\1" : Guid.NewGuid().ToString();
        }
        public List<Antivirus> Antiviruses { get; set; } = new List<Antivirus>();
        public List<AssetUserRelation> AssetUserRelations { get; set; } = new List<AssetUserRelation>();
        public string CloudId { get; set; }
        // A required column (ASSETS.CreatedBy) that the scans creating assets (SCCM, Azure, Chrome OS, ...) leave unset: empty.
        public string CreatedBy { get; set; } = string.Empty;
        public string DalteLorVersionDirect { get; set; }
        public string DalteLorVersionThroughRelay { get; set; }
        public List<IndirectScan> IndirectScans { get; set; } = new List<IndirectScan>();
        public DateTime? LastAssetRadarScan { get; set; }
        public DateTime? LastDalteLorDirect { get; set; }
        public DateTime? LastDalteLorThroughRelay { get; set; }
        public DateTime? LastSccmScan { get; set; }
        public string LastseenCredentials { get; set; }
        public string LasttriedCredentials { get; set; }
        public string LasttriggeredCredentials { get; set; }
        public Guid? RecognitionDeviceId { get; set; }
        public ScannedBy ScannedBy { get; set; }
        public List<SoftwareHistory> SoftwareHistories { get; set; } = new List<SoftwareHistory>();
    }
}
