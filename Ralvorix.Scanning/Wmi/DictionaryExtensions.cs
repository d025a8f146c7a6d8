namespace Ralvorix.Scanning.Wmi
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// The value stored under key, or null when the key is absent.
        /// </summary>
        public static string GetValueOrNull(this Dictionary<string, string> values, string key)
        {
            return values.TryGetValue(key, out string value) ? value : null;
        }
    }
}
