using PrineMex.Domain.Helpdesk.Enums;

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

    // The ticket change a notification mail is built for, and who it concerns.
    public HistoryType Type { get; set; }
    public int TicketId { get; set; }
    public int NoteId { get; set; }
    public int TicketTeamId { get; set; }
    public int TicketAgentId { get; set; }
    public int AgentUserId { get; set; }
    public int ClientUserId { get; set; }
    public int UpdaterUserId { get; set; }
    public int UpdaterAgentId { get; set; }
    public int SubscribedAgentUserId { get; set; }
    public bool UpdaterIsAgentInSameTeam { get; set; }
    public bool Agentinitiated { get; set; }
    public bool Unauthorised { get; set; }
    public bool IsPersonal { get; set; }
    public string AliasEmail { get; set; }
    public string EmailFrom { get; set; }
    public EmailStyle Style { get; set; }
    public DateTime DateChanged { get; set; }
    public List<int> AllAgentList { get; set; } = new List<int>();
    public List<int> AllClientsUserId { get; set; } = new List<int>();
    public List<int> AllCcClientsUserId { get; set; } = new List<int>();
    public List<int> AllRelatedAgentsUserId { get; set; } = new List<int>();
    public List<int> AllUpdaterUserId { get; set; } = new List<int>();
    /// <summary>Users already given the mail, who get no second copy.</summary>
    public List<int> SkipUserIdList { get; set; } = new List<int>();
    /// <summary>The mails built for the change, one for each recipient kind and reply type.</summary>
    public List<MailClass> MailClassLists { get; set; } = new List<MailClass>();
}
