/*
 * Run creates a populator for one context and sink, then passes each key and property name from
 * the DTO property mappings to the inherited TryMapProp.
 */
using System.Collections.Generic;

internal sealed class EntryPopulator : ReportBase
{
    private EntryPopulator( RequestContext2 context, ResultSink sink ) : base( context, sink )
    {
    }

    internal static void Run( RequestContext2 context, ResultSink sink )
    {
        EntryPopulator assignment = new EntryPopulator( context, sink );
        // The constructor is private, so Run is the only way to start this work.
        assignment.UpdateDtoPropsMappings();
    }

    private void UpdateDtoPropsMappings()
    {
        MetadataSet m = GetMappings().GetDtoPropsMappings();

        foreach( KeyValuePair<KeyType, string> x in m.GetDtosPropNames() )
        {
            TryMapProp( x.Key, x.Value );
        }
    }
}
