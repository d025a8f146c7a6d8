using System;
using System.Runtime.InteropServices;
using PrineMex.Domain;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class LastScan
    {
        /// <summary>
        /// ID of Asset.
        /// </summary>
        public int AssetID { get; set; }

        /// <summary>
        /// ID of CFG.
        /// </summary>
        public int CFGcode { get; set; }

        /// <summary>
        /// Timestamp of last recieved section. 
        /// </summary>
        public DateTime Lasttime { get; set; }

        /// <summary>
        /// Time the last section has been scanned in seconds.
        /// </summary>
        public decimal Scantime { get; set; }
    }
}
