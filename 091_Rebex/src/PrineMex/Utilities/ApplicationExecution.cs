namespace PrineMex.Utilities
{
    /// <summary>
    /// The part of the program a database connection is opened for; it names the connection's application (lost:
    /// written from its caller, the cloud link's command manager).
    /// </summary>
    public enum ApplicationExecution
    {
        LecModule
    }
}
