using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    /// <summary>
    /// Defines an object instance which is included in a resource group
    /// </summary>
    [ComVisible(false)]
    public interface IHasResourceGroup
    {
        /// <summary>
        /// Holds the id of the resource group the object belongs to. It is settable so the link can
        /// be filled in after the object is created.
        /// </summary>
        int ResourceGroupId { get; set; }
    }
}
