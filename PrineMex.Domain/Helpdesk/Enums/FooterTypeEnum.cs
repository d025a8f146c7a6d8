namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum FooterTypeEnum
    {
        AllUpdaters = 0,
        Personal = 1,
        TimeAndWorkedHours = 2,
        PersonsOnly = 3
    }
}
