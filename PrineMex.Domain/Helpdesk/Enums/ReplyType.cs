namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// The reply template a notification mail uses (htblEmailTemplates); numbered as the console's
    /// ReplyType numbers the same template under its own names (named beside each).
    /// </summary>
    public enum ReplyType
    {
        None = 0,                                 // Undefined
        TicketResponseToClient = 1,               // Creation (sent to user)
        TicketAssignToClient = 2,                 // AgentAssignedU
        TicketAssign = 3,                         // AgentAssignedA
        TicketResponse = 7,                       // CreationSendToTeam
        TicketTeamChange = 8,                     // TeamChanged
        TicketStatusChangeToClient = 9,           // StateChangedU
        TicketStatusChange = 10,                  // StateChangedA
        TicketUpdateToClientCreatorByAgent = 11,  // AgentUpdateU
        TicketUpdateAgent = 12,                   // AgentUpdateA
        TicketUpdateToClientCreator = 13,         // UserUpdateU
        TicketUpdateClient = 14                   // UserUpdateA
    }
}
