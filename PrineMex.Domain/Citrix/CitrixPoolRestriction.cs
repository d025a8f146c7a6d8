/*
 * Stores one pool restriction as a key/value string pair, linked to its pool by PoolId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixPoolRestriction
    {
        public int RestrictionId { get; set; }
        
        public int PoolId { get; set; }
        
        public string Key { get; set; }
        
        public string Value { get; set; }
    }
}
