/*
 * Pulls notifications from the cloud into the local database, and gathers and uploads usage
 * metrics for this server. Both public flows first turn the configured asset state into a GUID and
 * stop if it is empty. They then open the connection of a fresh database context, so EF
 * repositories and raw scalar queries share one connection, and fill in the Privacy row's server
 * name when it is blank. Notifications are filtered by category and by cloud-supplied prerequisite
 * SQL, then added, updated or removed per user permission. Metrics ask the cloud, or a forced
 * flag, what to send, apply AMQ definition changes, run basic and advanced collection, send each
 * payload and record the outcome; every cloud-supplied SQL string must pass ValidateQuery before
 * it is executed.
 */
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Dynamic;
using System.Linq.Expressions;
using System.Net;
using System.Text.RegularExpressions;
using log4net;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.Licenses.Counters;
using PrineMex.BL.Licenses.LicenseFactories;
using PrineMex.DL;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Domain.Lec;
using PrineMex.Domain.Notifications;
using PrineMex.IBL;
using PrineMex.IBL.Privacy;
using PrineMex.IDL;
using PrineMex.IDL.Base;
using PrineMex.IDL.Notifications;
using PrineMex.IDL.Privacy;
using PrineMex.Logging;
using PrineMex.Utilities;
using PrineMex.Utilities.Data;
using PrineMex.Utilities.ELinq;
using PrineMex.Utilities.License;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json;

namespace PrineMex.BL;

[CLSCompliant(false)]
public class PrivacyManager : IPrivacyManager
{
    private readonly IPrivacyConfigurationRepository _privacyConfigurationRepository;
    private readonly IAMQDefinitionRepository _amqDefinitionRepository;
    private readonly IPermissionRepository _permissionRepository;
    private readonly INotificationRepository _notificationRepository;
    private readonly IScanConfig _scanConfig;
    private readonly IDbContextFactory _dbContextFactory;
    private readonly IDatabase _db;
    private readonly IMetricsCloudCommunicator _metricsCloudCommunicator;
    private readonly IDateTimeService _dateTimeService;
    private readonly IRegistryManager _registryManager;
    private readonly IWebsiteClickManager _websiteClickManager;
    private readonly INotificationCategoryRepository _notificationCategoryRepository;
    /// <summary>
    /// Filled by the basic-metrics step with the clicks read for sending, and read later by
    /// HandleResultsAsync to remove them after a successful upload. It is instance state, so its
    /// value carries over between calls on the same manager and is null until a basic run has
    /// reached the click stage.
    /// </summary>
    private List<WebsiteClick> _websiteClicks;

    /// <summary>
    /// Every dependency except scanConfig is resolved with GetRequiredService, which throws
    /// InvalidOperationException when a registration is missing, so construction fails early rather
    /// than on first use.
    /// </summary>
    public PrivacyManager(IServiceProvider serviceProvider, IScanConfig scanConfig)
    {
        _amqDefinitionRepository = serviceProvider.GetRequiredService<IAMQDefinitionRepository>();
        _permissionRepository = serviceProvider.GetRequiredService<IPermissionRepository>();
        _notificationRepository = serviceProvider.GetRequiredService<INotificationRepository>();
        _privacyConfigurationRepository = serviceProvider.GetRequiredService<IPrivacyConfigurationRepository>();

        _scanConfig = scanConfig;

        _dbContextFactory = serviceProvider.GetRequiredService<IDbContextFactory>();
        _db = serviceProvider.GetRequiredService<IDatabase>();
        _metricsCloudCommunicator = serviceProvider.GetRequiredService<IMetricsCloudCommunicator>();
        _dateTimeService = serviceProvider.GetRequiredService<IDateTimeService>();
        _registryManager = serviceProvider.GetRequiredService<IRegistryManager>();

        _websiteClickManager = serviceProvider.GetRequiredService<IWebsiteClickManager>();
        _notificationCategoryRepository = serviceProvider.GetRequiredService<INotificationCategoryRepository>();
    }

    public string ServerName()
    {
        using var context = _dbContextFactory.Create();
        // A short-lived context is created and disposed per call; the lookup is keyed on the
        // configured ThisServer value as given, without lowering it.
        return _privacyConfigurationRepository.GetServerName(_scanConfig.ThisServer, context);
    }

