/*
 * Stores one key/value pair from a pool's other configuration, with IsCustomField marking entries
 * flagged as custom fields.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixPoolOtherConfiguration
    {
        public int ConfigId { get; set; }
        
        public int PoolId { get; set; }
        
        public string Key { get; set; }
        
        public string Value { get; set; }
        
        public bool IsCustomField { get; set; }
    }
}
