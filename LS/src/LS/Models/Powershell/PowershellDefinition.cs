using System.Collections.Generic;

namespace LS.Models.Powershell
{
    /// <summary>A PowerShell scan definition (tblPowershellDefinition) with its category and the stored results.</summary>
    public class PowershellDefinition
    {
        public int PowershellDefinitionId { get; set; }
        public int AssetTypeId { get; set; }
        public int CategoryId { get; set; }
        public string Name { get; set; }
        public string Content { get; set; }
        public bool SystemDefault { get; set; }
        public bool Enabled { get; set; }
        public string Icon { get; set; }
        public string CategoryName { get; set; }
        public string CategoryIcon { get; set; }
        public List<PowershellResult> PowershellResults { get; set; }
        /// <summary>The definition's own icon, else its category's.</summary>
        public string GetIcon => string.IsNullOrEmpty(Icon) ? CategoryIcon : Icon;
    }
}
