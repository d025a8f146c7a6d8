namespace Rebex.Net
{
	using System;
	using System.Globalization;

	/// <summary>
	/// Message ID Tuple Object.
	/// </summary>
	internal class MessageIdTuple : IComparable
	{
		/// <summary>
		/// This covers every message, since an end of int.MaxValue is printed as "*". IsAll
		/// recognizes exactly this pair.
		/// </summary>
		public static readonly MessageIdTuple ALL = new MessageIdTuple(1, int.MaxValue);

		private uint _start;
		private uint _end;

		public MessageIdTuple(uint first, uint second)
		{
			// The arguments are ordered here, so _start <= _end always holds and callers may pass
			// the bounds either way round.
			_start = Math.Min(first, second);
			_end = Math.Max(first, second);
		}

		public override string ToString()
		{
			// The text form is an IMAP sequence set. A single value prints alone, two neighbours
			// print as "4,5", a wider range prints as "4:9", and an end at int.MaxValue prints as
			// an open range such as "1:*".
			if (_start == _end)
				return _start.ToString(CultureInfo.InvariantCulture);

			if (_start == _end - 1)
				return string.Format(CultureInfo.InvariantCulture, "{0},{1}", _start, _end);

			if (_end < int.MaxValue)
				return string.Format(CultureInfo.InvariantCulture, "{0}:{1}", _start, _end);

			return string.Format(CultureInfo.InvariantCulture, "{0}:*", _start);
		}

		public bool Contains(uint value)
		{
			return value >= _start && value <= _end;
		}

		public MessageIdTuple Join(MessageIdTuple value)
		{
			// Merges only when the argument starts inside this range or directly after it; the
			// result ends at the larger of the two ends, so callers should pass ranges sorted by start with
			// the later one as the argument. Example: 3:5 joined with 6:9 gives 3:9, while 3:5
			// joined with 8:9 gives null.
			if (Contains(value._start) || _end == value._start - 1)
				return new MessageIdTuple(_start, Math.Max(_end, value._end));
			else
				return null;
		}

		public bool IsAll => _start == 1 && _end == int.MaxValue;

		/// <summary>
		/// Ordering is by start only, which is what Join needs after sorting. Two ranges with the
		/// same start compare equal even when their ends differ.
		/// </summary>
		public int CompareTo(object obj)
		{
			MessageIdTuple m = (MessageIdTuple)obj;
			return _start.CompareTo(m._start);
		}
	}
}
