namespace PrineMex.BL.AutoUpdater;

/// <summary>
/// The feedback codes the auto-update managers store for a server (texts shared with the installer): placeholders
/// built from their names.
/// </summary>
internal static class ErrorCodes
{
    internal const string AutoUpdateDownloadedFileExceededDownloadTime = "[ErrorCodes.AutoUpdateDownloadedFileExceededDownloadTime]";
    internal const string NotEnoughSpaceOnFetcherToUpdate = "[ErrorCodes.NotEnoughSpaceOnFetcherToUpdate]";
    internal const string UnknownLocalServerUpgradeError = "[ErrorCodes.UnknownLocalServerUpgradeError]";
    internal const string CouldNotVerifyIntegrityOfDownloadedFile = "[ErrorCodes.CouldNotVerifyIntegrityOfDownloadedFile]";
}
