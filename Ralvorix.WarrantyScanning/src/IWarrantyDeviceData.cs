namespace Ralvorix.WarrantyScanning
{
    /// <summary>
    /// One asset handed to a manufacturer lookup: the asset the results map back to and the serial
    /// number sent.
    /// </summary>
    public interface IWarrantyDeviceData
    {
        int AssetId { get; set; }

        string Serialnumber { get; set; }
    }
}
