/*
 * Intune application record within a container, with an optional size and device count and the
 * list of devices it is installed on.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Intune
{
    [ComVisible(false)]
    public partial class IntuneApplication
    {
        #region Fields
        /// <summary>
        /// Starts ManagedDevices empty so items can be added without a null check;
        /// IntuneDevice.IntuneApplications is a separate list and is not updated along with it.
        /// </summary>
        public IntuneApplication()
        {
            ManagedDevices = new List<IntuneDevice>();
        }
        #endregion

        #region Public Fields
        public string IntuneId { get; set; }
        public int Id { get; set; }
        public int IntuneContainerId { get; set; }
        public string DisplayName { get; set; }
        public string Version { get; set; }
        public long? SizeInByte { get; set; }
        public int? DeviceCount { get; set; }
        public List<IntuneDevice> ManagedDevices { get; set; }
        #endregion

    }
}
