/*
 * Gives item lists value equality by first asking CheckIdentity and, only when it cannot decide,
 * comparing item sequences in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal abstract class ItemListBase : ReadOnlyItemSet
{
    public abstract System.Collections.ObjectModel.ReadOnlyCollection<ComparableSequence> GetItems();

    protected ItemListBase( GeometryInfo geometry, ComponentBase component ) : base( geometry, component )
    {
    }

    public bool ContentEquals( ItemListBase x )
    {
        // A null result means undecided; a true or false result is returned as is.
        bool? isSameType = CheckIdentity( x );

        if( !isSameType.HasValue )
        {
            return GetItems().SequenceEqual( x.GetItems() );
        }
        else
        {
            return isSameType.GetValueOrDefault();
        }
    }

    public override bool Equals( object x )
    {
        // Any argument that is not an ItemListBase reaches ContentEquals as null.
        return ContentEquals( x as ItemListBase );
    }

    public override int GetHashCode()
    {
        return CurveBase.CombineHashes( GetMetadataNum(), GetItems() );
    }
}
