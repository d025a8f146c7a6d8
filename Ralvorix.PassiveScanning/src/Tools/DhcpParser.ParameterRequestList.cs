namespace Ralvorix.PassiveScanning.Tools;

using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;

using PrineMex.Utilities.CollectionExtensions;

using Newtonsoft.Json;

/// <summary>
/// Helper methods for parsing DHCP messages.
/// </summary>
internal static class DhcpParser
{
    /// <summary>
    /// Parses the option codes in the DHCP parameter request list.
    /// </summary>
    /// <param name="data">The DHCP message to parse.</param>
    /// <returns>An <see cref="IEnumerable{T}"/> containing the parameter request list in string format.</returns>
    private static IEnumerable<string> ParseParameterRequestList(byte[] data)
    {
        int index = 0;
        // Entries are read as a two-byte code, then a two-byte length, then that many value bytes.
        // The loop stops when fewer than four bytes remain for an entry's code and length, so an
        // empty array yields nothing.
        while (index + (2 * sizeof(ushort)) <= data.Length)
        {
            short option = BigEndianBitConverter.ToShort(data, index);
            index += sizeof(ushort);
            short length = BigEndianBitConverter.ToShort(data, index);
            if (length < 0)
            {
                yield break;
            }
            // Skips the length field and the value bytes together, so the next entry starts at its
            // code. With length 3, the index advances by 5 beyond the code.
            index += sizeof(ushort) + length;
            yield return option.ToString();
        }
    }
}
