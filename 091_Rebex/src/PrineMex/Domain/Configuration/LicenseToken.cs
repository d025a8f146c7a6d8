using System.Runtime.InteropServices;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class LicenseToken
    {
        public int Id { get; set; }
        public string Environment { get; set; }
        public string TokenType { get; set; }
        public string Token { get; set; }
        public DateTime LastChanged { get; set; }
        public string ErrorMessage { get; set; }
    }
}
