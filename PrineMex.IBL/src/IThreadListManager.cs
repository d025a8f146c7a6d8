/*
 * Exposes two ScanThread lists and two plain objects. The interface enforces no locking itself, so
 * any synchronization rests with implementers and callers.
 */
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.IBL
{
    public interface IThreadListManager
    {
        List<ScanThread> MyThreadList { get; }
        List<ScanThread> IpThreadList { get; }
        object LockMyThreadList { get; }
        object LockIpThreadList { get; }
    }
}
