using System.Diagnostics;

namespace PrineMex.Utilities.Logging
{
    /// <summary>
    /// Times the block of a using statement and hands the elapsed time to the given action when
    /// the block ends.
    /// </summary>
    public sealed class PerformanceLogging : IDisposable
    {
        private readonly Action<TimeSpan> _onElapsed;
        private readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        public PerformanceLogging(Action<TimeSpan> onElapsed)
        {
            _onElapsed = onElapsed;
        }

        public void Dispose()
        {
            _stopwatch.Stop();
            _onElapsed?.Invoke(_stopwatch.Elapsed);
        }
    }
}
