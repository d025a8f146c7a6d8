using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace Ralvorix.Echo.Shared.Tools
{
    /// <summary>
    /// Files and compression of the agent: scans go out GZip-compressed (the last scan kept on disk and
    /// the installer the server sends use the same GZip format); text is UTF-8.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        public byte[] GetFile(string path) => File.ReadAllBytes(path);

        public byte[] GetFile(string path, string fileName) => GetFile(Path.Combine(path, fileName));

        public byte[] GZip(byte[] data)
        {
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                    gzip.Write(data, 0, data.Length);
                return output.ToArray();
            }
        }

        public byte[] GZip(string data) => GZip(Encoding.UTF8.GetBytes(data));

        public void SaveFile(string fileName, string filePath, byte[] content)
        {
            Directory.CreateDirectory(filePath);
            File.WriteAllBytes(Path.Combine(filePath, fileName), content);
        }

        public byte[] Zip(byte[] buffer) => GZip(buffer);

        public byte[] Zip(Guid guid) => GZip(guid.ToString());

        public byte[] Zip(string text) => GZip(text);

        public byte[] UnZip(byte[] toArray)
        {
            using (var gzip = new GZipStream(new MemoryStream(toArray), CompressionMode.Decompress))
            using (var output = new MemoryStream())
            {
                gzip.CopyTo(output);
                return output.ToArray();
            }
        }
    }
}
