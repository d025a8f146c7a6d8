/*
 * Holds a row's Guid identifier with its last-update time as one immutable value.
 */
namespace PrineMex.Syncer.RegularSync.ChangeTracking;

internal readonly record struct ChangeTrackingRowVersion(Guid Id, DateTime LastUpdated);
