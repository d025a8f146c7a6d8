/*
 * Ten view filters, numbered 0 to 9, with All as the default value.
 */
namespace Rebex.Exchange
{
	internal enum ViewFilterType
	{
		All,
		Flagged,
		HasAttachment,
		ToOrCcMe,
		Unread,
		TaskActive,
		TaskOverdue,
		TaskCompleted,
		NoClutter,
		Clutter
	}
}
