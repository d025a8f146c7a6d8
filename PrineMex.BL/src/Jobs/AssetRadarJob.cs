/*
 * Keeps a network listener and a background polling thread running while the licence allows it and
 * the radar is meant to be on. Each scheduled Execute blocks once on the first-run helper, then
 * checks the licence, then decides whether to stop or start the radar. Starting runs
 * prerequisites, opens listening and launches a thread that synchronises devices every 60 seconds
 * until this server's radar mode reads Off, and then stops listening. The isRunning and
 * isTurnedOff flags are read and set only by the scheduled checks and the start path; the polling
 * thread never changes them.
 */
using System;
using System.Linq;
using System.Threading;
using PrineMex.Domain.Enums;
using PrineMex.IBL.Helper;
using PrineMex.IBL.Recognition;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;
using PrineMex.Utilities.Jobs;

namespace PrineMex.BL.Jobs;

public sealed class AssetRadarJob : JobDefinition
{
    private readonly IFirstRunHelper firstRunHelper;
    private readonly IScanConfig scanConfig;
    private readonly IAssetRadarManager assetRadarManager;
    /// <summary>
    /// Keeps the licence error to one log line for each stretch of invalid licence; it is reset
    /// once the licence is valid again.
    /// </summary>
    private bool loggedLicenseError;
    private bool isRunning;
    /// <summary>
    /// Set after every start attempt, whether it worked or not, so later runs stop the radar as
    /// soon as the manager reports it disabled, even if this server's mode is not Off.
    /// </summary>
    private bool isTurnedOff;
    private bool waitedForFirstRun;
    private Thread splThread;
    /// <summary>
    /// Starts at DateTime.MinValue, not null, so the first cache timestamp seen counts as a change
    /// and restarts the listener once.
    /// </summary>
    private DateTime? networkInterfacesLastUpdated = DateTime.MinValue;

    public AssetRadarJob(IScanConfig scanConfiguration, IAssetRadarManager assetRadarManager, IFirstRunHelper firstRunHelper) :
        base(TimeSpan.FromSeconds(10), "AssetRadarJob", true) //Briefly execute on startup
    {
        this.firstRunHelper = firstRunHelper ?? throw new ArgumentNullException(nameof(firstRunHelper));
        scanConfig = scanConfiguration ?? throw new ArgumentNullException(nameof(scanConfiguration));
        this.assetRadarManager = assetRadarManager ?? throw new ArgumentNullException(nameof(assetRadarManager));
    }
    public override void Execute(JobExecutionResultEventArgs e)
    {
        if (!waitedForFirstRun)
        {
            // Blocks the job thread until the first run completes, and does so only once per
            // instance.
            firstRunHelper.WaitForFirstRun().Wait();
            waitedForFirstRun = true;
        }
        if (!CheckLicense())
        {
            return;
        }

        StartOrStopAssetRadar();
    }
    private bool CheckLicense()
    {
        bool licenseIsValid = false;

        // This check also protects the later steps, which read ThisServer without their own null
        // check.
        if ((scanConfig.TsysAsServersCache.ThisServer is null) == false)
        {
            if (scanConfig.LicenseCache.License.HasAccessToFeatures())
            {
                loggedLicenseError = false;
                licenseIsValid = true;
            }
            else if (loggedLicenseError == false)
            {
                Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "License error");
                loggedLicenseError = true;
            }
        }

