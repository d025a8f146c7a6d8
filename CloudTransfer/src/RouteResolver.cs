/*
 * Resolves match references for routing and caches what it computes. ResolveResult fills a
 * reference's result only when it has none, so later calls return the stored object. When
 * excludeInternalTypes is set, the result is a wx built from metadata, a preview and a unit
 * specifier based on FullUri; otherwise it is a dgg wrapping the host. GetCachedMappings computes
 * the ChildEntry array for each reference once. FullUri derives from BaseAddress and is cached
 * after first use.
 */
using System;
using System.Collections.Generic;

internal sealed class RouteResolver : cea
{
    private readonly DependencyNode unitResolver;
    private readonly cvs resolver;
    private readonly Dictionary<INamed, ChildEntry[]> unitToAssemblyMapping;
    private readonly bool excludeInternalTypes;
    private readonly Func<IDataContainer, bool> matchingTypeFilter;
    private readonly Uri defaultContractAssemblyReference;
    private Uri contractAssemblyRef;

    public RouteResolver(bool excludeInternalTypes, DependencyNode unitResolver, Uri defaultContractAssemblyReference)
        : this(excludeInternalTypes, null, azv.thd, unitResolver, defaultContractAssemblyReference)
    {
    }

    public RouteResolver(bool excludeInternalTypes, Func<IDataContainer, bool> matchingTypeFilter, cvs typeResolvers,
        DependencyNode unitResolver, Uri defaultContractAssemblyReference)
    {
        this.excludeInternalTypes = excludeInternalTypes;
        this.matchingTypeFilter = matchingTypeFilter ?? new Func<IDataContainer, bool>(ProviderLookup.gsi);
        this.resolver = typeResolvers;
        this.unitResolver = unitResolver;
        this.defaultContractAssemblyReference = defaultContractAssemblyReference;

        // The dictionary uses the comparer from bhg<INamed>.vbl(), so key equality follows that
        // comparer rather than default equality.
        this.unitToAssemblyMapping = new Dictionary<INamed, ChildEntry[]>(bhg<INamed>.vbl());
    }

    public DependencyNode Credentials()
    {
        return this.unitResolver;
    }

    public Uri FullUri()
    {
        return this.contractAssemblyRef ?? (this.contractAssemblyRef = new Uri(BaseAddress(), StringLookup.GetString(-588463353)));
    }

    public Uri BaseAddress()
    {
        // Without a default reference, both BaseAddress and FullUri throw ResolutionException.
        if (this.defaultContractAssemblyReference == null)
            throw new ResolutionException(ErrorMessages2.knb(StringLookup.GetString(-588463348)));
        return this.defaultContractAssemblyReference;
    }

    public rg ResolveResult(ahh matchReference)
    {
        // Only a reference with no stored result is processed; otherwise the stored result is
        // returned unchanged.
        if (matchReference.__n114749afc30671eb2e44b5ee() == null)
        {
            MetadataRoot host = matchReference.__nfe2e57a73a503b5465be331e();
            if (this.excludeInternalTypes)
            {
                ahn source = host.anwu<ahn>();
                RouteOptions options = source.nue();
                IDataContainer container = this.resolver.__n0d59a097da58798ffdbceb9f(options);
                MetadataContainer metadata = cfq.abdr(null, options, container, matchReference.__n94feb22c240904ed08fc033d(), this.unitResolver, true);
                IMetadataProvider preview = gd.fqi(host, metadata, null, (IDataContainer) ahb.nss(host).__n69751135cf76bf6076284cc4(), this, matchReference.__nbab4258517a281f4f69272e0());
                gc typeDifference = gc.fpw(default(bool?), metadata);
                cic unitSpecifier = new cic(FullUri(), typeDifference);
                matchReference.__na2b70516d8b7264b541579f6(new wx(preview, this, unitSpecifier));
            }
            else
            {
                matchReference.__na2b70516d8b7264b541579f6(new dgg(host));
            }
        }
        return matchReference.__n114749afc30671eb2e44b5ee();
    }

    public ChildEntry[] GetCachedMappings(INamed reference)
    {
        ChildEntry[] candidates;
        if (!this.unitToAssemblyMapping.TryGetValue(reference, out candidates))
        {
            // The first request for a reference computes the array with ahb.nsw and stores it;
            // later requests return that same array instance.
            candidates = ahb.nsw(reference, this.unitResolver, this.resolver);
            this.unitToAssemblyMapping.Add(reference, candidates);
        }
        return candidates;
    }

    public bool ShouldIncludeType(IDataContainer typeToFilter)
    {
        return this.matchingTypeFilter(typeToFilter);
    }
}
