/*
 * Contract for discarding cached connection and context pools.
 */
namespace PrineMex.DL.Toolkit;

public interface IResettableDbContextFactory
{
    void Reset();
}
