/*
 * Five task states, implicitly numbered 0 to 4, so NotStarted is the default value.
 */
namespace Rebex.Exchange
{
	internal enum TaskStatusType
	{
		NotStarted,
		InProgress,
		Completed,
		WaitingOnOthers,
		Deferred
	}
}
