/*
 * One stored value from a PowerShell result. It is a string Value for one column definition and
 * one asset. RowIndex tells apart several rows recorded for the same asset and column.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Powershell
{
    [ComVisible(false)]
    public class PowershellResult
    {
        public PowershellResult()
        {
        }

        public int PowershellResultId { get; set; }
        public int PowershellColumnDefinitionId { get; set; }
        public int AssetId { get; set; }
        public int RowIndex { get; set; }
        public string Value { get; set; }
        public Asset Asset { get; set; }
        public PowershellColumnDefinition PowershellColumnDefinition { get; set; }
    }
}
