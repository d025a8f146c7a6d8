namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Kinds of ticket history changes, stored as the History row's HistoryType. A name that means
    /// what a member of the console's HistoryType means takes its number (named beside it); the
    /// others take the numbers from 51, which the console's enum carries too.
    /// </summary>
    public enum HistoryType
    {
        TicketStatusChange = 1,                 // StatusChanged
        HISTORY_TICKET_STATE_CHANGED = 1,       // StatusChanged
        PriorityChanged = 3,
        TicketTeamChange = 4,                   // TeamChanged
        TeamAssigned = 4,                       // TeamChanged
        AgentAssigned = 5,
        TicketAssign = 5,                       // AgentAssigned
        Assigned = 5,                           // AgentAssigned
        TICKET_ASSIGN_AUTO = 5,                 // AgentAssigned
        TicketMerged = 9,                       // Merged
        Note = 11,                              // AddedPublicNote
        NotePublic = 11,                        // AddedPublicNote
        NotePrivate = 12,                       // AddedInternalNote
        NoteInternal = 12,                      // AddedInternalNote
        NoteAgent = 12,                         // AddedInternalNote
        TicketResponse = 13,                    // TicketCreated
        TICKET_ADD_FROM_EMAIL = 13,             // TicketCreated
        New = 13,                               // TicketCreated
        TicketSubscribe = 32,                   // SubscriberAdded
        Add = 32,                               // SubscriberAdded
        WaitingForAssignment = 35,              // Unassigned
        AddedByRule = 51,
        ApprovalAdded = 52,
        ApprovalModified = 53,
        ApprovalRemoved = 54,
        ApprovalResponseAdded = 55,
        ApprovalResponseModified = 56,
        ApprovalResponseRemoved = 57,
        AutoReply = 58,
        AutoTicketCloseDeleteTicket = 59,
        AutoTicketCloseDeleteTicketMonitorOptionIsON = 60,
        AutomaticClosingSoon = 61,
        TicketComplete = 62,
        Closed = 62,
        Forward = 63,
        IntermediateResponse = 64,
        PublicMessageChanged = 65,
        PublicMessageChangedToNote = 66,
        PublicMessageRemoved = 67,
        TICKET_CLIENT_REPLY = 68,
        Replied = 68,
        ResolutionNoteChanged = 69,
        StatusIncident = 70,
        StatusProblem = 71,
        TicketReopened = 72,
        TICKET_REOPEN = 72,
        TICKET_REOPEN_STATE_CHANGED_BECAUSE_OF_ASSET_CHANGE = 73,
        TICKET_SPECIAL_RULE_FORWARD_CLIENT_AUTO_RESPONSE = 74,
        TicketCloseRespons = 75,
        TicketUnmerged = 76,
        Waiting = 77,
        WaitingForAgent = 78,
        WaitingForUser = 79
    }
}
