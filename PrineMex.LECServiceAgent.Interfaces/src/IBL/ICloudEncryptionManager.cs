// Description:
// Covers methods for encrypting and decrypting data for Lec Cloud

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Security.Cryptography;

using PrineMex.Domain.Lec;

/// <summary>
/// Key handling for cloud traffic: a current RSA key plus at most one previous key kept for
/// decryption.
/// </summary>
public interface ICloudEncryptionManager
{
    void SendPublicKeyToCloud(CloudConfiguration cloudConfiguration, string publicKey);
    void SaveInitialPushCurrentKeys(CloudEncryption cloudEncryption);
    void SaveKeys(CloudEncryption cloudEncryption);

    CloudEncryption GenerateCloudEncryption();
    /// <summary>
    /// Unlike GetPreviousRSA, this returns a non-null RSA, so a current key must always exist.
    /// </summary>
    RSA GetCurrentRSA(CloudEncryption cloudEncryption);

    /// <summary>
    /// Returns a previous RSA that is used to decrypt
    /// This will have to be revised if we want multiple previous keys
    /// </summary>
    /// <returns>null if there is no previous.</returns>
    RSA? GetPreviousRSA(CloudEncryption cloudEncryption);

    /// <summary>
    /// Takes and returns strings, so callers pass the encoded ciphertext, not raw bytes.
    /// </summary>
    string DecryptCredential(string credential);

    void RemoveCloudEncryption();
}
