using Rebex.Exchange;
using System;
using System.Runtime.InteropServices;

namespace Rebex.Net
{
	[ComVisible(false)]
	public abstract class EwsPageView
	{
		const int DefaultCount = 1000;


		// page view representing all items
		static EwsPageView all;

		int count;


		abstract internal BasePaging CreateEwsPagingType();


		// internal constructor prevents other implementations
		internal EwsPageView(int count)
		{
			this.count = count;
		}


		/// <summary>
		/// Built lazily and shared: offset 0 from the beginning with at most 1000 items. The
		/// unlocked check can, under concurrent first access, create more than one instance, but
		/// they are all equivalent.
		/// </summary>
		static internal EwsPageView All
		{
			get
			{
				if (all == null)
					all = CreateIndexed(0, DefaultCount);
				return all;
			}
		}

		internal int Count
		{
			get { return count; }
		}


		/// <summary>
		/// Returns a page view which partitions results using indexes.
		/// </summary>
		/// <param name="offset">Offset (in items) from the beginning.</param>
		/// <param name="count">Number of returned items.</param>
		public static EwsPageView CreateIndexed(int offset, int count)
		{
			return new EwsIndexedPageView(offset, count, EwsIndexOrigin.Beginning);
		}

		/// <summary>
		/// Returns a page view which partitions results using indexes.
		/// </summary>
		/// <param name="offset">Offset (in items) from the base point.</param>
		/// <param name="count">Number of returned items.</param>
		/// <param name="basePoint">The index base point.</param>
		public static EwsPageView CreateIndexed(int offset, int count, EwsIndexOrigin basePoint)
		{
			return new EwsIndexedPageView(offset, count, basePoint);
		}

		/// <summary>
		/// Returns a page view which partitions results using fractions.
		/// </summary>
		/// <param name="numerator">
		/// The positive integer representing the numerator of the fractional part of the view (
		/// numerator/ denominator), which specifies where the first navigation result is located.
		/// This value must be nonnegative and cannot be greater than input denominator value.
		/// </param>
		/// <param name="denominator">
		/// The positive integer representing the denominator of the fractional part of the view
		/// (numerator/ denominator), which specifies where the first navigation result is located.
		/// This value must be positive.
		/// </param>
		/// <param name="count">Number of returned items.</param>
		public static EwsPageView CreateFractional(int numerator, int denominator, int count)
		{
			return new EwsFractionalPageView(numerator, denominator, count);
		}

		// makes a page view based on the input view but with a different count
		internal static EwsPageView Update(EwsPageView pageView)
		{
			if (pageView is EwsIndexedPageView)
				return new EwsIndexedPageView((EwsIndexedPageView)pageView, DefaultCount);
			else if (pageView is EwsFractionalPageView)
				return new EwsFractionalPageView((EwsFractionalPageView)pageView, DefaultCount);

			throw new ArgumentException("Unexpected page view.", "pageView");
		}

		internal BasePaging ToEws()
		{
			var ewsPaging = CreateEwsPagingType();
			ewsPaging.MaxEntriesReturned = this.count;
			// Without the Specified flag the serializer leaves out MaxEntriesReturned, and the
			// count would be lost.
			ewsPaging.MaxEntriesReturnedSpecified = true;
			return ewsPaging;
		}
	}

	class EwsIndexedPageView : EwsPageView
	{
		int offset;
		IndexBasePointType basePoint;


		/// <summary>
		/// Returns a copy of 'pageView' with a different count.
		/// </summary>
		internal EwsIndexedPageView(EwsIndexedPageView pageView, int count) : base(count)
		{
			this.offset = pageView.offset;
			this.basePoint = pageView.basePoint;
		}

		public EwsIndexedPageView(int offset, int count, EwsIndexOrigin indexOrigin) : base(count)
		{
			this.offset = offset;
			// Converting here means an invalid origin throws at construction time, not when the
			// request is built.
			this.basePoint = indexOrigin.ConvertToEws();
		}


		internal override BasePaging CreateEwsPagingType()
		{
			var indexedPaging = new IndexedPageViewType();
			indexedPaging.BasePoint = this.basePoint;
			indexedPaging.Offset = this.offset;
			return indexedPaging;
		}
	}

	class EwsFractionalPageView : EwsPageView
	{
		int numerator;
		int denominator;


		/// <summary>
		/// Returns a copy of 'pageView' with a different count.
		/// </summary>
		internal EwsFractionalPageView(EwsFractionalPageView pageView, int count) : base(count)
		{
			this.numerator = pageView.numerator;
			this.denominator = pageView.denominator;
		}

		public EwsFractionalPageView(int numerator, int denominator, int count) : base(count)
		{
			this.numerator = numerator;
			this.denominator = denominator;
		}


		internal override BasePaging CreateEwsPagingType()
		{
			var fractionalPaging = new FractionalPageViewType();
			fractionalPaging.Numerator = this.numerator;
			fractionalPaging.Denominator = this.denominator;
			return fractionalPaging;
		}
	}
}
