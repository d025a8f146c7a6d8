/*
 * Flags order references listed in the LicenseBlackList resource. The list is parsed once in the
 * constructor into a set of integers, and IsMatch checks against that set.
 */
using PrineMex.Utilities.Filters;

namespace PrineMex.BL.Licenses;

public class LicenseBlackListChecker : IFilter<string>
{
    private readonly HashSet<int> blackListedOrders = new HashSet<int>();

    public LicenseBlackListChecker()
    {
        var blackList = Resources2.ResourceManager.GetObject("LicenseBlackList");
        if (blackList == null)
        {
            return;
        }

        using var reader = new StringReader(blackList.ToString());

        // The resource holds one number per line; lines that do not parse as int are skipped
        // silently, and duplicates collapse in the set.
        while (reader.ReadLine() is { } line)
        {
            if (int.TryParse(line, out var value))
            {
                blackListedOrders.Add(value);
            }
        }
    }

    public bool IsMatch(string order)
    {
        // Null, empty or non-numeric orders never match; "00123" parses to 123 and matches if 123
        // is listed.
        return
            !string.IsNullOrEmpty(order) &&
            int.TryParse(order, out var value) &&
            blackListedOrders.Contains(value);
    }
}
