using System;
using System.Collections.Generic;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.Preferences;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.ServiceCommon.Business.Preferences;
using System.IO;
using System.Linq;

namespace GarraLia.ServiceCommon.Business
{
    /// <summary>
    /// One backup set of a configuration: what it saves, where it stores it, when and how.
    /// </summary>
    public class SaveSetConfiguration
    {
        public long SaveSetId { get; set; }
        public string SaveSetName { get; set; }
        public SaveSetType SaveSetType { get; set; }
        public SaveSetStorageType StorageType { get; set; }
        public string LocalStoragePath { get; set; }
        public int BackupOrder { get; set; }
        // Days a snapshot is kept before it is deleted.
        public int SnapshotDeletionDelay { get; set; }
        public bool SaveOpenFiles { get; set; }
        public bool SaveHiddenFiles { get; set; }
        public bool SaveAccessDeniedFiles { get; set; }
        public bool SavePathTooLongFiles { get; set; }
        public bool RunScriptBefore { get; set; }
        public bool RunScriptAfter { get; set; }
        public string ScriptBefore { get; set; }
        public string ScriptAfter { get; set; }
        public List<SelectionItem> SelectionItems { get; set; } = new List<SelectionItem>();
        public List<SelectionFilter> SelectionFilters { get; set; } = new List<SelectionFilter>();
        public List<ScheduleTask> ScheduleTasks { get; set; } = new List<ScheduleTask>();
        public bool IsDisconnectable { get; set; }

        public SaveSetInfo GetSaveSetInfo()
        {
            // A set stored on a disk backs up without the online storage.
            return new SaveSetInfo
            {
                SaveSetID = SaveSetId,
                SaveSetName = SaveSetName,
                IsBackupOffline = StorageType == SaveSetStorageType.Disk,
                LocalStoragePath = LocalStoragePath,
                SaveSetType = SaveSetType
            };
        }

        public SaveSetPreferences GetSaveSetPreferences()
        {
            return new SaveSetPreferences { IsDisconnectable = IsDisconnectable };
        }

        /// <summary>
        /// The selected paths; with inWorkspace, a relative path is taken in the user's workspace.
        /// </summary>
        public IEnumerable<SelectionItem> GetBackupSelectionItems(IPreferencesManager preferencesManager, bool inWorkspace)
        {
            string workspace = preferencesManager.LocalPref.UserWorkspace;
            return SelectionItems.Select(item => inWorkspace && !string.IsNullOrEmpty(workspace) && !Path.IsPathRooted(item.Path)
                ? new SelectionItem { Path = Path.Combine(workspace, item.Path) }
                : item);
        }
    }
}
