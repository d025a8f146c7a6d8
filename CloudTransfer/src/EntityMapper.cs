using System.Collections.Generic;

/// <summary>
/// Maps entities to and from property dictionaries.
/// </summary>
internal abstract class EntityMapper
{
    /// <summary>
    /// Only derived classes can create a mapper; callers obtain the shared one through
    /// CreateDefault.
    /// </summary>
    protected EntityMapper()
    {
    }

    /// <summary>
    /// Reads an entity from the given properties.
    /// </summary>
    /// <typeparam name="T">Type of the entity.</typeparam>
    /// <param name="properties">Properties to read from.</param>
    /// <returns>
    /// The entity read from the properties.
    /// </returns>
    public abstract T ReadEntity<T>(IDictionary<string, object> properties) where T : class, FeatureBase;

    /// <summary>
    /// Writes the given entity into a property dictionary.
    /// </summary>
    /// <param name="entity">Entity to write.</param>
    /// <returns>
    /// An instance of <see cref="IDictionary{TKey,TValue}"/> with the properties of the entity.
    /// </returns>
    public abstract IDictionary<string, object> WriteEntity(FeatureBase entity);

    /// <summary>
    /// Gets the default mapper.
    /// </summary>
    /// <returns>The default <see cref="EntityMapper"/>.</returns>
    public static EntityMapper CreateDefault()
    {
        // A new mapper is requested on each call; whether it is shared depends on what the
        // component instance returns.
        return ComponentBase.GetInstance().CreateEntityMapper();
    }
}
