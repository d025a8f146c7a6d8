namespace PrineMex.Domain.Lec
{
    /// <summary>
    /// A table's columns, foreign keys and key columns as read from the database catalog.
    /// </summary>
    public class TableSchema
    {
        public string Name { get; }
        public string Schema { get; }
        public List<ColumnSchema> Columns { get; } = new List<ColumnSchema>();
        public List<ForeignKeySchema> ForeignKeys { get; } = new List<ForeignKeySchema>();
        public List<string> PrimaryKey { get; } = new List<string>();

        public TableSchema(string name, string schema)
        {
            Name = name;
            Schema = schema;
        }

        public override string ToString()
        {
            return string.IsNullOrEmpty(Schema) ? Name : $"[{Schema}].[{Name}]";
        }
    }

    public class ColumnSchema
    {
        public string ColumnName { get; set; }
        /// <summary>
        /// The grouped type name (integer, numeric, date, varchar, ...).
        /// </summary>
        public string ColumnType { get; set; }
        public string DefaultValue { get; set; }
        public bool IsNullable { get; set; }
        public bool IsIdentity { get; set; }
        public bool IsCaseSensitive { get; set; }
    }

    public class ForeignKeySchema
    {
        public string Name { get; set; }
        public string ForeignTableName { get; set; }
        public bool CascadeOnDelete { get; set; }
        public List<ForeignKeyColumnSchema> Columns { get; } = new List<ForeignKeyColumnSchema>();
    }

    public class ForeignKeyColumnSchema
    {
        public string ColumnName { get; set; }
        public string ForeignColumnName { get; set; }
        public bool IsNullable { get; set; }
    }
}
