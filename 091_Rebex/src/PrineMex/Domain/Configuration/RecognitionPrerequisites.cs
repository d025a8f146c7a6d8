using System.Runtime.InteropServices;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class RecognitionPrerequisites
    {
        public int Id { get; set; }
        public string ServerName { get; set; }
        public bool IsServiceUp { get; set; }
        public bool HasInternetAccess { get; set; }
        public bool HasValidRalvorixLicense { get; set; }
        public DateTime CheckStarted { get; set; }
    }
}
