namespace PrineMex.BL.Helpdesk;

/// <summary>
/// The ticket values that fill a reply template's tokens.
/// </summary>
public class ReplaceClass
{
    public int TicketId { get; set; }
    public int LanguageId { get; set; }
    public string TicketType { get; set; } = string.Empty;
    public string TicketState { get; set; } = string.Empty;
    public string Subject { get; set; } = string.Empty;
    public string TicketUserId { get; set; } = string.Empty;
    public string UserName { get; set; } = string.Empty;
    public string Useremail { get; set; } = string.Empty;
    public string TicketAgentId { get; set; } = string.Empty;
    public string AgentName { get; set; } = string.Empty;
    public string Agentemail { get; set; } = string.Empty;
    public string TicketUpdaterId { get; set; } = string.Empty;
    public string Updatername { get; set; } = string.Empty;
    public string Updateremail { get; set; } = string.Empty;
}
