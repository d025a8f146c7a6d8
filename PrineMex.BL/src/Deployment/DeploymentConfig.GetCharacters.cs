/*
 * A string extension that lazily filters out control characters and any character whose code lies
 * outside 32 to 126, leaving printable ASCII.
 */
using System.Runtime.Versioning;

namespace PrineMex.BL.Deployment;

[SupportedOSPlatform("windows")]
public static partial class DeploymentConfig
{
    public static IEnumerable<char> GetCharacters(this string str)
    {
        foreach (char ch in str)
        {
            if (char.IsControl(ch)) continue;
            ushort n = Convert.ToUInt16(ch);
            if (n < 32 || n > 126) continue;
            yield return ch;
        }
    }
}
