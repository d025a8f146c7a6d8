namespace LS.Models
{
    /// <summary>A scan-server notification of the top bar's menu (LS.ScanServerNotifications), under a heading of
    /// LS.Enums.Notification.Category, as MainMaster/MenuNotifications.aspx and main.master.js show it.</summary>
    public partial class Notification
    {
        public Notification()
        {
        }

        public Enums.Notification.Category Category { get; set; }
        public Enums.Notification.Criticality Criticality { get; set; }
        public string Icon { get; set; }
        public string Title { get; set; }
        public string FullDescription { get; set; }
        public string KbUrl { get; set; }
        public string MenuUrl { get; set; }
        /// <summary>The KB link takes the licence data as tracking (main.master.js).</summary>
        public bool Tracking { get; set; }
    }
}
