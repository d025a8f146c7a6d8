using System.Runtime.InteropServices;

namespace PrineMex.Domain.Exchange
{
    [ComVisible(false)]
    public class ExchangeActiveSyncDevice : ActiveSyncDevice
    {
        /// <summary>
        /// Links the device to the Exchange server it was scanned on.
        /// </summary>
        public int ServerId { get; set; }
    }
}
