namespace PrineMex.LECServiceAgent.Interfaces.IDL;

/// <summary>
/// Describes one foreign-key link from a column to another table, used when building change
/// tracking triggers.
/// </summary>
public class Dependency
{
    private readonly string _columnName;
    private readonly string _foreignKeyTable;
    private readonly string _foreignKeyColumn;

    /// <param name="columnName">The Column Name (e.g AdUserId)</param>
    /// <param name="foreignKeyTable">The Foreign key table (e.g ADUser) </param>
    /// <param name="foreignKeyColumn">The Foreign key column (e.g Id) -> If not provided then defaults it to the ColumnName</param>
    public Dependency(string columnName, string foreignKeyTable, string? foreignKeyColumn = null)
    {
        _columnName = columnName;
        // A null, empty or whitespace-only foreignKeyColumn falls back to columnName, so
        // ForeignKeyColumnName is never blank when columnName is not.
        _foreignKeyColumn = string.IsNullOrWhiteSpace(foreignKeyColumn) ? columnName : foreignKeyColumn;
        _foreignKeyTable = foreignKeyTable;
    }

    public string ColumnName => _columnName;

    public string ForeignKeyTable => _foreignKeyTable;

    public string ForeignKeyColumnName => _foreignKeyColumn;
}
