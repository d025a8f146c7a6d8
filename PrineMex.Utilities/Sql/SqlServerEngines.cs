namespace PrineMex.Utilities.Sql
{
    /// <summary>
    /// The database engine the service stores its data in.
    /// </summary>
    public enum SqlServerEngines
    {
        SqlServer
    }
}
