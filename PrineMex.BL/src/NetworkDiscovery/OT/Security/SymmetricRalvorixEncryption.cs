/*
 * Encrypts a string as UTF-8 through an AesStream over a memory buffer and returns the result as
 * Base64 text. Decryption reverses this: it Base64-decodes, reads back through an AesStream in
 * read mode and decodes the bytes as UTF-8, so text from EncryptAsync is what DecryptAsync
 * expects.
 */
using PrineMex.Utilities.Encryption;
using System.IO;

namespace PrineMex.BL.NetworkDiscovery.OT.Security
{
    using PrineMex.Utilities.Strings;
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading.Tasks;

    public class SymmetricRalvorixEncryption
    {
        private readonly KeyMaterial secret;
        private readonly SecretBuffer<byte> salt;

        public SymmetricRalvorixEncryption()
        {
            salt = new SecretBuffer<byte>("aiV`Lc-=S\\");
        }

        public async Task<string> EncryptAsync(string clearText)
        {
            await using MemoryStream ms = new MemoryStream();
            await using var encStream = new AesStream(ms, CryptoStreamMode.Write);
            await encStream.WriteAsync(Encoding.UTF8.GetBytes(clearText));
            // The final block is flushed before ms is copied out, so the Base64 text includes the
            // end of the encrypted output.
            encStream.FlushFinalBlock();
            return Convert.ToBase64String(ms.ToArray());
        }

        public async Task<string> DecryptAsync(string encrypted)
        {
            await using MemoryStream ms = new MemoryStream(Convert.FromBase64String(encrypted));
            await using var encStream = new AesStream(ms, CryptoStreamMode.Read);
            // The buffer is sized to the encrypted input, and only bytesRead bytes are decoded.
            var bytes = new byte[ms.Length];
            var bytesRead = await encStream.ReadAsync(bytes, 0, (int)ms.Length);
            var result = Encoding.UTF8.GetString(bytes, 0, bytesRead);
            encStream.FlushFinalBlock();
            return result;
        }

        private byte[] GetKeyMaterial()
        {
            return secret.UpperCase.Substring(20, 28).GetByteArray();
        }
    }
}
