/*
 * Two filter choices: FilterByUser is 0 and the default, and FilterByDate is 1.
 */
namespace Rebex.Exchange
{
	internal enum UMCDRFilterByType
	{
		FilterByUser,
		FilterByDate
	}
}
