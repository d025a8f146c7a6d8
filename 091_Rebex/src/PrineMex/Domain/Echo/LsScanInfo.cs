namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// What came with an agent's (or a pushed) scan beside its XML; handed to the push scanning and the
    /// Echo manager. No caller reads a member of it.
    /// </summary>
    public class LsScanInfo
    {
    }
}
