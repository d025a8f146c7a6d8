using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Represents an association over <see cref="RouteOptions"/> that stands
/// for a whole entity set.
/// </summary>
internal sealed class EntityAssociation : ChildCollectionBase<RouteOptions>, IEntryCollection, IDescribable, IEntryOwner, IEntityScope, RouteOptions
{
    public EntityAssociation(RouteOptions owner, RouteOptions options) : base(owner, options)
    {
    }

    /// <summary>
    /// Returns a new <see cref="QueryExpression"/> built from an empty
    /// string and the value of <c>EntitySetName</c>.
    /// </summary>
    /// <returns>
    /// A new <see cref="QueryExpression"/> for the entity set.
    /// </returns>
    [System.Runtime.CompilerServices.SpecialName]
    public IDataContainer Container()
    {
        // A new expression is built on each call, so callers never share one instance.
        return new QueryExpression(string.Empty, EntitySetName());
    }

    /// <summary>
    /// Describes the category for this <see cref="IEntryCollection"/>; which is
    /// always <c>StorageKind.EntitySet</c>.
    /// </summary>
    /// <returns>
    /// The member <c>StorageKind.EntitySet</c>.
    /// </returns>
    [System.Runtime.CompilerServices.SpecialName]
    public StorageKind StorageKind()
    {
        // The global:: prefix is needed because the method named StorageKind hides the type of the
        // same name inside this class.
        return global::StorageKind.EntitySet;
    }

    /// <summary>
    /// Returns the parent module of the first route.
    /// </summary>
    /// <returns>
    /// The parent module of the first route, or <c>null</c> if there is
    /// no route.
    /// </returns>
    [System.Runtime.CompilerServices.SpecialName]
    public ModuleInfo Parent()
    {
        // Only the first route decides the parent; later routes are not consulted, and with no
        // routes the result is null.
        var first = System.Linq.Enumerable.FirstOrDefault<RouteOptions>(Sources());
        if (first == null)
        {
            return null;
        }
        return first.Parent();
    }

    /// <summary>
    /// Returns an empty sequence.
    /// </summary>
    /// <returns>
    /// An empty sequence.
    /// </returns>
    [System.Runtime.CompilerServices.SpecialName]
    public System.Collections.Generic.IEnumerable<IEntityChild> Children()
    {
        // An empty sequence, not null, lets callers enumerate without a null check.
        return System.Linq.Enumerable.Empty<IEntityChild>();
    }

    /// <summary>
    /// Looks up an entry; this association holds none.
    /// </summary>
    /// <param name="entry">
    /// The entry to look up.
    /// </param>
    /// <returns>
    /// Always <c>null</c>.
    /// </returns>
    public RouteOptions Lookup(DataEntry entry)
    {
        return null;            
    }
}
