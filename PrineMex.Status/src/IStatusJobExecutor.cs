/*
 * Declares a disposable executor that asynchronously sends partial status, full status and queue
 * information.
 */
using System;
using System.Threading.Tasks;

namespace PrineMex.Status;

public interface IStatusJobExecutor : IDisposable
{
    Task SendStatusInfoPartialAsync();
    Task SendStatusInfoFullAsync();
    Task SendQueueInfoAsync();
}
