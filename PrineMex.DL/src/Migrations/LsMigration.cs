using Microsoft.EntityFrameworkCore.Migrations;

namespace PrineMex.DL.Migrations;

/// <summary>
/// Base of the service's migrations: they write LsUp/LsDown, which EF runs as Up/Down.
/// </summary>
public abstract class LsMigration : Migration
{
    protected abstract void LsUp(MigrationBuilder migrationBuilder);

    protected abstract void LsDown(MigrationBuilder migrationBuilder);

    protected sealed override void Up(MigrationBuilder migrationBuilder) => LsUp(migrationBuilder);

    protected sealed override void Down(MigrationBuilder migrationBuilder) => LsDown(migrationBuilder);
}
