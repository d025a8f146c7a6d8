/*
 * Two static string-to-integer count maps shared across the program.
 */
using System.Collections.Generic;

internal class CountStore
{
    /// <summary>
    /// Starts null, so something must assign it before any lookup or update.
    /// </summary>
    internal static Dictionary<string, int> PrimaryCounts;

    internal static Dictionary<string, int> SecondaryCounts;
}
