namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum AutoAssignTypeEnum
    {
        None = 0,
        Quickest = 1,
        Rotating = 2,
        MostRecentWork = 3
    }
}
