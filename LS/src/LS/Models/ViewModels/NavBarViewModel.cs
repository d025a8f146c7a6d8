using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using LS.Models.Exchange;
using LS.Models.Office365;

namespace LS.Models.ViewModels
{
    /// <summary>What the navigation bar (MainMaster/NavBar.aspx) lists; filled by LS.WS.NavBar.Load.</summary>
    public class NavBarViewModel
    {
        public DataTable DsTabs;
        public DataTable Dsdomains;
        public DataTable Dsdevices;
        public DataTable Dsassetgroups;
        public DataTable DsassetgroupsDynamic;
        public DataTable Dsiplocation;
        public DataTable DsStates;
        public DataTable Dsreports;
        public DataTable Dschanges;
        public DataTable ScanServers;
        /// <summary>Counts of the scanning menu's reports: seen in 7 days, in 24 hours, never scanned, DNS errors, access denied, offline, other errors, no location.</summary>
        public int[] Reportamounts;
        /// <summary>The user's last viewed tickets: ticket id to { icon, subject }.</summary>
        public OrderedDictionary LastTickets;
        public bool IsKbEnabled;
        public List<Office365Organization> Office365Organizations;
        public List<ExchangeServer> ExchangeServers;
    }
}
