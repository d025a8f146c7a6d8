using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralvorix.Scanning.Linux.Parsers.Common
{
    /// <summary>
    /// Reads <c>lspci -vmm -nn</c>: records separated by a blank line, each "Key:\tValue" (Slot, Class, Vendor, Device,
    /// SVendor, SDevice); -nn appends the "[id]" that makes the device id (vendor:device).
    /// </summary>
    public class PciCardParsersCommon
    {
        public List<Dictionary<string, string>> ParseRecords(string output)
        {
            return KeyValueBlocks.Parse(output, ':');
        }

        /// <summary>The text without its trailing "[xxxx]" id.</summary>
        public string Name(string value)
        {
            if (string.IsNullOrEmpty(value)) return value;
            int open = value.LastIndexOf(" [", StringComparison.Ordinal);
            return open > 0 && value.EndsWith("]") ? value.Substring(0, open).Trim() : value.Trim();
        }

        /// <summary>The trailing "[xxxx]" id of a value, or null.</summary>
        public string Id(string value)
        {
            if (string.IsNullOrEmpty(value) || !value.EndsWith("]")) return null;
            int open = value.LastIndexOf('[');
            return open >= 0 ? value.Substring(open + 1, value.Length - open - 2) : null;
        }

        /// <summary>vendor:device, from the Vendor and Device ids.</summary>
        public string DeviceId(Dictionary<string, string> record)
        {
            string vendor = Id(Get(record, "Vendor")), device = Id(Get(record, "Device"));
            return vendor == null || device == null ? null : vendor + ":" + device;
        }

        public string Get(Dictionary<string, string> record, string key)
        {
            return record.TryGetValue(key, out string value) ? value : null;
        }
    }

    /// <summary>
    /// Reads <c>lshal</c>: a device per "udi = '...'" block, each line "key = value  (type)"; strings are quoted.
    /// </summary>
    public class HalCommandParsersCommon
    {
        public List<Dictionary<string, string>> ParseDevices(string output)
        {
            var devices = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            foreach (string raw in (output ?? string.Empty).Split('\n'))
            {
                string line = raw.Trim();
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (eq <= 0) continue;
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 3).Trim();
                int type = value.LastIndexOf("  (", StringComparison.Ordinal);
                if (type > 0) value = value.Substring(0, type).Trim();
                value = value.Trim('\'');
                if (key == "udi")
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    devices.Add(current);
                }

                if (current != null) current[key] = value;
            }

            return devices;
        }

        public string Get(Dictionary<string, string> device, string key)
        {
            return device.TryGetValue(key, out string value) ? value : null;
        }
    }

    /// <summary>
    /// Reads <c>dmidecode</c>: a structure per "Handle 0x..., DMI type N, ..." line, its title on the next line, then
    /// tab-indented "Key: Value" lines (a key with no value starts a list whose items are indented twice).
    /// </summary>
    public class SmbiosCommandsParsersCommon
    {
        public List<SmbiosStructure> ParseStructures(string output)
        {
            var structures = new List<SmbiosStructure>();
            SmbiosStructure current = null;
            string listKey = null;
            foreach (string raw in (output ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                if (raw.StartsWith("Handle 0x", StringComparison.Ordinal))
                {
                    current = new SmbiosStructure { Handle = raw.Substring(7).Split(',')[0] };
                    int typeAt = raw.IndexOf("DMI type ", StringComparison.Ordinal);
                    if (typeAt >= 0 && int.TryParse(new string(raw.Substring(typeAt + 9).TakeWhile(char.IsDigit).ToArray()), out int type))
                    {
                        current.Type = type;
                    }

                    structures.Add(current);
                    listKey = null;
                    continue;
                }

                if (current == null || raw.Trim().Length == 0) continue;
                if (!raw.StartsWith("\t"))
                {
                    continue;
                }

                if (current.Title == null && !raw.StartsWith("\t\t") && raw.IndexOf(':') < 0)
                {
                    current.Title = raw.Trim();
                    continue;
                }

                if (raw.StartsWith("\t\t") && listKey != null)
                {
                    current.Values[listKey] = (current.Values[listKey] + " " + raw.Trim()).Trim();
                    continue;
                }

                string line = raw.Trim();
                int colon = line.IndexOf(':');
                if (colon < 0)
                {
                    current.Title = current.Title ?? line;
                    continue;
                }

                string key = line.Substring(0, colon).Trim(), value = line.Substring(colon + 1).Trim();
                current.Values[key] = value;
                listKey = value.Length == 0 ? key : null;
            }

            return structures;
        }
    }

    /// <summary>One dmidecode structure.</summary>
    public class SmbiosStructure
    {
        public string Handle { get; set; }
        public int Type { get; set; } = -1;
        public string Title { get; set; }
        public Dictionary<string, string> Values { get; } = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The value, or null when absent or one of dmidecode's placeholders.</summary>
        public string Get(string key)
        {
            if (!Values.TryGetValue(key, out string value)) return null;
            switch (value)
            {
                case "Not Specified":
                case "Not Provided":
                case "Unknown":
                case "None":
                case "To Be Filled By O.E.M.":
                    return null;
                default:
                    return value;
            }
        }
    }

    /// <summary>Blocks of "Key&lt;separator&gt; Value" lines, separated by blank lines.</summary>
    public static class KeyValueBlocks
    {
        public static List<Dictionary<string, string>> Parse(string output, char separator)
        {
            var blocks = new List<Dictionary<string, string>>();
            Dictionary<string, string> current = null;
            foreach (string raw in (output ?? string.Empty).Replace("\r", string.Empty).Split('\n'))
            {
                int at = raw.IndexOf(separator);
                if (raw.Trim().Length == 0 || at <= 0)
                {
                    current = null;
                    continue;
                }

                if (current == null)
                {
                    current = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    blocks.Add(current);
                }

                current[raw.Substring(0, at).Trim()] = raw.Substring(at + 1).Trim();
            }

            return blocks;
        }
    }
}
