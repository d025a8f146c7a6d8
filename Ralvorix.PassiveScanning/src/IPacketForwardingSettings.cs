/*
 * Read-only switches for ERSPAN, DHCP relay and UDP tunnel intake, plus the tunnel's port.
 */
namespace Ralvorix.PassiveScanning;

public interface IPacketForwardingSettings
{
	bool IsErspanEnabled { get; }

	bool IsDhcpRelayEnabled { get; }

	bool IsUdpTunnelEnabled { get; }

	ushort UdpTunnelPort { get; }
}
