/*
 * Classifies a UDP packet's DHCP handling as not DHCP, handled or dropped, and passes the frame's
 * layers and the NewDeviceData record to the handler.
 */
using Ralvorix.PassiveScanning.Domain;
using PacketDotNet;

namespace Ralvorix.PassiveScanning.Handlers;

public enum DhcpHandleResult
{
	NotDhcp,

	Handled,

	Dropped
}

public interface IDhcpHandler
{
	DhcpHandleResult TryHandle(UdpPacket udpPacket, EthernetPacket eth, IPPacket ipPacket, NewDeviceData newData);
}
