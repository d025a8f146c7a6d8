using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Lec
{
    [ComVisible(false)]
    public enum CloudConfigurationStatus
    {
        /// <summary>
        /// Unlinked (zero) is the default. Error is its own state, separate from Obsolete.
        /// </summary>
        Unlinked = 0,
        Linked = 1,
        Synced = 2,
        Obsolete = 3,
        Syncing = 4,
        Error = 5,
        // The states below are named by the link, push and sync jobs; no caller tells their stored
        // numbers, so they follow on after Error.
        SettingUpRelation = 6,
        Active = 7,
        Idle = 8,
        ReadyForPush = 9,
        DoneWithInitialPush = 10,
        DoneWithVersionSync = 11,
        SyncFailed = 12,
        Deleting = 13,
        Disabling = 14,
        Deprecated = 15,
        Misconfigured = 16,
        RefreshTokenRequired = 17,
        CloudConfigurationFailed = 18
    }
}
