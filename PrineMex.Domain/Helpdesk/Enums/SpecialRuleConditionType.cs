namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum SpecialRuleConditionType
    {
        Subject = 0,
        Body = 1,
        TicketType = 2,
        Priority = 3,
        Sender = 4,
        Recipients = 5
    }
}
