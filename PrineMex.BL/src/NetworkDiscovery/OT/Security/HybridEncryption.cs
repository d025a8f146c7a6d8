/*
 * Hybrid RSA/AES packet encryption: data is encrypted with a new AesCrypto instance, that
 * instance's AES key is encrypted with the caller's RSA key, and the ciphertext is optionally
 * signed, with all three carried together in an EncryptedPacket. Decryption runs in reverse: it
 * recovers the AES key material with the RSA key, expands it using the length recorded in the
 * packet, and decrypts with the packet's IV. The string methods only convert to and from bytes
 * around the byte methods.
 */
using System;
using System.Linq;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.Utilities.Encryption;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.NetworkDiscovery.OT.Security
{
    public class HybridEncryption : IHybridEncryption
    {
        public HybridEncryption()
        {
        }

        public EncryptedPacket EncryptString(RsaKey rsaKey, string input, DigitalSignature digitalSignature = null)
        {
            return EncryptData(rsaKey, input.GetByteArray(), digitalSignature);
        }

        public string DecryptToString(RsaKey rsaKey, EncryptedPacket packet, DigitalSignature digitalSignature = null)
        {
            return DecryptData(rsaKey, packet, digitalSignature).GetString();
        }

        public EncryptedPacket EncryptData(RsaKey rsaKey, byte[] originalData, DigitalSignature digitalSignature = null)
        {
            var aesCrypto = AesCrypto.Create();

            var encryptedClearText = aesCrypto.EncryptBytes(originalData);
            var encryptedAesKey = rsaKey.Encrypt(aesCrypto.AesKey);

            // The signature covers the ciphertext, not the clear text; with no DigitalSignature
            // the hash is null.
            var signatureHash = digitalSignature?.SignData(encryptedClearText);

            var encryptedPacket = new EncryptedPacket(encryptedClearText, encryptedAesKey, signatureHash);
            return encryptedPacket;
        }

        public byte[] DecryptData(RsaKey rsaKey, EncryptedPacket encryptedPacket, DigitalSignature digitalSignature = null)
        {
            // A key whose HasRsaSecret is false is rejected here, before any packet field is read.
            if (rsaKey.HasRsaSecret == false)
            {
                throw new InvalidOperationException("The RSA key does not contain a private key.");
            }

            var decryptedAesKeyMaterial = rsaKey.Decrypt(encryptedPacket.EncryptedAesKeyMaterial);

            var finalAesKeyMaterial = ExpandKeyMaterial(decryptedAesKeyMaterial, encryptedPacket.AesKeyMaterialLength);

            var aesCryptoDecrypt = AesCrypto.Create(finalAesKeyMaterial, encryptedPacket.AesIv);

            var decryptedClearText = aesCryptoDecrypt.Decrypt(encryptedPacket.EncryptedData);

            return decryptedClearText;
        }

        private static byte[] ExpandKeyMaterial(byte[] initialKey, int totalLength)
        {
            var expandedKeyMaterial = initialKey;

            // The loop count uses integer division, so a zero-length initialKey throws
            // DivideByZeroException; each pass prepends another copy of initialKey to the result.
            for (int keyMaterialExpansionIndex = 0; keyMaterialExpansionIndex < totalLength / initialKey.Length; keyMaterialExpansionIndex++)
            {
                expandedKeyMaterial = initialKey.Concat(expandedKeyMaterial).ToArray();
            }

            return expandedKeyMaterial;
        }
    }
}
