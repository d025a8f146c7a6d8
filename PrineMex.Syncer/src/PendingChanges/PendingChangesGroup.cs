/*
 * Holds a group name with a total count and a sync timestamp.
 */
using System;

namespace PrineMex.Syncer.PendingChanges;

class PendingChangesGroup
{
    public string GroupName { get; set; }
    
    public int Total { get; set; }
    
    public DateTime SyncedAt { get; set; }
}
