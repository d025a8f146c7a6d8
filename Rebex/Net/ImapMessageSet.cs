using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Specifies a message set.
	/// </summary>
	/// <remarks>
	///	<para>You can pass a message set to server commands that accept message ranges as parameters - <see cref="ImapClient.Fetch(ImapMessageSet,string,bool)"/>, <see cref="ImapClient.Copy(ImapMessageSet,ImapFolderInfo)"/>, <see cref="ImapClient.Move(ImapMessageSet,ImapFolderInfo)"/> and others.</para>
	///	</remarks>
	[ComVisible(false)]
	public class ImapMessageSet
	{
		private ImapMessageSetMode _mode;
		private uint _folderId;
		private readonly ArrayList _ranges = new ArrayList();

		/// <summary>
		/// Initializes a new instance of an empty message set that refers to message sequence numbers.
		/// </summary>
		public ImapMessageSet()
		{
		}
		/// <summary>
		/// Initializes new instance of message set that refers to message sequence numebrs. 
		/// </summary>
		/// <param name="sequenceNumbers">Message sequence numbers.</param>
		/// <remarks>
		/// <para>If no sequence numbers are specified, the message set will be empty.</para>
		/// <para>The following code fetches this high level information by sequence numbers from the current folder and prints out it as a list.</para>
		///		<code>
		/// 	// message set with sequence numbers 1, 3, 5 and 14
		/// 	ImapMessageSet ms1 = new ImapMessageSet(1, 3, 5, 14);
		///
		/// 	// get the flags, INTERNALDATE and size for messages specified by above message set
		/// 	ImapMessageList list = imap.Fetch(ms1, "FLAGS INTERNALDATE RFC822.SIZE", true);
		///
		/// 	// iterate through the result and print it
		/// 	foreach (ImapMessage m in list)
		/// 	{
		/// 		Console.WriteLine("{0}: {1}", m.SequenceNumber, m.Size);
		/// 		Console.WriteLine("   InternalDate: {0}", m.InternalDate);
		/// 		Console.WriteLine("   Recent      : {0}", m.IsRecent);
		/// 		Console.WriteLine("   Seen        : {0}", m.IsSeen);
		/// 		Console.WriteLine();
		/// 	}
		/// 	</code>
		/// </remarks>
		public ImapMessageSet(params int[] sequenceNumbers)
		{
			// A null array is rejected, while an empty one gives an empty set in sequence-number
			// mode.
			if (sequenceNumbers == null)
				throw new ArgumentNullException("sequenceNumbers");

			this._mode = ImapMessageSetMode.SequenceNumber;

			for (int i = 0; i < sequenceNumbers.Length; i++)
			{
				// The outer check lets only values below 1 reach the inner test, so int.MaxValue
				// passes here even though the message says it is excluded.
				if (sequenceNumbers[i] < 1)
				{
					// 0 or less
					if (sequenceNumbers[i] <= 0 || sequenceNumbers[i] == int.MaxValue)
						// 2147483647
						throw Utils.CreateOutOfRangeException("sequenceNumbers[" + i + "]", sequenceNumbers[i], "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
				}
			}

			// add single-number ranges
			for (int i = 0; i < sequenceNumbers.Length; i++)
			{
				// The cast cannot change any value, because every value that reaches this point is
				// at least 1.
				uint sequenceNumber = (uint)sequenceNumbers[i];

				_ranges.Add(new ImapMessageRange(sequenceNumber, sequenceNumber));
			}

			// perform recalculation
			Recalculate();
		}

		/// <summary>
		/// Initializes new instance of message set that refers to message unique IDs. 
		/// </summary>
		/// <param name="uniqueIds">Message unique IDs.</param>
		/// <exception cref="ArgumentNullException">Parameter <c>uniqueIds</c> is null.</exception>
		/// <exception cref="ArgumentException">Parameter <c>uniqueIds</c> is not a valid array of unique IDs for one folder.</exception>
		/// <remarks>
		/// <para>If no unique IDs are specified, the message set will be empty.</para>
		/// <para>In contrast to sequence numbers, the unique IDs always need additional information - ID of the message's folder. This is becaouse over one connection, there can be multiple folders selected.</para>
		/// </remarks>
		public ImapMessageSet(params string[] uniqueIds)
		{
			if (uniqueIds == null)
				throw new ArgumentNullException("uniqueIds");

			this._mode = ImapMessageSetMode.UniqueId;

			uint[] ids = new uint[uniqueIds.Length];

			for (int i = 0; i < uniqueIds.Length; i++)
			{
				uint id, validity;

				// The out arguments are passed as (id, validity), which is the reverse of the
				// order TryParseUniqueId declares (validity, id). Here "id" therefore holds the
				// folder value and "validity" holds the per-message value.
				if (!TryParseUniqueId(uniqueIds[i], out id, out validity))
					throw new ArgumentException("Specified unique ID is invalid.", "uniqueIds");

				// The per-message value can never be 0 at this point, because TryParseUniqueId
				// already returns false in that case.
				if (validity == 0)
					throw new ArgumentException("Specified unique ID is invalid.", "uniqueIds");

				// The first unique ID fixes the folder, and every later ID has to carry the same
				// folder value.
				if (i == 0)
				{
					_folderId = id;
				}
				else
				{
					if (id != _folderId)
						throw new ArgumentException("Specified unique IDs do not describe messages in a single folder.", "uniqueIds");
				}

				ids[i] = validity;
			}

			for (int i = 0; i < ids.Length; i++)
				_ranges.Add(new ImapMessageRange(ids[i], ids[i]));

			Recalculate();
		}

		/// <summary>
		/// This constructor skips all validation and Recalculate. Callers must keep the mode and
		/// folder consistent and add only valid IDs.
		/// </summary>
		internal ImapMessageSet(ImapMessageSetMode mode, uint folderId)
		{
			_mode = mode;
			_folderId = folderId;
		}

		/// <summary>
		/// This is a single shared instance. It is never mutated here, because mutating it would
		/// change "all" for every caller.
		/// </summary>
		internal static readonly ImapMessageSet AllSet = ImapMessageSet.All;



		/// <summary>
		/// Gets a message set that represents all messages in the current folder. 
		/// </summary>
		public static ImapMessageSet All
		{
			get
			{
				ImapMessageSet ms = new ImapMessageSet();
				// The upper bound is int.MaxValue. ImapMessageRange is expected to recognise this
				// bound as the open end and render it accordingly, and IsAll depends on that.
				ms.AddRange(1, int.MaxValue);
				return ms;
			}
		}

		internal bool IsAll
		{
			get
			{
				// An empty set is never treated as "all".
				if (_ranges.Count == 0)
					return false;

				// Only the first range is checked. After Recalculate, a range that starts at 1
				// absorbs anything it overlaps.
				ImapMessageRange range = (ImapMessageRange)_ranges[0];

				return range.IsAll;
			}
		}

		/// <summary>
		/// Converts current message set to string message set representation.
		/// </summary>
		/// <returns>String message set representation.</returns>
		/// <exception cref="ArgumentException">Current message set object has no unique IDs and no sequence numbers.</exception>
		public override string ToString()
		{
			StringBuilder sb = ToString(_folderId);

			return sb.ToString();
		}

		internal StringBuilder ToString(uint folderId)
		{
			// A set that has had nothing added renders as an empty string instead of throwing.
			if (_mode == ImapMessageSetMode.None)
				return new StringBuilder();

			// A set with folder 0, meaning sequence numbers or no folder, can be rendered against
			// any folder. A unique-ID set must match the folder it is rendered for.
			if (_folderId > 0 && folderId != _folderId)
				throw new ArgumentException("Specified message set contains messages that do not belong to the current folder.");

			// A set that has a mode but no ranges cannot happen through Add, but it can be built
			// through the internal constructor, and it fails here.
			if (_ranges.Count == 0)
				throw new ImapException("Message set is empty.", ImapExceptionStatus.OperationFailure);

			StringBuilder sb = new StringBuilder();

			for (int i = 0; i < _ranges.Count; i++)
			{
				// ranges are seperated by ","
				if (i > 0)
					sb.Append(',');

				// print out the range himself
				sb.Append(_ranges[i]);
			}

			return sb;
		}

		internal ImapMessageSetMode Mode
		{
			get
			{
				// An untyped empty set is reported as sequence-number mode so that commands
				// default to plain sequence numbers.
				if (_mode == ImapMessageSetMode.None)
					return ImapMessageSetMode.SequenceNumber;

				return _mode;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the message set consists of message unique IDs.
		/// </summary>
		public bool IsUniqueIdSet
		{
			get { return _mode == ImapMessageSetMode.UniqueId; }
		}


		/// <summary>
		/// Adds specified message sequence number to the message range.
		/// </summary>
		/// <param name="sequenceNumber">Message sequence number.</param>
		/// <exception cref="Rebex.ArgumentOutOfRangeException">Specified sequence number is out of valid range. Must be greater than 0 and less than 2147483647.</exception>
		/// <exception cref="InvalidOperationException">Attempted to add sequence number to the message set that contains unique IDs.</exception>
		/// <remarks>
		/// <para>The sequence numbers cannot be combined with unique IDs in one message set.</para>
		/// <para>Value <c>UniqueId.MaxValue</c> cannot be specified.</para>
		/// </remarks>
		public void Add(int sequenceNumber)
		{
			if (_mode == ImapMessageSetMode.None)
			{
				_mode = ImapMessageSetMode.SequenceNumber;
				_folderId = 0; // just for sure
			}
			else if (_mode != ImapMessageSetMode.SequenceNumber)
			{
				throw new InvalidOperationException("Unique IDs and sequence numbers cannot be combined in a single message set.");
			}

			// int.MaxValue is reserved to mean the open upper end of a range, so it cannot be
			// added as a single number.
			if (sequenceNumber <= 0 || sequenceNumber == int.MaxValue)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			_ranges.Add(new ImapMessageRange((uint)sequenceNumber, (uint)sequenceNumber));
			Recalculate();
		}
		/// <summary>
		/// Adds specified message unique ID to the message set.
		/// </summary>
		/// <param name="uniqueId">Message unique ID.</param>
		/// <exception cref="ArgumentException">Parameter <paramref name="uniqueId"/> is invalid.</exception>
		/// <exception cref="InvalidOperationException">Attempted to add unique ID to the message set that contains sequence numbers.</exception>
		/// <exception cref="ArgumentException">Specified unique ID describes a message that is not in the folder specified by older unique IDs.</exception>
		/// <remarks>
		/// <para>The sequence numbers cannot be combined with unique IDs in one message set.</para>
		/// <para>Unique ID cannot describe a message in other folder than folders of previously added unique IDs.</para>
		/// </remarks>
		public void Add(string uniqueId)
		{
			if (uniqueId == null)
				throw new ArgumentNullException("uniqueId");

			uint validity, id;

			// The mode switch happens only after parsing has succeeded, so an invalid ID leaves an
			// empty set untyped.
			if (!TryParseUniqueId(uniqueId, out validity, out id))
				throw new ArgumentException("Specified unique ID is invalid.", "uniqueId");



			if (_mode == ImapMessageSetMode.None)
			{
				_mode = ImapMessageSetMode.UniqueId;
				_folderId = validity;
			}
			else
			{
				if (_mode != ImapMessageSetMode.UniqueId)
					throw new InvalidOperationException("Unique IDs and sequence numbers cannot be combined in a single message set.");

				// All IDs in one set must share the folder value taken from the first ID.
				if (validity != _folderId)
					throw new ArgumentException("Specified message unique ID is not valid in the current folder.", "uniqueId");
			}

			_ranges.Add(new ImapMessageRange(id, id));
			Recalculate();
		}

		/// <summary>
		/// Adds the specified range of message sequence numbers to the message set.
		/// </summary>
		/// <param name="from">Lower bound of range of message sequence numbers.</param>
		/// <param name="to">Upper bound of range of messages sequence numbers.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="from"/> or <paramref name="to"/> or both parameters are out of range.</exception>
		/// <exception cref="InvalidOperationException">Adding unique ID to the message set that already contains sequence numbers.</exception>
		/// <exception cref="ArgumentException"><paramref name="from"/> parameter is greater than <paramref name="to"/> parameter.</exception>
		/// <remarks>
		/// <para>The sequence numbers cannot be combined with unique IDs in one message set.</para>
		/// <para>Value <c>UniqueId.MaxValue</c> cannot be specified.</para>
		/// </remarks>
		public void AddRange(int from, int to)
		{
			if (_mode == ImapMessageSetMode.None)
			{
				_mode = ImapMessageSetMode.SequenceNumber;
				_folderId = 0; // just for the sure
			}
			else if (_mode != ImapMessageSetMode.SequenceNumber)
			{
				throw new InvalidOperationException("Unique IDs and sequence numbers cannot be combined in a single message set.");
			}

			if (from <= 0 || from == int.MaxValue)
				throw Utils.CreateOutOfRangeException("from", from, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			// "to" may equal int.MaxValue, because that value is how open-ended ranges such as All
			// and AddRangeFrom are expressed.
			if (to <= 0)
				throw Utils.CreateOutOfRangeException("to", to, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			if (to < from)
				throw new ArgumentException("Lower bound is greater that upper bound.", "to");

			_ranges.Add(new ImapMessageRange((uint)from, (uint)to));
			Recalculate();
		}

		/// <summary>
		/// Adds all message sequence numbers greater than or equal to specified message sequence number.
		/// </summary>
		/// <param name="from">Specified message sequence number.</param>
		public void AddRangeFrom(int from)
		{
			AddRangeFrom(from, IntervalBoundMode.Include);
		}
		/// <summary>
		/// Adds all message sequence number greater than or equal or greater than specified message sequence number.
		/// </summary>
		/// <param name="from">Message sequence number.</param>
		/// <param name="mode">Bound inclusion mode.</param>
		public void AddRangeFrom(int from, IntervalBoundMode mode)
		{
			if (mode == IntervalBoundMode.Include)
			{
				AddRange(from, int.MaxValue);
			}
			else
			{
				if (from == int.MaxValue)
					throw Utils.CreateOutOfRangeException("from", from, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

				// Excluding int.MaxValue - 1 would produce a start of int.MaxValue, which AddRange
				// rejects. Failing here gives a clearer message.
				if (from == (int.MaxValue - 1))
					throw Utils.CreateOutOfRangeException("from", from, "Cannot exclude specified sequence number from the range.");

				AddRange(from + 1, int.MaxValue);
			}
		}

		/// <summary>
		/// Adds all message sequence number lower than than or equal to specified message sequence number.
		/// </summary>
		/// <param name="to">Message sequence number.</param>
		public void AddRangeTo(int to)
		{
			AddRangeTo(to, IntervalBoundMode.Include);
		}
		/// <summary>
		/// Adds all message sequence number lower than than or equal or lower than than specified message sequence number.
		/// </summary>
		/// <param name="to">Message sequence number.</param>
		/// <param name="mode">Bound inclusion mode.</param>
		public void AddRangeTo(int to, IntervalBoundMode mode)
		{
			if (mode == IntervalBoundMode.Include)
			{
				AddRange(1, to);
			}
			else
			{
				if (to <= 0)
					throw Utils.CreateOutOfRangeException("to", to, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

				// Excluding 1 would leave an empty range from 1 to 0.
				if (to == 1)
					throw Utils.CreateOutOfRangeException("to", to, "Cannot exclude specified sequence number from the range.");

				AddRange(1, to - 1);
			}
		}

		/// <summary>
		/// Adds the specified range of message sequence numbers to the message set.
		/// </summary>
		/// <param name="first">Unique ID of the lower bound of range of message sequence numbers.</param>
		/// <param name="last">Unique ID of the upper bound of range of messages sequence numbers.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="first"/> or <paramref name="last"/> or both parameters are out of range.</exception>
		/// <exception cref="InvalidOperationException">Adding unique ID to the message set that already contains sequence numbers.</exception>
		/// <exception cref="ArgumentException"><paramref name="first"/> parameter describes message that is in other folder than message described in <paramref name="last"/> parameter.</exception>
		/// <exception cref="ImapException"><paramref name="first"/> parameter describes message with ID that is greater than ID of message described in <paramref name="last"/> parameter.</exception>
		/// <remarks>
		/// <para>The sequence numbers cannot be combined with unique IDs in one message set.</para>
		/// </remarks>
		public void AddRange(string first, string last)
		{
			if (first == null)
				throw new ArgumentNullException("first");

			if (last == null)
				throw new ArgumentNullException("last");


			uint firstControl, firstValue;

			if (!TryParseUniqueId(first, out firstControl, out firstValue))
				throw new ArgumentException("Specified unique ID is invalid.", "first");

			uint lastControl, lastValue;

			if (!TryParseUniqueId(last, out lastControl, out lastValue))
				throw new ArgumentException("Specified unique ID is invalid.", "last");

			if (firstControl != lastControl)
				throw new ArgumentException("Specified message unique ID is not valid in the current folder.", "last");



			if (_mode == ImapMessageSetMode.None)
			{
				_mode = ImapMessageSetMode.UniqueId;
				_folderId = firstControl;
			}
			else
			{
				if (_mode != ImapMessageSetMode.UniqueId)
					throw new InvalidOperationException("Unique IDs and sequence numbers cannot be combined in a single message set.");

				if (firstControl != _folderId)
					throw new ArgumentException("Specified message unique ID is not valid in the current folder.", "last");
			}

			// firstValue is not checked against lastValue. The ordering of the bounds is left to
			// ImapMessageRange.
			_ranges.Add(new ImapMessageRange(firstValue, lastValue));
			Recalculate();
		}

		/// <summary>
		/// Adds all message sequence numbers greater than or equal to specified message sequence number.
		/// </summary>
		/// <param name="from">Unique ID of the specified message sequence number.</param>
		/// <exception cref="ArgumentNullException">Parameter <c>from</c> is null.</exception>
		/// <exception cref="ArgumentException">Unique ID <paramref name="from"/> of the specified message sequence number is invalid</exception>
		public void AddRangeFrom(string from)
		{
			AddRangeFrom(from, IntervalBoundMode.Include);
		}
		/// <summary>
		/// Adds all message sequence number greater than or equal or greater than specified message sequence number.
		/// </summary>
		/// <param name="from">Unique ID of the specified message sequence number.</param>
		/// <param name="mode">Bound inclusion mode.</param>
		/// <exception cref="ArgumentNullException">Parameter <c>from</c> is null.</exception>
		/// <exception cref="ArgumentException">Unique ID <paramref name="from"/> of the specified message sequence number is invalid.</exception>
		public void AddRangeFrom(string from, IntervalBoundMode mode)
		{
			if (from == null)
				throw new ArgumentNullException("from");

			uint control, value;

			if (!TryParseUniqueId(from, out control, out value))
				throw new ArgumentException("Specified unique ID is invalid.", "from");

			if (mode == IntervalBoundMode.Include)
			{
				// The upper bound is built as the maximum per-message value in the same folder.
				// For example, validity 7 gives BuildUniqueId(7, uint.MaxValue).
				AddRange(from, BuildUniqueId(control, uint.MaxValue));
			}
			else
			{
				if (value == uint.MaxValue)
					throw Utils.CreateOutOfRangeException("from", from, "Cannot exclude specified unique ID from the range.");

				// uint.MaxValue is rejected just above, so value + 1 cannot wrap around to 0.
				AddRange(BuildUniqueId(control, value + 1), BuildUniqueId(control, uint.MaxValue));
			}
		}

		/// <summary>
		/// Adds all message sequence number lower than than or equal to specified message sequence number.
		/// </summary>
		/// <param name="to">Unique ID of the specified message sequence number.</param>
		/// <exception cref="ArgumentNullException">Parameter <c>to</c> is null.</exception>
		/// <exception cref="ArgumentException">Unique ID <paramref name="to"/> of the specified message sequence number is invalid</exception>
		public void AddRangeTo(string to)
		{
			AddRangeTo(to, IntervalBoundMode.Include);
		}
		/// <summary>
		/// Adds all message sequence number lower than than or equal or lower than than specified message sequence number.
		/// </summary>
		/// <param name="to">Unique ID of the specified message sequence number.</param>
		/// <param name="mode">Bound inclusion mode.</param>
		/// <exception cref="ArgumentNullException">Parameter <c>to</c> is null.</exception>
		/// <exception cref="ArgumentException">Unique ID <paramref name="to"/> of the specified message sequence number is invalid.</exception>
		public void AddRangeTo(string to, IntervalBoundMode mode)
		{
			if (to == null)
				throw new ArgumentNullException("to");

			uint control, value;

			if (!TryParseUniqueId(to, out control, out value))
				throw new ArgumentException("Specified unique ID is invalid.", "to");

			if (mode == IntervalBoundMode.Include)
			{
				// Per-message value 0 is never valid because the parser rejects it, so every lower
				// bound starts at 1.
				AddRange(BuildUniqueId(control, 1), to);
			}
			else
			{
				if (value == 1)
					throw Utils.CreateOutOfRangeException("to", to, "Cannot exclude specified unique ID from the range.");

				AddRange(BuildUniqueId(control, 1), BuildUniqueId(control, value - 1));
			}
		}

		internal static bool TryParseUniqueId(string uniqueId, out uint validity, out uint id)
		{
			validity = 0;
			id = 0;

			// A null string throws NullReferenceException here, so public callers check for null
			// before calling.
			if (uniqueId.Length == 0)
				return false;

			if (uniqueId.Length > 12)
				return false;

			try
			{
				// Twelve base64 characters decode to 9 bytes. The left padding with 'A' (zero
				// bits) restores the leading zero characters that BuildUniqueId trims.
				uniqueId = uniqueId.PadLeft(12, 'A');

				byte[] raw = Convert.FromBase64String(uniqueId);

				// A string with base64 padding or an invalid length cannot decode to exactly 9
				// bytes and is rejected.
				if (raw.Length != 9)
					return false;

				// The leading byte is always zero in built IDs, which keeps the encoding at 12
				// characters with no '=' padding.
				if (raw[0] != 0)
					return false;

				// Bytes 5 to 8 form the per-message value in big-endian order. For example, bytes
				// 00 00 01 02 give 258.
				id = (uint)((uint)(raw[5] << 24) + (raw[6] << 16) + (raw[7] << 8) + raw[8]);

				if (id == 0)
					return false;

				// Bytes 1 to 4 form the folder validity value in big-endian order. The value 0 is
				// accepted here.
				validity = (uint)((uint)(raw[1] << 24) + (raw[2] << 16) + (raw[3] << 8) + raw[4]);

				return true;
			}
			catch (FormatException)
			{
				return false;
			}
		}

		internal static string BuildUniqueId(uint validity, uint id)
		{
			byte[] raw = new byte[9];
			raw[0] = 0;

			raw[1] = (byte)((validity >> 24) & 0xFF);
			raw[2] = (byte)((validity >> 16) & 0xFF);
			raw[3] = (byte)((validity >> 8) & 0xFF);
			raw[4] = (byte)((validity) & 0xFF);

			raw[5] = (byte)((id >> 24) & 0xFF);
			raw[6] = (byte)((id >> 16) & 0xFF);
			raw[7] = (byte)((id >> 8) & 0xFF);
			raw[8] = (byte)((id) & 0xFF);

			string base64 = Convert.ToBase64String(raw, 0, raw.Length);

			// Leading 'A' characters, which stand for zero bits, are stripped to shorten the ID.
			// TryParseUniqueId pads them back, so the round trip gives the same values.
			return base64.TrimStart('A');
		}

		/// <summary>
		/// Parses string unique ID (UID) into separated UIDVALIDITY and UID values.
		/// </summary>
		/// <param name="uniqueId">String unique ID.</param>
		/// <param name="validity">UIDVALIDITY value contained in the unique ID.</param>
		/// <param name="id">UID value contained in the unique ID.</param>
		/// <returns>True, if the parsing was successful. False otherwise.</returns>
		/// <exception cref="ArgumentNullException">Parameter <c>uniqueId</c> is null.</exception>
		public static bool ParseUniqueId(string uniqueId, out long validity, out long id)
		{
			if (uniqueId == null)
				throw new ArgumentNullException("uniqueId");

			validity = 0;
			id = 0;

			uint _validity, _id;

			if (TryParseUniqueId(uniqueId, out _validity, out _id))
			{
				validity = _validity;
				id = _id;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Builds unique ID (UID) from separated UIDVALIDITY and UID values.
		/// </summary>
		/// <param name="validity">UIDVALIDITY value to build unique ID from.</param>
		/// <param name="id">UID value to build unique ID from.</param>
		/// <returns>Unique ID specified by server and folder.</returns>
		/// <exception cref="OverflowException"><paramref name="validity"/> or <paramref name="id"/> is out of valid range.</exception>
		public static string BuildUniqueId(long validity, long id)
		{
			// The long overload exists for callers that have no uint. Values outside 0 to
			// 0xFFFFFFFF are rejected instead of being truncated.
			if (validity > 0xFFFFFFFFL || validity < 0)
				throw Utils.CreateOutOfRangeException("validity", validity, "Argument is out of range of valid values.");

			if (id > 0xFFFFFFFFL || id < 0)
				throw Utils.CreateOutOfRangeException("id", id, "Argument is out of range of valid values.");

			return BuildUniqueId((uint)validity, (uint)id);
		}

		/// <summary>
		/// No validation, mode check or Recalculate is done here. The caller is responsible for
		/// order and merging.
		/// </summary>
		internal void AddId(uint id)
		{
			_ranges.Add(new ImapMessageRange(id, id));
		}
		internal int RangesCount
		{
			get { return _ranges.Count; }
		}

		internal void Recalculate()
		{
			_ranges.Sort();

			// Decrementing i after a merge tests the merged range again against its new neighbour,
			// so chains such as 1, 2, 3 collapse into 1:3.
			for (int i = 0; i < _ranges.Count - 1; i++)
			{
				ImapMessageRange firstRange = (ImapMessageRange)_ranges[i];
				ImapMessageRange secondRange = (ImapMessageRange)_ranges[i + 1];

				firstRange = firstRange.ConnectWith(secondRange);

				if (firstRange != null)
				{
					// The merged range replaces the pair. Removing index i shifts the second range
					// into slot i, which is then overwritten.
					_ranges.RemoveAt(i);
					_ranges[i] = firstRange;

					i--;
				}
			}
		}

		internal static void CheckUniqueId(string uniqueId)
		{
			if (uniqueId == null)
				throw new ArgumentNullException("uniqueId");

			uint dir, id;

			if (!TryParseUniqueId(uniqueId, out dir, out id))
				throw new ArgumentException("Specified unique ID is invalid.", "uniqueId");
		}

		internal static void CheckSequenceNumber(int sequenceNumber)
		{
			if (sequenceNumber <= 0 || sequenceNumber == int.MaxValue)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");
		}

		internal static ImapMessageSet FromUniqueId(string uniqueId)
		{
			if (uniqueId == null)
				throw new ArgumentNullException("uniqueId");

			uint validity, id;

			if (!TryParseUniqueId(uniqueId, out validity, out id))
				throw new ArgumentException("Specified unique ID is invalid.", "uniqueId");

			ImapMessageSet ms = new ImapMessageSet(ImapMessageSetMode.UniqueId, validity);
			ms.AddId(id);
			return ms;
		}

		internal static ImapMessageSet FromSequenceNumber(int sequenceNumber)
		{
			if (sequenceNumber <= 0 || sequenceNumber == int.MaxValue)
				throw Utils.CreateOutOfRangeException("sequenceNumber", sequenceNumber, "Specified sequence number is out of range. Must be greater than 0 and less than Int32.MaxValue.");

			ImapMessageSet ms = new ImapMessageSet(ImapMessageSetMode.SequenceNumber, 0);
			ms.AddId((uint)sequenceNumber);
			return ms;
		}
	}
}
