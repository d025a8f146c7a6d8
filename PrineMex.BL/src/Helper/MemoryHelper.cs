/*
 * Forces a full, blocking garbage collection, with console log lines before and after, unless the
 * scan configuration disables it.
 */
using PrineMex.Logging;
using Ralvorix.Scanning;
using System;

namespace PrineMex.BL.Helper;

public class MemoryHelper : IMemoryHelper
{
    private readonly IScanConfig scanConfig;

    /// <summary>
    /// Initializes a new instance.
    /// </summary>
    /// <param name="scanConfig"></param>
    public MemoryHelper(IScanConfig scanConfig)
    {
        this.scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }
    
    /// <summary>
    /// Forces the garbage collector.
    /// </summary>
    public void ForceGarbageCollector()
    {
        // NoGCCollect skips both the collection and the log lines.
        if (scanConfig.NoGCCollect)
        {
            return;
        }
        Logger.LogSection(Logging.LogSection.Jobs,
                          Logging.LogLevel.Jobs,
                          "Forcing garbage collector",
                          Logging.LoggingType.ConsoleOnly);
        GC.Collect();
        // Optionally blocks until pending finalizers have run, so the objects they release can be
        // reclaimed by a later collection.
        if (scanConfig.WaitForPendingFinalizers)
        {
            GC.WaitForPendingFinalizers();
        }

        Logger.LogSection(Logging.LogSection.Jobs,
                          Logging.LogLevel.Jobs,
                          "Forced garbage collector",
                          Logging.LoggingType.ConsoleOnly);
    }
}
