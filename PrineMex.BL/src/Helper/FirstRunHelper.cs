/*
 * Tracks whether the system is in first-run mode. WaitForFirstRun starts one shared background
 * poll that waits for the scan configuration's FirstRun flag to clear and records when that
 * happened. IsSystemInFirstRunMode stays true until that moment plus a grace period has passed. It
 * returns false unless WaitForFirstRun saw the flag set at least once.
 */
using PrineMex.IBL;
using PrineMex.IBL.Helper;
using System;
using System.Configuration;
using System.Threading.Tasks;

namespace PrineMex.BL.Helper;

/// <summary>
///  Helper to retrieve first-run helpers. These help to determine whether it is activated, etc.
/// </summary>
public class FirstRunHelper : IFirstRunHelper
{
    private bool isInFirstRun      = false;
    private DateTime? firstRunTime = null;

    private readonly IScanConfig     scanConfig;
    private          Task            waitForFirstRun;
    private readonly IAssetManager   assetManager;
    /// <summary>
    /// Grace period in minutes after FirstRun clears; the app setting replaces it only when it
    /// parses as an integer.
    /// </summary>
    private readonly int             graceWaitTimeInMinutes = 9;
    private readonly object          locker = new();

    /// <summary>
    ///  Initializes a new instance.
    /// </summary>
    /// <param name="scanConfig">Scan configuration.</param>
    /// <param name="assetManager">Asset manager.</param>
    public FirstRunHelper(IScanConfig scanConfig, IAssetManager assetManager)
    {
        this.scanConfig    = scanConfig              ?? throw new ArgumentNullException(nameof(scanConfig));
        this.assetManager  = assetManager            ?? throw new ArgumentNullException(nameof(assetManager));
        string? graceTime = ConfigurationManager.AppSettings[Constants.ConfigAppSettings.FirstRunGraceWaitTime];
        if (!string.IsNullOrEmpty(graceTime) && int.TryParse(graceTime, out var graceTimeInt))
        {
            this.graceWaitTimeInMinutes = graceTimeInt;
        }
    }
    
    /// <inheritdoc />
    public Task WaitForFirstRun()
    {
        if (scanConfig.TsysConfig?.Config?.FirstRun == true)
        {
            isInFirstRun = true;
            lock (locker)
            {
                // The lock makes concurrent first callers share a single polling task rather than
                // each starting one.
                waitForFirstRun ??= Setup();
            }

            return waitForFirstRun;
        }

        return Task.CompletedTask; // No need to wait
        
        async Task Setup()
        {
            // Polls once a second; a missing TsysConfig or Config counts as still being in first
            // run.
            while (scanConfig.TsysConfig?.Config?.FirstRun ?? true)
            {
                await Task.Delay(1000);
            }
            
            firstRunTime = DateTime.Now;
        }
    }

    /// <inheritdoc />
    public bool IsSystemInFirstRunMode()
    {
        if (!isInFirstRun)
        {
            return false;
        }

        if (!firstRunTime.HasValue)
        {
            return true;
        }

        // For example, with the flag cleared at 10:00 and 9 minutes grace, this stays true through
        // 10:09:00.
        if (firstRunTime.Value.AddMinutes(this.graceWaitTimeInMinutes) >= DateTime.Now)
        {
            return true;
        }

        return false;
    }
    
    /// <inheritdoc />
    public DateTime? GetFirstFirstSeen()
    {
        return assetManager.GetFirstFirstSeen();
    }
}
