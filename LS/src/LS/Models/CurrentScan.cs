using System;

namespace LS.Models {
    /// <summary>
    /// Represents a scan
    /// </summary>
    public class CurrentScan{
        /// <summary>
        /// Constructor
        /// </summary>
        public CurrentScan() {
           
        }
        /// <summary>
        /// ScanID ID
        /// </summary>
        public int ScanID { get; set; }
        /// <summary>
        /// Target
        /// </summary>
        public string Target { get; set; }
        /// <summary>
        /// Scanserver
        /// </summary>
        public string Scanserver { get; set; }
        /// <summary>
        /// Priority
        /// </summary>
        public bool Priority { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public int ScanType { get; set; }      
        /// <summary>
        /// IPaddress
        /// </summary>
        public string IPaddress { get; set; }
    }
}
