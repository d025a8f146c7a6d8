namespace PrineMex.Utilities.Credentials
{
    /// <summary>
    /// What the scanning jobs (SccmScanningJob, SccmScanningManager.RescanAsset) ask of a credential before they test
    /// it on a target.
    /// </summary>
    public static class CredentialTestExtensions
    {
        /// <summary>
        /// A credential that names something to test: a record with neither a name nor a user name is skipped (the
        /// parts a scan needs are told afterwards by CredentialCompleteness).
        /// </summary>
        public static bool ValidateForCredentialTest(this ICredential credential)
        {
            return credential is not null && !(string.IsNullOrWhiteSpace(credential.DisplayName) && string.IsNullOrWhiteSpace(credential.Username));
        }

        extension(ICredential credential)
        {
            /// <summary>The order credentials are tried in: the order they were stored in (their id).</summary>
            public int Order => credential.Id;
        }
    }
}
