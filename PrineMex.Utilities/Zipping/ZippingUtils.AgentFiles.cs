using System.IO.Compression;

namespace PrineMex.Utilities.Zipping
{
    /// <summary>
    /// The agent files' compression: a DalteLor scan file is handed to the agent
    /// queue gzipped, and a BriviVel scan arrives gzipped, as the other agent scans (.scan.gz, Echo) do.
    /// </summary>
    public static partial class ZippingUtils
    {
        /// <summary>
        /// The file's bytes, gzip-compressed.
        /// </summary>
        public static byte[] ReadFileAndGzip(string filePath)
        {
            using var zipped = new MemoryStream();
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress, true))
            using (var file = File.OpenRead(filePath))
                file.CopyTo(gzip);
            return zipped.ToArray();
        }

        /// <summary>
        /// The scan XML of a gzipped BriviVel scan; remoteAddress (the sending agent's, when it came in over the network)
        /// names the sender when the data is no gzip.
        /// </summary>
        public static string DecompressBriviVelFile(Stream compressed, string remoteAddress = null)
        {
            try
            {
                using var reader = new StreamReader(new GZipStream(compressed, CompressionMode.Decompress, true));
                return reader.ReadToEnd();
            }
            catch (InvalidDataException ex)
            {
                throw new InvalidDataException($"The BriviVel scan{(remoteAddress == null ? "" : " from " + remoteAddress)} is not gzip data", ex);
            }
        }
    }
}
