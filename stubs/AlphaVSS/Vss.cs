// Stand-in for AlphaVSS, the wrapper of Windows' Volume Shadow Copy Service, a service of the
// machine that these machines lack: a plain stand-in whose "shadow copy" of a volume is the volume
// itself (files are read as they are, not frozen). Only the members CloudTransfer calls.
using System;
using System.Collections.Generic;

namespace Alphaleonis.Win32.Vss
{
    public enum VssBackupType
    {
        Unknown,
        Full,
        Incremental,
        Differential,
        Log,
        Copy,
        Other
    }

    public sealed class VssSnapshotProperties
    {
        internal VssSnapshotProperties(string deviceObject)
        {
            SnapshotDeviceObject = deviceObject;
        }

        // Where the snapshot's files are read: here, the volume itself.
        public string SnapshotDeviceObject { get; }
    }

    public interface IVssBackupComponents : IDisposable
    {
        Guid StartSnapshotSet();
        Guid AddToSnapshotSet(string volumeName);
        void DoSnapshotSet();
        VssSnapshotProperties GetSnapshotProperties(Guid snapshotId);
        void DeleteSnapshotSet(Guid snapshotSetId, bool forceDelete);
    }

    public interface IVssImplementation
    {
        IVssBackupComponents CreateVssBackupComponents();
    }

    public static class VssUtils
    {
        public static IVssImplementation LoadImplementation()
        {
            return new Implementation();
        }

        private sealed class Implementation : IVssImplementation
        {
            public IVssBackupComponents CreateVssBackupComponents()
            {
                return new BackupComponents();
            }
        }

        private sealed class BackupComponents : IVssBackupComponents
        {
            private readonly Dictionary<Guid, string> _snapshots = new Dictionary<Guid, string>();
            private Guid _set = Guid.Empty;
            private bool _done;

            public Guid StartSnapshotSet()
            {
                _set = Guid.NewGuid();
                _snapshots.Clear();
                _done = false;
                return _set;
            }

            public Guid AddToSnapshotSet(string volumeName)
            {
                if (_set == Guid.Empty)
                {
                    throw new InvalidOperationException("No snapshot set was started");
                }
                Guid id = Guid.NewGuid();
                _snapshots[id] = volumeName;
                return id;
            }

            public void DoSnapshotSet()
            {
                _done = true;
            }

            public VssSnapshotProperties GetSnapshotProperties(Guid snapshotId)
            {
                string volume;
                if (!_done || !_snapshots.TryGetValue(snapshotId, out volume))
                {
                    throw new ArgumentException("No such snapshot", nameof(snapshotId));
                }
                return new VssSnapshotProperties(volume);
            }

            public void DeleteSnapshotSet(Guid snapshotSetId, bool forceDelete)
            {
                if (snapshotSetId == _set)
                {
                    _snapshots.Clear();
                    _set = Guid.Empty;
                    _done = false;
                }
            }

            public void Dispose()
            {
                _snapshots.Clear();
            }
        }
    }
}
