/*
 * Holds T-SQL scripts that record migration IDs in the app schema's __MigrationsHistory table.
 * Each insert is guarded by IF NOT EXISTS, so running a script twice adds no duplicate row.
 */
namespace PrineMex.DL.Migrations;

/// <summary>
/// Contains all SQL scripts that add data to the app database
/// </summary>
public static class ApplicationDbContextCodeMigrationsHistoryScripts
{
    /// <summary>
    /// The [MigrationId] token appears in the check, the message and the insert, so all three must
    /// carry the same ID. GO is a batch separator for client tools such as sqlcmd, not a T-SQL
    /// statement.
    /// </summary>
    public const string AddVersionXxx = @"
            IF NOT EXISTS(SELECT 1 FROM [app].[__MigrationsHistory] WHERE MigrationId = '[MigrationId]')
            BEGIN
	            PRINT 'Inserting [MigrationId] in __MigrationsHistory table.'
	            INSERT INTO [app].[__MigrationsHistory] (MigrationId) VALUES ('[MigrationId]')
            END
            GO";

    /// <summary>
    /// Records the CrDAssetTypeScanTarget_010 migration, whose timestamped ID matches that
    /// migration class name.
    /// </summary>
    public const string AddVersion0 = @"
            IF NOT EXISTS(SELECT 1 FROM [app].[__MigrationsHistory] WHERE MigrationId = '20260217010929_CrDAssetTypeScanTarget_010')
            BEGIN
	            PRINT 'Inserting 20260217010929_CrDAssetTypeScanTarget_010 in __MigrationsHistory table.'
	            INSERT INTO [app].[__MigrationsHistory] (MigrationId) VALUES ('20260217010929_CrDAssetTypeScanTarget_010')
            END
            GO

";
}
