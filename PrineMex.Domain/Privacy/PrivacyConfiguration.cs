/*
 * Stores privacy settings: whether metrics may be sent, a web server number and server name, and
 * the last error and last send time.
 */
namespace PrineMex.Domain.Privacy
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class PrivacyConfiguration : IEntity
    {
        public int Id { get; set; }

        public bool AllowMetrics { get; set; }

        public int WebServer { get; set; }

        public string ServerName { get; set; }

        public string LastError { get; set; }

        public DateTime? LastSentDate { get; set; }
    }
}
