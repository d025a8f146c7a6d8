namespace LS.Enums
{
    /// <summary>Value of htblnotes.notetype as the ticket grid counts it: 1 public notes, 2 internal (agent) notes.</summary>
    public enum TicketNoteType
    {
        User = 1,
        Tech = 2
    }
}
