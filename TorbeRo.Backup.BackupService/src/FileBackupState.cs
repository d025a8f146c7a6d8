/*
 * Holds one file's backup progress: a base size, a size added through AddTrackedSize, and per-path
 * throughput entries recorded by RecordProgress. GetSize prefers the tracked size once it is
 * positive, and otherwise falls back to the entries plus the base size.
 */
using System.Collections.Generic;
using System.Linq;

public class FileBackupState {
	public BackupFile backupFile;
	public int generation;
	public bool isMarked;
	public long baseSize;
	private long trackedSize;

	private Dictionary<string, ThroughputEntry> entries = new Dictionary<string, ThroughputEntry> ();

	public FileBackupState (BackupFile p_VMDisk, long p_VMDiskTotalSize)
	{
		this.backupFile = p_VMDisk;
		this.baseSize = p_VMDiskTotalSize;
	}

	public Dictionary<string, ThroughputEntry> GetEntries ()
	{
		return this.entries;
	}

	public long RecordProgress (string p_DiskTCPath, long p_TransferredBytes, long p_DiskBytesPerSec, bool p_NeedCompression)
	{
		lock (((System.Collections.ICollection)this.entries).SyncRoot) {
			if (this.GetEntries ().ContainsKey (p_DiskTCPath)) {
				// Returns only forward progress: a repeated or lower count returns 0 and leaves
				// the stored value as it is.
				long bytesDiff = checked (p_TransferredBytes - this.GetEntries () [p_DiskTCPath].processedBytes);
				if (bytesDiff <= 0L) {
					return 0L;
				}
				this.GetEntries () [p_DiskTCPath].processedBytes = p_TransferredBytes;
				return bytesDiff;
			} else {
				this.GetEntries ().Add (p_DiskTCPath, new ThroughputEntry {
					processedBytes = p_TransferredBytes,
					estimatedOverhead = (p_NeedCompression ? checked (p_TransferredBytes * 33L / p_DiskBytesPerSec + 542L) : 0L)
				});
				// The first report for a path only sets the baseline, so it adds no delta.
				return 0L;
			}
		}
	}

	public long GetSize ()
	{
		if (this.trackedSize <= 0L) {
			lock (((System.Collections.ICollection)this.entries).SyncRoot) {
				return checked (this.entries.Sum ((KeyValuePair<string, ThroughputEntry> d) => d.Value.TotalBytes ()) + this.baseSize);
			}
		}
		return this.trackedSize;
	}
	public void AddTrackedSize (long p_Size){
		trackedSize = checked (trackedSize + p_Size);
	}
}
