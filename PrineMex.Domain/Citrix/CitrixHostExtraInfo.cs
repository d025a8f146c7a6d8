/*
 * Holds one key/value pair of extra host information, tied to a host by HostId and classified by
 * InfoTypeId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixHostExtraInfo
    {
        public int InfoId { get; set; }
        
        public int HostId { get; set; }
        
        public int InfoTypeId { get; set; }
        
        public string Key { get; set; }
        
        public string Value { get; set; }

    }
}
