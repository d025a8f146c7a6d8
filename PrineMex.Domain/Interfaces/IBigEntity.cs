namespace PrineMex.Domain.Interfaces
{
    /// <summary>
    /// A catalog entity the recognition service gives by id (brand, model, OS): the device catalog
    /// job adds or overwrites it whole by that id.
    /// </summary>
    public interface IBigEntity
    {
        long Id { get; }
    }
}
