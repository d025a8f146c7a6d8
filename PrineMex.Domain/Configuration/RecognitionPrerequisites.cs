using System.Runtime.InteropServices;
using PrineMex.Domain.Enums;

namespace PrineMex.Domain.Configuration
{
    [ComVisible(false)]
    public class RecognitionPrerequisites : IPrerequisitesCheck
    {
        public int Id { get; set; }
        public string ServerName { get; set; }
        public bool IsServiceUp { get; set; }
        public PrerequisiteResultStatus HasInternetAccess { get; set; }
        public bool HasValidRalvorixLicense { get; set; }
        public DateTime CheckStarted { get; set; }

        /// <summary>
        /// Finished once the internet check has a result.
        /// </summary>
        public bool IsFinished() => HasInternetAccess != PrerequisiteResultStatus.Unknown;
    }
}
