/*
 * Holds the cloud settings as plain settable properties: keys, account names, access and refresh
 * tokens, a feedback message and a status.
 */
using System;

namespace LS.Models.Cloud
{
    public partial class CloudConfiguration
    {
        public CloudConfiguration()
        {
        }

        public int CloudConfigurationId { get; set; }
        /// <summary>
        /// Nullable, so the push setting can be left unset as well as true or false.
        /// </summary>
        public Boolean? EnablePushToCloud { get; set; }
        public String ClientKey { get; set; }
        public String InstallKey { get; set; }
        public String ClientName { get; set; }
        public String UserName { get; set; }
        public String AccessToken { get; set; }
        public String RefreshToken { get; set; }
        public String ScanningServerName { get; set; }
        public String UserDomain { get; set; }
        public String FeedbackMessage { get; set; }
        public CloudConfigurationStatus Status { get; set; }
    }
}
