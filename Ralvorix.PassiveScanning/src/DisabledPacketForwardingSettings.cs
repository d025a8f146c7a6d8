/*
 * Implementation of IPacketForwardingSettings that reports DHCP relay, ERSPAN and UDP tunnel
 * handling as turned off, while still returning a fixed UDP tunnel port.
 */
namespace Ralvorix.PassiveScanning
{
    public class DisabledPacketForwardingSettings : Ralvorix.PassiveScanning.IPacketForwardingSettings
    {
        public DisabledPacketForwardingSettings()
        {
            // Nothing to do
        }
        public bool IsDhcpRelayEnabled { get { return false; } }
        public bool IsErspanEnabled { get { return false; } }
        public bool IsUdpTunnelEnabled { get { return false; } }
        public ushort UdpTunnelPort { get { return 7932; } }
    }
}
