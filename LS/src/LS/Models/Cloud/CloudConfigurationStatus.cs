namespace LS.Models.Cloud
{
  /// <summary>
  /// Link and sync state of a cloud configuration. Unlinked is 0 and so is the default value.
  /// </summary>
  public enum CloudConfigurationStatus
  {
    Unlinked,
    Linked,
    Synced,
    Obsolete,
    Syncing,
    Error,
    // The further states of the service's cloud link (PrineMex.Domain.Lec.CloudConfigurationStatus, same numbers).
    SettingUpRelation,
    Active,
    Idle,
    ReadyForPush,
    DoneWithInitialPush,
    DoneWithVersionSync,
    SyncFailed,
    Deleting,
    Disabling,
    Deprecated,
    Misconfigured,
    RefreshTokenRequired,
    CloudConfigurationFailed
  }
}
