using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralvorix.WarrantyScanning
{
    /// <summary>
    /// One implementation per manufacturer, identified by Manufacturer. Call ArePrerequisitesMet
    /// before GetWarranties, since lookups depend on credentials or other setup being in place.
    /// </summary>
    public interface IWarrantyScanner
    {
        /// <summary>
        /// Check if the currently set credentials or other prerequisites are met.
        /// </summary>
        Task<bool> ArePrerequisitesMet();
        /// <summary>
        /// Get list of warranties related to the available information of an asset.
        /// </summary>
        /// <param name="assetInformation">Information you want to get a warranty for.</param>
        Task<List<Warranty>> GetWarranties(Dictionary<InformationKey, string> assetInformation);
                                                              /// <summary>
                                                              /// Manufacturer of the scanner.
                                                              /// </summary>
        WarrantyManufacturer Manufacturer { get; }
    }
    /// <summary>
    /// Enum to help select what data is available to fetch warranty data.
    /// </summary>
    public enum InformationKey
    {
        /// <summary>
        /// Starts at 1, so a default-valued key matches no member; lookups must pass Serial
        /// explicitly.
        /// </summary>
        Serial = 1
    }
}
