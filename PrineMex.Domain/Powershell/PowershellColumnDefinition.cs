/*
 * One named output column of a PowershellDefinition, linked by PowershellDefinitionId. Its type is
 * held as a string.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Powershell
{
    [ComVisible(false)]
    public class PowershellColumnDefinition
    {
        public PowershellColumnDefinition()
        {
        }

        public int PowershellColumnDefinitionId { get; set; }
        public int PowershellDefinitionId { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
    }
}
