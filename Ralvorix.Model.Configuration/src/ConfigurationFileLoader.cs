/*
 * Returns the full text of a JSON resource embedded in this assembly, read afresh on each call.
 */
using System.IO;
using System.Reflection;

namespace Ralvorix.Model.Configuration
{
    public static class ConfigurationFileLoader
    {
        public static string LoadFile() {
            using (Stream stream = Assembly.GetAssembly(typeof(ConfigurationFileLoader)).GetManifestResourceStream("Ralvorix.Model.Configuration.Content.json"))
            {
                // A missing resource yields a null stream, which makes this constructor throw.
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
