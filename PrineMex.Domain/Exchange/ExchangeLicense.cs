using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeLicense
    {
        public int Id { get; set; }
        public int ServerId { get; set; }
        public string ProductName { get; set; }
        public string UnitLabel { get; set; }
        public string LicenseName { get; set; }
        public List<ExchangeUser> Users { get; set; } = new List<ExchangeUser>();
    }
}
