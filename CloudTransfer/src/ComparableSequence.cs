/*
 * Decides equality between point sequences: a preliminary check answers first, and when it gives
 * no answer the items are compared in order.
 */
using System.Linq;

internal abstract class ComparableSequence : PassThroughBase
{
    public abstract System.Collections.ObjectModel.ReadOnlyCollection<SpatialPoint> GetItems();

    protected ComparableSequence( GeometryInfo info , ComponentBase component ) : base( info , component ) { }

    public bool IsEquivalentTo( ComparableSequence other )
    {
        System.Nullable<bool> result = agos( other );

        // With no answer from the check, the sequences match only if they hold the same number of
        // points and each pair, taken in order, is equal.
        if( !result.HasValue ) return GetItems().SequenceEqual( other.GetItems() );

        return result.GetValueOrDefault();
    }

    public override bool Equals( object obj ) => IsEquivalentTo( obj as ComparableSequence );

    public override int GetHashCode() => CurveBase.agor( __ne3278524f73d420b9bf48ffa() , GetItems() );
}
