using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    /// <summary>
    /// Join row linking an Exchange user to a licence; it has its own Id, so one pair may occur twice.
    /// </summary>
    [ComVisible(false)]
    public class AssignedLicense
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public ExchangeUser User { get; set; }
        public int ExchangeLicenseId { get; set; }
        public ExchangeLicense License { get; set; }
    }
}
