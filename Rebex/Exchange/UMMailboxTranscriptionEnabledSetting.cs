/*
 * Unknown is 2, not 0, so a zero-initialized value reads as Disabled.
 */
namespace Rebex.Exchange
{
	internal enum UMMailboxTranscriptionEnabledSetting
	{
		Disabled,
		Enabled,
		Unknown
	}
}
