using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

abstract class ConstructedType : SymbolBase
{
    /// <summary>
    /// When overridden in a derived class, gets the type arguments of this constructed type.
    /// </summary>
    /// <returns>A collection of the type arguments.</returns>
    public abstract ReadOnlyCollection<ComparableSequence> TypeArguments();

    protected ConstructedType(GeometryInfo geometry, ComponentBase component)
        : base(geometry, component)
    {
    }

    /// <summary>
    /// Determines whether the specified <see cref="ConstructedType"/> is equal to the current instance.
    /// </summary>
    /// <param name="other">The <see cref="ConstructedType"/> to compare with the current instance.</param>
    /// <returns><value>true</value> if the specified <see cref="ConstructedType"/> is equal to the current instance; otherwise, <value>false</value>.</returns>
    public bool IsSameAs(ConstructedType other)
    {
        bool? baseResult = CompareBase(other);
        // A null result means the base check cannot decide; only then are the type arguments
        // compared.
        if (!baseResult.HasValue)
        {
            // Arguments must match in count and order, each compared by its default equality; the
            // same arguments in another order count as different.
            return TypeArguments().SequenceEqual(other.TypeArguments());
        }
        // A definite base answer wins, so the type arguments are never consulted here.
        return baseResult.GetValueOrDefault();
    }

    /// <summary>
    /// Determines whether the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>.
    /// </summary>
    /// <param name="obj">The <see cref="System.Object"/> to compare with the current <see cref="System.Object"/>.</param>
    /// <returns><value>true</value> if the specified <see cref="System.Object"/> is equal to the current <see cref="System.Object"/>; otherwise, <value>false</value>.</returns>
    public override bool Equals(object obj)
    {
        return IsSameAs(obj as ConstructedType);
    }

    /// <summary>
    /// Gets the hash code for the current <see cref="System.Object"/> instance.
    /// </summary>
    /// <returns>An hash code for the current <see cref="System.Object"/>.</returns>
    public override int GetHashCode()
    {
        // Hashes the same type arguments that IsSameAs compares, so a change to that comparison
        // must be mirrored here.
        return CurveBase.CombineHashCodes<ComparableSequence>(BaseHashCode(), TypeArguments());
    }
}
