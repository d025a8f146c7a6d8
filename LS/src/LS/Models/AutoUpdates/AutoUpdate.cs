using System;
using LS.Enums;

namespace LS.Models
{
    /// <summary>An update available to a scan server (glidr.ls_as_autoupdater with its version from glidr.ls_as_autoupdate).</summary>
    public class AutoUpdate
    {
        public int Id { get; set; }
        public string Description { get; set; }
        public string Version { get; set; }
        public bool IsManualInstallationRequired { get; set; }
        public string ScanServer { get; set; }
        public DateTime Date { get; set; }
        public AutoUpdateStatus Status { get; set; }
        public string DateInUserFormat => Date.ToString(User.Current().DateTimeFormat);
        /// <summary>The status text: a placeholder naming the status.</summary>
        public string StatusText => "[lost: auto-update status " + Status + "]";
    }

    /// <summary>An installation of an update on a scan server (glidr.ls_as_autoupdater_history).</summary>
    public class AutoUpdateHistory : AutoUpdate
    {
    }
}
