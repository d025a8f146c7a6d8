/*
 * Maps dmidecode's text output onto named values for the Linux SMBIOS scanner. The constructor
 * sets the record separator and fills the single-instance maps for BIOS, system, boot status, base
 * board, memory controller and enclosure. Each entry pairs the key that code reads with the label
 * to match and a maximum length. Three overrides build new maps for record kinds that can repeat.
 * Enclosure fields holding enumerations are turned into numeric codes through the three private
 * lookup tables.
 */
using System;
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Model
{
    /// <summary>
    /// Field map for dmidecode output: each key is the name the code reads, each SMBiosField holds
    /// the label printed by dmidecode and a maximum length.
    /// </summary>
    public class DmiDecodeInfo : LinuxSMBiosInfo
    {
        /// <summary>
        /// The lookup tables are field initializers, which C# runs before the constructor body, so
        /// they are already filled when the Enclosure map takes references to them below. Every map
        /// here is assigned to a member this class does not declare, so it is held by the base
        /// class once construction ends.
        /// </summary>
        public DmiDecodeInfo()
        {
            // Records begin at a blank line followed by "Handle", so splitting on this string
            // yields one chunk per table entry.
            split = LinuxSMBiosInfo.DmiSplit;

            // All BIOS fields cap at 150 characters. Where a label has a space the key drops it,
            // e.g. key "ReleaseDate" reads the line labelled "Release Date".
            BiosBiosInfo = new SMBiosItem {
                { "Vendor"       , new SMBiosField("Vendor"      , 150) },
                { "Version"      , new SMBiosField("Version"     , 150) },
                { "ReleaseDate"  , new SMBiosField("Release Date", 150) },
                { "Address"      , new SMBiosField("Address"     , 150) },
                { "RuntimeSize"  , new SMBiosField("Runtime Size", 150) },
                { "ROMSize"      , new SMBiosField("ROM Size"    , 150) },
                };

            // Two keys do not follow their labels: "WakeupTime" reads "Wake-up Type" and
            // "SystemSku" reads "SKU Number". Code reading these values must use the key, not the
            // label. This map also uses "Serial" where the base board map uses "SerialNumber".
            SystemInfo = new SMBiosItem {
                { "Manufacturer" , new SMBiosField("Manufacturer" , 150) },
                { "ProductName"  , new SMBiosField("Product Name" , 150) },
                { "Version"      , new SMBiosField("Version"      , 150) },
                { "Serial"       , new SMBiosField("Serial Number", 150) },
                { "UUID"         , new SMBiosField("UUID"         , 150) },
                { "WakeupTime"   , new SMBiosField("Wake-up Type" , 150) },
                { "SystemSku"    , new SMBiosField("SKU Number"   , 150) },
                };

            // A one-field map in which the key "BootStatus" reads the line labelled "Status",
            // capped at 150 characters.
            BootStatus = new SMBiosItem {
                { "BootStatus", new SMBiosField("Status", 150) }
            };

            // Base board values have a maximum length of 50, a third of the 150 used for the BIOS
            // and system maps, even though several labels match those maps.
            BaseBoardInfo = new SMBiosItem {
                { "Manufacturer" , new SMBiosField("Manufacturer"         , 50) },
                { "ProductName"  , new SMBiosField("Product Name"         , 50) },
                { "Version"      , new SMBiosField("Version"              , 50) },
                { "SerialNumber" , new SMBiosField("Serial Number"        , 50) },
                { "LocationInChassis", new SMBiosField("Location In Chassis", 50) },
                { "Type"         , new SMBiosField("Type"                 , 50) },
                };

            // The caps track the expected size of each value: module and total sizes get 20,
            // voltage and slot count 10, and the two list-like fields, supported speeds and
            // supported memory types, get 100. Key "NumberOfSlots" reads the "Associated Memory
            // Slots" label.
            MemoryControllerInfo = new SMBiosItem {
                { "SupportedInterleave" ,  new SMBiosField("Supported Interleave"        ,  50) },
                { "CurrentInterleave"   ,  new SMBiosField("Current Interleave"          ,  50) },
                { "MaxMemoryModuleSize" ,  new SMBiosField("Maximum Memory Module Size"  ,  20) },
                { "MaxTotalMemorySize"  ,  new SMBiosField("Maximum Total Memory Size"   ,  20) },
                { "MemoryModuleVoltage" ,  new SMBiosField("Memory Module Voltage"       ,  10) },
                { "NumberOfSlots"       ,  new SMBiosField("Associated Memory Slots"     ,  10) },
                { "SupportedSpeeds"     ,  new SMBiosField("Supported Speeds"            , 100) },
                { "SupportedMemTypes"   ,  new SMBiosField("Supported Memory Types"      , 100) },
            };

            // The indexed fields turn dmidecode text into codes through the tables below; the last
            // argument is the value used when the text is not in the table, e.g. "Tower" maps to
            // "7" and an unlisted type gives "0".
            Enclosure = new SMBiosItem {
                { "Manufacturer"    , new SMBiosField("Manufacturer", 450) },
                { "SMBIOSAssetTag"  , new SMBiosField("Asset Tag"    , 300) },
                { "SerialNumber"    , new SMBiosField("Serial Number", 300) },
                { "Version"         , new SMBiosField("Version"      , 300) },
                { "LockPresent"     , new SMBiosIndexedField("Lock"            , lockPresent   , false.ToString()) },
                { "SecurityStatus"  , new SMBiosIndexedField("Security Status" , securityStatus, "0"        ) },
                { "ChassisTypes"    , new SMBiosIndexedField("Type"            , chassisTypes  , "0"        ) },
                };
        }

        /// <summary>
        /// Keys are lower case, so the lookup depends on the indexed field lowering the text before
        /// matching; the codes run 1 to 28.
        /// </summary>
        readonly Dictionary<string, string> chassisTypes = new Dictionary<string, string> {
            { "other"                   , "1"  },
            { "unknown"                 , "2"  },
            { "desktop"                 , "3"  },
            { "low profile desktop"     , "4"  },
            { "pizza box"               , "5"  },
            { "mini tower"              , "6"  },
            { "tower"                   , "7"  },
            { "portable"                , "8"  },
            { "laptop"                  , "9"  },
            { "notebook"                , "10" },
            { "hand held"               , "11" },
            { "docking station"         , "12" },
            { "all in one"              , "13" },
            { "sub notebook"            , "14" },
            { "space saving"            , "15" },
            { "lunch box"               , "16" },
            { "main server chassis"     , "17" },
            { "expansion chassis"       , "18" },
            { "subchassis"              , "19" },
            { "bus expansion chassis"   , "20" },
            { "peripheral chassis"      , "21" },
            { "raid chassis"            , "22" },
            { "rack mount chassis"      , "23" },
            { "sealed case pc"          , "24" },
            { "multi system chassis"    , "25" },
            { "compact pci"              , "26" },
            { "advanced tca"            , "27" },
            { "blade"                   , "28" },
            };

        /// <summary>
        /// Uses the same scheme as the chassis table: lower-case dmidecode text maps to codes 1 to
        /// 5. Text that is not listed falls back to the "0" passed for SecurityStatus in the
        /// constructor, so "none" gives "3" and an unlisted status gives "0".
        /// </summary>
        readonly Dictionary<string, string> securityStatus = new Dictionary<string, string> {
            { "other"                           , "1" },
            { "unknown"                         , "2" },
            { "none"                            , "3" },
            { "external interface locked out"   , "4" },
            { "external interface enabled"      , "5" },
            };

        /// <summary>
        /// Only "present" counts as a lock; any other text falls back to false.
        /// </summary>
        readonly Dictionary<string,string> lockPresent = new Dictionary<string, string>{
            { "present", true.ToString() },
        };

        /// <summary>
        /// Processors, memory modules and memory devices can occur many times, so each record gets
        /// a fresh map from these factories instead of sharing one instance.
        /// </summary>
        public override SMBiosItem newProcessorInfo()
        {
            // All twelve processor fields share a 200-character cap. Key "Socket" reads "Socket
            // Designation", and the other keys match their labels with spaces removed.
            var info = new SMBiosItem
            {
                { "Type"            , new SMBiosField("Type"            , 200) },
                { "Socket"          , new SMBiosField("Socket Designation" , 200) },
                { "Voltage"         , new SMBiosField("Voltage"         , 200) },
                { "MaxSpeed"        , new SMBiosField("Max Speed"       , 200) },
                { "Status"          , new SMBiosField("Status"          , 200) },
                { "Family"          , new SMBiosField("Family"          , 200) },
                { "ExternalClock"   , new SMBiosField("External Clock"  , 200) },
                { "CurrentSpeed"    , new SMBiosField("Current Speed"   , 200) },
                { "SerialNumber"    , new SMBiosField("Serial Number"   , 200) },
                { "Manufacturer"    , new SMBiosField("Manufacturer"    , 200) },
                { "ID"              , new SMBiosField("ID"              , 200) },
                { "Version"         , new SMBiosField("Version"         , 200) },
            };

            // The map is returned without being stored in any field here. Each caller therefore
            // owns its map, and values filled for one processor record cannot carry into the next.
            return info;
        }

        /// <summary>
        /// Key "Socket" reads "Socket Designation", the same key and label the processor map uses.
        /// The key alone therefore does not tell which record kind a value came from; the map it
        /// sits in does.
        /// </summary>
        public override SMBiosItem newMemoryModuleInfo()
        {
            // Sizes get 50 characters where the other module fields get 20.
            var info = new SMBiosItem
            {
                { "Socket"          , new SMBiosField("Socket Designation"      , 20) },
                { "BankConnections" , new SMBiosField("Bank Connections"        , 20) },
                { "CurrentSpeed"    , new SMBiosField("Current Speed"           , 20) },
                { "Type"            , new SMBiosField("Type"                    , 20) },
                { "InstalledSize"   , new SMBiosField("Installed Size"          , 50) },
                { "EnabledSize"     , new SMBiosField("Enabled Size"            , 50) },
                { "ErrorStatus"     , new SMBiosField("Error Status"            , 20) },
            };

            // Like the processor factory, this hands back a new map on each call, and this class
            // keeps no reference to it.
            return info;
        }

        /// <summary>
        /// A module record splits size into "InstalledSize" and "EnabledSize", while a device
        /// record has a single "Size" key, so code reading a memory size must pick the key by
        /// record kind. "Locator" and "BankLocator" are separate keys with separate labels.
        /// </summary>
        public override SMBiosItem newMemoryDeviceInfo()
        {
            // Every memory device field is capped at 20 characters.
            var info = new SMBiosItem
            {
                { "TotalWidth"      , new SMBiosField("Total Width"         , 20) },
                { "DataWidth"       , new SMBiosField("Data Width"          , 20) },
                { "Size"            , new SMBiosField("Size"                , 20) },
                { "FormFactor"      , new SMBiosField("Form Factor"         , 20) },
                { "Set"             , new SMBiosField("Set"                 , 20) },
                { "Locator"         , new SMBiosField("Locator"             , 20) },
                { "BankLocator"     , new SMBiosField("Bank Locator"        , 20) },
                { "Type"            , new SMBiosField("Type"                , 20) },
                { "TypeDetail"      , new SMBiosField("Type Detail"         , 20) },
                { "Speed"           , new SMBiosField("Speed"               , 20) },
                { "Manufacturer"    , new SMBiosField("Manufacturer"        , 20) },
                { "SerialNumber"    , new SMBiosField("Serial Number"       , 20) },
            };

            // Returned new on every call, matching the other two factories, so many device records
            // can be filled side by side without sharing state.
            return info;
        }
    }
}
