/*
 * Two target kinds: Period is 0 and the default, and Group is 1.
 */
namespace Rebex.Exchange
{
	internal enum TransitionTargetKindType
	{
		Period,
		Group
	}
}
