/*
 * Adds a typed Result; out T makes it covariant for reference types.
 */
namespace PrineMex.Utilities
{
    public interface IServiceResult<out T> : IServiceResult
    {
        T Result { get; }
    }
}
