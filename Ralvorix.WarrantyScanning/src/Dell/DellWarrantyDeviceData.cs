/*
 * Holds the asset id and serial number of one device for a Dell warranty lookup.
 */
namespace Ralvorix.WarrantyScanning.Dell
{
    public class DellWarrantyDeviceData : IWarrantyDeviceData
    {
        public int AssetId { get; set; }

        public string Serialnumber { get; set; }
    }
}
