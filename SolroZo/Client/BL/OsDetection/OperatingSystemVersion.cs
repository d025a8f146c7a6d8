/*
 * Plain descriptor for a detected operating system: an ordering key, a short label and the OS
 * family, all settable. The constructor fills only those three; VerionInfo stays null unless
 * assigned afterwards.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using System;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    public class OperatingSystemVersion
    {
        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        ///
        /// <value> The order. </value>
        public Version Order { get; set; }
        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        ///
        /// <value> The version. </value>
        public string Version { get; set; }
        /// <summary>
        /// Gets or sets the information on the verion.
        /// </summary>
        ///
        /// <value> Information describing the veriion. </value>
        public string VerionInfo { get; set; }
        /// <summary>
        /// Gets or sets the operating system family.
        /// </summary>
        ///
        /// <value> The os. </value>
        public OperatingSystemFamily Os { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="OperatingSystemVersion"/> class.
        /// </summary>
        ///
        /// <param name="order">     The order number.</param>
        /// <param name="version">   The version string.</param>
        /// <param name="os">        The os family.</param>
        public OperatingSystemVersion(Version order, string version, OperatingSystemFamily os)
        {
            // The passed Version instance is stored as is. System.Version is immutable, so
            // descriptors sharing one instance cannot change each other's key.
            Order = order;
            Version = version;
            Os = os;
        }
    }
}
