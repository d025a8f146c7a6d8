using System.IO;
using System.Reflection;

namespace Ralvorix.Model.MasterData
{
    public static class MasterDataFileLoader
    {
        /// <summary>
        /// Manifest resource name looked up in the assembly that defines this class; it must match
        /// the embedded file's resource name exactly.
        /// </summary>
        private const string FilePath = "Ralvorix.Model.MasterData.Content.json";

        public static string LoadFile()
        {
            // If no resource matches, the stream is null and the StreamReader constructor throws
            // ArgumentNullException.
            using (var stream = Assembly.GetAssembly(typeof(MasterDataFileLoader)).GetManifestResourceStream(FilePath))
            using (var streamReader = new StreamReader(stream))
            {
                return streamReader.ReadToEnd();
            }
        }
    }
}
