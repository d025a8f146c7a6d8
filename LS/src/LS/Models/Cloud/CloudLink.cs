using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Models;
using LS.Models.Cloud;

namespace LS.Models.Cloud
{
    /// <summary>The cloud link's state of a licence token refresh the sync page offers (RefreshLicenseTokenStatus of the link).</summary>
    public enum RefreshTokenStatus
    {
        None,
        Requested
    }

    /// <summary>The service's cloud link (its CloudConfiguration row) as the cloud link pages show it.</summary>
    public partial class CloudConfiguration
    {
        public string InstallationDescription { get; set; }
        public bool? IsDeleted { get; set; }
        public DateTime? StatusLastChanged { get; set; }
        public bool RetryInitialPushNow { get; set; }
        public bool IsInitialPushSuccessful { get; set; }
        public string InitialPushPreviousStatus { get; set; }
        public int? JournalSyncInterval { get; set; }
        public int? JournalSyncBatch { get; set; }
        public int? NumberOfChangesForNextSync { get; set; }
        public int? NumberOfLastSyncedRecords { get; set; }
        /// <summary>The service's timeout after which unchanged data is sent again; no column holds it, so it stays unset as in the service.</summary>
        public int? SendNonChangedDataTimeoutInSeconds { get; set; }
        public RefreshTokenStatus RefreshLicenseTokenStatus { get; set; }

        public bool HasInitialPushPreviousStatus => !string.IsNullOrEmpty(InitialPushPreviousStatus);

        /// <summary>The first push runs: the link syncs and no sync has completed yet.</summary>
        public bool IsInitialPush => Status == CloudConfigurationStatus.Syncing && !LastSyncedDateTime.HasValue;

        /// <summary>The link is being taken down.</summary>
        public bool IsDeleting => Status == CloudConfigurationStatus.Disabling || IsDeleted == true;

        /// <summary>The link's state as the pages show it; the pages' scripts read "Unlinking..." while it is taken down.</summary>
        public string StatusText()
        {
            if (IsDeleting)
                return "Unlinking...";
            string name = Status.ToString();
            return name.Substring(0, 1) + string.Concat(name.Skip(1).Select(c => char.IsUpper(c) ? " " + char.ToLowerInvariant(c) : c.ToString()));
        }

        /// <summary>The colour of the state: green while linked and syncing, orange while it is set up or taken down, red on an error.</summary>
        public string GetSyncColor()
        {
            switch (Status)
            {
                case CloudConfigurationStatus.Linked:
                case CloudConfigurationStatus.Synced:
                case CloudConfigurationStatus.Syncing:
                case CloudConfigurationStatus.Active:
                case CloudConfigurationStatus.Idle:
                case CloudConfigurationStatus.DoneWithInitialPush:
                case CloudConfigurationStatus.DoneWithVersionSync:
                    return IsDeleting ? "#FF8A00" : "#81CA1C";
                case CloudConfigurationStatus.Error:
                case CloudConfigurationStatus.SyncFailed:
                case CloudConfigurationStatus.Misconfigured:
                case CloudConfigurationStatus.RefreshTokenRequired:
                case CloudConfigurationStatus.CloudConfigurationFailed:
                    return "#FF0000";
                default:
                    return "#FF8A00";
            }
        }

        /// <summary>Fills the link from its CloudConfiguration row.</summary>
        internal static CloudConfiguration FromRow(DataRow row)
        {
            T? Value<T>(string column) where T : struct => row.Table.Columns.Contains(column) && row[column] != DBNull.Value ? (T?)(T)Convert.ChangeType(row[column], typeof(T)) : null;
            string Text(string column) => row.Table.Columns.Contains(column) ? row[column].ToString() : null;
            // The service stores its CloudConfigurationStatus by number.
            int.TryParse(Text("Status"), out int status);
            return new CloudConfiguration
            {
                CloudConfigurationId = Value<int>("CloudConfigurationID") ?? 0,
                ClientName = Text("ClientName"),
                InstallationName = Text("InstallationName"),
                InstallationDescription = Text("InstallationDescription"),
                ScanningServerName = Text("ScanningServerName"),
                Status = (CloudConfigurationStatus)status,
                FeedbackMessage = Text("FeedbackMessage"),
                LastSyncedDateTime = Value<DateTime>("LastSyncedDateTime"),
                StatusLastChanged = Value<DateTime>("StatusLastChanged"),
                IsDeleted = Value<bool>("IsDeleted"),
                RetryInitialPushNow = Value<bool>("RetryInitialPushNow") ?? false,
                IsInitialPushSuccessful = Value<bool>("IsInitialPushSuccessful") ?? false,
                InitialPushPreviousStatus = Text("InitialPushPreviousStatus"),
                JournalSyncInterval = Value<int>("JournalSyncInterval"),
                JournalSyncBatch = Value<int>("JournalSyncBatch"),
                NumberOfChangesForNextSync = Value<int>("NumberOfChangesForNextSync"),
                NumberOfLastSyncedRecords = Value<int>("NumberOfLastSyncedRecords"),
                RefreshLicenseTokenStatus = (RefreshTokenStatus)(Value<int>("RefreshLicenseTokenStatus") ?? 0),
                EnablePushToCloud = Value<bool>("EnablePushToCloud"),
                UserName = Text("UserName"),
                UserDomain = Text("UserDomain")
            };
        }
    }
}

