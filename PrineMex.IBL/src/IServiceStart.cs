using System;
using System.Threading;
using System.Threading.Tasks;

namespace PrineMex.IBL
{
    /// <summary>
    /// Sweeper lifetime: start with the stopping token, stop with its own token, and Dispose when
    /// done.
    /// </summary>
    public interface IServiceStart : IDisposable
    {
        /// <summary>
        /// Method that starts the Sweeper-Service in a thread
        /// </summary>
        Task StartSweeper(CancellationToken stoppingToken);

        /// <summary>
        /// Method that stops the Sweeper-Service in a thread
        /// </summary>
        Task StopSweeper(CancellationToken cancellationToken);
    }
}
