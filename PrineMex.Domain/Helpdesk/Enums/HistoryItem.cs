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
        TaskTitle,
        // The columns of a History row (InsertHistory names each column after its key) and the
        // changes a special rule records.
        IntermediateResponse,
        HistoryDate,
        TicketState,
        TicketType,
        Team,
        Agent,
        User,
        HistoryType,
        Ticket,
        ChangedBy,
        ProcessedBy,
        Note,
        Status,
        TicketId,
        AgentId,
        TICKET_STATE_REQUEST,
        SPECIALRULE,
        Solved,
        Closed,
        OpenedForUser,
        OpenedForAgent,
        TeamAssigned,
        UserReplied,
        WaitingForAgentRmAgentId,
        UpdateColor,
        ClientAddress
    }
}
