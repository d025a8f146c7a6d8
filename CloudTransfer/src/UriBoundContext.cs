/// <summary>
/// A cbq tied to one service URI and DependencyNode. It picks a handler, reports caching support,
/// builds the runtime context from a bla runtime, a cic cache and a provider, and after a result
/// arrives hands it to the root, its handlers and any cgw listeners.
/// </summary>
internal sealed class UriBoundContext : cbq
{
    internal UriBoundContext(System.Uri serviceUri, DependencyNode dependencyNode)
    {
        this.serviceUri = serviceUri;
        this.dependencyNode = dependencyNode;
    }

    private System.Uri GetServiceUri()
    {
        // The URI is checked only when used, so a null URI fails in CreateRuntimeContext or when
        // ApplyResult reaches a listener, not at construction.
        if (serviceUri == null)
        {
            throw new ResolutionException(ErrorMessages2.kjm());
        }

        return serviceUri;
    }

    private readonly DependencyNode dependencyNode;
    private readonly System.Uri serviceUri;

    internal override aqt CreateHandler(bool useAlternate)
    {
        if (useAlternate)
        {
            return new et();
        }

        return new bnj();
    }

    internal override bool SupportsCaching()
    {
        return true;
    }

    internal override rg CreateRuntimeContext(
        MetadataRoot root,
        MetadataContainer container,
        dfn options,
        IDataContainer dataContainer,
        dbv settings,
        bool flag,
        System.Nullable<bool> caching)
    {
        // Built first because both the cache and the provider are created from it.
        cea runtime = new bla(flag, dependencyNode, GetServiceUri());
        gc cacheSettings = gc.fpw(caching, container);
        cic cache = new cic(runtime.__n08ab0e8f72e81fdf52034244(), cacheSettings);
        IMetadataProvider provider = gd.fqi(root, container, options, dataContainer, runtime, settings);
        return new wx(provider, runtime, cache);
    }

    internal override void ApplyResult(MetadataRoot root, rg result)
    {
        // Order matters: the root stores the result first, then its own handler gets it with a
        // null name, then each item's handler gets it with the item's name (items without a dkx
        // handler are skipped), then the listeners get it with the service URI.
        root.wtq(result);
        dkx rootHandler = root.wtz();
        if (rootHandler != null)
        {
            rootHandler.ajzm(result, null);
        }

        if (root.wua() != null)
        {
            foreach (asi item in root.wua())
            {
                dkx itemHandler = item.rmw() as dkx;
                if (itemHandler != null)
                {
                    itemHandler.ajzm(result, item.Name);
                }
            }
        }

        System.Collections.Generic.IEnumerable<cgw> listeners = tb.iuk<cgw>(root.wub(), root.wuc());
        if (listeners != null)
        {
            foreach (cgw listener in listeners)
            {
                listener.abkt(result, GetServiceUri());
            }
        }
    }
}
