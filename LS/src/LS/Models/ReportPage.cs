/*
 * Holds a report page's id and name, and a report's homepage query with its title.
 */
using System.Web;

namespace LS.Models
{
    public class ReportPage
    {
        public int PageId { get; set; }
        public string PageName { get; set; }
    }
    public class ReportPageReport
    {
        public string HomepageQuery { get; set; }
        public string ReportTitle { get; set; }
    }
}
