/*
 * Declares one parameterless void method, ForceGarbageCollector, so callers can depend on it.
 */
namespace Ralvorix.Scanning
{
    public interface IMemoryHelper
    {
        void ForceGarbageCollector();
    }
}
