/*
 * Plain settings object for scanning an IP range. It holds start and end addresses, a description,
 * ping options, SSH and SIP ports, a schedule and an enabled flag. It does not derive from
 * LecPayload, and it stores every value as given without validation.
 */
namespace PrineMex.LECServiceAgent.Domain.LecListener.PayLoad
{
    public class IpScanRangePayload
    {
        public IpScanRangePayload()
        {

        }
        /// <summary>
        /// Addresses are kept as strings, and nothing here parses them or checks that IpStart comes
        /// before Ipend.
        /// </summary>
        private string _IpStart;
        public string IpStart
        {
            get { return this._IpStart; }
            set { this._IpStart = value; }
        }

        /// <summary>
        /// The property is spelled Ipend, not IpEnd, and any code that binds to it by name must use
        /// that spelling.
        /// </summary>
        private string _Ipend;
        public string Ipend
        {
            get { return this._Ipend; }
            set { this._Ipend = value; }
        }

        private string _Description;
        public string Description
        {
            get { return this._Description; }
            set { this._Description = value; }
        }

        /// <summary>
        /// No unit or range is enforced, and an unset value is zero.
        /// </summary>
        private int _PingTimeOut;
        public int PingTimeOut
        {
            get { return this._PingTimeOut; }
            set { this._PingTimeOut = value; }
        }

        private bool _SavePingedIp;
        public bool SavePingedIp
        {
            get { return this._SavePingedIp; }
            set { this._SavePingedIp = value; }
        }

        private bool _IgnoreWindows;
        public bool IgnoreWindows
        {
            get { return this._IgnoreWindows; }
            set { this._IgnoreWindows = value; }
        }

        private bool _ScanNewWindowsOnly;
        public bool ScanNewWindowsOnly
        {
            get { return this._ScanNewWindowsOnly; }
            set { this._ScanNewWindowsOnly = value; }
        }

        private bool _DontPing;
        public bool DontPing
        {
            get { return this._DontPing; }
            set { this._DontPing = value; }
        }

        /// <summary>
        /// Both ports default to zero when they are not supplied, and neither is checked against
        /// the 0 to 65535 range.
        /// </summary>
        private int _SshPort;
        public int SshPort
        {
            get { return this._SshPort; }
            set { this._SshPort = value; }
        }

        private int _SipPort;
        public int SipPort
        {
            get { return this._SipPort; }
            set { this._SipPort = value; }
        }

        /// <summary>
        /// The schedule fields are free-form strings. Nothing here parses ScheduleRecurringTimespan
        /// into a TimeSpan or limits ScheduleType to known values.
        /// </summary>
        private string _ScheduleType;
        public string ScheduleType
        {
            get { return this._ScheduleType; }
            set { this._ScheduleType = value; }
        }

        private string _ScheduleRecurringTimespan;
        public string ScheduleRecurringTimespan
        {
            get { return this._ScheduleRecurringTimespan; }
            set { this._ScheduleRecurringTimespan = value; }
        }

        private bool _IsEnabled;
        public bool IsEnabled
        {
            get { return this._IsEnabled; }
            set { this._IsEnabled = value; }
        }
    }
}