    public async Task RunNotificationsAsync()
    {
        Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Running notifications");

        // A blank asset state maps to Guid.Empty and ends the run below. A non-blank value that is
        // not a GUID makes Guid.Parse throw here, before the try block, so that exception reaches
        // the caller.
        Guid guid = string.IsNullOrWhiteSpace(_scanConfig.TsysConfig.Config.AssetState)
            ? Guid.Empty
            : Guid.Parse(_scanConfig.TsysConfig.Config.AssetState);
        if (guid == Guid.Empty)
        {
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Invalid assetstate");
            return;
        }

        using var context = _dbContextFactory.Create();
        var databaseContext = context as DatabaseContext;

        // The raw connection is opened explicitly because the prerequisite SQL runs through _db on
        // this same connection, not through the EF context.
        var connection = databaseContext.Database.GetDbConnection();
        connection.Open();

        var serverName = _scanConfig.ThisServer.ToLowerInvariant();
        // First() throws when the Privacy table has no rows, and this happens outside the try
        // block. A blank ServerName is filled with the lowered ThisServer, which also restores it
        // after the WebException handler below has cleared it.
        var privacyConfiguration = _privacyConfigurationRepository.GetDbSet(databaseContext).First();
        if (string.IsNullOrEmpty(privacyConfiguration.ServerName))
        {
            privacyConfiguration.ServerName = serverName;
            _privacyConfigurationRepository.UpdateAndSave(privacyConfiguration, databaseContext);
        }

        try
        {
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"GetNotificationsAsync");
            if (_metricsCloudCommunicator != null)
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"_metricsCloudCommunicator not null");
            }

            var whatToSendResponse = await _metricsCloudCommunicator.GetNotificationsAsync(new Domain.Privacy.GetNotificationsRequest { Installstate = guid });

            if (whatToSendResponse == null)
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"whatToSendResponse == null");
                return;
            }

            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Received notifications: {whatToSendResponse.Notifications?.Count ?? 0}");

            // A failed result without an error message is not treated as an error here and falls
            // through to the empty-list check.
            if (!whatToSendResponse.ResultOk && !string.IsNullOrWhiteSpace(whatToSendResponse.ErrorMessage))
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notifications handleresult not ok: {whatToSendResponse.ErrorMessage}");
                return;
            }

            if (whatToSendResponse.Notifications.IsNullOrEmpty())
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"No notifications received");
                return;
            }

            // Notifications are not empty so proceed with the rest of the logic
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Validate notifications");

            // Permissions, local notifications and categories are loaded once before the loop and
            // reused for every cloud notification.
            var userPermissions = _permissionRepository.GetUserPermissionInfo(databaseContext).ToList();
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Get userpermissions");

            var existingNotifications = _notificationRepository.GetAllNotifications(databaseContext);
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Get all notifications");

            var notificationCategories = _notificationCategoryRepository.GetDbSet(databaseContext).ToList();
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Get all notificationCategories");

            foreach (var cloudNotification in whatToSendResponse.Notifications)
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Foreach cloud notification id:{cloudNotification.Id}");

                // Check prerequisites
                var passedPrerequisites = ValidatePrerequisites(connection, cloudNotification, notificationCategories);

                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Passed Prerequisites");

                // With no required permissions, every user permission row qualifies. Otherwise
                // only rows whose PermissionId is in the list do. Example: RequiredPermissions [3]
                // with rows (u1, 3) and (u2, 5) leaves only u1.
                var cloudNotificationRequiredPermissions = cloudNotification.RequiredPermissions.IsNullOrEmpty()
                    ? userPermissions
                    : userPermissions.Where(x => cloudNotification.RequiredPermissions.Contains(x.PermissionId));

                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Got required permissions");

                // Retrieve the existing notification from the local database
                var notification = existingNotifications.FirstOrDefault(x => x.Id == cloudNotification.Id);

                // A notification that is missing locally is only created when it passes
                // prerequisites and at least one user qualifies. Otherwise nothing is stored, and
                // the check runs again on the next poll.
                if (notification == null)
                {
                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification doesn't exist");

                    if (!passedPrerequisites)
                    {
                        Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Did not pass prerequisites");
                        continue;
                    }

                    var notificationUsers = cloudNotificationRequiredPermissions.Select(x => new NotificationUser
                        { UserId = x.UserId, IsRead = false, }).ToList();

                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification users: {notificationUsers.ToList().Count}");
                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"New notification: {cloudNotification.Id}");

                    // Add new notification
                    if (!notificationUsers.IsNullOrEmpty())
                    {
                        // With no expiration date from the cloud, the notification expires 30 days
                        // after the service date. Each user starts unread.
                        var newNotification = new Domain.Notifications.Notification
                        {
                            Id = cloudNotification.Id,
                            Content = cloudNotification.Content,
                            ExpirationDate =
                                cloudNotification.ExpirationDate ?? _dateTimeService.GetServiceDate().AddDays(30),
                            NotificationCategoryId = cloudNotification.Category,
                            Users = notificationUsers
                        };

                        _notificationRepository.AddAndSave(newNotification, databaseContext);
                    }
                }
                else
                {
                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification exists: {cloudNotification.Id}");

                    // An existing notification that now fails its category or prerequisite SQL
                    // check is deleted locally rather than hidden.
                    if (!passedPrerequisites)
                    {
                        Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification exists did not pass prerequisites: {cloudNotification.Id}");

                        _notificationRepository.RemoveAndSave(notification, databaseContext);

                        continue;
                    }

                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification exists passed prerequisites: {cloudNotification.Id}");
                    // Update existing notification. Set category, content etc.
                    notification.NotificationCategoryId = cloudNotification.Category;
                    notification.Content = cloudNotification.Content;

                    // The stored expiration date is kept when the cloud sends none. The 30-day
                    // default applies only at creation.
                    if (cloudNotification.ExpirationDate != null)
                    {
                        notification.ExpirationDate = cloudNotification.ExpirationDate.Value;
                    }

                    var notificationUsers = cloudNotificationRequiredPermissions.Select(x => new NotificationUser
                        { UserId = x.UserId, IsRead = false, }).ToList();

                    // No notification users from cloud means no permissions so we delete the notification.
                    if (notificationUsers.IsNullOrEmpty())
                    {
                        Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Notification users is null or empty for notification: {cloudNotification.Id}");

                        _notificationRepository.RemoveAndSave(notification, databaseContext);
                    }
                    else
                    {
                        // Remove users from already existing notification users if they don't have the right privilege anymore.
                        foreach (var user in notification.Users.ToList())
                        {
                            if (notificationUsers.ToList().All(x => x.UserId != user.UserId))
                            {
                                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Removing from notification: {user}");
                                notification.Users.Remove(user);
                            }
                        }

                        Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Updating {notification.Id}");
                        _notificationRepository.UpdateAndSave(notification, databaseContext);
                    }
                }
            }
        }
        catch (WebException webException)
        {
            // Only this exact message clears ServerName. The blank name is then refilled from
            // ThisServer at the start of the next run.
            if (webException.Message == "An error occurred while sending the request.")
            {
                // No valid ServerName was provided.
                privacyConfiguration.ServerName = null;
                _privacyConfigurationRepository.UpdateAndSave(privacyConfiguration, databaseContext);
            }

            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.ERROR, webException, "Communicationproblem with NotificationServerService", LoggingType._GENERAL);
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.ERROR, ex, "Communicationproblem with NotificationServerService", LoggingType._GENERAL);
        }
    }

    /// <summary>
    /// The &amp;&amp; short-circuits, so the prerequisite SQL is not executed for a notification
    /// whose category check already failed.
    /// </summary>
    private bool ValidatePrerequisites(IDbConnection connection, CloudNotification cloudNotification, IList<NotificationCategory> categories)
    {
        return CheckCategory(cloudNotification, categories) && ValidatePrerequisites(connection, cloudNotification);
    }

    private static bool CheckCategory(CloudNotification notification, IList<NotificationCategory> categories)
    {
        // Outcomes: an unknown category falls back to category 0 and passes only if that default
        // exists and is selected; Id -1 always passes; any other known category passes when
        // IsSelected. Example: Category 7 missing from the list becomes 0, and fails if no
        // category 0 is present.
        var cat = categories.FirstOrDefault(x => x.Id == notification.Category);
        bool passed;

        switch (cat)
        {
            case null:
                // Maybe there are categories our processes don't know about.
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Couldn't find category {notification.Category}, falling back to the default category");
                // This assignment changes the caller's object, so the fallback category persists
                // into the saved notification.
                notification.Category = 0; // This will give it the default category.
                var defaultCategory = categories.FirstOrDefault(x => x.Id == 0);
                passed = defaultCategory?.IsSelected ?? false;
                break;
            case { Id: -1 }:
                // Only scantelegram is less than 0
                passed = true;
                break;
            default:
                passed = cat.IsSelected;
                break;
        }

        if (!passed)
        {
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Didn't pass category check");
        }

        return passed;
    }

    private bool ValidatePrerequisites(IDbConnection connection, CloudNotification cloudNotification)
    {
        // A notification without prerequisite SQL passes by default. SQL that fails validation,
        // returns anything other than exactly 1, or throws makes it fail.
        var passed = true;

        try
        {
            if (!string.IsNullOrWhiteSpace(cloudNotification.PrerequisiteSql))
            {
                Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Prereq sql: {cloudNotification.PrerequisiteSql}");

                if (ValidateQuery(cloudNotification.PrerequisiteSql))
                {
                    // The scalar runs on the caller's open connection with no error handling
                    // inside, so database errors land in the catch below and count as a failed
                    // prerequisite.
                    passed = _db.ExecuteScalarNoErrorHandling(connection, cloudNotification.PrerequisiteSql).FixDbNullInt() == 1;
                }
                else
                {
                    Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Sql failed validation: {cloudNotification.Id} and was not executed");
                    passed = false;
                }
            }
        }
        catch (Exception ex)
        {
            Logger.LogSection(LogSection._RUN_NOTIFICATIONS_SERVICE, LogLevel.DEBUG, $"Sql failed for notification {cloudNotification.Id}: {ex.Message}");
            passed = false;
        }

        return passed;
    }

    public async Task<bool> RunMetricsAsync(ForceMetrics forceSendMetrics, CloudPrerequisitesCheckDiff cloudPrerequisitesCheckDiff = null, string licenseFailureMessage = null)
    {
        // Only the exact, case-sensitive value "true" forces both BASIC and ADVANCED and overrides
        // the argument. "True", "1" or a missing key fall back to forceSendMetrics. Example:
        // setting absent and argument BASIC gives BASIC.
        string ss = ConfigurationManager.AppSettings["force-send-metrics"];
        ForceMetrics forceSpecialMetrics = ss != null && ss == "true"
            ? ForceMetrics.BASIC | ForceMetrics.ADVANCED
            : ForceMetrics.NONE;
        if (forceSpecialMetrics == ForceMetrics.NONE)
        {
            forceSpecialMetrics = forceSendMetrics;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, "Send metrics forcefully");
        // Same asset-state rule as notifications: blank means no run and false, and a malformed
        // GUID throws from Guid.Parse.
        Guid installationState = string.IsNullOrWhiteSpace(_scanConfig.TsysConfig.Config.AssetState) ? Guid.Empty : Guid.Parse(_scanConfig.TsysConfig.Config.AssetState);
        if (installationState == Guid.Empty)
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Invalid assetstate");
            return false;
        }

        // The context is disposed when this method's awaited call completes, so all metric work
        // happens inside this one context and its connection.
        using var context = _dbContextFactory.Create();

        return await this.RunMetricsAsync(context, installationState, forceSpecialMetrics, cloudPrerequisitesCheckDiff, licenseFailureMessage);
    }

    private async Task<bool> RunMetricsAsync(IDbContext context, Guid installstate, Domain.Enums.ForceMetrics forceMetrics, CloudPrerequisitesCheckDiff cloudPrerequisitesCheckDiff, string licenseFailureMessage)
    {
        var databaseContext = context as DatabaseContext;

        var connection = databaseContext.Database.GetDbConnection();
        // The connection is opened here because basic and advanced metrics run raw SQL on it and
        // create extra DatabaseContext instances over it.
        await connection.OpenAsync();

        // We've seen cases where the servername was not set in the Privacy table. Fixed that way.
        var serverName = _scanConfig.ThisServer.ToLowerInvariant();

        // Is metric collection allowed, and which queries should be run?
        var config = _privacyConfigurationRepository.GetDbSet(databaseContext).First();
        if (string.IsNullOrEmpty(config.ServerName))
        {
            config.ServerName = serverName;
            _privacyConfigurationRepository.UpdateAndSave(config, databaseContext);
        }

        try
        {
            // Send request for what to send
            var whatToSendResult = await GetWhatToSendResponseAsync(forceMetrics, databaseContext, installstate, config);
            // Item1 is a cancel flag, set only when the cloud returned no response. A forced run
            // never cancels.
            var cancel = whatToSendResult.Item1;
            var whatToSendResponse = whatToSendResult.Item2;
            if (cancel)
            {
                return false;
            }

            // AMQ definition changes from the cloud are applied before any query runs, so
            // definitions created or edited in this response run in the same cycle.
            this.ErrorHandling(whatToSendResponse, databaseContext);
            // HandleResponse returns true when neither metric kind is requested, which ends the
            // run with false.
            if (HandleResponse(whatToSendResponse))
            {
                return false;
            }

            // The return value reflects only the basic-metrics upload. The advanced upload result
            // is awaited but discarded, so an advanced-only run returns false even when its upload
            // succeeds.
            var result = false;

            // Execute what to send
            if (whatToSendResponse.SendBasicMetrics)
            {
                var handleRequest = new Domain.Privacy.HandleResultsRequest { Installstate = installstate };
                this.ExecuteBasicMetrics(whatToSendResponse, handleRequest, connection, installstate, config, cloudPrerequisitesCheckDiff, licenseFailureMessage);

                Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, "Sending results (metrics AND clicks)...");
                // Send resultset to the server
                result = await this.HandleResultsAsync(handleRequest, config, databaseContext);
            }
            if (whatToSendResponse.SendAdvancedMetrics)
            {
                var handleRequest = new Domain.Privacy.HandleResultsRequest { Installstate = installstate };
                this.ExecuteAdvancedMetrics(whatToSendResponse, databaseContext, handleRequest, connection);

                Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, "Sending results (AMQ ONLY)...");
                // Send resultset to the server
                await this.HandleResultsAsync(handleRequest, config, databaseContext);
            }

            return result;
        }
        catch (WebException webException)
        {
            // Either message clears ServerName so the next run resets it from ThisServer, as in
            // the notification flow.
            if (webException.Message == "An error occurred while sending the request." || webException.Message == "The remote name could not be resolved: 'my.ralvorix.com'")
            {
                // No valid ServerName was provided.
                config.ServerName = null;
                _privacyConfigurationRepository.UpdateAndSave(config, databaseContext);
            }

            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.ERROR, webException, "Communicationproblem with PrivacyServerService", LoggingType._GENERAL);
        }
        catch (Exception ex)
        {
            // Other exceptions are swallowed without logging, and the method then returns false.
            if (ex.Message.Contains("SocketException: A connection attempt failed because the connected party did not properly respond"))
            {
                // Give in logs.
                Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.ERROR, ex, "Communicationproblem with PrivacyServerService", LoggingType._GENERAL);
            }
        }

        return false;
    }

    private async Task<(bool, Domain.Privacy.WhatToSendResponse)> GetWhatToSendResponseAsync(Domain.Enums.ForceMetrics forceMetrics, IDbContext context, Guid installstate, Domain.Privacy.PrivacyConfiguration privacyConfig)
    {
        // A forced run skips the cloud request entirely. Each flag comes from its own bit, for
        // example BASIC alone gives SendBasicMetrics true and SendAdvancedMetrics false, and the
        // response carries no AMQ definitions.
        if (forceMetrics != Domain.Enums.ForceMetrics.NONE)
        {
            var response = new Domain.Privacy.WhatToSendResponse
            {
                SendBasicMetrics = (forceMetrics & Domain.Enums.ForceMetrics.BASIC) == Domain.Enums.ForceMetrics.BASIC,
                SendAdvancedMetrics = (forceMetrics & Domain.Enums.ForceMetrics.ADVANCED) == Domain.Enums.ForceMetrics.ADVANCED,
            };

            return (false, response);
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"checking data to send");

        var whatToSendResponse = await GetWhatToSendAsync(context, installstate, privacyConfig);
        if (whatToSendResponse == null)
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"whatToSendResponse == null");
            return (true, null);
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Received what to send response");
        return (false, whatToSendResponse);
    }

    private async Task<Domain.Privacy.WhatToSendResponse> GetWhatToSendAsync(IDbContext context, Guid installstate, Domain.Privacy.PrivacyConfiguration privacyConfig)
    {
        // The local AMQ definitions and their requirement flags are reported only when
        // AllowMetrics is set. Otherwise an empty list is sent and AllowsAdvancedMetrics is false.
        var amqDefinitions = privacyConfig.AllowMetrics ? _amqDefinitionRepository.GetDbSet(context).ToList() : new List<Domain.Privacy.AmqDefinition>(0);
        var whatToSendRequest = new Domain.Privacy.WhatToSendRequest
        {
            AllowsAdvancedMetrics = privacyConfig.AllowMetrics,
            Installstate = installstate,
            AmqDefinitions = amqDefinitions.Select(x => new Domain.Privacy.AmqDefinitionInfo
            {
                Id = x.Id,
                RequirementCountSql = x.RequirementCountSql,
                RequireAssetExplorerPremium = x.RequireAssetExplorerPremium,
                RequireAssetDataPlatform = x.RequireAssetDataPlatform,
                RequireAssetInsights = x.RequireAssetInsights,
                RequireCmdbFeature = x.RequireCmdbFeature,
                RequireApFeature = x.RequireApFeature,
                RequireKiosk = x.RequireKiosk,
                RequireHyperV = x.RequireHyperV,
                RequireVmWare = x.RequireVmWare,
                RequireXenServer = x.RequireXenServer,
            }).ToList(),
        };
        return await _metricsCloudCommunicator.GetWhatToSendAsync(whatToSendRequest);
    }

    private void ErrorHandling(Domain.Privacy.WhatToSendResponse whatToSendResponse, IDbContext context)
    {
        // A null or empty definition list skips the update and its SaveChanges.
        if (whatToSendResponse.AmqDefinitions != null && whatToSendResponse.AmqDefinitions.Any())
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Has AMQ definitions to do error handling on");
            this.ApplyAmqDefinitionChanges(whatToSendResponse.AmqDefinitions, context);
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Done with AMQ error handling");
        }
    }

    private static bool HandleResponse(Domain.Privacy.WhatToSendResponse whatToSendResponse)
    {
        if (whatToSendResponse.SendBasicMetrics || whatToSendResponse.SendAdvancedMetrics)
        {
            return false;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"No data to send");
        return true;
    }

    private void ExecuteBasicMetrics(Domain.Privacy.WhatToSendResponse whatToSendResponse, Domain.Privacy.HandleResultsRequest handleResultsRequest, DbConnection connection,
        Guid installstate, Domain.Privacy.PrivacyConfiguration privacyConfiguration, CloudPrerequisitesCheckDiff cloudPrerequisitesCheckDiff, string licenseFailureMessage)
    {
        if (!whatToSendResponse.SendBasicMetrics)
        {
            return;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Execute the basic metrics");
        // ServerName is non-empty here because RunMetricsAsync filled it before this step.
        handleResultsRequest.BasicMetrics = this.ExecuteBasicMetrics(connection, installstate, privacyConfiguration.ServerName.ToLowerInvariant(), cloudPrerequisitesCheckDiff, licenseFailureMessage);
        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Done, setting them in the request");
    }

    private Domain.Privacy.BasicMetrics ExecuteBasicMetrics(IDbConnection connection, Guid installstate, string serverName, CloudPrerequisitesCheckDiff cloudPrerequisitesCheckDiff, string licenseFailureMessage)
    {
        var correctlyAppliedMetrics = new Domain.Privacy.BasicMetrics();

        // The counter starts at 1 and increases after each completed stage, so the failure log
        // shows how far collection got. Example: with a license, a throw while counting assets
        // logs stage 6, since Email through LicenseKey raised it from 1 to 6.
        var appliedMetrics = 1;
        try
        {
            // Do we have a license? Which one?
            if (_scanConfig.LicenseCache.HasLicense)
            {
                var infoSource = new TsysConfigLicenseInformationSource();
                var licenseInformation = infoSource.GetInformation(connection);

                correctlyAppliedMetrics.Email = licenseInformation.OrderedByEmail;
                appliedMetrics++;
                correctlyAppliedMetrics.OrderReference = licenseInformation.OrderedByName;
                appliedMetrics++;
                correctlyAppliedMetrics.LicenseType = _scanConfig.LicenseCache.LicenseType.ToString();
                appliedMetrics++;
                correctlyAppliedMetrics.LicenseState = _scanConfig.LicenseCache.LicenseStatus.ToString();
                appliedMetrics++;
                correctlyAppliedMetrics.LicenseKey = _scanConfig.LicenseCache.LicenseKey;
                appliedMetrics++;
                correctlyAppliedMetrics.NrOfAssets = new LicensedAssetCounter().Count(connection);
                appliedMetrics++;
            }

            this.GetPrerequisiteResultsIfSet(cloudPrerequisitesCheckDiff, correctlyAppliedMetrics, ref appliedMetrics);

            // A separate context is built over the same open connection and disposed in finally. A
            // null configuration row throws inside the try and is caught by the outer catch.
            DatabaseContext context1 = new DatabaseContext(connection);
            try
            {
                var privacyConfiguration = _privacyConfigurationRepository.FirstOrDefault(context1);
                // WebServer 1 and 0 map to the two fixed server labels. Any other value leaves
                // WebServer unset.
                if (privacyConfiguration.WebServer == 1)
                {
                    correctlyAppliedMetrics.WebServer = "Internet Information Server";
                }
                else if (privacyConfiguration.WebServer == 0)
                {
                    correctlyAppliedMetrics.WebServer = "Apache";
                }
            }
            finally
            {
                context1?.Dispose();
            }

            appliedMetrics++;

            correctlyAppliedMetrics.LastCheckInDate = _dateTimeService.GetUtcDateTime();
            appliedMetrics++;

            correctlyAppliedMetrics.InstallState = installstate;
            appliedMetrics++;

            correctlyAppliedMetrics.CurrentVersion = _scanConfig?.ServiceVersion;
            appliedMetrics++;

            correctlyAppliedMetrics.Database = _scanConfig?.SqlServerVersionFull;
            appliedMetrics++;

            // InstallationMode is -1 when there is no scan config. The server-specific tAssetInfo
            // table name is built inside brackets with each ] doubled. Example: server "srv]1"
            // gives [srv]]1-tAssetInfo].
            correctlyAppliedMetrics.InstallationMode = _scanConfig == null ? -1 : (int)_scanConfig.TsysConfig.Config.InstallationMode;
            appliedMetrics++;

            correctlyAppliedMetrics.OS = correctlyAppliedMetrics.NrOfAssets > 0 ? _db.ExecuteScalar(connection, $"select dbo.AdvancedOS([Description], [Version]) from [{serverName.Replace("]", "]]")}-tAssetInfo]")?.ToString() : string.Empty;

            // A null scalar or a null ToString() result is normalised to an empty string, so OS is
            // never sent as null once this stage is reached.
            if(correctlyAppliedMetrics.OS == null)
            {
                correctlyAppliedMetrics.OS = string.Empty;
            }

            // null if there is no license problem
            correctlyAppliedMetrics.LicenseFailure = licenseFailureMessage;

            // get the websiteclicks to send, but don't remove them yet, the HandleResults function will do that
            DatabaseContext context = new DatabaseContext(connection);
            try
            {
                // The clicks are only read here. They are removed in HandleResultsAsync after the
                // server accepts the upload, so a failed upload keeps them for the next run.
                _websiteClicks = _websiteClickManager.GetWebsiteClicksToSend(context);
                correctlyAppliedMetrics.WebsiteClicks = _websiteClicks;
                appliedMetrics++;
            }
            finally
            {
                context?.Dispose();
            }
        }
        // we simply don't push values we cannot apply.
        catch (Exception ex)
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Failed to execute all basic metrics. Last completed stage: {appliedMetrics}. Exception: {ex.Message}");
        }

        return correctlyAppliedMetrics;
    }
    private void GetPrerequisiteResultsIfSet(CloudPrerequisitesCheckDiff cloudPrerequisitesCheckDiff, Domain.Privacy.BasicMetrics correctlyAppliedMetrics, ref int appliedMetrics)
    {
        // The early return covers a null diff and a check that has not ended. Only the diff itself
        // is null-guarded, so a diff whose LatestCloudPrerequisitesCheck is null throws here.
        if (cloudPrerequisitesCheckDiff?.LatestCloudPrerequisitesCheck.CheckEnded == null)
        {
            return;
        }
        var lastCheck = cloudPrerequisitesCheckDiff.LatestCloudPrerequisitesCheck;
        //Apply only the MODIFIED properties
        if (cloudPrerequisitesCheckDiff.HasWebsiteInternetAccessNewValue)
        {
            correctlyAppliedMetrics.PCSWebserverInternetAccess = lastCheck.HasWebsiteInternetAccess;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasWebsiteTls1Dot2NewValue)
        {
            correctlyAppliedMetrics.PCSWebserverTLS = lastCheck.HasWebsiteTls1Dot2;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasServiceInternetAccessNewValue)
        {
            correctlyAppliedMetrics.PCSSyncserverInternetAccess = lastCheck.HasServiceInternetAccess;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasServiceTLs1Dot2NewValue)
        {
            correctlyAppliedMetrics.PCSSyncserverTLS = lastCheck.HasServiceTls1Dot2;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.IsServiceUpNewValue)
        {
            correctlyAppliedMetrics.PCSSyncserverStatus = lastCheck.IsServiceUp;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasItAssetDataPlatformEnoughCapacityNewValue)
        {
            correctlyAppliedMetrics.PCSLSCloudCapacity = lastCheck.HasItAssetDataPlatformEnoughCapacity;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasCorrectDatabaseRightsNewValue)
        {
            correctlyAppliedMetrics.PCSDatabase = lastCheck.HasCorrectDatabaseRights;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.IsDatabaseHostedOnWindowsNewValue)
        {
            correctlyAppliedMetrics.PCSDatabaseHostedInWin = lastCheck.IsDatabaseHostedOnWindows;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasEnoughDiskSpaceNewValue)
        {
            correctlyAppliedMetrics.PCSDiskSpace = lastCheck.HasEnoughDiskSpace;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.AutoFixTlsNewValue)
        {
            correctlyAppliedMetrics.PCSTLSAutocorrectDone = lastCheck.AutoFixTls;
            appliedMetrics++;
        }
        if (cloudPrerequisitesCheckDiff.HasValidRalvorixLicenseNewValue)
        {
            correctlyAppliedMetrics.Mode = this.DetermineRalvorixLicensingMode(lastCheck);
            appliedMetrics++;
        }
        // These are always sent
        correctlyAppliedMetrics.PCSStart = lastCheck.CheckStarted;
        appliedMetrics++;
        correctlyAppliedMetrics.PCSLSVersion = _scanConfig.TsysAsServersCache.ThisServer.Version;
        appliedMetrics++;
        correctlyAppliedMetrics.PCSEnds = lastCheck.CheckEnded.Value;
        appliedMetrics++;
        correctlyAppliedMetrics.PCSProxySettingsConfigures = _scanConfig.TsysAsServersCache.ThisServer.EnableProxy;
        appliedMetrics++;
    }

    private string DetermineRalvorixLicensingMode(CloudPrerequisitesCheck lastCheck)
    {
        // A missing TsysConfig or Config counts as first run and gives "Demo". Otherwise "Demo" is
        // returned only when the check's license value equals _UNKNOWN, and "Licensed" for every
        // other value.
        bool isInDemoMode = _scanConfig.TsysConfig?.Config?.FirstRun ?? true;

        if (isInDemoMode || lastCheck.HasValidRalvorixLicense == (int)RalvorixLicenseType._UNKNOWN)
        {
            return "Demo";
        }

        return "Licensed";
    }

    private List<Domain.Privacy.AdvancedMetricsQueryResult> ExecuteAdvancedMetrics(IDbConnection connection, IList<Domain.Privacy.AmqDefinition> amqDefinitions)
    {
        var results = new List<Domain.Privacy.AdvancedMetricsQueryResult>();
        string errorMessage;
        // The loop adds exactly one result per definition. A prerequisite exception adds an error
        // entry and, since errorMessage is then set, no second entry. A missing or false
        // prerequisite adds the product-line message. A passing prerequisite adds either the query
        // rows, an execution error or a validation error.
        foreach (var amqDefinition in amqDefinitions)
        {
            var requirementsPass = false;
            errorMessage = string.Empty;
            try
            {
                if (string.IsNullOrWhiteSpace(amqDefinition.PrerequisiteSql))
                {
                    requirementsPass = true;
                }
                else if (ValidateQuery(amqDefinition.PrerequisiteSql))
                {
                    requirementsPass = _db.ExecuteScalarNoErrorHandling(connection, amqDefinition.PrerequisiteSql).FixDbNullInt() == 1;
                }
                else
                {
                    Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"The prerequisite SP failed validation {amqDefinition.Id} and was not executed");
                }
            }
            catch (Exception ex)
            {
                errorMessage = "The prerequisitite SP failed with error " + ex.Message;
                Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"The prerequisitite SP failed {amqDefinition.Id}");
                results.Add(new Domain.Privacy.AdvancedMetricsQueryResult
                {
                    AmqDefinitionId = amqDefinition.Id,
                    Result = null,
                    ErrorMessage = errorMessage,
                });
            }

            if (requirementsPass)
            {
                IEnumerable<dynamic> result = null;
                if (ValidateQuery(amqDefinition.Sql))
                {
                    try
                    {
                        // Rows are converted to dynamic objects and materialised with ToArray()
                        // while the reader is still open, before using disposes the reader and
                        // command.
                        using var command = _db.NewDbCommand(amqDefinition.Sql, connection);
                        using var reader = command.ExecuteReader();
                        result = RowData.ConvertDataReaderToListOfRowData(_dateTimeService, reader, string.Empty).Select(x => x.ToDynamic()).ToArray();
                    }
                    catch (Exception ex)
                    {
                        errorMessage = "Error executing AMQ " + ex.Message;
                        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Could not run sql {amqDefinition.Id}");
                    }

                    // When execution throws, Result stays null and the entry carries the error
                    // message; the definition still gets an entry.
                    results.Add(new Domain.Privacy.AdvancedMetricsQueryResult
                    {
                        AmqDefinitionId = amqDefinition.Id,
                        Result = result,
                        ErrorMessage = errorMessage,
                    });
                }
                else
                {
                    Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"The sql failed validation {amqDefinition.Id} and was not executed");
                    results.Add(new Domain.Privacy.AdvancedMetricsQueryResult
                    {
                        AmqDefinitionId = amqDefinition.Id,
                        Result = null,
                        ErrorMessage = "The SQL for this query does not conform to the rules of Advanced Metrics Queries.",
                    });
                }
            }
            else if (string.IsNullOrEmpty(errorMessage))
            {
                results.Add(new Domain.Privacy.AdvancedMetricsQueryResult
                {
                    AmqDefinitionId = amqDefinition.Id,
                    Result = null,
                    ErrorMessage =
                        "Cannot run this advanced metrics query because the requirement for a specified productline was not met.",
                });
            }
        }

        return results;
    }

    private void ExecuteAdvancedMetrics(Domain.Privacy.WhatToSendResponse whatToSendResponse, IDbContext context, Domain.Privacy.HandleResultsRequest handleResultsRequest, DbConnection connection)
    {
        if (!whatToSendResponse.SendAdvancedMetrics)
        {
            return;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Execute AMQ");

        // The definitions are read after ErrorHandling has applied creates, edits and deletes, so
        // the current set is what runs.
        var amqDefinitions = _amqDefinitionRepository.GetDbSet(context).ToList();
        handleResultsRequest.AdvancedMetrics = this.ExecuteAdvancedMetrics(connection, amqDefinitions);

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Done AMQ definitions");
    }

    private async Task<bool> HandleResultsAsync(Domain.Privacy.HandleResultsRequest request, Domain.Privacy.PrivacyConfiguration privacyConfig, IDbContext context)
    {
        // A request with neither payload is not sent and counts as failure.
        if (request.BasicMetrics == null && request.AdvancedMetrics == null)
        {
            return false;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Sending results to the server");
        var handleResultsResponse = await _metricsCloudCommunicator.SendResultsAsync(request);

        if (handleResultsResponse == null)
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"No response on sending results");
            return false;
        }

        if (handleResultsResponse.ResultOK)
        {
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Results sent successfully");
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Handling results");
            this.HandleResults(privacyConfig, handleResultsResponse, request, context);
            Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, $"Removing sent website clicks");
            // Runs after every accepted upload, including the advanced-only one, and always passes
            // whatever _websiteClicks currently holds.
            _websiteClickManager.RemoveSentWebsiteClicks(_websiteClicks, context);
            return true;
        }

        Logger.LogSection(LogSection._RUN_PRIVACY_SERVICE, LogLevel.DEBUG, "Sending results failed: " + handleResultsResponse.ErrorMessage);
        return false;
    }

    // Handle the results of the server answer
    private void HandleResults(Domain.Privacy.PrivacyConfiguration privacyConfig, Domain.Privacy.HandleResultsReponse handleResultReponse, Domain.Privacy.HandleResultsRequest request, IDbContext context)
    {
        // Each AMQ result is serialized to JSON and stored in its definition's Data. A null
        // result, from an error or failed requirement, clears Data.
        if (!request.AdvancedMetrics.IsNullOrEmpty())
        {
            // Store the result of each AMQ on its definition in the local db.
            foreach (var metric in request.AdvancedMetrics)
            {
                var definition = _amqDefinitionRepository.FindById(metric.AmqDefinitionId, context);
                var jsonData = metric.Result != null ? JsonConvert.SerializeObject(metric.Result) : null;
                _amqDefinitionRepository.UpdateProperty(definition, x => x.Data, jsonData, context);
            }
        }

        // LastError takes the response's message even on success, so a null message clears an
        // earlier error. LastSentDate comes from the database clock passed through Truncate with a
        // one-minute span.
        privacyConfig.LastSentDate = _dateTimeService.GetDatabaseDateTime().Truncate(TimeSpan.FromMinutes(1));
        privacyConfig.LastError = handleResultReponse.ErrorMessage;
        _privacyConfigurationRepository.AddOrUpdateAndSave(privacyConfig, context);
    }

    internal void ApplyAmqDefinitionChanges(List<Domain.Privacy.AmqDefinition> amqDefinitions, IDbContext context)
    {
        foreach (var amq in amqDefinitions)
        {
            // Matching is case-insensitive through ToLowerInvariant, so "Edit" and "EDIT" both
            // update. A null CrudAction throws here, and the exception reaches RunMetricsAsync's
            // general catch.
            switch (amq.CrudAction.ToLowerInvariant())
            {
                // Everything outside of create, edit, delete will be ignored
                case "create":
                    _amqDefinitionRepository.Add(amq, context);
                    continue;
                case "edit":
                {
                    var reference = _amqDefinitionRepository.FindById(amq.Id, context);
                    // Update receives the stored entity and the cloud copy with the same Id. A
                    // delete saves immediately, while creates and edits wait for the single
                    // SaveChanges after the loop.
                    _amqDefinitionRepository.Update(reference, amq, context);
                    continue;
                }
                case "delete":
                {
                    var reference = _amqDefinitionRepository.FindById(amq.Id, context);
                    _amqDefinitionRepository.RemoveAndSave(reference, context);
                    continue;
                }
                default:
                    continue;
            }
        }
        context.SaveChanges();
    }

    public void FixWebServerTypeForSmartInstall(bool isNewInstall, IDbConnection connection)
    {
        // Only a new smart install without the website option is changed. It rewrites Privacy rows
        // with WebServer 1 to 2, and since the basic metrics only label 0 and 1, those rows then
        // report no web server.
        if (isNewInstall && _registryManager.IsSmartInstall())
        {
            if (!_registryManager.IsSmartInstallWithWebsite())
            {
                using var context = new DatabaseContext(connection);
                context.Database.ExecuteSqlRaw("UPDATE [Privacy] SET [WebServer] = 2 WHERE [WebServer] = 1");
            }
        }
    }

    public bool AllowsMetrics(IDbConnection connection)
    {
        // The server name is passed as a parameter, lowered to match the lowered name stored by
        // the metrics and notification runs.
        return _db.ExecuteScalar(connection, "SELECT [AllowMetrics] FROM [Privacy] WHERE [ServerName] = @ServerName", _db.NewDBParameter("@ServerName", _scanConfig.ThisServer.ToLowerInvariant())).FixDbNull<bool>();
    }

    //Copied from PostSqlValidator to prevent needed reference from BL to Service.
    public static bool ValidateQuery(string query)
    {
        // A query is accepted only when none of the terms below is found, case-insensitively, as a
        // whole word. Example: "select * from tblAssets" passes, "UPDATE x" fails, and a column
        // named LastUpdate passes because no word boundary precedes "update".
        return
            //Stop queries with backslashes
            !ValidateRegex(@"\\", query)
            //Stop queries with an insert
            &&!ValidateRegex(@"insert", query)
            //Stop queries with an update
            && !ValidateRegex(@"update", query)
            //Stop queries with a delete
            && !ValidateRegex(@"delete", query)
            //Stop queries with the 'AllUsers' parameter, because it's not available in a DataPlatform environment.
            && !ValidateRegex(@"AllUsers", query)
            //Stop queries with the 'AT_.*' tables, because they're not available in a Legacy environment
            && !ValidateRegex(@"AT_.*", query)
            //Stop queries with the 'attribute_.*' tables, because they're not available in a Legacy environment
            && !ValidateRegex(@"attribute_.*", query)
            //Stop queries with the '.*-t.*xxx' tables, because they're not available in a DataPlatform environment
            && !ValidateRegex(@".*-t.*xxx", query);
    }

    public static bool ValidateRegex(string term, string query)
    {
        // The term is inserted unescaped between word-boundary anchors, so it is matched as a
        // regular expression. The 200 ms timeout makes a slow match throw
        // RegexMatchTimeoutException, which the callers' catch blocks treat as a failed
        // prerequisite or query.
        var regex = new Regex(@"\b" + term + @"\b", RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(200));
        return regex.IsMatch(query);
    }
}
