using System.Collections.Generic;

namespace Ralvorix.Echo.Client.Tools
{
    /// <summary>
    /// One [section] of an ini file: its key=value lines; Get gives null for a missing key.
    /// </summary>
    public class ININode
    {
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string Name { get; }

        public ININode(string name)
        {
            Name = name;
        }

        public void Add(string key, string value)
        {
            _values[key] = value;
        }

        public string Get(string key)
        {
            return _values.TryGetValue(key, out var value) ? value : null;
        }
    }
}
