namespace PrineMex.BL.Helpdesk;

/// <summary>
/// The ticket a helpdesk mail is about, as far as choosing its template goes: type, state,
/// priority and the client's language (0 or less means "any").
/// </summary>
public class EmailInfo
{
    public int TicketTypeId { get; set; }

    public int TicketStateId { get; set; }

    public int TicketPriority { get; set; }

    public int ClientLanguageId { get; set; }
}
