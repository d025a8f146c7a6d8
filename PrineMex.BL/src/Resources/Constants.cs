namespace PrineMex.BL.Resources
{
    /// <summary>
    /// The BL's constant resources: the registry key the trial dates are kept under, as LicenseCacheBuilder and
    /// AlphaTrialChecker name it.
    /// </summary>
    internal static class Constants
    {
        internal const string RegistryRoot = "SOFTWARE\\Ralvorix";
    }
}
