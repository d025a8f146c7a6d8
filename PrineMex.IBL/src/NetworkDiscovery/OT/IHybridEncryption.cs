/*
 * Declares paired encrypt and decrypt calls for strings and byte arrays under an RsaKey, each with
 * an optional DigitalSignature.
 */
using PrineMex.Domain.OT;
using PrineMex.Utilities.Encryption;

namespace PrineMex.IBL.NetworkDiscovery.OT;

/// <summary>
/// Hybrid encryption implementation based on AES and RSA
/// </summary>
public interface IHybridEncryption
{
    /// <summary>
    /// Each Encrypt call yields an EncryptedPacket, which is the type the matching Decrypt call
    /// takes back.
    /// </summary>
    EncryptedPacket EncryptString(RsaKey rsaKey, string input, DigitalSignature? digitalSignature=null);
    string DecryptToString(RsaKey rsaKey, EncryptedPacket packet, DigitalSignature? digitalSignature = null);
    EncryptedPacket EncryptData(RsaKey rsaKey, byte[] originalData, DigitalSignature? digitalSignature=null);
    byte[] DecryptData(RsaKey rsaKey, EncryptedPacket encryptedPacket, DigitalSignature? digitalSignature = null);
}
