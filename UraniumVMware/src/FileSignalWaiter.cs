using CommonLogic.Components;
using CommonLogic.Const;
using System;
using System.IO;
using System.Threading;

/// <summary>
/// Polls for a stop-signal file; the first poll that finds it consumes it, so one file ends only
/// one wait.
/// </summary>
public sealed class FileSignalWaiter
{
    public static bool StopRequested = false;

    public static void WaitForSignalFile()
    {
        while (StopRequested == false)
        {
            // The file is looked up in the application base directory, not the working directory.
            if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + Resource.FileName_EndSessionKey))
            {
                // The flag is set before the file is deleted, so a failing delete still leaves the
                // flag raised.
                RuntimeFlags.IsEnabled = true;
                File.Delete(AppDomain.CurrentDomain.BaseDirectory + Resource.FileName_EndSessionKey);
                return;
            }

            // Two-second poll interval; setting StopRequested ends the loop within about one
            // interval without touching RuntimeFlags.
            Thread.Sleep(2000);
        }
    }
}