        return licenseIsValid;
    }

    private void StartOrStopAssetRadar()
    {
        // A true result means the radar should stay off and nothing is started; false leads to the
        // listener check and a start attempt.
        if (!CheckIfIsTurnedOn())
        {
            CheckIfListenerNeedsToBeUpdated();
            StartInitialOrRestartRadar();
        }
    }

    private void StartInitialOrRestartRadar()
    {
        if (!isRunning)
        {
            try
            {
                StartProcedureAndCatchExceptions();
            }

            catch (Exception exc)
            {
                Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.ERROR, exc, "Async operation is already in progress");
            }
            // Set even when prerequisites fail or the start throws.
            isTurnedOff = true;
        }
    }

    private bool CheckIfIsTurnedOn()
    {
        bool valueToReturn = false;

        if (!assetRadarManager.IsAssetRadarEnabled())
        {
            // Reports off only when the manager says disabled and either a start was already tried
            // or this server's mode is Off; clearing isRunning lets a later run start a new
            // polling thread.
            if (isTurnedOff || scanConfig.TsysAsServersCache.ThisServer.IsAssetRadarEnabled == (int)AssetRadarMode.Off)
            {

                if (isRunning)
                {
                    isRunning = false;
                }
                valueToReturn = true;
            }
        }

        return valueToReturn;
    }

    private void CheckIfListenerNeedsToBeUpdated()
    {
        // Restarts only on a non-null timestamp that differs from the last one seen; a null
        // LastUpdate leaves the listener alone.
        if (scanConfig.InitialNetworkInterfacesCache.LastUpdate.HasValue && networkInterfacesLastUpdated != scanConfig.InitialNetworkInterfacesCache.LastUpdate)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "InitialNetworkInterfacesCache is updated, restarting Network Radar");
            assetRadarManager.RestartListening();
            networkInterfacesLastUpdated = scanConfig.InitialNetworkInterfacesCache.LastUpdate;
        }
    }

    private void StartProcedureAndCatchExceptions()
    {
        Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "Starting SPL");

        if (assetRadarManager.PerformPrerequisites().Success)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "SPL: Prerequisites OK");
            assetRadarManager.StartListening(60);

            // A background thread does not keep the process alive; splThread holds only the most
            // recently started thread.
            splThread = new Thread(PollAssetRadar){ Name = "SPL procedure loop", IsBackground = true };
            splThread.Start();

            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "SPL: Started at " + EnumHelper.GetDescription((AssetRadarMode)scanConfig.TsysAsServersCache.ThisServer.IsAssetRadarEnabled) + ".");
            // isRunning stays false after failed prerequisites, so a later run tries again
            // whenever CheckIfIsTurnedOn returns false.
            isRunning = true;
        }
        else
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "SPL: Prerequisites not succeeding");
        }
    }

    private void PollAssetRadar()
    {
        try
        {
            int initialRadarType = scanConfig.TsysAsServersCache.ThisServer.IsAssetRadarEnabled;
            // A switch to Off is seen with delay: if it happens during the sleep, the next pass
            // syncs, reads Off, sleeps another 60 s, and only then does the loop exit, up to about
            // 120 s plus sync time.
            while (initialRadarType != (int)AssetRadarMode.Off)
            {
                initialRadarType = RunPollingLoop(initialRadarType);
            }

            // Reached only when the mode reads Off; any exception skips StopListening and ends the
            // thread with a DEBUG log.
            assetRadarManager.StopListening();
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, "SPL: Shut down.");
        }
        catch (Exception e)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.DEBUG, e, "SPL: Error: Stopped SPL.");
        }
    }

    private int CheckRadarModeChanged(int oldRadarMode)
    {
        var radarModeCurrent = scanConfig.TsysAsServersCache.ThisServer.IsAssetRadarEnabled;

        if (oldRadarMode != radarModeCurrent)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, 
                LogLevel.DEBUG, 
                $"SPL: RadarMode has changed from {EnumHelper.GetDescription((AssetRadarMode)oldRadarMode)} to {EnumHelper.GetDescription((AssetRadarMode)radarModeCurrent)}.");
        }

        return radarModeCurrent;
    }

    private int RunPollingLoop(int radarMode)
    {
        try
        {
            // An exception here is logged, and the pass still goes on to the mode check and the
            // sleep.
            assetRadarManager.SynchronizeExistingDevices();
        }
        catch (Exception exc)
        {
            Logger.LogSection(LogSection.ASSET_RADAR_SERVER, LogLevel.ERROR, exc, "SPL: Stopping due to an error in the listening loop");
        }

        radarMode = CheckRadarModeChanged(radarMode);

        Thread.Sleep((int)TimeSpan.FromSeconds(60).TotalMilliseconds);

        return radarMode;
    }
}
