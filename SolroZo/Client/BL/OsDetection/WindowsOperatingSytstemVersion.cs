/*
 * Windows-specific descriptor that fixes the family to Windows through the base constructor and
 * adds whether the edition is a client, a server or another type. The detector uses this type for
 * every Windows entry, so callers can read the edition alongside the family and order key.
 */
using Ralvorix.Echo.Server.Domain.Enum;
using System;

namespace Ralvorix.Echo.Client.BL.OsDetection
{
    public class WindowsOperatingSytstemVersion : OperatingSystemVersion
    {
        /// <summary>
        /// Gets or sets the type of the windows os.
        /// </summary>
        ///
        /// <value> The type of the windows os. </value>
        public WindowsOsType WindowsOsType { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="WindowsOperatingSytstemVersion"/> class.
        /// </summary>
        ///
        /// <param name="order">   The order.</param>
        /// <param name="version"> The version.</param>
        /// <param name="osType">  The type of the os.</param>
        public WindowsOperatingSytstemVersion(Version order, string version, WindowsOsType osType) : base(order, version, OperatingSystemFamily.Windows)
        {
            this.WindowsOsType = osType;
        }
    }
}
