/*
 * Wraps an RSA provider loaded from an XML key string, encrypting and decrypting byte arrays, and
 * strings by way of UTF-16 and Base64.
 */
using System.Security.Cryptography;
using System.Text;
using System;

namespace PrineMex.Utilities.Encryption
{
    public class RsaEncryption : IDisposable
    {
        private readonly RSACryptoServiceProvider _cryptoServiceProvider;
        private static readonly Encoding Encoding = Encoding.Unicode;


        public RsaEncryption(string rsKeyXml)
        {
            _cryptoServiceProvider = new RSACryptoServiceProvider();
            // Decrypt needs the private parameters in this XML; a key with only the public
            // parameters supports Encrypt alone.
            _cryptoServiceProvider.FromXmlString(rsKeyXml);
        }

        public string Encrypt(string input)
        {
            return Convert.ToBase64String(Encrypt(Encoding.GetBytes(input))); ;
        }

        public string Decrypt(string input)
        {
            return Encoding.GetString(Decrypt(Convert.FromBase64String(input)));
        }

        public byte[] Encrypt(byte[] input)
        {
            // Passing false selects PKCS#1 v1.5 padding instead of OAEP, which limits the input to
            // the key size in bytes minus 11.
            return _cryptoServiceProvider.Encrypt(input, false);
        }

        public byte[] Decrypt(byte[] input)
        {
            return _cryptoServiceProvider.Decrypt(input, false);
        }

        public void Dispose()
        {
            _cryptoServiceProvider?.Dispose();
        }
    }
}
