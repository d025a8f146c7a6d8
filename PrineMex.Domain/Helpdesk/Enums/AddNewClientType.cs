namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// How a mail from an unknown sender adds a client (htblsettings emailaddformat; the helpdesk's
    /// default is 1): nobody, every sender, or only senders a domain filter matches.
    /// </summary>
    public enum AddNewClientType
    {
        None = 0,
        All = 1,
        DomainFilter = 2
    }
}
