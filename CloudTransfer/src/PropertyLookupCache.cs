/// <summary>
/// Caches reflected public instance properties per route entry. GetCache returns one cache per node
/// and owner pair and creates and registers it through FrameworkLookup on the first request.
/// FindProperty then resolves an entry's Name on the type that aez.nes gives for the owner and
/// node, and keeps the PropertyInfo.
/// </summary>
internal sealed class PropertyLookupCache
{
    internal static PropertyLookupCache GetCache(IVersioned owner, DependencyNode node)
    {
        PropertyLookupCache cache = FrameworkLookup.iow<PropertyLookupCache>(node, owner);
        if (cache == null)
        {
            cache = new PropertyLookupCache();
            FrameworkLookup.ipa<PropertyLookupCache>(node, owner, cache);
        }

        return cache;
    }

    internal System.Reflection.PropertyInfo FindProperty(IVersioned owner, RouteEntry entry, DependencyNode node)
    {
        if (properties == null)
        {
            properties = new System.Collections.Generic.Dictionary<RouteEntry, System.Reflection.PropertyInfo>(
                bhg<RouteEntry>.vbl());
        }

        System.Reflection.PropertyInfo property;
        // The dictionary is keyed by entry alone, so a hit is returned whatever owner and node are
        // passed. A missing property throws before Add, so failures are not cached and each retry
        // repeats the reflection lookup.
        if (!properties.TryGetValue(entry, out property))
        {
            System.Reflection.BindingFlags flags = System.Reflection.BindingFlags.Instance |
                                                   System.Reflection.BindingFlags.Public;
            property = aez.nes(owner, node).GetProperty(entry.Name, flags);
            if (property == null)
            {
                throw new ResolutionException(
                    ErrorMessages2.kra(ProviderLookup.gsk(owner), aez.nes(owner, node),
                        entry.Name));
            }

            properties.Add(entry, property);
        }

        return property;
    }

    private System.Collections.Generic.Dictionary<RouteEntry, System.Reflection.PropertyInfo> properties;
}
