using System;

namespace Ralvorix.PassiveScanning.Domain
{
    /// <summary>
    /// ARP entity: IP address, MAC address, and ARP type.
    /// </summary>
    public class ArpEntity
    {
        #region Properties

        /// <summary>
        /// Gets or Sets IP.
        /// </summary>
        public string Ip { get; set; }

        /// <summary>
        /// Gets or Sets Mac Address.
        /// </summary>
        public string MacAddress { get; set; }

        /// <summary>
        /// Gets or Sets ARP Type.
        /// </summary>
        public string Type { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public ArpEntity()
        {

        }

        #endregion
    }
}
