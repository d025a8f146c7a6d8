/*
 * Extends ActiveSyncDevice with only the id of the organization that owns the device.
 */
namespace PrineMex.Domain.Office365
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365ActiveSyncDevice : ActiveSyncDevice
    {
        public int OrganizationId { get; set; }
    }
}
