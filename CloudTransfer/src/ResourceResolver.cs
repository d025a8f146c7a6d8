using System;
using System.Collections.Generic;
using System.Linq;

internal static class ResourceResolver
{
    /// <summary>
    /// Resolves a request in a fixed order: a direct entry in the container, then the node's
    /// children, then a FallbackResult when the container allows one; otherwise it throws.
    /// </summary>
    public static ResolvedTarget Resolve(RouteRequest request, DependencyNode node, IDataContainer container)
    {
        ResolvedTarget target;
        if (ResourceResolver.TryResolveEntry(request, container, out target))
        {
            return target;
        }
        // When fallback is allowed and the request is unqualified, the child lookup is skipped and
        // the path goes straight to a FallbackResult.
        if (!container.AllowsFallback() || request.IsQualified())
        {
            if (ResourceResolver.TryResolveChildren(request, node, container, out target))
            {
                return target;
            }
        }
        if (container.AllowsFallback())
        {
            return new FallbackResult(request.GetPath());
        }
        // Reached only when fallback is disallowed and neither an entry nor any child matched.
        throw new ResolutionException(ErrorMessages2.UnresolvedReference(FrameworkLookup.GetFrameworkName(container), request.GetPath()));
    }

    public static bool TryResolveRoot(RouteRequest request, DependencyNode node, out RouteTarget routeTarget)
    {
        bool isQualified = request.IsQualified();
        bool endsWithRoot = request.GetPath().EndsWith(StringLookup.GetString(-588470494), StringComparison.Ordinal);
        if (isQualified)
        {
            ModuleInfo module;
            // For a qualified path ending with the lookup string, the module name is the path
            // before its last dot.
            if (endsWithRoot && MemberCache.TryGetModule(request.GetPath().Substring(0, request.GetPath().LastIndexOf('.')), node, out module))
            {
                routeTarget = new ModuleRoute(module);
                return true;
            }
        }
        // An exact match on the same string yields a RootRoute whether or not the request is
        // qualified.
        if (request.GetPath() == StringLookup.GetString(-588470494))
        {
            routeTarget = new RootRoute();
            return true;
        }
        routeTarget = null;
        return false;
    }

    private static bool TryResolveChildren(RouteRequest request, DependencyNode node, IDataContainer container, out ResolvedTarget target)
    {
        // RouteProviderHost nodes supply their own children; any other node goes through
        // ProviderLookup.
        RouteProviderHost host = node as RouteProviderHost;
        IEnumerable<ChildEntry> enumerable;
        if (host != null)
        {
            enumerable = host.FindChildren(container, request.GetPath());
        }
        else
        {
            enumerable = ProviderLookup.FindChildren(node, container, request.GetPath());
        }
        // Enumerated once so the count check and the candidate list see the same items.
        List<ChildEntry> list = enumerable.ToList<ChildEntry>();
        if (list.Count <= 0)
        {
            target = null;
            return false;
        }
        // Every match is kept as a candidate rather than picking one here.
        target = new CandidateRoute(list, null);
        return true;
    }

    private static bool TryResolveEntry(RouteRequest request, IDataContainer container, out ResolvedTarget target)
    {
        RouteEntry entry = container.FindEntry(request.GetPath());
        if (entry == null)
        {
            target = null;
            return false;
        }
        // The kind chooses the route, and each cast relies on it: Constant entries become
        // ViewRoute, Navigation entries NavigationRoute, and any other kind throws.
        if (entry.GetKind() == NavigationKind.Constant)
        {
            target = new ViewRoute((DataItem)entry);
            return true;
        }
        if (entry.GetKind() == NavigationKind.Navigation)
        {
            target = new NavigationRoute((DataEntry)entry, null);
            return true;
        }
        throw new ResolutionException(ErrorMessages2.UnsupportedEntryKind(entry.Name));
    }
}
