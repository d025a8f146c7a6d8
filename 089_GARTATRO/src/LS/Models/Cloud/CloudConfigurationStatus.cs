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
    Error
  }
}
