/*
 * Drains a server-side queue of control-station actions, runs each one by its action name, reports
 * IN_PROGRESS, SUCCESS or ERROR back to the server for it, and records an application event for
 * most outcomes. Actions that carry a configuration go through UpdateConfig. It downloads the
 * account configuration, applies user-profile and report settings, checks the operating system and
 * version, and reconciles local savesets with the server's list by creating, updating and deleting
 * them. SYNCHRO_CONNECT starts a WebSocket listener whose incoming messages
 * WebSocket_MessageReceived answers through a BreadBrowser. A close, a failure message or a
 * connection error tears the session down again. The listener, the browser and the cancellation
 * source are shared state, and the browser exists only between a start in ConnectSynchro and the
 * next teardown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using NLog;
using GarraLia.Communication;
using GarraLia.ControlStation.BreadDTO;
using GarraLia.ControlStation.BreadSystem;
using GarraLia.RemotingSharedLib;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.RemotingSharedLib.Business.UserContent;
using GarraLia.RemotingSharedLib.Exceptions;
using GarraLia.ServiceCommon;
using GarraLia.ServiceCommon.Business;
using GarraLia.ServiceCommon.Business.Preferences;
using GarraLia.ServiceCommon.ControlStation;
using GarraLia.ServiceCommon.DTO;
using GarraLia.ServiceCommon.Protocols;
using GarraLia.Utils.Extensions.Collections;
using GarraLia.Utils.Extensions.Core;
using Unity;

namespace GarraLia.ControlStation
{
    /// <summary>
    /// Its dependencies are filled in by Unity property injection after the constructor returns, so
    /// the constructor must not use any of the injected properties.
    /// </summary>
    public class ControlStationManager : IControlStationManager
    {
        /// <summary>
        /// The flag passed is true only from CREATE_SAVESET when exactly one saveset exists after
        /// the update; every other raise passes false.
        /// </summary>
        public event RaiseCSUpdatedEventHandler RaiseCSUpdated;
        /// <summary>
        /// Raised with true once the listener has started in ConnectSynchro, and with false on
        /// every teardown path.
        /// </summary>
        public event RaiseCSSynchroConnectedEventHandler RaiseCSSynchroConnected;

        /// <summary>
        /// The single channel to the server: the action queue, action status updates, account
        /// configuration and its version, user info, and saveset activation.
        /// </summary>
        [Unity.Dependency]
        public IHttpProtocolProvider HttpProtocolProvider { get; set; }

        [Unity.Dependency]
        public IPreferencesManager PreferencesManager { get; set; }

        [Unity.Dependency]
        public IServiceSaveSetManager ServiceSaveSetManager { get; set; }

        /// <summary>
        /// Holds the cached user info and the event log; each change to UserInfo in this class is
        /// followed by SaveToCache so that the cache keeps it.
        /// </summary>
        [Unity.Dependency]
        public IServiceConfig ServerServiceConfig { get; set; }

        /// <summary>
        /// Used to schedule requested backups, to reschedule polling after configuration changes,
        /// and to run RescheduleNow when a synchro session ends by message.
        /// </summary>
        [Unity.Dependency]
        public IJobScheduler JobScheduler { get; set; }

        [Unity.Dependency]
        public IServicePlatformFactory PlatformFactory { get; set; }

        private readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A child of the injected container, so the listener registration made in the constructor
        /// stays local and does not change what the parent container resolves.
        /// </summary>
        private readonly IUnityContainer _container;

        /// <summary>
        /// One listener instance serves this manager for its whole life; IsConnected and every
        /// session start and stop work on this same object.
        /// </summary>
        private readonly IWebSocketServerEventListener<BreadMessage> _webSocketServerListener;
        /// <summary>
        /// Created for each synchro session in ConnectSynchro and disposed and nulled on teardown,
        /// so it is null whenever no session is running.
        /// </summary>
        private BreadBrowser _breadBrowser;
        /// <summary>
        /// The token passed to StartAsync; cancelling it and clearing the field is part of every
        /// teardown.
        /// </summary>
        private CancellationTokenSource _webSocketCancellationTokenSource;

        public ControlStationManager(IUnityContainer container)
        {
            // Resolving the concrete listener type and then registering that same object under its
            // interface means later resolves of the interface from this child container return the
            // instance held here.
            _container = container.CreateChildContainer();
            _webSocketServerListener = _container.Resolve<WebSocketServerEventListener<BreadMessage>>();
            _container.RegisterInstance<IWebSocketServerEventListener<BreadMessage>>(_webSocketServerListener);
        }

        /// <summary>
        /// Fetches and runs actions until the provider reports none left. Each action's work sits
        /// in its own try/catch that marks it ERROR, so one failing action does not stop the rest.
        /// The outer catch only logs, and it ends this poll; the remaining actions wait for the
        /// next one.
        /// </summary>
        public void DoPolling()
        {
            // Declared outside the try so the outer catch can name the action that was being
            // handled when the failure escaped.
            ControlStationAction action = null;
            // Set only by CREATE_SAVESET and by the generic configuration path; it makes the
            // method reschedule polling once after the loop instead of once per action.
            bool somethingChanged = false;
            try
            {
                _logger.Debug($"Starting Ctrl Station polling");
                int actionCount = 0;
                while (HttpProtocolProvider.HasNextControlStationAction())
                {
                    action = HttpProtocolProvider.GetNextControlStationAction();
                    // A null action is skipped without being counted or reported.
                    if (action != null)
                    {
                        actionCount++;
                        _logger.Debug($"Ctrl Station got an action : {action.Action}");

                        // Any action except UPDATE_POLICY is refused when the machine is not a
                        // backup policy member and its local configuration has not yet been sent
                        // to the server. For example, RUN_BACKUP with both flags false is marked
                        // ERROR and logged as an error event, and the loop moves on. A policy
                        // member passes this gate whatever its sent flag says.
                        if (action.Action != "UPDATE_POLICY" && !PreferencesManager.ServerPref.IsBackupPolicyMember && !PreferencesManager.LocalPref.IsConfigSentToServer)
                        {
                            _logger.Error($"Removing Control station action {action.Action} because local config is not synchronized with the server");
                            HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                            ApplicationEvent appEvent = new ApplicationEvent()
                            {
                                SaveSetId = null,
                                SaveSetName = string.Empty,
                                Timestamp = DateTime.Now,
                                Message = $"Control station Action {action.Action} not executed, Config not sent to server",
                                Severity = ApplicationEventSeverity.Error
                            };
                            // Picks the event type that the action would have logged if it had
                            // run; any name not listed, UPDATE_POLICY included, maps to
                            // Control_Station_Update, as on the generic path.
                            switch (action.Action)
                            {
                                case "RUN_BACKUP": appEvent.EventType = ApplicationEventType.Control_Station_Action_RunBackup; break;
                                case "CREATE_SAVESET": appEvent.EventType = ApplicationEventType.Control_Station_Action_Create_Saveset; break;
                                case "ENABLE_RESTRICTED_ACCESS": appEvent.EventType = ApplicationEventType.Control_Station_Enable_Restricted_Access; break;
                                case "DISABLE_RESTRICTED_ACCESS": appEvent.EventType = ApplicationEventType.Control_Station_Disable_Restricted_Access; break;
                                case "SYNCHRO_CONNECT": appEvent.EventType = ApplicationEventType.Control_Station_SynchroConnect; break;
                                case "CHANGE_WORKSPACE": appEvent.EventType = ApplicationEventType.Control_Station_Action_ChangeWorkspace; break;
                                default: appEvent.EventType = ApplicationEventType.Control_Station_Update; break;
                            }

                            ServerServiceConfig.AddEvent(appEvent, true);
                            // Skips the dispatch below, so a refused action never changes any
                            // state.
                            continue;
                        }

                        // Every case listed here ends in continue on both its success and its
                        // failure path. Only actions with other names, UPDATE_POLICY and unknown
                        // ones alike, reach the generic configuration update after the switch.
                        switch (action.Action)
                        {
                            case "RUN_BACKUP":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);
                                    // The parameters give the target saveset Id and the TaskId to
                                    // run; a deserialization failure lands in the catch below and
                                    // marks the action ERROR.
                                    RunBackupAction bread = JsonConvert.DeserializeObject<RunBackupAction>(action.JsonParams);
                                    _logger.Info($"Control station Processing {action.Action} action {action.Id} on Saveset {bread.Id} ");
                                    IDictionary<long, IServiceSaveSet> saveSets = ServiceSaveSetManager.GetSaveSets();
                                    IServiceSaveSet serviceSaveSet = null;
                                    // An Id missing from the local savesets marks the action
                                    // ERROR, and the event records the requested Id with an empty
                                    // name.
                                    if (saveSets.TryGetValue(bread.Id, out serviceSaveSet))
                                    {
                                        // When no schedule task of the saveset matches TaskId, a
                                        // new task with SharedConstants.ManualTaskId and Order 1
                                        // is built, so a missing or stale TaskId still runs the
                                        // saveset.
                                        IScheduleTask task = serviceSaveSet.GetScheduleTasks().FirstOrDefault(t => t.Id == bread.TaskId);
                                        if (task == null)
                                        {
                                            task = new ScheduleTask() { Id = SharedConstants.ManualTaskId, Order = 1 };
                                        }
                                        IScheduleTask taskToRun = task;
                                        // The server's standby settings are passed along with the
                                        // task, so the scheduler gets the standby flag and its
                                        // start and finish times together.
                                        JobScheduler.RescheduleTaskAt(serviceSaveSet.SaveSet, taskToRun,
                                            PreferencesManager.ServerPref.IsStandByTime, PreferencesManager.ServerPref.StandByStartTime, PreferencesManager.ServerPref.StandByFinishTime, false);
                                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                                        {
                                            EventType = ApplicationEventType.Control_Station_Action_RunBackup,
                                            SaveSetId = serviceSaveSet.SaveSetID,
                                            SaveSetName = serviceSaveSet.SaveSetName,
                                            Timestamp = DateTime.Now,
                                            Message = $"Control station Action {action.Action}",
                                            Severity = ApplicationEventSeverity.Information
                                        }, true);
                                        // SUCCESS is reported as soon as the task has been handed
                                        // to the scheduler; nothing here waits for the backup
                                        // itself.
                                        HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    }
                                    else
                                    {
                                        _logger.Error($"Error executing Control station action {action.Action} on unknown Saveset {bread.Id} ");
                                        HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);

                                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                                        {
                                            EventType = ApplicationEventType.Control_Station_Action_RunBackup,
                                            SaveSetId = bread.Id,
                                            SaveSetName = string.Empty,
                                            Timestamp = DateTime.Now,
                                            Message = $"Bread Action {action.Action}",
                                            Severity = ApplicationEventSeverity.Error
                                        }, true);
                                    }

                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error(ex, $"Error executing Control station action {action.Action}");
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Action_RunBackup,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Bread Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    continue;
                                }

                            case "ENABLE_RESTRICTED_ACCESS":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);

                                    _logger.Info($"Control station Processing {action.Action} action {action.Id}");

                                    // The new access settings are not taken from the action
                                    // parameters; they are fetched again from the server's user
                                    // info.
                                    UserProfileAccess userProfileAccess = HttpProtocolProvider.GetUserInfo()?.UserProfile;
                                    // Enabling copies five profile fields: the restricted flag,
                                    // the administrator email, the password and both authorize
                                    // flags. SaveToCache then keeps them.
                                    ServerServiceConfig.UserInfo.UserProfile.IsRestrictedAccess = userProfileAccess.IsRestrictedAccess;
                                    ServerServiceConfig.UserInfo.UserProfile.AdministratorEmail = userProfileAccess.AdministratorEmail;
                                    ServerServiceConfig.UserInfo.UserProfile.Password = userProfileAccess.Password;
                                    ServerServiceConfig.UserInfo.UserProfile.AuthorizeBackup = userProfileAccess.AuthorizeBackup;
                                    ServerServiceConfig.UserInfo.UserProfile.AuthorizeRestore = userProfileAccess.AuthorizeRestore;
                                    ServerServiceConfig.SaveToCache();

                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Enable_Restricted_Access,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Information
                                    }, true);
                                    // Lets listeners know the station changed; false means no
                                    // quota cache reset is requested.
                                    RaiseCSUpdated?.Invoke(false);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error(ex, $"Error executing Control station action {action.Action}");
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Enable_Restricted_Access,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    continue;
                                }

                            case "DISABLE_RESTRICTED_ACCESS":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);

                                    _logger.Info($"Control station Processing {action.Action} action {action.Id}");


                                    // As in the enable case, the profile comes from the server
                                    // rather than from the action parameters.
                                    UserProfileAccess userProfileAccess = HttpProtocolProvider.GetUserInfo()?.UserProfile;

                                    // Only three fields are copied here; the authorize flags keep
                                    // whatever values they had.
                                    ServerServiceConfig.UserInfo.UserProfile.IsRestrictedAccess = userProfileAccess.IsRestrictedAccess;
                                    ServerServiceConfig.UserInfo.UserProfile.AdministratorEmail = userProfileAccess.AdministratorEmail;
                                    ServerServiceConfig.UserInfo.UserProfile.Password = userProfileAccess.Password;
                                    ServerServiceConfig.SaveToCache();

                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Disable_Restricted_Access,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Information
                                    }, true);

                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    RaiseCSUpdated?.Invoke(false);
                                    continue;
                                }
                                catch (Exception ex)
                                {
                                    _logger.Error(ex, $"Error executing Control station action {action.Action}");
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Disable_Restricted_Access,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    continue;
                                }

                            // Runs the same UpdateConfig as the generic path. Its success event is
                            // not logged here; UpdateBreadSavesets records one for each saveset it
                            // creates.
                            case "CREATE_SAVESET":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);
                                    _logger.Info($"Control station Processing {action.Action} action {action.Id}");
                                    UpdateConfig(action);
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    // Need to recalc storage quota
                                    bool doQuotaCacheReset = ServiceSaveSetManager.GetSaveSets().Count == 1;
                                    // The flag is computed after UpdateConfig, from the local
                                    // saveset count. For example, the first saveset on a machine
                                    // gives a count of 1 and true; a count of 3 gives false.
                                    RaiseCSUpdated?.Invoke(doQuotaCacheReset);
                                    somethingChanged = true;
                                    continue;
                                }
                                catch (Exception e)
                                {
                                    _logger.Error(e, $"Control station action Id : {action.Id} Type : {action.Action} failed : {e.Message}");
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Action_Create_Saveset,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    continue;
                                }

                            case "SYNCHRO_CONNECT":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);
                                    _logger.Info($"Control station Processing {action.Action} action {action.Id}");
                                    // The parameters carry ConnectSynchroId, which ConnectSynchro
                                    // echoes back to the client in its SYNCHRO_CONNECTED message.
                                    StartWebSocketAction connectSynchroAction = JsonConvert.DeserializeObject<StartWebSocketAction>(action.JsonParams);
                                    ConnectSynchro(connectSynchroAction.ConnectSynchroId);
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    continue;
                                }
                                catch (Exception e)
                                {
                                    // A failure here includes a listener that fails to start,
                                    // because ConnectSynchro blocks until StartAsync completes.
                                    _logger.Error(e, $"Control station action Id : {action.Id} Type : {action.Action} failed");
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_SynchroConnect,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    continue;
                                }
                            // Changes only the local workspace preference and saves the local
                            // application preferences; the saveset configuration is left as it is.
                            case "CHANGE_WORKSPACE":
                                try
                                {
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);
                                    _logger.Info($"Control station Processing {action.Action} action {action.Id}");

                                    ChangeWorkSpaceAction changeWorkSpaceAction = JsonConvert.DeserializeObject<ChangeWorkSpaceAction>(action.JsonParams);
                                    PreferencesManager.SetLocalPrefUserWorkspace(changeWorkSpaceAction.WorkSpace);
                                    PreferencesManager.SaveLocalApplicationPreferences();
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Action_ChangeWorkspace,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Information
                                    }, true);
                                    RaiseCSUpdated?.Invoke(false);
                                    continue;
                                }
                                catch (Exception e)
                                {
                                    _logger.Error(e, $"Control station action Id : {action.Id} Type : {action.Action} failed : {e.Message}");
                                    HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                                    ServerServiceConfig.AddEvent(new ApplicationEvent()
                                    {
                                        EventType = ApplicationEventType.Control_Station_Action_ChangeWorkspace,
                                        SaveSetId = null,
                                        SaveSetName = string.Empty,
                                        Timestamp = DateTime.Now,
                                        Message = $"Control station Action {action.Action}",
                                        Severity = ApplicationEventSeverity.Error
                                    }, true);
                                    continue;
                                }
                        }


                        // The generic path: UPDATE_POLICY and any unrecognised action are handled
                        // as a full configuration update through UpdateConfig.
                        try
                        {
                            _logger.Info($"Control station processing action Id : {action.Id} Type : {action.Action}");
                            HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.IN_PROGRESS);
                            UpdateConfig(action);
                            HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.SUCCESS);
                            ServerServiceConfig.AddEvent(new ApplicationEvent()
                            {
                                EventType = ApplicationEventType.Control_Station_Update,
                                SaveSetId = null,
                                SaveSetName = string.Empty,
                                Timestamp = DateTime.Now,
                                Message = $"Control station Action {action.Action}",
                                Severity = ApplicationEventSeverity.Information
                            }, false);
                            RaiseCSUpdated?.Invoke(false);
                            // Marks that the configuration changed, so polling is rescheduled once
                            // after the loop.
                            somethingChanged = true;
                        }
                        catch (Exception e)
                        {
                            _logger.Error(e, $"Control station action Id : {action.Id} Type : {action.Action} failed : {e.Message}");
                            HttpProtocolProvider.UpdateControlStationAction(action.Id, JobStatus.ERROR);
                            ServerServiceConfig.AddEvent(new ApplicationEvent()
                            {
                                EventType = ApplicationEventType.Control_Station_Update,
                                SaveSetId = null,
                                SaveSetName = string.Empty,
                                Timestamp = DateTime.Now,
                                Message = $"Control station Action {action.Action}",
                                Severity = ApplicationEventSeverity.Error
                            }, true);
                        }
                    }
                }

                // Runs after the queue is drained, so any configuration applied by the actions
                // above is included in what gets saved.
                if (PreferencesManager.LocalPref.IsConfigured && !PreferencesManager.LocalPref.IsConfigSentToServer)
                {
                    // Update server config, or local config if not a policy member
                    PreferencesManager.SaveConfiguration(!PreferencesManager.ServerPref.IsBackupPolicyMember);

                    // Clearing these local flags, IsConfigured in particular, keeps this block
                    // from running again on the next poll unless something sets them again.
                    PreferencesManager.LocalPref.IsConfiguredCSAgentMode = false;
                    PreferencesManager.LocalPref.IsConfigurationValid = false;
                    PreferencesManager.LocalPref.IsConfigured = false;

                    ServerServiceConfig.SaveToCache();
                }

                // The count includes only non-null actions, refused ones among them.
                _logger.Debug($"Ctrl Station polling : {actionCount} action(s) to process");

                if (somethingChanged)
                {
                    // Polling is rescheduled only when a configuration update or saveset creation
                    // succeeded in this poll.
                    JobScheduler.ReschedulePolling();
                }
            }
            catch (Exception e)
            {
                // Reached by failures outside the per-action try blocks, such as from the queue
                // calls, the refusal path or the block after the loop. The message names the most
                // recently fetched action whenever one exists.
                _logger.Error(e, action == null ? "Error occured whilst polling Control station"
                    : $"Error occured whilst processing Control station action {action.Id}");
            }
        }

        /// <summary>
        /// The order of steps matters. The policy profile and the report alert settings are saved
        /// to cache before the OS and version checks, so they stay even when those checks throw.
        /// Savesets are reconciled before UpdateConfiguration, so the DisconnectedStorageRoot set
        /// during reconciliation is part of what gets applied. Every exception reaches DoPolling,
        /// which marks the action ERROR.
        /// </summary>
        private void UpdateConfig(ControlStationAction action)
        {
            IConfiguration config = null;
            // The stream is disposed once its whole content has been read, and a converter built
            // from PlatformFactory is applied while the configuration is deserialized.
            using (Stream stream = HttpProtocolProvider.GetAccountConfiguration())
            {
                config = JsonConvert.DeserializeObject<Configuration>(new StreamReader(stream).ReadToEnd(),
                    new ConfigPasswordConverter(PlatformFactory));
            }

            // Only UPDATE_POLICY resets the user profile. For a policy member, restricted access
            // is turned off, the email and password are cleared, and both authorize flags come
            // from the server's profile. For a non-member, both flags become false and the other
            // fields stay as they were.
            if (action.Action == "UPDATE_POLICY")
            {
                bool authorizeBackup = false;
                bool authorizeRestore = false;
                // Default control station data
                if (config.CommunApplicationPref.IsBackupPolicyMember)
                {
                    UserProfileAccess userProfileAccess = HttpProtocolProvider.GetUserInfo()?.UserProfile;
                    ServerServiceConfig.UserInfo.UserProfile.IsRestrictedAccess = false;
                    ServerServiceConfig.UserInfo.UserProfile.AdministratorEmail = null;
                    ServerServiceConfig.UserInfo.UserProfile.Password = null;

                    authorizeBackup = userProfileAccess.AuthorizeBackup;
                    authorizeRestore = userProfileAccess.AuthorizeRestore;
                }
                // Written for both branches, so a machine that is not a policy member ends with
                // backup and restore both unauthorised.
                ServerServiceConfig.UserInfo.UserProfile.AuthorizeBackup = authorizeBackup;
                ServerServiceConfig.UserInfo.UserProfile.AuthorizeRestore = authorizeRestore;
                ServerServiceConfig.SaveToCache();
            }

            // Applied before the validity checks below; see UpdateReportAlert for how the expected
            // report type is derived.
            UpdateReportAlert(config);

            // A configuration whose platform is the enum default is accepted on any OS; only an
            // explicitly different platform is rejected.
            if (config.CommunApplicationPref.OperationSystemPlatform != PlatformFactory.OSHelper.OperationSystemPlatform
                && config.CommunApplicationPref.OperationSystemPlatform != default(OperationSystemPlatform))
            {
                throw new PlatformNotSupportedException(
                    $"Operating system mismatch with server configuration, Expecting OS {PlatformFactory.OSHelper.OperationSystemPlatform}" +
                    $" but received {config.CommunApplicationPref.OperationSystemPlatform}");
            }

            // The version check applies only when neither the incoming configuration nor the
            // current server preferences belong to a backup policy.
            if (!config.CommunApplicationPref.IsBackupPolicyMember && !PreferencesManager.ServerPref.IsBackupPolicyMember)
            {
                // Control station config version, server config version must be superior than config sent by control station
                string configVersion = HttpProtocolProvider.GetAccountConfigurationVersion();

                // A local version starting with S skips the check. Otherwise the server's version
                // number must be strictly greater than the local one: server 6 with local 5
                // passes, while server 5 with local 5 is rejected.
                if (!PreferencesManager.LocalVersion.StartsWith("S") // Check local version is not divergent
                    && PreferencesManager.GetVersionNumber(configVersion) <= PreferencesManager.LocalVersionNumber)
                {
                    // Reset version number in case of configuration failure for the next config update
                    PreferencesManager.SaveConfiguration(true);

                    // The configuration saved just above is cached before the exception is thrown,
                    // so it survives the rejected update.
                    ServerServiceConfig.SaveToCache();

                    throw new Exception("Control station configuration version " + configVersion + " from server is inferior to the local version " +
                                        PreferencesManager.LocalVersion);
                }

                // Reached only when the version check passed or was skipped; policy configurations
                // go to the else branch without any version comparison.
                UpdateBreadSavesets(config, false);
            }
            else
            {
                // Do not take into account version num change
                UpdateBreadSavesets(config, true);
            }

            // The config object here already carries any DisconnectedStorageRoot that
            // UpdateBreadSavesets set for disconnectable savesets.
            PreferencesManager.UpdateConfiguration(config);

            // Update server config, or local config if policy member
            PreferencesManager.SaveConfiguration(!config.CommunApplicationPref.IsBackupPolicyMember);

            // The cache is saved before RefreshSaveSets, so the refresh runs after the new
            // configuration has been stored.
            ServerServiceConfig.SaveToCache();
            ServerServiceConfig.RefreshSaveSets();
        }

        /// <summary>
        /// Starts the listener only when it is not already running. Only then does it create the
        /// browser and the token source and subscribe the two handlers, which keeps the
        /// subscriptions one-to-one with the unsubscribes in teardown. Whether or not the listener
        /// was already running, it logs an event and sends SYNCHRO_CONNECTED with the given id.
        /// </summary>
        public void ConnectSynchro(string id)
        {

            IWebSocketServerEventListener<BreadMessage> webSocket = _webSocketServerListener;
            if (!webSocket.IsRunning)
            {
                // The browser is created before the handlers are subscribed, so any message that
                // arrives already finds it set.
                _breadBrowser = new BreadBrowser(_container);
                _webSocketCancellationTokenSource = new CancellationTokenSource();

                webSocket.MessageReceived += WebSocket_MessageReceived;
                webSocket.ConnectionError += WebSocket_OnConnectionError;

                // Blocks on StartAsync, so a start failure is thrown here and reaches the
                // SYNCHRO_CONNECT catch in DoPolling.
                webSocket.StartAsync(_webSocketCancellationTokenSource.Token).GetAwaiter().GetResult();
                RaiseCSSynchroConnected?.Invoke(true);
                _logger.Info("Socket connect received");
            }

            ServerServiceConfig.AddEvent(new ApplicationEvent()
            {
                EventType = ApplicationEventType.Control_Station_SynchroConnect,
                SaveSetId = null,
                SaveSetName = string.Empty,
                Timestamp = DateTime.Now,
                Message = "Control station Action SYNCHRO_CONNECT",
                Severity = ApplicationEventSeverity.Information
            }, true);

            // The reply carries the action's id, so the client can match it to its own request.
            webSocket.SendMessage(new BreadMessage()
            {
                Id = id,
                MessageType = CSMessageType.SYNCHRO_CONNECTED
            });
        }

        public bool IsConnected
        {
            // True while the listener runs; this says nothing about whether a client is attached.
            get { return _webSocketServerListener.IsRunning; }
        }

        /// <summary>
        /// Looks the saveset up in the server's list, creates it locally, activates it on the
        /// server under the given name, marks it InProgress and adds it to the cached config. A
        /// saveset missing from the server's list throws before the try, so that exception is not
        /// wrapped a second time; any later failure is wrapped in a ControlStationUpdateException.
        /// </summary>
        private IServiceSaveSet CreateBreadSaveSet(long saveSetId, string saveSetName, bool isBackupOffline, string storagepath, SaveSetType saveSetType)
        {
            SaveSetElement saveSetToCreate = HttpProtocolProvider.GetSaveSets(true).FirstOrDefault(o => o.Id == saveSetId);
            if (saveSetToCreate == null)
            {
                _logger.Error($"Unable to find server side saveset {saveSetId}");
                throw new ControlStationUpdateException($"Unable to find server side saveset to create {saveSetId}");
            }
            try
            {
                IList<IServiceSaveSet> serviceSaveSet = ServiceSaveSetManager.GetSaveSetList();
                // The new saveset runs after all existing ones: existing backup orders of 1, 4 and
                // 2 give 5, and no savesets at all gives 1.
                int backupOrder = serviceSaveSet.Count == 0 ? 1 : serviceSaveSet.Max(s => s.BackupOrder) + 1;
                IServiceSaveSet serviceSaveSetToCreate = ServiceSaveSetManager.CreateSaveSet(saveSetToCreate, HttpProtocolProvider.ComputerId,
                    isBackupOffline, backupOrder, storagepath, saveSetType);

                HttpProtocolProvider.ActivateSaveSet(saveSetToCreate.Id, saveSetName);

                // The status is set before AddSaveset, so the cached config records the saveset as
                // InProgress.
                serviceSaveSetToCreate.SaveSetElement.Status = SaveSetStatus.InProgress;
                ServerServiceConfig.AddSaveset(serviceSaveSetToCreate.SaveSetElement);

                return serviceSaveSetToCreate;
            }
            catch (Exception e)
            {
                _logger.Error($"Exception occured trying to find server side saveset {saveSetId}");
                throw new ControlStationUpdateException($"Exception try to find server side saveset to create {saveSetId}", e);
            }
        }

        /// <summary>
        /// Works in three phases: it decides what to delete, then creates or updates every saveset
        /// in the server's list, then deletes. Each saveset is wrapped in its own try, so one
        /// failure does not stop the others.
        /// </summary>
        private void UpdateBreadSavesets(IConfiguration config, bool policyChange)
        {
            Dictionary<long, IServiceSaveSet>.ValueCollection localSaveSetsList = ServiceSaveSetManager.GetSaveSets().Values;
            // A local saveset is deleted when its Id is absent from the server's list or its
            // storage type differs. The || stops the dictionary lookup from running for a missing
            // Id. The list is copied with ToList before any creation happens. A storage-type
            // change for Id 7 is therefore handled by creating the server's version in the loop
            // and deleting the old local one afterwards.
            IList<Tuple<long, string>> savesetsToDelete = localSaveSetsList.Where(o => o.SaveSetID.NotIn(config.SaveSetConfigurationList.Keys.ToArray()) || o.StorageType != config.SaveSetConfigurationList[o.SaveSetID].StorageType)
                .Select(o => new Tuple<long, string>(o.SaveSetID, o.SaveSetName)).ToList();

            foreach (SaveSetConfiguration serverSet in config.SaveSetConfigurationList.Values)
            {
                bool creation = false;
                SaveSetInfo serverSaveSetInfo = serverSet.GetSaveSetInfo();
                // A match needs both the Id and the storage type; a saveset known locally under a
                // different storage type counts as absent and is created.
                IServiceSaveSet saveSetToUpdate = localSaveSetsList.FirstOrDefault(o => o.SaveSetID == serverSet.SaveSetId && o.StorageType == serverSet.StorageType);
                try
                {
                    // Only this branch sets creation, which decides whether the catch logs a
                    // creation-failure event; failed updates of existing savesets are only logged.
                    if (saveSetToUpdate == null)
                    {
                        creation = true;
                        saveSetToUpdate = CreateBreadSaveSet(serverSaveSetInfo.SaveSetID, serverSaveSetInfo.SaveSetName, serverSaveSetInfo.IsBackupOffline,
                            serverSaveSetInfo.LocalStoragePath, serverSaveSetInfo.SaveSetType);
                    }

                    // The old disconnectable flag is read before the preferences are replaced.
                    // When it changes and the server has a disconnected storage root, the
                    // disconnected folder is cleaned.
                    bool wasDisconnectable = saveSetToUpdate.SaveSetPreferences.IsDisconnectable;
                    saveSetToUpdate.SaveSetPreferences = serverSet.GetSaveSetPreferences();

                    // Clear local cache folder
                    if (wasDisconnectable != saveSetToUpdate.SaveSetPreferences.IsDisconnectable
                        && !string.IsNullOrEmpty(PreferencesManager.ServerPref.DisconnectedStorageRoot))
                    {
                        saveSetToUpdate.CleanDisconnectedFolder(null);
                    }

                    if (saveSetToUpdate.SaveSetPreferences.IsDisconnectable)
                    {
                        // Changes the downloaded configuration itself; UpdateConfig applies it
                        // afterwards through UpdateConfiguration.
                        config.CommunApplicationPref.DisconnectedStorageRoot = PlatformFactory.Configuration.GetKeyValue<string>("DataFolder");
                    }

                    // Preferences are saved before the selection, filters and schedule are set; a
                    // null task list from the server becomes an empty one.
                    saveSetToUpdate.SavePreferences();

                    saveSetToUpdate.SetBackupSelection(serverSet.GetBackupSelectionItems(PreferencesManager, false).ToList());
                    saveSetToUpdate.SetBackupFilters(serverSet.SelectionFilters.ToList());
                    saveSetToUpdate.SetScheduleTasks(serverSet.ScheduleTasks.EmptyIfNull().ToList());

                    // Runs for each imported saveset, whether it was new or already existed.
                    ServerServiceConfig.InitNtfsUsnInfos(saveSetToUpdate.SaveSetID);

                    if (creation)
                    {
                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                        {
                            EventType = ApplicationEventType.Control_Station_Action_Create_Saveset,
                            SaveSetId = saveSetToUpdate.SaveSetID,
                            SaveSetName = saveSetToUpdate.SaveSetName,
                            Timestamp = DateTime.Now,
                            Message = "Control station Action Create Saveset " + saveSetToUpdate.SaveSetName,
                            Severity = ApplicationEventSeverity.Information
                        }, false);
                    }
                }
                catch (Exception e)
                {
                    if (creation)
                    {
                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                        {
                            EventType = ApplicationEventType.Control_Station_Action_Create_Saveset,
                            SaveSetId = serverSet.SaveSetId,
                            SaveSetName = serverSet.SaveSetName,
                            Timestamp = DateTime.Now,
                            Message = "Control station Action Error Creating Saveset " + serverSet.SaveSetName,
                            Severity = ApplicationEventSeverity.Error
                        }, false);
                    }
                    _logger.Error(e, $"Control station Error importing Saveset : {serverSet.SaveSetId}");
                }
            }

            // Deletions run after all imports; each has its own try, and a failure is logged with
            // a name built from the Id instead of the saveset name.
            if (savesetsToDelete.Any())
            {
                foreach (Tuple<long, string> savesetToDelete in savesetsToDelete)
                {
                    try
                    {
                        ServerServiceConfig.DeleteSaveSet(savesetToDelete.Item1, savesetToDelete.Item2);
                        ServerServiceConfig.AddEvent(new ApplicationEvent
                        {
                            EventType = ApplicationEventType.DeleteSaveSet,
                            SaveSetId = savesetToDelete.Item1,
                            SaveSetName = savesetToDelete.Item2,
                            Timestamp = DateTime.Now,
                            Message = "Control station Action Delete Saveset " + savesetToDelete.Item2,
                            Severity = ApplicationEventSeverity.Information
                        }, false);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, $"Control station : Cannot delete saveset '{savesetToDelete.Item1}' : {e.Message}");
                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                        {
                            EventType = ApplicationEventType.DeleteSaveSet,
                            SaveSetId = savesetToDelete.Item1,
                            SaveSetName = $"Id: {savesetToDelete.Item1}",
                            Timestamp = DateTime.Now,
                            Message = $"Control station Action failed to Delete Saveset {savesetToDelete.Item1}",
                            Severity = ApplicationEventSeverity.Information
                        }, false);
                    }
                }
            }
        }

        /// <summary>
        /// Works out which report type the configuration implies, and refreshes the cached alert
        /// from the server only when the cached type differs from it.
        /// </summary>
        private void UpdateReportAlert(IConfiguration config)
        {
            SendReportType sendReport = SendReportType.Never;
            // After-each-backup wins over only-on-error: both flags true give AfterEveryJob, only
            // the second gives OnlyWarningAndErrors, and neither gives Never.
            if (config.CommunApplicationPref.SendReportAfterEachBackup)
            {
                sendReport = SendReportType.AfterEveryJob;
            }
            else if (config.CommunApplicationPref.SendReportOnlyWhenErrorOnBackup)
            {
                sendReport = SendReportType.OnlyWarningAndErrors;
            }

            if (ServerServiceConfig.UserInfo.ReportAlert.SendReportType != sendReport)
            {
                // The cached mail address and type are copied from the server's user info, not
                // from the value derived above.
                ReportAlert reportAlert = HttpProtocolProvider.GetUserInfo()?.ReportAlert;
                ServerServiceConfig.UserInfo.ReportAlert.MailAddress = reportAlert.MailAddress;
                ServerServiceConfig.UserInfo.ReportAlert.SendReportType = reportAlert.SendReportType;
                ServerServiceConfig.SaveToCache();
            }
        }

        /// <summary>
        /// Handles one incoming message and reports through the out parameters what to send back
        /// and how the exchange stands. Every case except the end-of-session types relies on
        /// _breadBrowser, which stays set while this handler is subscribed.
        /// </summary>
        private void WebSocket_MessageReceived(BreadMessage inMessage, out BreadMessage outMessage, out WebSocketReturnType returnType)
        {
            // Defaults to None, which the cases below set only after their work succeeds; a
            // failure therefore leaves it at None.
            returnType = WebSocketReturnType.None;

            _logger.Info($"Socket {inMessage.MessageType} received");

            // Prefilled with the request's ids and saveset so that every reply built from it can
            // be matched to its request.
            outMessage = new BreadMessage()
            {
                Id = inMessage.Id,
                ClientReqId = inMessage.ClientReqId,
                ServerReqId = inMessage.ServerReqId,
                SavesetId = inMessage.SavesetId
            };

            try
            {
                // SYNCHRO_CLOSED and SYNCHRO_FAILURE end the session. The handlers are
                // unsubscribed first, so no further message reaches the browser that is disposed
                // next; the teardown matches WebSocket_OnConnectionError.
                if (inMessage.MessageType.In(CSMessageType.SYNCHRO_CLOSED, CSMessageType.SYNCHRO_FAILURE))
                {
                    IWebSocketServerEventListener<BreadMessage> webSocket = _webSocketServerListener;
                    webSocket.MessageReceived -= WebSocket_MessageReceived;
                    webSocket.ConnectionError -= WebSocket_OnConnectionError;
                    _breadBrowser?.Dispose();
                    _breadBrowser = null;
                    _webSocketCancellationTokenSource?.Cancel();
                    _webSocketCancellationTokenSource = null;
                    RaiseCSSynchroConnected?.Invoke(false);

                    if (inMessage.MessageType == CSMessageType.SYNCHRO_FAILURE)
                    {
                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                        {
                            EventType = ApplicationEventType.Control_Station_SynchroFailure,
                            SaveSetId = null,
                            SaveSetName = string.Empty,
                            Timestamp = DateTime.Now,
                            Message = "Control station Action SYNCHRO_FAILURE",
                            Severity = ApplicationEventSeverity.Error
                        }, true);
                    }
                    else
                    {
                        ServerServiceConfig.AddEvent(new ApplicationEvent()
                        {
                            EventType = ApplicationEventType.Control_Station_SynchroDisconnect,
                            SaveSetId = null,
                            SaveSetName = string.Empty,
                            Timestamp = DateTime.Now,
                            Message = "Control station Action SYNCHRO_DISCONNECT",
                            Severity = ApplicationEventSeverity.Information
                        }, true);
                    }
                    // Ends the exchange with no reply and LastMessageReceived, then asks the
                    // scheduler to run again now.
                    outMessage = null;
                    returnType = WebSocketReturnType.LastMessageReceived;
                    JobScheduler.RescheduleNow();
                    return;
                }

                switch (inMessage.MessageType)
                {
                    // Answers with an empty list of volumes.
                    case CSMessageType.LIST_VOLUMES:
                        outMessage.MessageType = CSMessageType.VOLUMES_CONTENT;
                        outMessage.Content = new List<IBreadItem>();
                        returnType = WebSocketReturnType.AllReceivedMessagesGotResponse;
                        break;
                    case CSMessageType.LIST_SELECTIONS:
                        // Loads the roots of the requested saveset and snapshot before returning
                        // them as the reply content.
                        _breadBrowser.LoadRoots(inMessage.SavesetId, inMessage.SnapshotId, null, null);

                        outMessage.MessageType = CSMessageType.SELECTIONS_CONTENT;
                        outMessage.Content = _breadBrowser.Roots.ToList();
                        returnType = WebSocketReturnType.AllReceivedMessagesGotResponse;
                        break;
                    // The content is a JSON BreadItem whose Identity names the folder to expand.
                    case CSMessageType.LIST_CHILDREN:
                        IBreadItem treeElementParent = (JsonConvert.DeserializeObject<BreadItem>(inMessage.Content));

                        outMessage.MessageType = CSMessageType.FOLDER_CONTENT;
                        _breadBrowser.LoadChildren(treeElementParent.Identity, outMessage);
                        // The prepared message goes to LoadChildren, and this handler itself
                        // returns no reply and None.
                        outMessage = null;
                        returnType = WebSocketReturnType.None;
                        break;
                    case CSMessageType.LIST_SELECTED_ITEMS:
                        outMessage.MessageType = CSMessageType.SELECTED_ITEMS_CONTENT;
                        outMessage.Content = _breadBrowser.Selections.ToList();
                        returnType = WebSocketReturnType.AllReceivedMessagesGotResponse;
                        break;
                    case CSMessageType.ADD_REMOVE_SELECTION:
                        IBreadItem treeElement = (JsonConvert.DeserializeObject<BreadItem>(inMessage.Content));

                        outMessage.MessageType = CSMessageType.ADD_REMOVE_ITEMS;
                        // The reply content is whatever ToggleSelection returns for the item.
                        outMessage.Content = _breadBrowser.ToggleSelection(treeElement);
                        returnType = WebSocketReturnType.AllReceivedMessagesGotResponse;

                        break;
                    case CSMessageType.LOGON:
                        BreadCredentials breadCredentials = (JsonConvert.DeserializeObject<BreadCredentials>(inMessage.Content));
                        // With valid credentials, a CREDENTIALS_CONTENT message echoing them is
                        // sent first, and then the children under the credentials' identity are
                        // loaded. With invalid ones, the reply is LOGON_FAILURE.
                        if (_breadBrowser.CheckCredentials(breadCredentials))
                        {
                            BreadMessage outCredentialsMessage = new BreadMessage()
                            {
                                Id = inMessage.Id,
                                ClientReqId = inMessage.ClientReqId,
                                ServerReqId = inMessage.ServerReqId,
                                SavesetId = inMessage.SavesetId,
                                MessageType = CSMessageType.CREDENTIALS_CONTENT,
                                Content = breadCredentials
                            };

                            _webSocketServerListener.SendMessage(outCredentialsMessage);

                            _breadBrowser.LoadChildren(breadCredentials.Identity, outMessage);
                        }
                        else
                        {
                            outMessage.MessageType = CSMessageType.LOGON_FAILURE;
                        }
                        returnType = WebSocketReturnType.AllReceivedMessagesGotResponse;

                        break;
                    // Unknown message types get no reply.
                    default:
                        outMessage = null;
                        returnType = WebSocketReturnType.None;
                        break;
                }
            }
            catch (Exception e)
            {
                // Replaces any partial reply with ERROR_CONTENT carrying the request's ids;
                // returnType keeps whatever value it had when the failure occurred.
                _logger.Error(e, $"Error during message {inMessage} ");
                outMessage = new BreadMessage()
                {
                    Id = inMessage.Id,
                    ClientReqId = inMessage.ClientReqId,
                    ServerReqId = inMessage.ServerReqId,
                    SavesetId = inMessage.SavesetId,
                    MessageType = CSMessageType.ERROR_CONTENT
                };
            }
        }

        /// <summary>
        /// Runs the same teardown as a SYNCHRO_FAILURE message and logs the same failure event, but
        /// unlike that message it does not call RescheduleNow.
        /// </summary>
        private void WebSocket_OnConnectionError(object sender, EventArgs eventArgs)
        {
            IWebSocketServerEventListener<BreadMessage> webSocket = _webSocketServerListener;
            webSocket.MessageReceived -= WebSocket_MessageReceived;
            webSocket.ConnectionError -= WebSocket_OnConnectionError;
            _breadBrowser?.Dispose();
            _breadBrowser = null;
            _webSocketCancellationTokenSource?.Cancel();
            _webSocketCancellationTokenSource = null;

            RaiseCSSynchroConnected?.Invoke(false);

            ServerServiceConfig.AddEvent(new ApplicationEvent()
            {
                EventType = ApplicationEventType.Control_Station_SynchroFailure,
                SaveSetId = null,
                SaveSetName = string.Empty,
                Timestamp = DateTime.Now,
                Message = "Control station Action SYNCHRO_FAILURE",
                Severity = ApplicationEventSeverity.Error
            }, true);


            _logger.Error("Socket connection error");
        }
    }
}
