/*
 * Declares starting and stopping a sweeper, with no arguments or results.
 */
namespace PrineMex
{
    public interface IServiceStart
    {
        void StartSweeper();
        void StopSweeper();
    }
}
