/*
 * Keeps, for one PowerShell definition and one asset, a Scantime value and the Lasttime timestamp
 * of the last scan.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Powershell
{
    [ComVisible(false)]
    public class PowershellResultLastscan
    {
        public PowershellResultLastscan()
        {
        }

        public int LastscanId { get; set; }
        public int PowershellDefinitionId { get; set; }
        public int AssetId { get; set; }
        public double Scantime { get; set; }
        public DateTime Lasttime { get; set; }
    }
}
