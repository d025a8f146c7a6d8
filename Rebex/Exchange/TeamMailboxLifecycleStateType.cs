/*
 * Four mailbox lifecycle states, implicitly 0 to 3, with Active as the default value.
 */
namespace Rebex.Exchange
{
	internal enum TeamMailboxLifecycleStateType
	{
		Active,
		Closed,
		Unlinked,
		PendingDelete
	}
}
