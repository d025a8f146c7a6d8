/*
 * Tracks per-file backup progress keyed by file path, and groups files into generations so that
 * totals can be split into active and inactive parts. RegisterFile creates a FileBackupState the
 * first time it sees a path and stamps it with the current generation. AddFileSize and MarkFile
 * then update only paths that are already registered. NextGeneration raises the counter, so any
 * file not registered again afterwards stops counting as active unless it is marked.
 */
using System.Collections.Generic;
using System.Collections;
using System.Linq;

public class BackupProgressTracker
{


    /// <summary>
    /// Keyed by BackupFile.GetPath(). This dictionary's ICollection.SyncRoot is the lock shared by
    /// the methods below.
    /// </summary>
    private Dictionary<string, FileBackupState> fileStates = new Dictionary<string, FileBackupState>();

    public int GetMarkedCount()
    {
        lock(((ICollection)this.fileStates).SyncRoot)
        {
            
            // Counts marked entries by adding 1 for each marked state and 0 for the rest, so an
            // empty tracker gives 0.
            return this.fileStates.Sum((KeyValuePair<string, FileBackupState> e) => {
                                if (!e.Value.isMarked)
                                {
                                    return 0;

                                }
                                return 1;
                            });
        }
    }


    private int currentGeneration;

    public int GetCurrentGeneration()
    {
        return this.currentGeneration;
    }

	public int GetFileCount(){
		return this.fileStates.Count;
	}

	public long GetTotalSize()
    {
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            // Each state's GetSize gives its tracked size when that is positive, and otherwise its
            // entry totals plus its base size.
            return this.fileStates.Sum((KeyValuePair<string, FileBackupState> d) => d.Value.GetSize());
        }
    }

    public long GetActiveFileCount()
    {
        long l;
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            // A file is active when it was registered in the current generation or is marked. For
            // example, with current generation 3, a file stamped 2 counts only if it is marked.
            l = this.fileStates.Count((KeyValuePair<string, FileBackupState> e) => {
                if (this.GetCurrentGeneration() == e.Value.generation)
                {
                    return true;
                }
                return e.Value.isMarked;
            });
        }
        return l;
    }

    public long GetActiveSize()
    {
        long l;
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            l = (from e in this.fileStates
                 where this.GetCurrentGeneration() == e.Value.generation || e.Value.isMarked
                 select e).Sum((KeyValuePair<string, FileBackupState> e) => e.Value.GetSize());
        }
        return l;
    }

    public long GetMarkedSize()
    {
        long l;
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            l = this.fileStates.Where((KeyValuePair<string, FileBackupState> e) => e.Value.isMarked).Sum((KeyValuePair<string, FileBackupState> e) => e.Value.GetSize());
        }
        return l;
    }

    /// <summary>
    /// Only raises the counter: a lower or equal value is ignored, so the generation never goes
    /// back.
    /// </summary>
    public void AdvanceGenerationTo(int p_Value)
    {
        if (currentGeneration < p_Value)
            currentGeneration=p_Value;
    }

    /// <summary>
    /// Returns the same dictionary the locks guard, not a copy.
    /// </summary>
    public Dictionary<string, FileBackupState> GetFileStates()
    {
        return this.fileStates;
    }

    public void RegisterFile(BackupFile p_VMDisk, long p_DiskSize)
    {
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            if (!this.fileStates.ContainsKey(p_VMDisk.GetPath()))
            {
                this.fileStates.Add(p_VMDisk.GetPath(), new FileBackupState(p_VMDisk, p_DiskSize));
            }
            // Runs for new and existing paths alike, so registering a file again moves it into the
            // current generation without resetting its sizes or its mark.
            this.fileStates[p_VMDisk.GetPath()].generation = this.GetCurrentGeneration();
        }
    }

    public void AddFileSize(BackupFile p_VMDisk, long p_ReaderBytesCount)
    {
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            if (!this.fileStates.ContainsKey(p_VMDisk.GetPath()))
            {
                // Sizes reported for unregistered paths are dropped silently.
                return;
            }
            this.fileStates[p_VMDisk.GetPath()].AddTrackedSize(p_ReaderBytesCount);
        }
    }

    public void MarkFile(BackupFile p_VMDisk)
    {
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            if (!this.fileStates.ContainsKey(p_VMDisk.GetPath()))
            {
                return;
            }
            this.fileStates[p_VMDisk.GetPath()].isMarked = true;
        }
    }

    public void NextGeneration()
    {
        lock (((ICollection)this.fileStates).SyncRoot)
        {
            var generation = this.GetCurrentGeneration();
            // checked makes a step past int.MaxValue throw OverflowException instead of wrapping.
            this.AdvanceGenerationTo(checked(generation + 1));
        }
    }
}
