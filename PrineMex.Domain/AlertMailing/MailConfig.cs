using System.Runtime.InteropServices;

namespace PrineMex.Domain.AlertMailing
{
    [ComVisible(false)]
    public class MailConfig
    {
        public int ConfigId { get; set; }
        public string ServerName { get; set; }
        public string SmtpServer { get; set; }
        public int? SmtpPort { get; set; }
        public string SmtpFrom { get; set; }
        public string SmtpFromDisplay { get; set; }
        public string SmtpAuthenticate { get; set; }
        public string SmtpUsername { get; set; }
        public string SmtpPassword { get; set; }
        public bool? SendAlertReports { get; set; }
        public bool? SendEventAlerts { get; set; }
        public string SmtpUseSsl { get; set; }
        public bool? MailNow { get; set; }
        public DateTime? LastMailed { get; set; }
        public int? SmtpPasswordKeyHash { get; set; }
        public string SmtpSsl { get; set; }
        public string Error { get; set; }
        public string ErrorText { get; set; }
        public DateTime? LastTried { get; set; }
        public string Protocol { get; set; }
        public Guid? ClientId { get; set; }
        public Guid? TenantId { get; set; }
        public string ClientSecret { get; set; }
        public string GraphEndpoint { get; set; }
    }
}