namespace LS.Models
{
    /// <summary>A row of the cloud link's prerequisite checks dialog: its number (the row id the dialog's script finds), name and failure text.</summary>
    public class PrerequisiteObject
    {
        public int Number { get; set; }
        public string Name { get; set; }
        public string ErrorMessage { get; set; }
    }

    /// <summary>The change tracking of the cloud sync (dbo.tblChangeTracking: each tracked root and when it was last sent).</summary>
    public class ChangeTrackingStatus
    {
        /// <summary>The moment all tracked data had been sent: the oldest last send of the tracked roots.</summary>
        public DateTime? LastFullSyncDate { get; set; }
        /// <summary>The last moment changed data was sent.</summary>
        public DateTime? LastMinSyncDate { get; set; }
        /// <summary>Tracked roots changed since they were last sent.</summary>
        public int PendingChanges { get; set; }

        public string LastFullSyncDateUserFormatString => Format(LastFullSyncDate);
        public string LastMinSyncDateUserFormatString => Format(LastMinSyncDate);

        private static string Format(DateTime? date)
        {
            return date.HasValue ? date.Value.ToString(global::LS.User.Current().DateTimeFormat) : "";
        }
    }
}

namespace LS.Models.ViewModels
{
    /// <summary>
    /// What the cloud link's pages show (LinkWithCloudSiteActions and the cloud link's Default): the scan servers a
    /// sync server is chosen from, the prerequisite checks, the cloud sign-in's user code and addresses, an error and
    /// whether the scan servers update themselves.
    /// </summary>
    public class CloudOptionsViewModel
    {
        public List<ScanServer> ScanServers { get; set; } = new List<ScanServer>();
        public List<PrerequisiteObject> PrerequisitesList { get; set; } = new List<PrerequisiteObject>();
        public string UserCode { get; set; }
        public string LoginEndPoint { get; set; }
        public string LecWebsite { get; set; }
        public string Error { get; set; }
        public bool IsAutoUpdateEnabled { get; set; }
    }
}

namespace LS.Enums.Cloud
{
    /// <summary>
    /// The cloud link's prerequisites (the columns of LsData.CloudPrerequisitesCheck), numbered in the table's order:
    /// the number is the dialog's row id.
    /// </summary>
    public enum ItAssetDataPlatformPrerequisiteType
    {
        IsServiceUp = 1,
        HasServiceTls1Dot2 = 2,
        HasServiceInternetAccess = 3,
        HasMinimumRalvorixVersion = 4,
        HasWebsiteTls1Dot2 = 5,
        HasWebsiteInternetAccess = 6,
        HasValidRalvorixLicense = 7,
        HasCorrectDatabaseRights = 8,
        HasEnoughDiskSpace = 9,
        HasItAssetDataPlatformEnoughCapacity = 10,
        IsDatabaseHostedOnWindows = 11
    }

    /// <summary>The texts of the prerequisite checks dialog.</summary>
    public static class ItAssetDataPlatformPrerequisite
    {
        /// <summary>Shown under a check that did not run because one it needs failed (a placeholder).</summary>
        public const string DependencyFailureDescription = "[lost: prerequisite dependency failure]";
    }
}

namespace LS.Enums
{
    /// <summary>How the scan servers update themselves (AutoUpdateConfig.AutoUpdateType, the service's numbers).</summary>
    public enum AutoUpdateType
    {
        None,
        Normal,
        Disabled,
        FullInstall,
        Off_Managed_In_AS,
        /// <summary>Updates are installed by hand only: the service's Disabled.</summary>
        Manual = Disabled
    }
}
