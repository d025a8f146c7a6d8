/*
 * Names the states a pcap installation can be in, each carrying display text in a Description
 * attribute. The numeric values are fixed explicitly.
 */
using System.ComponentModel;

namespace Ralvorix.PassiveScanning.Domain;

public enum PcapInstallationState
{
	[Description("Pcap Installation is ok.")]
	PcapInstallationOk = 0,

	[Description("Only winpcap installation is present.")]
	PcapInstallationWinpCapOnly = 1,

	[Description("Pcap Installation is obsolete.")]
	PcapInstallationObsolete = 10,

	[Description("Pcap Installation is missing.")]
	PcapInstallationMissing = 20
}
