using System.Runtime.InteropServices;

namespace PrineMex.Domain.WebUsers
{
    [ComVisible(false)]
    public class WebTab
    {
        public int TabId { get; set; }
        public string TabName { get; set; }
        public int PageId { get; set; }
        public int TemplateId { get; set; }
        public int Sortorder { get; set; }
        public bool GlobalTabs { get; set; }
        public bool? Helpdesk { get; set; }
    }
}
