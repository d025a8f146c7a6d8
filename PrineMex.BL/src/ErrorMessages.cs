namespace PrineMex.BL
{
    /// <summary>
    /// Accessor of the BL's error message resource (the cloud scanning targets' error texts), which is not in
    /// the repo: each message yields a placeholder built from its name, which is clearly not the text.
    /// </summary>
    internal static class ErrorMessages
    {
        internal static string NoCredentialsFoundForIntuneScanningTarget => "[" + nameof(NoCredentialsFoundForIntuneScanningTarget) + "] ";

        internal static string NoValidCredentialsFoundForScanningTarget => "[" + nameof(NoValidCredentialsFoundForScanningTarget) + "] ";

        internal static string InvalidScanningTargetCredential => "[" + nameof(InvalidScanningTargetCredential) + "]";

        internal static string no_amis_retrieved => "[" + nameof(no_amis_retrieved) + "]";

        internal static string no_results => "[" + nameof(no_results) + "]";
    }
}
