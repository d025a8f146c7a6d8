namespace PrineMex.Utilities.Data
{
    /// <summary>
    /// Numbers naming the code that opens a database connection, handed to IDatabase.NewDbConnection in the place of
    /// the caller's line number (AlertMailingManager's report mailing); counted from 1.
    /// </summary>
    public enum DB_CONN_CONTEXT
    {
        ReportMailing = 1
    }
}
