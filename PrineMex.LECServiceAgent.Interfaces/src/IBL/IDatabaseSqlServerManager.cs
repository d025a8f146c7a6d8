// Description:
// Covers the methods that contain Sql Server logic for Lec.

namespace PrineMex.LECServiceAgent.Interfaces.IBL;

using System.Data;

/// <summary>
/// Contract for SQL Server work: backups, change-tracking triggers, clearing tracking data and
/// deleting cloud ids.
/// </summary>
public interface IDatabaseSqlServerManager
{
    /// <summary>
    /// Journal tracking stays off unless the caller asks for it.
    /// </summary>
    string MakeBackup(string connectionString, bool enableJournalTracking = false);

    /// <summary>
    /// The backup file name and path are optional and may be null.
    /// </summary>
    void CleanBackup(string connectionString, string backupDbName, string? backupFileName = null, string? backupPath = null);

    /// <summary>
    /// Dropping triggers, clearing tracking and deleting cloud ids use a connection from the
    /// caller, while creating triggers takes a connection string.
    /// </summary>
    void DropChangeTrackingTriggers(IDbConnection connection);

    void CreateChangeTrackingTriggers(string connectionString);

    bool AreTriggersCreated();

    void ClearChangeTracking(IDbConnection connection);

    void ExecuteNonQuery(string sql, int? commandTimeOut = null);

    void DeleteCloudIds(IDbConnection connection);
}
