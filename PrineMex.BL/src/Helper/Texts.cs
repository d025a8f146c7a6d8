namespace PrineMex.BL.Helper;

/// <summary>
/// The texts the internet access helper logs and the TLS 1.2 registry key it reads (hidden texts):
/// placeholders built from their names.
/// </summary>
internal static class Texts
{
    internal const string FailedMandatoryCriteria = "[Texts.FailedMandatoryCriteria]";
    internal const string InternetAccessCheck = "[Texts.InternetAccessCheck]";
    internal const string InternetAccessCheck_unreachable = "[Texts.InternetAccessCheck_unreachable]";
    internal const string TLS12CheckLocallyEnabled = "[Texts.TLS12CheckLocallyEnabled]";
    internal const string TLS12CheckRegistryKey = "[Texts.TLS12CheckRegistryKey]";
    internal const string WebsiteMightBeDownOrNetworkConnection = "[Texts.WebsiteMightBeDownOrNetworkConnection]";
}
