/*
 * Tracks, per scan server, the install status of an auto update as AsServerAutoUpdate rows that
 * link a server name to an update id. Each public method creates its own ContextManager from the
 * factory, passes its Context to every repository call and disposes it on return. The bulk methods
 * take the server list from the scan config cache and load the matching rows once. They then walk
 * the servers, matching names without regard to case and acting only on servers whose reported
 * version is below the update's. Every add, update or removal is saved right away through the
 * repository's AndSave calls.
 */
using System;
using System.Linq;
using Ralvorix.EF.Toolkit;
using PrineMex.Domain.AutoUpdater;
using PrineMex.Domain.Enums;
using PrineMex.IBL.AutoUpdater;
using PrineMex.IDL.AutoUpdater;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Exceptions;

namespace PrineMex.BL.AutoUpdater;

/// <summary>
/// Represents the AsServer implementation of the <see cref="IAsServerAutoUpdateManager"/>
/// </summary>
public class AsServerAutoUpdateManager : IAsServerAutoUpdateManager
{
    private readonly IAsServerAutoUpdateRepository _asServerAutoUpdateRepository;
    private readonly IDbContextFactory _contextFactory;
    private readonly IDateTimeService _dateTimeService;
    /// <summary>
    /// Supplies the scan servers, each with an id used as the row's server name and a version
    /// string.
    /// </summary>
    private readonly IScanConfig _scanConfig;

    /// <summary>
    /// Represents the AsServer implementation of the <see cref="IAsServerAutoUpdateManager"/>
    /// </summary>
    public AsServerAutoUpdateManager(
        IAsServerAutoUpdateRepository asServerAutoUpdateRepository,
        IDbContextFactory contextFactory,
        IDateTimeService dateTimeService,
        IScanConfig scanConfig)
    {
        // Every dependency is required; a null one fails here at construction instead of on first
        // use.
        _asServerAutoUpdateRepository =
            asServerAutoUpdateRepository ?? throw new ArgumentNullException(nameof(asServerAutoUpdateRepository));
        _contextFactory = contextFactory ?? throw new ArgumentNullException(nameof(contextFactory));
        _dateTimeService = dateTimeService ?? throw new ArgumentNullException(nameof(dateTimeService));
        _scanConfig = scanConfig ?? throw new ArgumentNullException(nameof(scanConfig));
    }

    /// <inheritdoc />
    public void AddOrUpdateAndSaveAutoUpdateForAllServers(AutoUpdate update, AutoUpdateStatus status)
    {
        // A null update is ignored quietly here, while RemoveAndSaveAutoUpdateForAllServers throws
        // for it.
        if (update is null)
            return;

        using var contextManager = new ContextManager(_contextFactory);

        // The server list is materialised once, so the name list and the loop below work on the
        // same servers.
        var scanServers = _scanConfig.TsysAsServersCache.AllScanServers.ToList();

        var serverNames =
            scanServers.Select(s => s.Id)
                .ToList();

        // Rows for this update whose server name matches any cached id, ignoring case, are fetched
        // up front, so the loop needs no query per server.
        var existingUpdates =
            _asServerAutoUpdateRepository.FindBy(
                a => serverNames.Any(n => n.Equals(a.ScanServerName, StringComparison.InvariantCultureIgnoreCase))
                     && a.AutoUpdateId == update.Id,
                contextManager.Context);

        foreach (var scanServer in scanServers)
        {
            // Version compares its parts as numbers, so a server at 1.4 counts as older than an
            // update at 1.10. A string it cannot parse throws, and any servers handled earlier in
            // the loop stay saved.
            var scanServerVersion = new Version(scanServer.Version);

            // A server with no row gets one only if it is behind the update. A server at or above
            // the update's version is skipped by both branches.
            if (!existingUpdates.Any(a => a.ScanServerName.Equals(scanServer.Id, StringComparison.InvariantCultureIgnoreCase))
                && scanServerVersion < update.Version)
            {
                _asServerAutoUpdateRepository.AddAndSave(new AsServerAutoUpdate
                {
                    ScanServerName = scanServer.Id,
                    AutoUpdateId = update.Id,
                    InstallationDate = _dateTimeService.GetDatabaseDateTime(),
                    Status = status
                }, contextManager.Context);
            }
            else if (existingUpdates.Any(a => a.ScanServerName.Equals(scanServer.Id, StringComparison.InvariantCultureIgnoreCase))
                     && scanServerVersion < update.Version)
            {
                // Like the check above, this lookup ignores case.
                var existingUpdate =
                    existingUpdates.FirstOrDefault(a => a.ScanServerName.Equals(scanServer.Id, StringComparison.InvariantCultureIgnoreCase));

                // If no row is found here, a warning is logged and the loop moves to the next
                // server instead of throwing.
                if (existingUpdate is null)
                {
                    Logger.Warn(
                        $"Failed to find existing fileshare update registration for server: {scanServer.Id}");
                    continue;
                }

                // Only Status changes, so InstallationDate keeps the value set when the row was
                // added.
                existingUpdate.Status = status;
                _asServerAutoUpdateRepository.UpdateAndSave(existingUpdate, contextManager.Context);
            }
        }
    }

