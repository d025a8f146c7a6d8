namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// A table joined into a batched delete: Table.PrimaryKey = (deleted table).ForeignKey.
    /// </summary>
    public class JoinTable
    {
        public string Table { get; }
        public string PrimaryKey { get; }
        public string ForeignKey { get; }

        public JoinTable(string table, string primaryKey, string foreignKey)
        {
            Table = table;
            PrimaryKey = primaryKey;
            ForeignKey = foreignKey;
        }

        /// <summary>
        /// Quotes a SQL Server identifier, e.g. tblAssets gives [tblAssets].
        /// </summary>
        public static string Quote(string name)
        {
            return "[" + name.Replace("]", "]]") + "]";
        }
    }
}
