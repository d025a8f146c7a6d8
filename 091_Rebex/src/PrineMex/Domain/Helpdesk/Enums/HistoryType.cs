namespace PrineMex.Domain.Helpdesk.Enums
{
    /// <summary>
    /// Kinds of ticket history changes; special rules use Add and AddedByRule for subscribers.
    /// </summary>
    public enum HistoryType
    {
        Add,
        AddedByRule
    }
}
