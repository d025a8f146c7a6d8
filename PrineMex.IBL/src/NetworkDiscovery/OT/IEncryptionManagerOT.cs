/*
 * Generates an RSA key together with a public key string, and decrypts data packages to text.
 */
using PrineMex.Domain.OT;

namespace PrineMex.IBL.NetworkDiscovery.OT;

public interface IEncryptionManagerOT
{
    (byte[] rsaKey, string publicKeyWithPointer) GenerateRsaKey();

    string DecryptDataPackage(DataPackage dataPackage);
}
