using System.Collections.Generic;

namespace Ralvorix.TestTools.App.Models
{
    /// <summary>
    /// What the registry scan read from the target: the operating system's values, and for the key the user named its
    /// hive, key, values (name → data) and subkeys.
    /// </summary>
    public class RegistryData
    {
        public Dictionary<string, string> OperatingSystem { get; set; } = new Dictionary<string, string>();
        public string RegHive { get; set; }
        public string Key { get; set; }
        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();
        public List<string> Keys { get; set; } = new List<string>();
    }
}