    /// <inheritdoc />
    public void UpdateAndSaveAutoUpdateForAllServers(AutoUpdate update, AutoUpdateStatus status)
    {
        // As in the add-or-update method, a null update returns without doing anything.
        if (update is null)
            return;

        using var contextManager = new ContextManager(_contextFactory);

        var scanServers = _scanConfig.TsysAsServersCache.AllScanServers.ToList();

        var serverNames =
            scanServers.Select(s => s.Id)
                .ToList();

        var existingUpdates =
            _asServerAutoUpdateRepository.FindBy(
                a => serverNames.Any(n => n.Equals(a.ScanServerName, StringComparison.InvariantCultureIgnoreCase))
                     && a.AutoUpdateId == update.Id,
                contextManager.Context);

        foreach (var scanServer in scanServers)
        {
            var scanServerVersion = new Version(scanServer.Version);

            // This method never creates rows; it only changes the status of rows that already
            // exist for servers behind the update.
            if (existingUpdates.Any(a => a.ScanServerName.Equals(scanServer.Id, StringComparison.InvariantCultureIgnoreCase))
                && scanServerVersion < update.Version)
            {
                var existingUpdate =
                    existingUpdates.FirstOrDefault(a => a.ScanServerName.Equals(scanServer.Id, StringComparison.InvariantCultureIgnoreCase));

                if (existingUpdate is null)
                {
                    Logger.Warn(
                        $"Failed to find existing fileshare update registration for server: {scanServer.Id}");
                    continue;
                }

                existingUpdate.Status = status;
                _asServerAutoUpdateRepository.UpdateAndSave(existingUpdate, contextManager.Context);
            }
            else
            {
                // This warning is also logged for servers already at or above the update's
                // version, not only for servers with no row.
                Logger.Warn(
                    $"Failed to find existing fileshare update registration for server: {scanServer.Id}");
            }
        }
    }

    /// <inheritdoc />
    public void UpdateAndSaveAutoUpdateForServer(string serverName, AutoUpdate update, AutoUpdateStatus status)
    {
        if (update is null)
            return;

        using var contextManager = new ContextManager(_contextFactory);

        // Both the argument and the stored name are lowered here, so the match ignores case.
        serverName = serverName.ToLowerInvariant();
        // One row is chosen by server name and update id. Unlike the bulk methods, no version
        // check is made here.
        var existingUpdate =
            _asServerAutoUpdateRepository.FirstOrDefault(a => a.ScanServerName.ToLower() == serverName
                                                              && a.AutoUpdateId == update.Id,
                contextManager.Context);
        existingUpdate.Status = status;
        _asServerAutoUpdateRepository.UpdateAndSave(existingUpdate, contextManager.Context);
    }

    /// <inheritdoc />
    public void RemoveAndSaveAutoUpdateForAllServers(AutoUpdate update, string serverName)
    {
        // A null update or a blank server name throws here, unlike the update methods, which
        // return quietly.
        if (update is null)
            throw new ArgumentNullException(nameof(update),
                $"Argument can not be null");

        if (string.IsNullOrWhiteSpace(serverName))
            throw new ArgumentNullException(nameof(serverName),
                $"Argument can not be null or whitespace");

        using var contextManager = new ContextManager(_contextFactory);

        // Both sides are lowered here, so the match ignores case.
        serverName = serverName.ToLowerInvariant();
        var existingUpdate =
            _asServerAutoUpdateRepository.FirstOrDefault(a => a.ScanServerName.ToLower() == serverName
                                                              && a.AutoUpdateId == update.Id,
                contextManager.Context);

        if (existingUpdate != null)
        {
            _asServerAutoUpdateRepository.RemoveAndSave(existingUpdate, contextManager.Context);
        }
        else
        {
            // When no row matches the name and update, the method throws instead of treating the
            // removal as already done.
            throw new ObjectNullException(typeof(AsServerAutoUpdate),
                $"AsServerAutoUpdateType can not be null");
        }
    }

    /// <inheritdoc />
    public void RemoveAllAutoUpdateLinksForServersByStatus(AutoUpdateStatus status)
    {
        using var contextManager = new ContextManager(_contextFactory);

        // Casting both sides to int compares the enum's underlying values, so the filter works
        // across all servers and all updates.
        var existingUpdates =
            _asServerAutoUpdateRepository.FindBy(a => (int)a.Status == (int)status,
                contextManager.Context);

        // The whole matched set goes to the repository in one call, which spans every update with
        // that status.
        _asServerAutoUpdateRepository.RemoveAndSaveMultiple(existingUpdates, contextManager.Context);
    }
}
