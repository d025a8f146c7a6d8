// The obfuscated string table (MessageText) and the built-in vendor API credentials (CredentiazaldeLia)
// are not in the tree. Their texts are not restored: each accessor yields a placeholder built from
// its id or name, which is clearly not the text.
internal static class MessageText
{
    internal static string adr(int id) => "[string " + id + "]";
}

namespace Ralvorix.WarrantyScanning
{
    internal static class CredentiazaldeLia
    {
        internal static string GetRalvorixClientId() => "[string " + nameof(GetRalvorixClientId) + "]";

        internal static string GetRalvorixClientSecret() => "[string " + nameof(GetRalvorixClientSecret) + "]";
    }
}
