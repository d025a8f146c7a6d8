/*
 * Records a user of a pool by full name and short name, linked through PoolId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Citrix
{
    [ComVisible(false)]
    public class CitrixUser
    {
        public int UserId { get; set; }
        
        public int PoolId { get; set; }
        
        public string Name { get; set; }
        
        public string ShortName { get; set; }
    }
}
