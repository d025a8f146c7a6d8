/*
 * Lists the possible outcomes of checking and unwrapping one captured frame.
 */
namespace Ralvorix.PassiveScanning.Domain.Parsers;

public enum HpErmFrameResult
{
	NotHpErm,

	Unwrapped,

	Fragmented,

	BadLength,

	UnknownHeader,

	NotAnEthernetFrame
}
