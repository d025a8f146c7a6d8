/*
 * Holds the paging details returned with a search result: whether the last page was reached, the
 * total number of items, and the next index offset or next fraction to continue from.
 */
using Rebex.Exchange;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public class EwsPageViewResult
	{
		bool isLastPage;
		int itemsTotal;

		int? nextOffset;

		int? nextNumerator;
		int? nextDenominator;


		public EwsPageViewResult()
		{
		}


		public bool IsLastPage
		{
			get { return isLastPage; }
			// All setters are internal, so only the library fills this in. A new instance reports
			// false, 0 and null until it is set.
			internal set { isLastPage = value; }
		}

		public int ItemsTotal
		{
			get { return itemsTotal; }
			internal set { itemsTotal = value; }
		}


		public int? NextOffset
		{
			get { return nextOffset; }
			internal set { nextOffset = value; }
		}


		public int? NextNumerator
		{
			get { return nextNumerator; }
			internal set { nextNumerator = value; }
		}

		public int? NextDenominator
		{
			get { return nextDenominator; }
			internal set { nextDenominator = value; }
		}
	}
}
