using System;
using System.Collections.Generic;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.RemotingSharedLib.Business.UserContent;
using GarraLia.ServiceCommon.Business;

namespace GarraLia.ServiceCommon
{
    // The services of the backup agent that its host program registers in the Unity container and
    // hands to the control station manager.

    /// <summary>
    /// A backup set as the agent runs it.
    /// </summary>
    public interface IServiceSaveSet
    {
        long SaveSetID { get; }
        string SaveSetName { get; }
        int BackupOrder { get; }
        SaveSetStorageType StorageType { get; }
        SaveSetConfiguration SaveSet { get; }
        SaveSetElement SaveSetElement { get; }
        SaveSetPreferences SaveSetPreferences { get; set; }
        IEnumerable<IScheduleTask> GetScheduleTasks();
        void SetScheduleTasks(List<ScheduleTask> tasks);
        void SetBackupSelection(List<SelectionItem> items);
        void SetBackupFilters(List<SelectionFilter> filters);
        void SavePreferences();
        // Empties the local cache folder of a disconnectable set (all of it when path is null).
        void CleanDisconnectedFolder(string path);
    }

    public interface IServiceSaveSetManager
    {
        Dictionary<long, IServiceSaveSet> GetSaveSets();
        IList<IServiceSaveSet> GetSaveSetList();
        IServiceSaveSet CreateSaveSet(SaveSetElement saveSet, string computerId, bool isBackupOffline, int backupOrder, string storagePath, SaveSetType saveSetType);
    }

    /// <summary>
    /// The agent's state shared with the control station: user account, event log and backup sets.
    /// </summary>
    public interface IServiceConfig
    {
        UserInfo UserInfo { get; }
        // sendNow: send the event to the control station at once rather than with the next report.
        void AddEvent(ApplicationEvent applicationEvent, bool sendNow);
        void AddSaveset(SaveSetElement saveSet);
        void DeleteSaveSet(long saveSetId, string saveSetName);
        void RefreshSaveSets();
        void InitNtfsUsnInfos(long saveSetId);
        void SaveToCache();
    }

    public interface IJobScheduler
    {
        void RescheduleTaskAt(SaveSetConfiguration saveSet, IScheduleTask task, bool isStandByTime, TimeSpan standByStartTime, TimeSpan standByFinishTime, bool isScheduled);
        void RescheduleNow();
        void ReschedulePolling();
    }

    public interface IServicePlatformFactory
    {
        IPlatformConfiguration Configuration { get; }
        IOSHelper OSHelper { get; }
        // Protects the passwords this machine stores and sends.
        GarraLia.ServiceCommon.Utils.PasswordManager PasswordManager { get; }
    }

    /// <summary>
    /// The agent's settings by key (e.g. "DataFolder").
    /// </summary>
    public interface IPlatformConfiguration
    {
        T GetKeyValue<T>(string key);
    }

    public interface IOSHelper
    {
        OperationSystemPlatform OperationSystemPlatform { get; }
    }
}
