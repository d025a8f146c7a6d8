using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public enum DataDiskType
    {
        /// <summary>
        /// The trailing notes show where each disk kind ends up in the scanned data.
        /// </summary>
        None = 0,
        Os = 1,  //OsDisk is in Oscom -> memory 
        Managed = 2, // managed disk is scanned -> hardware -> harddiscdrive
        Unmanaged = 3 // unmanaged disk is scanned -> hardware -> harddisc
    }
}
