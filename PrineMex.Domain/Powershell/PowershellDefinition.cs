/*
 * A PowerShell definition tied to one asset type and one category. It holds its script text in
 * Content, plus Enabled and SystemDefault flags and the list of columns its output is stored
 * under.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Powershell
{
    [ComVisible(false)]
    public class PowershellDefinition
    {
        public PowershellDefinition()
        {
            // Starts with an empty column list, so callers can add columns without a null check.
            PowershellColumnDefinitions = new List<PowershellColumnDefinition>();
        }

        public int PowershellDefinitionId { get; set; }
        public int AssetTypeId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public bool Enabled { get; set; }
        public bool SystemDefault { get; set; }
        public AssetType AssetType { get; set; }
        public List<PowershellColumnDefinition> PowershellColumnDefinitions { get; set; }
    }
}
