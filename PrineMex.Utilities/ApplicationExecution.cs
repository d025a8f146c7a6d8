namespace PrineMex.Utilities
{
    /// <summary>
    /// The part of the program a database connection is opened for; it names the connection's application.
    /// </summary>
    public enum ApplicationExecution
    {
        LecModule
    }
}
