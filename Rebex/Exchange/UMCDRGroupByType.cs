/*
 * Grouping levels Day, Month and Total are implicitly 0, 1 and 2, so Day is the default.
 */
namespace Rebex.Exchange
{
	internal enum UMCDRGroupByType
	{
		Day,
		Month,
		Total
	}
}
