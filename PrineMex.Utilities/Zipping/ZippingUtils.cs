using System.IO.Compression;

namespace PrineMex.Utilities.Zipping
{
    /// <summary>
    /// Compression helpers. UnZip: the OT sensors' gzipped scan files.
    /// </summary>
    public static partial class ZippingUtils
    {
        /// <summary>
        /// The gzip-compressed bytes decompressed.
        /// </summary>
        public static byte[] UnZip(byte[] zipped)
        {
            using var unzipped = new MemoryStream();
            using (var gzip = new GZipStream(new MemoryStream(zipped), CompressionMode.Decompress))
                gzip.CopyTo(unzipped);
            return unzipped.ToArray();
        }
    }
}
