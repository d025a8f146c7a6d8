/*
 * Per-entity summary of pending changes: earliest change time and root count.
 */
using PrineMex.Syncer.Triggers;

namespace PrineMex.Syncer.RegularSync.ChangeTracking;

internal class NextChangesRecord
{
    public RootEntity RootEntityId { get; set; }
    public DateTime SyncedAt { get; set; }
    public int Count { get; set; }
}
