/*
 * Bit flags naming capture sources and protocols, one bit each, so several can be combined in one
 * value and tested with bitwise AND or HasFlag.
 */
namespace Ralvorix.PassiveScanning.Domain;

using System;

[Flags]
public enum CaptureProtocol
{
	Dhcp = 1 << 0,
	Arp = 1 << 1,
	Udp = 1 << 2,
	UdPv6 = 1 << 3,
	Dhcpv6 = 1 << 4,
	Http = 1 << 5,
	Smb = 1 << 6,
	Lldp = 1 << 7,
	Cdp = 1 << 8,
	UdpTunneled = 1 << 9,
	DnsSd = 1 << 10,
	Ssdp = 1 << 11,
	Snmp = 1 << 12,
	Netbios = 1 << 13,
	HttpServer = 1 << 14,
	OpenTcpPorts = 1 << 15,
	Ftp = 1 << 16,
	Ssh = 1 << 17,
	Telnet = 1 << 18,
	Hl7 = 1 << 19,
	Dicom = 1 << 20,
	Poct = 1 << 21,
	WMI = 1 << 22,
	SCCM = 1 << 23,
	Intune = 1 << 24,
	MacSSH = 1 << 25,
	LinuxSSH = 1 << 26,
	Esxi = 1 << 27,
	VCenter = 1 << 28,
	GreTunneled = 1 << 29,
	// The Intune V2 scan's name for Intune's bit; the older Intune scan's device data.
	MsIntune = Intune,
	/// <summary>
	/// Bit 30 is the highest in use, because bit 31 would be the sign bit of the int underlying
	/// type.
	/// </summary>
	DeviceRecognitionInputData = 1 << 30
}
