namespace Rebex.Net
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;

	/// <summary>
	/// IComparer implementation for <see cref="ImapMessageInfo"/> objects.
	/// </summary>
	/// <seealso cref="ImapClient.GetMessageList()"/>
	[ComVisible(false)]
    public class ImapMessageInfoComparer : IComparer
	{
		private readonly ImapMessageInfoComparerType _type;
		private readonly SortingOrder _order;

		/// <summary>
		/// Initializes a new instance of the ImapMessageInfoComparer class.
		/// </summary>
		public ImapMessageInfoComparer()
			: this(ImapMessageInfoComparerType.SequenceNumber)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ImapMessageInfoComparer class.
		/// </summary>
		/// <param name="comparerType">IMAP message list comparing strategy.</param>
		public ImapMessageInfoComparer(ImapMessageInfoComparerType comparerType)
			: this(comparerType, SortingOrder.Ascending)
		{
		}

		/// <summary>
		/// Initializes a new instance of the ImapMessageInfoComparer class.
		/// </summary>
		/// <param name="comparerType">IMAP message list comparing strategy.</param>
		/// <param name="sortOrder">Order of sorting.</param>
		public ImapMessageInfoComparer(ImapMessageInfoComparerType comparerType, SortingOrder sortOrder)
		{
			_type = comparerType;
			_order = sortOrder;
		}

		/// <summary>
		/// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
		/// </summary>
		/// <overloads>
		/// Compares two objects and returns a value indicating whether one is less than, equal to, or greater than the other.
		/// </overloads>
		/// <param name="x">First object to compare.</param>
		/// <param name="y">Second object to compare.</param>
		/// <returns>
		/// Value indicating whether <b>x</b> is less than, equal to, or greater than <b>y</b>.
		/// </returns>
		/// <exception cref="ArgumentException"><b>x</b> or <b>y</b> don't implement the IComparable interface.</exception>
		public int Compare(object x, object y)
		{
			ImapMessageInfo current;
			ImapMessageInfo next;

			// Descending order is produced by swapping the operands rather than negating the
			// result, so every comparison type below reverses the same way.
			switch (_order)
			{
				case SortingOrder.Ascending:
					{
						current = x as ImapMessageInfo;
						next = y as ImapMessageInfo;
						break;
					}

				case SortingOrder.Descending:
					{
						current = y as ImapMessageInfo;
						next = x as ImapMessageInfo;
						break;
					}

				default:
					throw new InvalidOperationException(string.Format("Unsupported SortOrder type '{0}'.", _order));
			}

			// These checks run after the swap, so in descending order the message that names x
			// actually refers to the second argument.
			if (current == null)
				throw new ArgumentException("x is null or not an ImapMessageInfo object.");

			if (next == null)
				throw new ArgumentException("y is null or not an ImapMessageInfo object.");

			switch (_type)
			{
				case ImapMessageInfoComparerType.From:
					// String comparisons here use the current culture and are case-sensitive.
					// The dates come from headers, so they may be null when a message
					// had no envelope or headers, and that would throw.
					return current.From.ToString().CompareTo(next.From.ToString());
				case ImapMessageInfoComparerType.OriginationDate:
					// Dates are compared in universal time, so messages written in different time
					// zones sort by their actual instant.
					DateTime dt = current.Date.UniversalTime;
					return dt.CompareTo(next.Date.UniversalTime);
				case ImapMessageInfoComparerType.SequenceNumber:
					int number = current.SequenceNumber;
					return number.CompareTo(next.SequenceNumber);
				case ImapMessageInfoComparerType.ReceivedDate:
					return current.ReceivedDate.UniversalTime.CompareTo(next.ReceivedDate.UniversalTime);
				case ImapMessageInfoComparerType.Subject:
					return string.Compare(current.Subject, next.Subject);
				case ImapMessageInfoComparerType.To:
					return current.To.ToString().CompareTo(next.To.ToString());

				default:
					throw new InvalidOperationException(string.Format("Unsupported ImapMessageInfo comparison type '{0}'.", _type));
			}
		}
	}
}
