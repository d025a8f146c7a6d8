/*
 * Declares a string-keyed cached row that tests a single string through IsMatch.
 */
using PrineMex.Utilities.Caching;

namespace PrineMex.IBL.DatabaseCache
{
    /// <summary>
    /// Cached CustomScanRuleDisable
    /// </summary>
    public interface ITsysDoNotScanCachedRow : ICachedData<string>
    {
        bool IsMatch(string s);
    }
}
