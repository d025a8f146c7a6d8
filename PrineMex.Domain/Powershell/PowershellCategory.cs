/*
 * A category with a name and an icon, identified by CategoryId.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Powershell
{
    [ComVisible(false)]
    public class PowershellCategory
    {
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
    }
}
