using System.Runtime.InteropServices;

namespace PrineMex.Domain.WebUsers
{
    [ComVisible(false)]
    public class WebUser
    {
        public int PageId { get; set; }
        public string UserName { get; set; }
    }
}
