/*
 * Selects an output format. SmbParser renders the SMB header bytes as Hex.
 */
namespace Ralvorix.PassiveScanning.Tools;

public enum StringType
{
	Hex = 0,
	Characters = 1,
	Text = 2,
	IP = 3
}
