namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Names as the callers use them; names differing only in case share a value.
    /// </summary>
    public enum UserType
    {
        AgentExternal = 0,
        AgentStaff = 1,
        AgentStaff2 = 2,
        BCC = 3,
        Client = 4,
        Agent = 5
    }
}
