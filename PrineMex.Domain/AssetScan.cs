/*
 * Holds one stored scan: raw Content bytes tied to an asset id and a data id, together with its
 * scan date.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain {
    [ComVisible(false)]
    public class AssetScan {
        public Guid AssetId { get; set; }
        public Guid AssetDataId { get; set; }
        public byte[] Content { get; set; }
        public DateTime ScanDate { get; set; }
    }
}
