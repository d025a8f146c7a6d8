namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Keys of the values collected for a ticket history entry.
    /// </summary>
    public enum HistoryItem
    {
        TicketTypeName,
        TicketStateName,
        Priority,
        TeamName,
        AgentName,
        AgentCc,
        TaskTitle
    }
}
