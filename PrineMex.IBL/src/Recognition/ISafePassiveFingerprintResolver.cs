using Ralvorix.EF.Toolkit;

namespace PrineMex.IBL.Recognition
{
    /// <summary>
    /// Safely resolve an asset id from a passive fingerprint captured before.
    /// </summary>
    public interface ISafePassiveFingerprintResolver
    {

        /// <summary>
        /// Safely resolve the asset id. The mac OUI will be checked against PassiveFingerprintSafeOUIs.csv.
        /// </summary>
        /// <param name="macs">The macs from this device.</param>
        /// <returns>Dictionary mapping mac addresses to asset ids.</returns>
        IDictionary<string, int> ResolveUniqueAssetIds(IEnumerable<string> macs, IDbContext context);
    }
}
