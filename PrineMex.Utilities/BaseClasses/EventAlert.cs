/*
 * Data for one triggered event alert: the alert name, asset, mail recipients and the event-log
 * details (type, code, log file, source, message, time generated and user).
 */
using System;

namespace PrineMex.Utilities.BaseClasses
{
    public class EventAlert
    {
        public string Alertname;
        public string AssetUnique;
        public string Eventtype;
        public string MailRecipients;
        public string Eventcode;
        public string Logfile;
        public string Message;
        public string Sourcename;
        public DateTime Timegenerated;
        public string User;
    }
}
