using System.Runtime.InteropServices;

namespace PrineMex.Domain.WebUsers
{
    [ComVisible(false)]
    public class WebTabControl
    {
        public int Id { get; set; }
        public int TabId { get; set; }
        public int ControlId { get; set; }
        public int RowId { get; set; }
        public int ColumnId { get; set; }
        public string State { get; set; }
        public bool? isIframeReach { get; set; }
        public string StateAsXElement { get; set; }
    }
}
