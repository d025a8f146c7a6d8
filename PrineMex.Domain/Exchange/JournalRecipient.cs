namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// The journal recipient configured on an Exchange mailbox database.
    /// </summary>
    public class JournalRecipient
    {
        public string Database { get; set; }
        public string Recipient { get; set; }
    }
}
