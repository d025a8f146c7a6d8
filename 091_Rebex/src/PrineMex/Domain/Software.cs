using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class Software {
        /// <summary>
        /// SoftwareID identifies this install record, while SoftID points to the shared SoftwareUni
        /// entry.
        /// </summary>
        public int SoftwareID { get; set; }
        public int AssetID { get; set; }
        public int SoftID { get; set; }
        public SoftwareUni SoftwareUni { get; set; }
        public string SoftwareVersion { get; set; }
        public DateTime? Installdate { get; set; }
        public DateTime Lastchanged { get; set; }
        public bool? CurrentUser { get; set; }
        public bool? MSI { get; set; }
    }

   
}
