/*
 * Returns the full text of the JSON resource embedded in this assembly.
 */
using System.IO;
using System.Reflection;

namespace Ralvorix.Model.Scanning
{
    public static class ScanningFileLoader
    {
        public static string LoadFile()
        {
            // A mismatched resource name yields a null stream, making the StreamReader constructor
            // throw.
            using (Stream stream = Assembly.GetAssembly(typeof(ScanningFileLoader)).GetManifestResourceStream("Ralvorix.Model.Scanning.Content.json"))
            using (StreamReader reader = new StreamReader(stream))
            {              
                return reader.ReadToEnd();                
            }
        }
    }
}
