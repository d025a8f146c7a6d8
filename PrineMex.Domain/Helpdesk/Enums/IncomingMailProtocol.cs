namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum IncomingMailProtocol
    {
        IMAP = 0,
        POP = 1,
        EWS = 2,
        MSGraph = 3,
        GraphApi = 4,
        Graph = 5
    }
}
