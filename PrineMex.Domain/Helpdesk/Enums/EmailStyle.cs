namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum EmailStyle
    {
        Plain = 0,
        EmailBox = 1,
        EmailClientOnly = 2,
        EmailAgentOnly = 3,
        Minimal = 4,
        Compact = 5,
        Custom = 6
    }
}
