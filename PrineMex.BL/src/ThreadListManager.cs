/*
 * Holds two scan-thread lists, each paired with its own lock object. The class never takes these
 * locks itself, so callers must lock the matching object around every access to a list.
 */
using PrineMex.IBL;
using PrineMex.Utilities.BaseClasses;
using System.Collections.Generic;

namespace PrineMex.BL;

public class ThreadListManager : IThreadListManager
{
    private readonly List<ScanThread> myThreadList = new();
    private readonly List<ScanThread> ipThreadList = new();
    private readonly object lockMyThreadList = new();
    private readonly object lockIpThreadList = new();

    public List<ScanThread> MyThreadList => this.myThreadList;
    public List<ScanThread> IpThreadList => this.ipThreadList;
    public object LockMyThreadList => this.lockMyThreadList;
    public object LockIpThreadList => this.lockIpThreadList;
}
