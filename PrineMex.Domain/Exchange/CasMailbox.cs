namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Client access settings of a mailbox (Get-CASMailbox).
    /// </summary>
    public class CasMailbox
    {
        public string Identity { get; set; }
        public bool? OwaEnabled { get; set; }
        public bool? ActiveSyncEnabled { get; set; }
    }
}
