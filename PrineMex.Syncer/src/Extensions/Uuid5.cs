/*
 * Derives a name-based version 5 UUID by hashing, with SHA-1, the namespace GUID's bytes in
 * network order followed by the name's UTF-8 bytes, then stamping the version and variant bits.
 * The same namespace and name give the same Guid on every call.
 */
using System.Security.Cryptography;
using System.Text;

namespace PrineMex.Syncer.Extensions;

public static class Uuid5
{
    private const int _uuidVersion = 5;

    public static Guid Create(Guid namespaceId, string name)
    {
        if (namespaceId == Guid.Empty)
        {
            throw new ArgumentException("Namespace ID cannot be an empty GUID.", nameof(namespaceId));
        }

        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("Name cannot be null or empty.", nameof(name));
        }

        var nameBytes = Encoding.UTF8.GetBytes(name);
        var namespaceBytes = namespaceId.ToByteArray();
        // Guid.ToByteArray stores the first three fields little-endian. Swapping puts them in the
        // big-endian order the RFC 4122 algorithm hashes.
        SwapByteOrder(namespaceBytes);

        var stream = new byte[namespaceBytes.Length + nameBytes.Length];
        Buffer.BlockCopy(namespaceBytes, 0, stream, 0, namespaceBytes.Length);
        Buffer.BlockCopy(nameBytes, 0, stream, namespaceBytes.Length, nameBytes.Length);

        var hash = SHA1.HashData(stream);
        var newGuid = new byte[16];
        // SHA-1 yields 20 bytes and only the first 16 form the UUID. For example, a byte 6 of 0xA3
        // becomes 0x53 after the version step, and a byte 8 of 0xFF becomes 0xBF after the variant
        // step.
        Array.Copy(hash, 0, newGuid, 0, 16);

        // set the version (v5: version = 0101 / 5)
        newGuid[6] = (byte)((newGuid[6] & 0x0F) | (_uuidVersion << 4));

        // set the variant (indicates this is a DCE/RFC4122 UUID)
        newGuid[8] = (byte)((newGuid[8] & 0x3F) | 0x80);

        // Swaps back because the Guid byte-array constructor reads the first three fields
        // little-endian. Without this swap, the version nibble would end up in the wrong byte of
        // the resulting Guid.
        SwapByteOrder(newGuid);

        var result = new Guid(newGuid);
        return result;
    }

    /// <summary>
    /// Converts a GUID (expressed as a byte array) to/from network order (MSB-first).
    /// </summary>
    internal static void SwapByteOrder(byte[] guid)
    {
        // Reverses bytes 0-3 (the 4-byte field) and swaps bytes 4-5 and 6-7 (the two 2-byte
        // fields), leaving bytes 8-15 unchanged. Calling it twice restores the input.
        SwapBytes(guid, 0, 3);
        SwapBytes(guid, 1, 2);
        SwapBytes(guid, 4, 5);
        SwapBytes(guid, 6, 7);
    }

    private static void SwapBytes(byte[] guid, int left, int right)
    {
        var temp = guid[left];
        guid[left] = guid[right];
        guid[right] = temp;
    }
}
