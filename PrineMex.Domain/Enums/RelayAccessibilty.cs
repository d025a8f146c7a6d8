using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    [ComVisible(false)]
    public enum RelayAccessibilty
    {
        /// <summary>
        /// OverrideRequired is a third state, separate from Allowed and Denied.
        /// </summary>
        Denied = 0,
        Allowed = 1,
        OverrideRequired = 2,

        // The names EchoRelayConfigManager reads the relay's answer by: access accepted, the relay disabled, and
        // another scan server's licence on the relay (an override is offered).
        Accepted = Allowed,
        Disabled = Denied,
        LicenseMismatch = OverrideRequired
    }
}
