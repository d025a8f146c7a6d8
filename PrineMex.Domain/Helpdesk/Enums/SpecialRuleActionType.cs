namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum SpecialRuleActionType
    {
        AssignUser = 0,
        TicketType = 1,
        TicketState = 2,
        Priority = 3,
        Team = 4,
        Agent = 5,
        Personal = 6,
        Task = 7,
        Subscriber = 8,
        FixAgent = 9
    }
}
