using System;
using System.Globalization;

namespace Rebex.Net
{
	/// <summary>
	/// One range of an <see cref="ImapMessageSet"/>: sequence numbers or UIDs from First to Last
	/// (RFC 3501 seq-range). int.MaxValue (sequence numbers) and uint.MaxValue (UIDs) stand for the
	/// open end "*".
	/// </summary>
	internal sealed class ImapMessageRange : IComparable
	{
		private readonly uint _first;
		private readonly uint _last;

		public ImapMessageRange(uint first, uint last)
		{
			// The bounds may come in either order.
			_first = Math.Min(first, last);
			_last = Math.Max(first, last);
		}

		private static bool IsOpenEnd(uint value)
		{
			return value == int.MaxValue || value == uint.MaxValue;
		}

		/// <summary>True for 1:*, the range of all messages.</summary>
		public bool IsAll
		{
			get { return _first == 1 && IsOpenEnd(_last); }
		}

		/// <summary>
		/// The range that covers this one and <paramref name="next"/> when they overlap or touch
		/// (next starts no later than one past this end); null otherwise. Expects this.First &lt;= next.First.
		/// </summary>
		public ImapMessageRange ConnectWith(ImapMessageRange next)
		{
			if (next._first > _last && next._first - _last > 1)
				return null;
			return new ImapMessageRange(_first, Math.Max(_last, next._last));
		}

		public int CompareTo(object obj)
		{
			ImapMessageRange other = (ImapMessageRange)obj;
			int c = _first.CompareTo(other._first);
			return c != 0 ? c : _last.CompareTo(other._last);
		}

		public override string ToString()
		{
			string first = _first.ToString(CultureInfo.InvariantCulture);
			if (_first == _last && !IsOpenEnd(_last))
				return first;
			return first + ":" + (IsOpenEnd(_last) ? "*" : _last.ToString(CultureInfo.InvariantCulture));
		}
	}
}
