/*
 * Lets only one backup per database and backup type run at a time. The key joins database.a(), a
 * separator string and the type. TryBeginBackup checks and adds the key under one lock, so two
 * concurrent callers cannot both succeed; EndBackup releases the key, and removing an absent key
 * has no effect.
 */
using System.Collections.Generic;

internal class RunningBackupRegistry
{
    private object syncRoot = new object();

    private Dictionary<string, string> runningKeys = new Dictionary<string, string>();

    private static string BuildKey(DatabaseInfo database, TorbeRo.Backup.Engine.Utils.BackupType type)
    {
        return database.a() + global::App.Strings.StringTable.GetString437() + type;
    }

    public bool TryBeginBackup(DatabaseInfo database, TorbeRo.Backup.Engine.Utils.BackupType type)
    {
        string key = BuildKey(database, type);
        lock (syncRoot)
        {
            if (runningKeys.ContainsKey(key))
            {
                return false;
            }
            runningKeys.Add(key, null);
            return true;
        }
    }

    public void EndBackup(DatabaseInfo database, TorbeRo.Backup.Engine.Utils.BackupType type)
    {
        string key = BuildKey(database, type);
        lock (syncRoot)
        {
            runningKeys.Remove(key);
        }
    }
}
