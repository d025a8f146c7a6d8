namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// How a mail from an unknown sender adds a client; the callers only pass the setting on.
    /// </summary>
    public enum AddNewClientType
    {
    }
}
