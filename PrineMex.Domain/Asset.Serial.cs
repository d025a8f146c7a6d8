using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain
{
    public partial class Asset
    {
        /// <summary>The asset's serial number, as its custom row (tblAssetCustom) holds it; null when not loaded.</summary>
        [NotMapped]
        public string SerialNumber => AssetCustom?.FirstOrDefault()?.Serialnumber;
    }
}
