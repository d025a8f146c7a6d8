/*
 * Adds a filtered unique index on ScanningServer and ScanNow, so each scanning server can have at
 * most one row whose ScanNow is 0. LsDown removes the index again.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace PrineMex.DL.Migrations;

public partial class CrDAssetTypeScanTarget_010 : LsMigration
{
    /// <summary>
    /// The WHERE clause limits uniqueness to rows with ScanNow = 0. For example, two rows for one
    /// server with ScanNow 1 are allowed, but two with 0 are not, and the index cannot be created
    /// while such rows exist.
    /// </summary>
    protected override void LsUp(MigrationBuilder migrationBuilder)
    {
        // Idempotent: index may already exist if schema was created by EnsureCreated with current model (AssetTypeScanningTarget uses RecurringScanSchedule complex type).
        migrationBuilder.Sql(
            @"
            IF NOT EXISTS (SELECT 1 FROM sys.indexes WHERE name = 'IX_tbl_CdAssetTypeScanningTarget_ScanningServer_ScanNow')
            BEGIN
                CREATE UNIQUE INDEX [IX_tbl_CdAssetTypeScanningTarget_ScanningServer_ScanNow]
                    ON [app].[tbl_CdAssetTypeScanningTarget]([ScanningServer], [ScanNow]) WHERE ([ScanNow] = 0);
            END");
    }

    /// <summary>
    /// Drops the index by name in the app schema without the existence check used in LsUp.
    /// </summary>
    protected override void LsDown(MigrationBuilder migrationBuilder)
    {
        migrationBuilder.DropIndex(
            name: "IX_tbl_CdAssetTypeScanningTarget_ScanningServer_ScanNow",
            table: "tbl_CdAssetTypeScanningTarget",
            schema: "app");
    }
}
