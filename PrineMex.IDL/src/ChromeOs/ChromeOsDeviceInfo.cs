using PrineMex.Domain;

namespace PrineMex.IDL.ChromeOs
{
    /// <summary>
    /// Holds the device information.
    /// </summary>
    public class ChromeOsDeviceInfo
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>
        /// The id.
        /// </value>
        public int Id { get; set; }

        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        public string DeviceId { get; set; }

        /// <summary>
        /// Gets or sets the asset id. Used to update an existing asset.
        /// </summary>
        /// <value>
        /// The asset id.
        /// </value>
        public int AssetId { get; set; }
        #endregion Public Properties
    }
}
