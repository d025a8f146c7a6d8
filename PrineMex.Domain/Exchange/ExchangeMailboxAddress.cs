using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeMailboxAddress
    {
        public int Id { get; set; }
        public int MailboxId { get; set; }
        public string Address { get; set; }
    }
}
