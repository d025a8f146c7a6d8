/*
 * Builds IMAP SEARCH criteria as a tree and turns that tree into protocol tokens or text. Leaf
 * nodes hold a search keyword plus its arguments in args, and And, Or and Not nodes hold child
 * nodes in parameters. The static factories check their input, build leaves and combine nodes, and
 * And and Or return a lone child unwrapped. Before sending, a caller runs CheckAscii over the tree
 * to learn whether every string survives the chosen encoding and whether all of them are 7-bit. It
 * then calls Serialize with that flag to append tokens to a list, and ToString does the same with
 * the flag false and joins the tokens into text.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;

namespace Rebex.Net
{
	/// <summary>
	/// Represents an IMAP search parameter.
	/// </summary>
	/// <remarks>
	/// <para>
	/// <B>Thread safety:</B> Public static (Shared in Visual Basic) members of this type are safe for multithreaded operations. Instance members are not guaranteed to be thread safe.
	/// </para>
	/// </remarks>
	[ComVisibleAttribute(false)]
	public class ImapSearchParameter
	{
		/// <summary>
		/// Decides which array is used: Leaf nodes use args and leave parameters null, while And,
		/// Or and Not nodes use parameters and leave args null.
		/// </summary>
		private readonly ImapSearchParameterType type;
		/// <summary>
		/// Child nodes of a composite, stored by reference as passed to the constructor; And and Or
		/// nodes built by the factories always hold at least two, and Not holds exactly one.
		/// </summary>
		private readonly ImapSearchParameter[] parameters;
		/// <summary>
		/// For a leaf, element 0 is the keyword string, or an ImapMessageSet for a plain
		/// sequence-number set; the later elements are its arguments (strings, DateTime, long or a
		/// message set).
		/// </summary>
		private readonly object[] args;
		/// <summary>
		/// English three-letter month names indexed by Month - 1, used by FormatDateForSearch
		/// instead of culture-dependent month names.
		/// </summary>
		private static readonly string[] months;

		/// <summary>
		/// Date part of DateTime.MinValue; the range factories read a lower bound equal to it as
		/// "no lower bound".
		/// </summary>
		private static readonly DateTime MinDate;
		/// <summary>
		/// Date part of DateTime.MaxValue; an upper bound equal to it means "no upper bound", which
		/// also avoids AddDays(1) running past the largest DateTime.
		/// </summary>
		private static readonly DateTime MaxDate;

		/// <summary>
		/// Initializes a new instance of the <see cref="ImapSearchParameter"/> class.
		/// </summary>
		/// <param name="type">Search parameter type.</param>
		/// <param name="parameters">Search parameter sub-parameters (arguments).</param>
		private ImapSearchParameter(ImapSearchParameterType type, params ImapSearchParameter[] parameters)
		{
			// Composite node; the caller's array itself is kept, so it must not be changed after
			// construction.
			this.type = type;
			this.parameters = parameters;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ImapSearchParameter"/> class.
		/// </summary>
		/// <param name="nameOrValue">Search parameter name or value.</param>
		private ImapSearchParameter(params object[] nameOrValue)
		{
			// Leaf node; the whole argument list, keyword included, becomes args.
			this.type = ImapSearchParameterType.Leaf;
			this.args = nameOrValue;
		}

		static ImapSearchParameter()
		{
			MinDate = DateTime.MinValue.Date;
			MaxDate = DateTime.MaxValue.Date;

			months = new string[]
				{
					"Jan", "Feb", "Mar", "Apr", "May", "Jun",
					"Jul", "Aug", "Sep", "Oct", "Nov", "Dec"
				};
		}

		/// <summary>
		/// Gets the search type.
		/// </summary>
		/// <value>The search type.</value>
		public ImapSearchParameterType Type { get { return type; } }

		/// <summary>
		/// Gets the sub-parameter count.
		/// </summary>
		/// <value>Sub-parameter count.</value>
		public int ChildCount
		{
			// Leaves have a null parameters array, so they report zero children instead of
			// throwing.
			get
			{
				if (parameters != null)
					return parameters.Length;
				return 0;
			}
		}

		/// <summary>
		/// Gets sub-parameter of this search parameter at the specified index.
		/// </summary>
		/// <param name="index">Sub-parameter index.</param>
		/// <returns>Sub-parameter.</returns>
		public ImapSearchParameter this[int index] { get { return parameters[index]; } }

		/// <summary>
		/// Gets the name of this search parameter.
		/// </summary>
		/// <value>The name of this search parameter or null if SearchType is not Leaf.</value>
		public string Name
		{
			get
			{
				// Only leaves have a name; composites return null.
				if (type != ImapSearchParameterType.Leaf)
					return null;
				string stringValue = args[0] as string;
				// The first argument is not a string only for a leaf built by MessageSet from a
				// sequence-number set, which is reported under the name "NUMBER".
				if (stringValue == null)
					return "NUMBER";
				return stringValue;
			}
		}

		/// <summary>
		/// Gets the value of this search parameter.
		/// </summary>
		/// <value>The value of this search parameter or null if SearchType is not Leaf or this instance does not have value.</value>
		public object Value
		{
			// Returns the leaf's argument in a shape that depends on the keyword; flag keywords
			// such as SEEN have no argument.
			get
			{
				if (type != ImapSearchParameterType.Leaf)
					return null;
				// A sequence-number leaf holds the set as its only element, so the set itself is
				// the value.
				if (args[0] is ImapMessageSet)
					return args[0];
				if (args.Length == 1)
					return null;
				// HEADER leaves carry two arguments, the header name and the query term, and
				// return them as a two-element string array.
				if (Name == "HEADER")
					return new string[] { (string)args[1], (string)args[2] };
				// For all other leaves the single argument is returned as stored, e.g. a DateTime
				// for ON, a long for LARGER or an ImapMessageSet for UID.
				return args[1];
			}
		}

		private static ImapSearchParameter Create(params object[] nameOrValue)
		{
			return new ImapSearchParameter(nameOrValue);
		}

		/// <summary>
		/// Returns false as soon as any string argument in the subtree does not round-trip through
		/// encoding, and clears isAsciiEncoding when any character is above 127. The flag is only
		/// ever cleared here, so the caller must set it first; it is shared through ref across the
		/// whole tree.
		/// </summary>
		internal bool CheckAscii(Encoding encoding, ref bool isAsciiEncoding)
		{
			switch (this.type)
			{
				case ImapSearchParameterType.Leaf:
					for (int i = 0; i < args.Length; i++)
					{
						// Only string arguments are checked; dates, sizes and message sets are
						// formatted later as ASCII text.
						string v = args[i] as string;
						if (v != null)
						{
							if (isAsciiEncoding)
							{
								// Once the flag is cleared, further strings skip this scan but are
								// still round-trip checked.
								for (int j = 0; j < v.Length; j++)
								{
									char c = v[j];
									if (c > 127)
									{
										isAsciiEncoding = false;
										break;
									}
								}
							}
							byte[] bytes = encoding.GetBytes(v);
							string roundtrip = encoding.GetString(bytes, 0, bytes.Length);
							// A character the encoding cannot represent comes back changed (for
							// example as a replacement character), so the decoded text differs and
							// the tree is rejected.
							if (v != roundtrip)
								return false;
						}
					}
					return true;
				case ImapSearchParameterType.And:
				case ImapSearchParameterType.Or:
				case ImapSearchParameterType.Not:
					// Composites stop at the first child that fails.
					for (int i = 0; i < parameters.Length; i++)
					{
						if (!parameters[i].CheckAscii(encoding, ref isAsciiEncoding))
							return false;
					}
					return true;
				default:
					throw new Exception("Invalid use of method.");
			}
		}

		/// <summary>
		/// Appends tokens in prefix order: keyword strings, argument strings and ImapSpecialChars
		/// block markers that stand for parentheses. The isAsciiEncoding flag should be the one
		/// produced by CheckAscii on the same tree.
		/// </summary>
		internal void Serialize(IList collection, bool isAsciiEncoding)
		{
			switch (this.type)
			{
				case ImapSearchParameterType.And:
					{
						if (parameters.Length < 2)
							throw new Exception("Invalid count of arguments.");
						// Search keys written one after another are ANDed by IMAP, so an And node
						// is just its children's tokens in sequence.
						for (int i = 0; i < parameters.Length; i++)
						{
							parameters[i].Serialize(collection, isAsciiEncoding);
						}
					}
					break;
				case ImapSearchParameterType.Or:
					{
						if (parameters.Length < 2)
							throw new Exception("Invalid count of arguments.");
						// IMAP OR takes exactly two keys, so any number of children is split into
						// nested pairs by GroupOr.
						this.GroupOr(collection, isAsciiEncoding, 0, parameters.Length);
					}
					break;
				case ImapSearchParameterType.Not:
					{
						if (parameters.Length != 1)
							throw new Exception("Invalid count of arguments.");
						// A one-token leaf such as SEEN can follow NOT directly; anything longer,
						// such as FROM x or an And of several keys, is put in parentheses so that
						// NOT covers all of it.
						if (parameters[0].Type == ImapSearchParameterType.Leaf && parameters[0].args.Length == 1)
						{
							collection.Add("NOT");
							parameters[0].Serialize(collection, isAsciiEncoding);
						}
						else
						{
							collection.Add("NOT");
							collection.Add(ImapSpecialChars.BlockBegin);
							parameters[0].Serialize(collection, isAsciiEncoding);
							collection.Add(ImapSpecialChars.BlockEnd);
						}
					}
					break;
				case ImapSearchParameterType.Leaf:
					{
						if (isAsciiEncoding)
						{
							string name = args[0] as string;
							if (name != null)
							{
								if (name == "FROM" || name == "TO" || name == "CC" || name == "BCC")
								{
									collection.Add("HEADER");
									collection.Add(name);
									collection.Add(args[1]);
									// The rewritten form already includes the argument, so the
									// general loop below must not run.
									return;
								}
							}
						}

						// Each argument becomes one token: dates in IMAP date form, parenthesis
						// objects as they are, anything else through ToString (a long 1023 becomes
						// "1023").
						for (int i = 0; i < args.Length; i++)
						{
							object value = args[i];
							if (value is DateTime)
							{
								collection.Add(FormatDateForSearch((DateTime)value));
							}
							else if (value is ImapParenthesis)
							{
								collection.Add(value);
							}
							else
							{
								collection.Add(value.ToString());
							}
						}
					}
					break;
				default:
					throw new Exception("Invalid use of method.");
			}
		}

		/// <summary>
		/// Writes children begin to end-1 as a balanced binary OR tree with every operand
		/// parenthesized. With 5 children: middle = 2, giving OR (OR (p0) (p1)) (OR (p2) (OR (p3)
		/// (p4))), so nesting grows with the logarithm of the count.
		/// </summary>
		private void GroupOr(IList collection, bool isAsciiEncoding, int begin, int end)
		{
			int count = end - begin;
			// An empty range only arises from a wrong begin or end; Serialize always passes at
			// least two children.
			if (count <= 0)
				throw new Exception("Invalid use of method.");
			if (count == 1)
			{
				// A single child is written bare because the caller has already opened a
				// parenthesis around it.
				parameters[begin].Serialize(collection, isAsciiEncoding);
				return;
			}
			else if (count == 2)
			{
				collection.Add("OR");
				collection.Add(ImapSpecialChars.BlockBegin);
				parameters[begin].Serialize(collection, isAsciiEncoding);
				collection.Add(ImapSpecialChars.BlockEnd);
				collection.Add(ImapSpecialChars.BlockBegin);
				parameters[begin + 1].Serialize(collection, isAsciiEncoding);
				collection.Add(ImapSpecialChars.BlockEnd);
				return;
			}
			else
			{
				// Integer division puts the smaller half on the left when the count is odd, e.g.
				// begin 2, end 5 gives middle 3.
				int middle = (begin + end) / 2;
				collection.Add("OR");
				collection.Add(ImapSpecialChars.BlockBegin);
				GroupOr(collection, isAsciiEncoding, begin, middle);
				collection.Add(ImapSpecialChars.BlockEnd);
				collection.Add(ImapSpecialChars.BlockBegin);
				GroupOr(collection, isAsciiEncoding, middle, end);
				collection.Add(ImapSpecialChars.BlockEnd);
			}
		}

		/// <inheritdoc/>
		/// <remarks>
		/// Thread safety: <see cref="ImapSearchParameter"/> members are not guaranteed to be thread safe.
		/// </remarks>
		public override string ToString()
		{
			ArrayList collection = new ArrayList();
			// The flag is false here, so address criteria keep their FROM, TO, CC or BCC keyword
			// in the text.
			Serialize(collection, false);
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < collection.Count; i++)
			{
				// A space separates tokens except right after an opening block marker or right
				// before a closing one, giving "OR (SEEN) (DELETED)" rather than "( SEEN )".
				if (i > 0 && collection[i - 1] != ImapSpecialChars.BlockBegin && collection[i] != ImapSpecialChars.BlockEnd)
				{
					sb.Append(' ');
				}
				string item = collection[i] as string;
				if (item != null)
				{
					// Strings are written as an atom when CookAtom accepts them and otherwise in
					// quoted form from CookQ; other tokens, such as block markers, are appended
					// through their own ToString.
					sb.Append(ImapUtil.CookAtom(item) ?? ImapUtil.CookQ(item));
				}
				else
				{
					sb.Append(collection[i]);
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// Removes null entries and fails if nothing is left. For example [a, null, b] becomes a
		/// new array [a, b], while [null] or an empty array throws ArgumentException. A new array
		/// is made only when a null is present.
		/// </summary>
		private static ImapSearchParameter[] CheckParameters(ImapSearchParameter[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");
			int nullRef = Array.IndexOf(parameters, null);
			if (nullRef >= 0)
			{
				ArrayList al = new ArrayList();
				foreach (ImapSearchParameter sp in parameters)
				{
					if (sp != null)
						al.Add(sp);
				}
				parameters = (ImapSearchParameter[])al.ToArray(typeof(ImapSearchParameter));
			}
			if (parameters.Length == 0)
				throw new ArgumentException("At least one search parameter must be specified.", "parameters");
			return parameters;
		}

		/// <summary>
		/// Creates a search parameter which matches messages that match all specified search parameters.
		/// </summary>
		/// <param name="parameters">Search parameters.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter And(params ImapSearchParameter[] parameters)
		{
			parameters = CheckParameters(parameters);
			// A single remaining criterion is returned itself, which keeps Serialize's rule of at
			// least two children for every And node built here.
			if (parameters.Length == 1)
				return parameters[0];
			return new ImapSearchParameter(ImapSearchParameterType.And, parameters);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that match at least one of specified search parameters.
		/// </summary>
		/// <param name="parameters">Search parameters.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Or(params ImapSearchParameter[] parameters)
		{
			parameters = CheckParameters(parameters);
			// As with And, a single criterion is returned unwrapped.
			if (parameters.Length == 1)
				return parameters[0];
			return new ImapSearchParameter(ImapSearchParameterType.Or, parameters);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not match the specified search parameter.
		/// </summary>
		/// <param name="parameter">Search parameter.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Not(ImapSearchParameter parameter)
		{
			if (parameter == null)
				throw new ArgumentNullException("parameter");
			// No simplification is done; Not(Not(x)) serializes as NOT (NOT ...).
			return new ImapSearchParameter(ImapSearchParameterType.Not, parameter);
		}
		/// <summary>
		/// Creates a search parameter which matches messages that were internally dated (arrived) on the specified day.
		/// </summary>
		/// <param name="on">The date.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Arrived(DateTime on)
		{
			// Only the year is checked; any time of day is dropped later because
			// FormatDateForSearch writes only day, month and year.
			if (on.Year < 1970) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("on", on, "Argument is out of range of valid values.");
			return Create(new object[] { "ON", on });
		}

		/// <summary>
		/// Creates a search parameter which matches messages that were internally dated (arrived) on or later than the start date and before the end date. The lower and upper bounds are inclusive.
		/// </summary>
		/// <param name="since">Lower bound.</param>
		/// <param name="before">Upper bound.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Arrived(DateTime since, DateTime before)
		{
			// Bounds compare by calendar day only, so times of day cannot make since exceed before
			// on the same day.
			since = since.Date;
			before = before.Date;

			if (since > before)
				throw new ArgumentException("Lower bound is greater that upper bound.", "since");

			// The smallest DateTime is allowed as a lower bound because it means "no lower bound"
			// and is never sent.
			if (since.Year < 1970 && since != MinDate) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("since", since, "Argument is out of range of valid values.");
			if (before.Year < 1970) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("before", before, "Argument is out of range of valid values.");

			// A one-day range is sent as a single ON criterion.
			if (since == before)
			{
				return Arrived(since);
			}
			else
			{
				// IMAP BEFORE is exclusive, so one day is added to make the upper bound inclusive.
				// For example since 1 Mar 2020 and before 5 Mar 2020 give SINCE 01-Mar-2020 BEFORE
				// 06-Mar-2020.
				if (since > MinDate)
				{
					if (before < MaxDate)
					{
						ImapSearchParameter[] gr = new ImapSearchParameter[2];
						gr[0] = Create("SINCE", since);
						gr[1] = Create("BEFORE", before.AddDays(1));
						return And(gr);
					}
					else
					{
						return Create("SINCE", since);
					}
				}
				else
				{
					// With neither bound set, the range matches every message.
					if (before < MaxDate)
						return Create("BEFORE", before.AddDays(1));
					else
						return All;
				}
			}
		}

		/// <summary>
		/// Creates a search parameter which matches messages that have the Date: header field indicating they were sent on the specified day.
		/// </summary>
		/// <param name="on">The date.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Sent(DateTime on)
		{
			// Same check as Arrived(on), applied to the Date header.
			if (on.Year < 1970) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("on", on, "Argument is out of range of valid values.");
			return Create(new object[] { "SENTON", on });
		}

		/// <summary>
		/// Creates a search parameter which matches messages that have the Date: header field indicating they were sent on or later than the start date and before the end date. The lower and upper bounds are inclusive.
		/// </summary>
		/// <param name="since">Lower bound.</param>
		/// <param name="before">Upper bound.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Sent(DateTime since, DateTime before)
		{
			// Mirrors Arrived(since, before) using SENTON, SENTSINCE and SENTBEFORE, with the same
			// day truncation, inclusive-bound shift and unbounded cases.
			since = since.Date;
			before = before.Date;

			if (since > before)
				throw new ArgumentException("Lower bound is greater that upper bound.", "since");

			if (since.Year < 1970 && since != MinDate) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("since", since, "Argument is out of range of valid values.");
			if (before.Year < 1970) // IMAP does not accept pre-1970 dates
				throw Utils.CreateOutOfRangeException("before", before, "Argument is out of range of valid values.");

			if (since == before)
			{
				return Sent(since);
			}
			else
			{
				if (since > MinDate)
				{
					if (before < MaxDate)
					{
						ImapSearchParameter[] gr = new ImapSearchParameter[2];
						gr[0] = Create("SENTSINCE", since);
						gr[1] = Create("SENTBEFORE", before.AddDays(1));
						return And(gr);
					}
					else
					{
						return Create("SENTSINCE", since);
					}
				}
				else
				{
					if (before < MaxDate)
						return Create("SENTBEFORE", before.AddDays(1));
					else
						return All;
				}
			}
		}

		/// <summary>
		/// Creates a search parameter which matches messages having RFC-2822 size inside a range. The lower and upper bounds are inclusive.
		/// </summary>
		/// <param name="min">Lower bound.</param>
		/// <param name="max">Upper bound.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Size(long min, long max)
		{
			// Both bounds are inclusive, and a negative bound or an inverted range is rejected.
			if (min < 0)
				throw Utils.CreateOutOfRangeException("min", min, "Argument is out of range of valid values.");
			if (max < 0)
				throw Utils.CreateOutOfRangeException("max", max, "Argument is out of range of valid values.");
			if (min > max)
				throw new ArgumentException("Lower bound is greater that upper bound.", "min");

			// IMAP LARGER and SMALLER are strict comparisons, so the bounds are widened by one.
			// For example min 100 and max 200 give LARGER 99 SMALLER 201.
			min--;
			// long.MaxValue is not incremented, which would overflow; it stays and is treated as
			// having no upper bound.
			if (max < long.MaxValue)
				max++;

			// A min of 0 or 1 leaves min at -1 or 0, so no LARGER criterion is sent; Size(0,
			// long.MaxValue) therefore matches all messages.
			if (min > 0)
			{
				if (max < long.MaxValue)
				{
					ImapSearchParameter[] gr = new ImapSearchParameter[2];
					gr[0] = Create("LARGER", min);
					gr[1] = Create("SMALLER", max);
					return And(gr);
				}
				else
				{
					return Create("LARGER", min);
				}
			}
			else
			{
				if (max < long.MaxValue)
					return Create("SMALLER", max);
				else
					return All;
			}
		}

		/// <summary>
		/// Creates a search parameter which matches messages having text in the Subject: header field.
		/// </summary>
		/// <param name="queryTerm">The query to search for.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Subject(string queryTerm)
		{
			// Empty terms are rejected here and in the other text factories, so every leaf they
			// build carries a non-empty string.
			if (queryTerm == null)
				throw new ArgumentNullException("queryTerm");
			if (queryTerm.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "queryTerm");
			return Create("SUBJECT", queryTerm);
		}

		/// <summary>
		/// Creates a search parameter which matches messages containing text in various parts of the message, such as in the 'Subject:' header, the 'From:' and 'To:', in the message body etc.
		/// </summary>
		/// <param name="queryTerm">The query to search for.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter FullText(string queryTerm)
		{
			if (queryTerm == null)
				throw new ArgumentNullException("queryTerm");
			if (queryTerm.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "queryTerm");
			return Create("TEXT", queryTerm);
		}

		/// <summary>
		/// Creates a search parameter which matches messages containing text somewhere in the message body.
		/// </summary>
		/// <param name="queryTerm">The query to search for.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Body(string queryTerm)
		{
			if (queryTerm == null)
				throw new ArgumentNullException("queryTerm");
			if (queryTerm.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "queryTerm");
			return Create("BODY", queryTerm);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that have header with the specified name containing the specified string.
		/// </summary>
		/// <param name="headerName">Header name (empty name means "*"). Header name syntax is described in RFC 2822.</param>
		/// <param name="queryTerm">The query to search for.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Header(string headerName, string queryTerm)
		{
			// A null header name is stored as an empty name instead of being rejected.
			if (headerName == null)  // To Any Header case
				headerName = "";
			if (queryTerm == null)
				throw new ArgumentNullException("queryTerm");
			if (queryTerm.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "queryTerm");
			// header name syntax check allows alphanumeric characters and dashes only
			for (int i = 0; i < headerName.Length; i++)
			{
				// An empty name skips this loop and is accepted.
				char c = headerName[i];
				if (c < 'a' || c > 'z')
				{
					if (c < 'A' || c > 'Z')
					{
						if (c < '0' || c > '9')
						{
							if (c != '-')
							{
								throw new ArgumentException("Header name is invalid.", "headerName");
							}
						}
					}
				}
			}
			// The leaf holds three elements, which is why Value returns a header name and term
			// pair for HEADER.
			return Create("HEADER", headerName, queryTerm);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that contain the specified email address in the From header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter From(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			// Stored as FROM; Serialize turns this into HEADER FROM when the tree's text is all
			// ASCII.
			return Create("FROM", address);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that contain the specified email address in the To header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter To(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Create("TO", address);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that contain the specified email address in the Cc header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter CC(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Create("CC", address);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that contain the specified email address in the Bcc header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Bcc(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Create("BCC", address);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that contain the specified keyword in their flags.
		/// </summary>
		/// <param name="keyword">The keyword.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter Keyword(string keyword)
		{
			if (keyword == null)
				throw new ArgumentNullException("keyword");
			if (keyword.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "keyword");
			// The keyword is passed to ImapUtil.VerifyKeywords before the leaf is built, so the
			// leaf is created only if that call returns.
			ImapUtil.VerifyKeywords(new string[] { keyword });
			return Create("KEYWORD", keyword);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not contain the specified keyword in their flags.
		/// </summary>
		/// <param name="keyword">The keyword.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter NotKeyword(string keyword)
		{
			if (keyword == null)
				throw new ArgumentNullException("keyword");
			if (keyword.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "keyword");
			ImapUtil.VerifyKeywords(new string[] { keyword });
			return Create("UNKEYWORD", keyword);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that belongs to the specified message set.
		/// </summary>
		/// <param name="messageSet">The message set.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter MessageSet(ImapMessageSet messageSet)
		{
			// An empty set is rejected because it cannot be written as a search key.
			if (messageSet == null)
				throw new ArgumentNullException("messageSet");
			if (messageSet.RangesCount == 0)
				throw new ArgumentException("Message set cannot be empty.", "messageSet");
			// A UID set is sent after the UID keyword; a sequence-number set is stored alone and
			// sent as the set's text, which is why Name reports "NUMBER" for it.
			if (messageSet.IsUniqueIdSet)
				return Create("UID", messageSet);
			return Create(messageSet);
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not contain the specified email address in the From header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter NotFrom(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			// This leaf has two tokens, so Not wraps it, e.g. NOT (FROM x), or NOT (HEADER FROM x)
			// in ASCII mode.
			return Not(Create("FROM", address));
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not contain the specified email address in the To header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter NotTo(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Not(Create("TO", address));
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not contain the specified email address in the Cc header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter NotCC(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Not(Create("CC", address));
		}

		/// <summary>
		/// Creates a search parameter which matches messages that do not contain the specified email address in the Bcc header.
		/// </summary>
		/// <param name="address">Email address.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter NotBcc(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");
			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");
			return Not(Create("BCC", address));
		}

		/// <summary>
		/// Creates a search parameter which matches messages that have all the specified flags.
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter HasFlagsAllOf(ImapMessageFlags flags)
		{
			// Each flag bit adds one keyword, and And combines them, returning a single keyword
			// unwrapped. Seen | Flagged gives FLAGGED SEEN, in the order of these checks rather
			// than bit order; no matching bits give ALL.
			ArrayList al = new ArrayList();
			if ((flags & ImapMessageFlags.Answered) != 0)
			{
				al.Add(Create("ANSWERED"));
			}
			if ((flags & ImapMessageFlags.Deleted) != 0)
			{
				al.Add(Create("DELETED"));
			}
			if ((flags & ImapMessageFlags.Draft) != 0)
			{
				al.Add(Create("DRAFT"));
			}
			if ((flags & ImapMessageFlags.Flagged) != 0)
			{
				al.Add(Create("FLAGGED"));
			}
			if ((flags & ImapMessageFlags.Seen) != 0)
			{
				al.Add(Create("SEEN"));
			}
			if ((flags & ImapMessageFlags.Recent) != 0)
			{
				al.Add(Create("RECENT"));
			}
			if (al.Count == 0)
				return All;
			else
				return And((ImapSearchParameter[])al.ToArray(typeof(ImapSearchParameter)));
		}

		/// <summary>
		/// Creates a search parameter which matches messages that have none of the specified flags.
		/// </summary>
		/// <param name="flags">The flags.</param>
		/// <returns>Search parameter.</returns>
		public static ImapSearchParameter HasFlagsNoneOf(ImapMessageFlags flags)
		{
			// Uses the negated keywords, with Recent mapped to OLD; no matching bits give ALL, and
			// several give an And of the negations.
			ArrayList al = new ArrayList();
			if ((flags & ImapMessageFlags.Answered) != 0)
			{
				al.Add(Create("UNANSWERED"));
			}
			if ((flags & ImapMessageFlags.Deleted) != 0)
			{
				al.Add(Create("UNDELETED"));
			}
			if ((flags & ImapMessageFlags.Draft) != 0)
			{
				al.Add(Create("UNDRAFT"));
			}
			if ((flags & ImapMessageFlags.Flagged) != 0)
			{
				al.Add(Create("UNFLAGGED"));
			}
			if ((flags & ImapMessageFlags.Seen) != 0)
			{
				al.Add(Create("UNSEEN"));
			}
			if ((flags & ImapMessageFlags.Recent) != 0)
			{
				al.Add(Create("OLD"));
			}
			if (al.Count == 0)
				return All;
			else
				return And((ImapSearchParameter[])al.ToArray(typeof(ImapSearchParameter)));
		}

		/// <summary>
		/// Gets a search parameter which matches recent messages.
		/// </summary>
		public static ImapSearchParameter Recent { get { return Create("RECENT"); } }

		/// <summary>
		/// Gets a search parameter which matches messages with the \Deleted flag set.
		/// </summary>
		public static ImapSearchParameter Deleted { get { return Create("DELETED"); } }

		/// <summary>
		/// Gets a search parameter which matches recent, unseen messages.
		/// </summary>
		public static ImapSearchParameter New { get { return Create("NEW"); } }

		/// <summary>
		/// Gets a search parameter which matches messages that are not recent; that is, which were delivered on a previous session, even if that session had the mailbox selected.
		/// </summary>
		public static ImapSearchParameter NotRecent { get { return Create("OLD"); } }

		/// <summary>
		/// Gets a search parameter which matches messages that have not been marked seen.
		/// </summary>
		public static ImapSearchParameter NotSeen { get { return Create("UNSEEN"); } }

		/// <summary>
		/// Gets a search parameter which matches messages that have not been marked seen.
		/// </summary>
		public static ImapSearchParameter Unread { get { return NotSeen; } }

		/// <summary>
		/// Gets a search parameter which matches all messages.
		/// </summary>
		public static ImapSearchParameter All { get { return Create("ALL"); } }

		/// <summary>
		/// Writes the day as two digits, the month from the months table and the year as four
		/// digits, using the invariant culture so the digits are not localized. 5 March 2021 gives
		/// "05-Mar-2021"; the time of day and Kind are ignored.
		/// </summary>
		private static string FormatDateForSearch(DateTime value)
		{
			string month = months[value.Month - 1];
			return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:00}-{1}-{2:0000}", value.Day, month, value.Year); // IMAP month and date format is "20-Mar-2003"
		}
	}
}
