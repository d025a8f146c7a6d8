namespace PrineMex.Domain.AlertMailing
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum AlertProtocol
    {
        Smtp = 0,
        Ews = 1,
        MsGraph = 2
    }
}
