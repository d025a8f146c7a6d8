/// <summary>
/// Removes every item whose Name equals the given name and returns the nwi() value of the one
/// match, or null when none match; a second match throws ResolutionException.
/// </summary>
internal static class ListExtensions
{
    internal static string TakeByName(this System.Collections.Generic.List<VisitableNode13> items, string name)
    {
        VisitableNode13 match = null;
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i].Name == name)
            {
                if (match == null)
                {
                    match = items[i];
                }
                else
                {
                    throw new ResolutionException(ErrorMessages2.kql(name));
                }

                items.RemoveAt(i);
                // Steps back so the element shifted into the removed slot is not skipped.
                i--;
            }
        }

        if (match != null)
        {
            return match.nwi();
        }

        return null;
    }
}
