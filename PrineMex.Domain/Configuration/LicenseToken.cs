using System.Runtime.InteropServices;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class LicenseToken
    {
        public int Id { get; set; }
        public Enums.ConfigurationEnvironment Environment { get; set; }
        public Enums.TokenType TokenType { get; set; }
        public string Token { get; set; }
        public DateTime LastChanged { get; set; }
        public string ErrorMessage { get; set; }
    }
}
