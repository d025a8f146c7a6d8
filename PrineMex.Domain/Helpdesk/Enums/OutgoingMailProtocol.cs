namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum OutgoingMailProtocol
    {
        MsGraph = 0,
        EWS = 1,
        SMTP = 2,
        MicrosoftGraph = 3,
        Graph = 4
    }
}
