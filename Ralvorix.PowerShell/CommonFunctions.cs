/*
 * Converts strings to and from SecureString and unpacks a gzip buffer that carries its
 * uncompressed length in its last four bytes. The methods are static, hold no state and don't
 * depend on each other.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace Ralvorix.PowerShell
{
    [ComVisible(false)]
    public class CommonFunctions
    {
        public static SecureString CreateSecureString(string s) {
            SecureString secureString = new SecureString();
            foreach (char c in s) { 
                secureString.AppendChar(c);
            }
            return secureString;
        }

        /// <summary>
        /// Copies the secure contents into an unmanaged BSTR and builds a managed string from it.
        /// The finally block zeroes and frees that BSTR even when the conversion throws, so the
        /// unmanaged plain-text copy never outlives the call.
        /// </summary>
        public static string DecryptSecureString(SecureString secureString) {
            if (secureString == null)
            {
                throw new ArgumentNullException(nameof(secureString));
            }

            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = Marshal.SecureStringToBSTR(secureString);
                return Marshal.PtrToStringBSTR(ptr);
            }
            finally
            {
                Marshal.ZeroFreeBSTR(ptr);
            }
        }

        /// <summary>
        /// The last four bytes are read with BitConverter as the output length and are not fed to
        /// the decompressor. For example, a 1000-byte input puts 996 bytes into the stream and
        /// allocates a result of the stated length.
        /// </summary>
        public static byte[] UnZip(byte[] gzBuffer) {
            using (MemoryStream ms = new MemoryStream()) {
                int msgLength = BitConverter.ToInt32(gzBuffer, gzBuffer.Length - 4);
                ms.Write(gzBuffer, 0, gzBuffer.Length - 4);

                byte[] buffer = new byte[msgLength];

                ms.Position = 0;
                using (GZipStream zip = new GZipStream(ms, CompressionMode.Decompress)) {
                    zip.Read(buffer, 0, buffer.Length);
                }

                return buffer;
            }
        }
    }
}
