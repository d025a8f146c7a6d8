/*
 * Adapts the inherited dmidecode field layout to the Solaris form: it switches the record
 * separator to the ID-prefixed one and gives fields the labels used there. Each entry is set
 * through the indexer, so a key the base already defines is replaced and a new key is added.
 */
using System.Collections.Generic;

namespace Ralvorix.Scanning.Linux.Model
{
    public class SolarisSmBiosInfo : DmiDecodeInfo
    {
        public SolarisSmBiosInfo()
        {
            split = LinuxSMBiosInfo.SolarisSplit;

            SystemInfo["WakeupTime"] = new SMBiosField("Wake-up Event", 150);
            SystemInfo["ProductName"] = new SMBiosField("Product", 150);

            BiosBiosInfo["Version"] = new SMBiosField("Version String", 150);
            BiosBiosInfo["Address"] = new SMBiosField("Address Segment", 150);
            BiosBiosInfo["RuntimeSize"] = new SMBiosField("Image Size", 150);

            BootStatus["BootStatus"] = new SMBiosField("Boot Status Code", 150);

            BaseBoardInfo["ProductName"] = new SMBiosField("Product", 50);

            // lockPresent is a field initializer, so it is already built when this constructor
            // body runs; only "y" and "yes" map to "True", and the default given is
            // false.ToString(), which is "False".
            Enclosure["LockPresent"] = new SMBiosIndexedField("Lock Present", lockPresent, false.ToString());
            Enclosure["ChassisTypes"] = new SMBiosHexField("Chassis Type", "0");
        }

        readonly Dictionary<string, string> lockPresent = new Dictionary<string, string>
        {
            { "y", true.ToString() },
            { "yes", true.ToString() }
        };

        /// <summary>
        /// Starts from the base processor entry, then replaces or adds six keys with their own
        /// labels, each limited to 200 characters.
        /// </summary>
        public override SMBiosItem newProcessorInfo()
        {
            var info = base.newProcessorInfo();
            info["Socket"] = new SMBiosField("Location Tag", 200);
            info["Voltage"] = new SMBiosField("Supported Voltages", 200);
            info["MaxSpeed"] = new SMBiosField("Maximum Speed", 200);
            info["Status"] = new SMBiosField("Socket Status", 200);
            info["ExternalClock"] = new SMBiosField("External Clock Speed", 200);
            info["ID"] = new SMBiosField("CPUID", 200);

            return info;
        }

        /// <summary>
        /// Follows the same pattern for memory devices: Type and TypeDetail get new labels and a
        /// limit of 20 characters.
        /// </summary>
        public override SMBiosItem newMemoryDeviceInfo()
        {
            var info = base.newMemoryDeviceInfo();
            info["Type"] = new SMBiosField("Memory Type", 20);
            info["TypeDetail"] = new SMBiosField("Flags", 20);

            return info;
        }
    }
}
