/*
 * Holds one asset's id, serial number and SKU as input to the HP warranty lookup; SKU starts as an
 * empty string, while the serial number starts null.
 */
namespace Ralvorix.WarrantyScanning.Hp
{
    public class HpWarrantyDeviceData : IWarrantyDeviceData
    {
        private int _assetId;
        private string _serialNumber;
        private string _sku = string.Empty;

        # region Constructors

        public HpWarrantyDeviceData()
        {
        }

        # endregion

        # region Properties

        public int AssetId
        {
            get => _assetId;
            set => _assetId = value;
        }

        /// <summary>
        /// The builder and the merge step trim this value and skip the asset when it is null or
        /// blank.
        /// </summary>
        public string Serialnumber
        {
            get => _serialNumber;
            set => _serialNumber = value;
        }

        public string Sku
        {
            get => _sku;
            set => _sku = value;
        }

        # endregion
    }
}
