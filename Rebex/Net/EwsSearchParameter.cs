using System;
using System.Collections.Generic;
#if EWS_ELEMENT_RESOLVER // MEF usings nothing here uses
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
#endif
using Rebex.Exchange;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Xml;


namespace Rebex.Net
{
	/// <summary>
	/// Represents a search parameter that consists of a hierarchical combination of conditions.
	/// </summary>
	[ComVisible(false)]
	public class EwsSearchParameter
	{

		private readonly Rebex.Exchange.SearchExpression _parameter;

		private EwsSearchParameter(Rebex.Exchange.SearchExpression parameter)
		{
			_parameter = parameter;
		}

		internal Rebex.Exchange.SearchExpression InternalValue
		{
			get { return _parameter; }
		}

		#region [Composite Search Parameters]

		/// <summary>
		/// [CP]
		/// Specifies that match for all parameters is needed to fulfill the condition.
		/// May be used to build a composite search parameter.
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public static EwsSearchParameter And(params EwsSearchParameter[] parameters)
		{
			parameters = CheckParameters(parameters);

			// A single parameter is returned as the same instance, with no And wrapper around it.
			// Changes made through Optimize therefore reach the caller's object.
			if (parameters.Length == 1)
				return parameters[0];

			Rebex.Exchange.And param = new Rebex.Exchange.And();
			// Child order follows argument order. The inner expressions are shared by reference
			// with the argument wrappers, not cloned.
			param.Items = EwsSearchParameter.Concat(parameters);

			return EwsSearchParameter.Cast(param);
		}

		/// <summary>
		/// [CP]
		/// Specifies that match at least one parameter is needed to fulfill the condition.
		/// May be used to build a composite search parameter.
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		public static EwsSearchParameter Or(params EwsSearchParameter[] parameters)
		{
			parameters = CheckParameters(parameters);

			// Same single-parameter shortcut as in And: no Or node is built for one operand.
			if (parameters.Length == 1)
				return parameters[0];

			Rebex.Exchange.Or param = new Rebex.Exchange.Or();
			param.Items = EwsSearchParameter.Concat(parameters);

			return EwsSearchParameter.Cast(param);
		}

		/// <summary>
		/// [CP]
		/// Specifies that a parameter must not match to fulfill the condition. 
		/// May be used to build a composite search parameter.
		/// </summary>
		/// <param name="parameter">Parameter</param>
		/// <exception cref="ArgumentNullException"><paramref name="parameter"/> is a <see langword="null"/> reference.</exception>
		/// <returns></returns>
		public static EwsSearchParameter Not(EwsSearchParameter parameter)
		{
			if (parameter == null)
				throw new ArgumentNullException("parameter");

			ObjectNot param = new ObjectNot();
			// The inner expression is shared, not copied. A later Optimize on either wrapper
			// affects both.
			param.Inner = parameter._parameter;

			return EwsSearchParameter.Cast(param);
		}

		#endregion

		#region [Time]

		/// <summary>
		/// [CP]
		/// Specifies that matched items must have been arrived on the specified date.
		/// Time of the day is ignored.
		/// </summary>
		/// <param name="on">Specific date.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="on"/> is not within valid range.</exception>
		/// <returns></returns>
		public static EwsSearchParameter Arrived(DateTime on)
		{
			// Dates before 1970 are rejected. Only the year is checked, so 1 January 1970 at any
			// time is accepted.
			if (on.Year < 1970)
				throw Utils.CreateOutOfRangeException("on", on, "Argument is out of range of valid values.");

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.On(on, UnindexedFieldURIType.itemDateTimeReceived));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the time when messages arrived must be within a specific time range.
		/// </summary>
		/// <param name="since">Earliest date or nothing to indicate there is no earliest limit.</param>
		/// <param name="before">Latest date or nothing to indicate there is no latest limit.</param>
		/// <exception cref="ArgumentException">Both <paramref name="before"/> and <paramref name="since"/> are <see langword="null"/> references or lower bound is greater than upper bound.</exception>
		/// <returns></returns>
		public static EwsSearchParameter Arrived(DateTime? since, DateTime? before)
		{
			if (!since.HasValue && !before.HasValue)
				throw new ArgumentException("At least one date must have a value.");

			// Equal bounds pass this check and give a range that matches nothing, because the
			// upper bound is exclusive.
			if (since.HasValue && before.HasValue)
				if (before.Value < since.Value)
					throw new ArgumentException("Lower bound is greater that upper bound.", "since");

			SearchExpression parameter = null;
			IsGreaterThanOrEqualTo leParam = null;
			IsLessThan geParam = null;
			PathToUnindexedField leftSide = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.itemDateTimeReceived);

			// The lower bound is inclusive and the upper bound is exclusive. For example, since 1
			// May and before 2 May matches items received at or after 1 May 00:00 and earlier than
			// 2 May 00:00.
			if (since != null)
			{
				leParam = new IsGreaterThanOrEqualTo();
				leParam.Item = leftSide;
				leParam.FieldURIOrConstant = new FieldURIOrConstant();
				leParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.ConvertDateTimeToString(since.Value);
				parameter = leParam;
			}

			if (before != null)
			{
				geParam = new IsLessThan();
				geParam.Item = leftSide;
				geParam.FieldURIOrConstant = new FieldURIOrConstant();
				geParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.ConvertDateTimeToString(before.Value);
				parameter = geParam;
			}

			// When both bounds are present, they are combined with And. Otherwise the single
			// comparison set above is used.
			if (geParam != null && leParam != null)
			{
				Rebex.Exchange.And param = new Rebex.Exchange.And();
				param.Items = new SearchExpression[] { leParam, geParam };
				parameter = param;
			}

			return EwsSearchParameter.Cast(parameter);
		}

		/// <summary>
		/// [CP]
		/// Specifies that matched items must have been sent on the specified date.
		/// Time of the day is ignored.
		/// </summary>
		/// <param name="on">Specific date.</param>
		/// <exception cref="ArgumentOutOfRangeException"><paramref name="on"/> is not within valid range.</exception>
		/// <returns></returns>
		public static EwsSearchParameter Sent(DateTime on)
		{
			if (on.Year < 1970)
				throw Utils.CreateOutOfRangeException("on", on, "Argument is out of range of valid values.");

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.On(on, UnindexedFieldURIType.itemDateTimeSent));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the time when messages were sent must be within a specific time range.
		/// </summary>
		/// <param name="since">Earliest date or nothing to indicate there is no earliest limit.</param>
		/// <param name="before">Latest date or nothing to indicate there is no latest limit.</param>
		/// <exception cref="ArgumentException">Both <paramref name="before"/> and <paramref name="since"/> are <see langword="null"/> references or lower bound is greater than upper bound.</exception>
		/// <returns></returns>
		public static EwsSearchParameter Sent(DateTime? since, DateTime? before)
		{
			if (!since.HasValue && !before.HasValue)
				throw new ArgumentException("At least one date must have a value.");

			if (since.HasValue && before.HasValue)
				if (before.Value < since.Value)
					throw new ArgumentException("Lower bound is greater that upper bound.", "since");

			SearchExpression parameter = null;
			IsGreaterThanOrEqualTo leParam = null;
			IsLessThan geParam = null;
			PathToUnindexedField leftSide = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.itemDateTimeSent);

			// Same bounds as Arrived: since is inclusive, before is exclusive.
			if (since != null)
			{
				leParam = new IsGreaterThanOrEqualTo();
				leParam.Item = leftSide;
				leParam.FieldURIOrConstant = new FieldURIOrConstant();
				leParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.ConvertDateTimeToString(since.Value);
				parameter = leParam;
			}

			if (before != null)
			{
				geParam = new IsLessThan();
				geParam.Item = leftSide;
				geParam.FieldURIOrConstant = new FieldURIOrConstant();
				geParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.ConvertDateTimeToString(before.Value);
				parameter = geParam;
			}

			// When both bounds are present, they are combined with And. Otherwise the single
			// comparison set above is used.
			if (since != null && before != null)
			{
				Rebex.Exchange.And param = new Rebex.Exchange.And();
				param.Items = new SearchExpression[] { leParam, geParam };
				parameter = param;
			}

			return EwsSearchParameter.Cast(parameter);
		}

		#endregion

		#region [Size]

		/// <summary>
		/// [CP]
		/// Specifies that the message size (in bytes) must be in the specified range.
		/// </summary>
		/// <param name="min">The minimum allowed size or <see langword="null"/> to indicate there is no lower limit.</param>
		/// <param name="max">The maximum allowed size or <see langword="null"/> to indicate there is no upper limit.</param>
		/// <returns></returns>
		public static EwsSearchParameter Size(long? min, long? max)
		{
			if (min == null && max == null)
				throw new ArgumentException("At least one bound have to have a value.");
			// Lifted comparison: a null bound compares false and is not rejected here.
			if (min < 0)
				throw Utils.CreateOutOfRangeException("min", min, "Argument is out of range of valid values.");
			if (max < 0)
				throw Utils.CreateOutOfRangeException("max", max, "Argument is out of range of valid values.");
			// Both size bounds are inclusive, so min 100 and max 100 matches only items of exactly
			// 100 bytes.
			if (min != null && max != null)
				if (min.Value > max.Value)
					throw new ArgumentException("Lower bound is greater that upper bound.", "min");

			SearchExpression parameter = null;
			IsGreaterThanOrEqualTo leParam = null;
			IsLessThanOrEqualTo geParam = null;
			PathToUnindexedField leftSide = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.itemSize);

			if (min != null)
			{
				// Items with size greater than or equal to min.
				leParam = new IsGreaterThanOrEqualTo();
				leParam.Item = leftSide;
				leParam.FieldURIOrConstant = new FieldURIOrConstant();
				// The bound is non-negative by this point, so the string holds only digits.
				leParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.CreateConstant(min.Value.ToString());
				parameter = leParam;
			}

			if (max != null)
			{
				// Items with size less than or equal to max, unlike the exclusive date upper
				// bound.
				geParam = new IsLessThanOrEqualTo();
				geParam.Item = leftSide;
				geParam.FieldURIOrConstant = new FieldURIOrConstant();
				geParam.FieldURIOrConstant.Constant = EwsSearchParameterHelper.CreateConstant(max.Value.ToString());
				parameter = geParam;
			}

			if (min != null && max != null)
			{
				Rebex.Exchange.And param = new Rebex.Exchange.And();
				param.Items = new SearchExpression[] { leParam, geParam };
				parameter = param;
			}

			return EwsSearchParameter.Cast(parameter);
		}

		#endregion

		#region [Simple Search Parameters]

		/// <summary>
		/// [CP]
		/// Specifies that the subject of a message must contain a specific substring.
		/// </summary>
		/// <param name="substring">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="substring"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="substring"/> has zero length.</exception>
		public static EwsSearchParameter Subject(string substring)
		{
			if (substring == null)
				throw new ArgumentNullException("substring");

			if (substring.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "substring");

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.Contains(substring, UnindexedFieldURIType.itemSubject));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the subject, from, to, bcc, cc, sender, category of a message or body must contain a specific substring.
		/// </summary>
		/// <param name="substring">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="substring"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="substring"/> has zero length.</exception>
		public static EwsSearchParameter FullText(string substring)
		{
			if (substring == null)
				throw new ArgumentNullException("substring");

			if (substring.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "substring");

			EwsSearchParameter body = Body(substring);
			EwsSearchParameter subject = Subject(substring);
			EwsSearchParameter from = From(substring);
			EwsSearchParameter to = To(substring);
			EwsSearchParameter category = Category(substring);
			EwsSearchParameter cc = CC(substring);
			EwsSearchParameter sender = Sender(substring);

			// Each helper repeats the null and empty checks, which cannot fail here because they
			// already passed above. The body test is listed last in the Or.
			return EwsSearchParameter.Or(subject, from, to, cc, sender, category, body);
		}

		/// <summary>
		/// [CP]
		/// Specifies that the body of a message must contain specific substring.
		/// </summary>
		/// <param name="substring">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="substring"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="substring"/> has zero length.</exception>
		public static EwsSearchParameter Body(string substring)
		{
			if (substring == null)
				throw new ArgumentNullException("substring");

			if (substring.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "substring");

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.Contains(substring, UnindexedFieldURIType.itemBody));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the sender of a message must contain specific substring or there must be an mailbox with same display name (from contacts) and email address.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter From(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");

			// The sender field is the only field searched here. No display field is passed, unlike
			// To and CC.
			return EwsSearchParameter.Cast(EwsSearchParameterHelper.ContainsAddress(address, UnindexedFieldURIType.messageFrom, null));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the To field of a message must contain specified substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter To(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");

			// Searches the recipient list and also the display-to text.
			return EwsSearchParameter.Cast(EwsSearchParameterHelper.ContainsAddress(address, UnindexedFieldURIType.messageToRecipients, UnindexedFieldURIType.itemDisplayTo));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the Cc field of a message must contain specified substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter CC(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");

			// Searches the Cc recipient list and also the display-cc text.
			return EwsSearchParameter.Cast(EwsSearchParameterHelper.ContainsAddress(address, UnindexedFieldURIType.messageCcRecipients, UnindexedFieldURIType.itemDisplayCc));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the sender of a message must contain specific substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter Sender(string address)
		{
			if (address == null)
				throw new ArgumentNullException("address");

			if (address.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "address");

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.ContainsAddress(address, UnindexedFieldURIType.messageSender, null));
		}

		/// <summary>
		/// [CP]
		/// Specifies that a category of a message must contain specific substring.
		/// </summary>
		/// <param name="category">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="category"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="category"/> has zero length.</exception>
		public static EwsSearchParameter Category(string category)
		{
			if (category == null)
				throw new ArgumentNullException("category");

			if (category.Length == 0)
				throw new ArgumentException("String cannot have zero length.", "category");

			SearchExpression param = EwsSearchParameterHelper.ContainsCategory(category);
			return EwsSearchParameter.Cast(param);
		}

		#endregion

		#region [Negated Simple Search Parameters]

		/// <summary>
		/// [CP]
		/// Specifies that a category of a message must not contain given substring.
		/// </summary>
		/// <param name="category">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="category"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="category"/> has zero length.</exception>
		public static EwsSearchParameter NotCategory(string category)
		{
			// The null and empty checks run inside Category, so the reported parameter name is
			// "category".
			EwsSearchParameter parameter = EwsSearchParameter.Category(category);
			return EwsSearchParameter.Not(parameter);
		}

		/// <summary>
		/// [CP]
		/// Specifies that a sender of a message must not contain given substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter NotFrom(string address)
		{
			// Validation happens in From, and its address rules apply unchanged before negation.
			EwsSearchParameter parameter = EwsSearchParameter.From(address);
			return EwsSearchParameter.Not(parameter);
		}

		/// <summary>
		/// [CP]
		/// Specifies that a To field of a message must not contain given substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter NotTo(string address)
		{
			EwsSearchParameter parameter = EwsSearchParameter.To(address);
			return EwsSearchParameter.Not(parameter);
		}

		/// <summary>
		/// [CP]
		/// Specifies that a Cc field of a message must not contain given substring.
		/// </summary>
		/// <param name="address">Substring.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException"><paramref name="address"/> is <see langword="null"/> reference.</exception>
		/// <exception cref="ArgumentException"><paramref name="address"/> has zero length.</exception>
		public static EwsSearchParameter NotCc(string address)
		{
			EwsSearchParameter parameter = EwsSearchParameter.CC(address);
			return EwsSearchParameter.Not(parameter);
		}

		#endregion

		#region [Flags, status]

		/// <summary>
		/// [CP]
		/// Specifies that flag status must contain one or more specific flags.
		/// </summary>
		/// <param name="flagStatus">Flag status to search for.</param>
		/// <returns></returns>
		public static EwsSearchParameter HasFlag(EwsFlagStatus flagStatus)
		{
			PathToExtendedField flagParameter = EwsFlag.GetMapiProperty();

			ConstantValue leftSide = new ConstantValue();

			// NoFlag is expressed as the flag property being absent, Not(Exists), rather than as
			// an equality test. Every other status is compared as its string form.
			if (flagStatus == EwsFlagStatus.NoFlag)
			{
				Exists param = new Exists();
				param.Item = flagParameter;

				return EwsSearchParameter.Cast(new ObjectNot() { Inner = param });
			}
			else
			{
				leftSide.Value = EwsExtensions.ConvertToEws(flagStatus);
				return EwsSearchParameter.Cast(EwsSearchParameterHelper.Equal(flagParameter, leftSide));
			}
		}

		/// <summary>
		/// [CP]
		/// Specifies that message must have or not have been already read.
		/// </summary>
		/// <param name="value">Required status. <see langword="True"/> for messages that have been already read or <see langword="false"/> for unread messages.</param>
		/// <returns></returns>
		public static EwsSearchParameter IsRead(bool value)
		{
			// Equality test on the read flag. False selects unread items.
			PathToUnindexedField field = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.messageIsRead);
			ConstantValue constant = EwsSearchParameterHelper.CreateConstant(value);

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.Equal(field, constant));
		}

		/// <summary>
		/// [CP]
		/// Specifies that an item must be or not be draft.
		/// </summary>
		/// <param name="value"><see langword="True"/> for draft items or <see langword="false"/> for non-draft items.</param>
		/// <returns></returns>
		public static EwsSearchParameter IsDraft(bool value)
		{
			ConstantValue constant = EwsSearchParameterHelper.CreateConstant(value);
			PathToUnindexedField field = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.itemIsDraft);

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.Equal(field, constant));
		}

		/// <summary>
		/// [CP]
		/// Specifies that the item must have specified importance.
		/// </summary>
		/// <param name="importance">Importance.</param>
		/// <returns></returns>
		public static EwsSearchParameter Importance(EwsItemImportance importance)
		{
			ConstantValue constant = EwsSearchParameterHelper.CreateConstant(importance);
			PathToUnindexedField field = EwsSearchParameterHelper.CreateLeftSide(UnindexedFieldURIType.itemImportance);

			return EwsSearchParameter.Cast(EwsSearchParameterHelper.Equal(field, constant));
		}

		#endregion

		internal void Optimize(CultureInfo culture)
		{
			this.Optimize(culture, _parameter);
		}

		/// <summary>
		/// Walks And/Or children and the operand of Not recursively, so a body test nested at any
		/// depth is reached. A node that is not a Contains expression stops after its children have
		/// been visited.
		/// </summary>
		private void Optimize(CultureInfo culture, Rebex.Exchange.SearchExpression parameter)
		{
			if (parameter is Rebex.Exchange.MultipleOperandExpression)
			{
				Rebex.Exchange.MultipleOperandExpression multiple = (Rebex.Exchange.MultipleOperandExpression)parameter;
				foreach (Rebex.Exchange.SearchExpression param in multiple.Items)
					this.Optimize(culture, param);
			}

			if (parameter is Rebex.Exchange.ObjectNot)
				this.Optimize(culture, ((Rebex.Exchange.ObjectNot)parameter).Inner);

			Rebex.Exchange.ContainsExpression containsSubstring = parameter as Rebex.Exchange.ContainsExpression;
			if (containsSubstring == null)
				return;

			Rebex.Exchange.PathToUnindexedField fieldURI = containsSubstring.Field as Rebex.Exchange.PathToUnindexedField;
			if (fieldURI == null)
				return;

			if (fieldURI.FieldURI != UnindexedFieldURIType.itemBody)
				return;

			// Only a Contains test on the item body has its constant lowercased. Subject, address
			// and category tests keep their case. The culture changes the result: lowercasing "I"
			// under a Turkish culture gives a dotless "ı", not "i". This rewrites the shared
			// expression in place, so every wrapper that holds this node sees the lowercased text.
			containsSubstring.Constant.Value = containsSubstring.Constant.Value.ToLower(culture);
		}

		#region Helper Functions

		static EwsSearchParameter[] CheckParameters(EwsSearchParameter[] parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");

			// Null entries are dropped, not rejected, so And(null, x) behaves like And(x). The
			// copy is made only when a null is present. Otherwise the caller's array itself is
			// returned.
			if (Array.IndexOf<EwsSearchParameter>(parameters, null) >= 0)
			{
				List<EwsSearchParameter> nonNullParameters = new List<EwsSearchParameter>();

				foreach (EwsSearchParameter parameter in parameters)
				{
					if (parameter != null)
						nonNullParameters.Add(parameter);
				}

				parameters = nonNullParameters.ToArray();
			}

			// Checked after filtering, so an array of only nulls throws like an empty one.
			if (parameters.Length == 0)
				throw new ArgumentException("At least one search parameter must be specified.", "parameters");

			return parameters;
		}

		static EwsSearchParameter Cast(Rebex.Exchange.SearchExpression internalParameter)
		{
			return new EwsSearchParameter(internalParameter);
		}

		static Rebex.Exchange.SearchExpression[] Concat(IEnumerable<EwsSearchParameter> parameters)
		{
			List<Rebex.Exchange.SearchExpression> list = new List<Rebex.Exchange.SearchExpression>();
			foreach (EwsSearchParameter param in parameters)
				list.Add(param._parameter);

			return list.ToArray();
		}

		#endregion

	}
}

#if EWS_ELEMENT_RESOLVER // a second serializer core: ElementResolver = XmlObjectReader, NamespacedElementResolver = XmlObjectWriter, ElementResolverCache = XmlReaderCache,
// NamespacedResolverCache = XmlWriterCache; nothing calls it and NamespacedElementResolver exists nowhere
namespace Rebex.Exchange
{
	#region EwsSerializer

	abstract class ElementResolver
	{
		string _tagName;

		public ElementResolver(string tagName)
		{
			this.ElementName = tagName;
		}

		public bool HasElementName
		{
			// A null or empty name counts as no name.
			get { return this.ElementName != null && this.ElementName.Length > 0; }
		}

		public string ElementName
		{
			get { return this._tagName; }
			private set { this._tagName = value; }
		}

		public bool MoveToElement(XmlReader reader)
		{
			// An unnamed resolver never moves the reader.
			if (!HasElementName)
				return false;

			// The current node is tested before anything is read, so a reader already on the
			// element returns true without moving. The match is by local name only, so the
			// namespace is ignored.
			while (reader.LocalName != ElementName)
			{
				reader.Read();
				// Reaching the end of the input without a match throws rather than returning
				// false.
				if (reader.EOF)
					throw new XmlException(string.Format("Element {0} was not found.", ElementName));
			}

			return true;
		}

		public void MoveNext(XmlReader reader)
		{
			bool moveToElement = false;

			// Moves to the next attribute when one remains. Once attributes are used up, or if
			// there are none, the reader advances to the next node.
			if (reader.HasAttributes)
				moveToElement = reader.MoveToNextAttribute();

			if (!moveToElement)
				reader.Read();
		}

		public void SkipAttributes(XmlReader reader, string localName)
		{
			// Acts only on an element whose local name matches. Otherwise the reader is left where
			// it is.
			if (reader.NodeType != XmlNodeType.Element)
				return;

			if (reader.LocalName != localName)
				return;

			bool isLastAttribute;
			do
			{
				isLastAttribute = reader.MoveToNextAttribute();
			} while (isLastAttribute);
		}

		public bool CanRead(XmlReader reader)
		{
			bool isReading = !reader.EOF;
			return isReading;
		}

		/// <summary>
		/// Does not check that the current node has this resolver's name. It checks only that a
		/// name exists and that input remains.
		/// </summary>
		public bool CanReadElement(XmlReader reader)
		{
			if (!HasElementName)
				return false;

			if (reader.EOF)
				return false;

			return true;
		}

		public virtual object Deserialize(XmlReader reader)
		{
			// Resolvers that can be used on their own must override this. The base version always
			// throws.
			throw new InvalidOperationException("This type cannot be used to direct deserialization.");
		}
	}

	class NamespacedResolverCache : ResolverCache<NamespacedElementResolver>
	{
		public static TResolver Find<TResolver>(string namespaceUri)
		{
			return ResolverCache<NamespacedElementResolver>.Get<TResolver>(namespaceUri);
		}

		public static void Add(NamespacedElementResolver resolver)
		{
			// The key joins namespace and element name with "/", so the same element name in two
			// namespaces is stored under two entries.
			string key = resolver.XmlNamespace + "/" + resolver.ElementName;
			ResolverCache<NamespacedElementResolver>.Register(resolver, key);
		}
	}

	class ElementResolverCache : ResolverCache<ElementResolver>
	{
		public static TResolver Find<TResolver>(string namespaceUri)
		{
			return ResolverCache<ElementResolver>.Get<TResolver>(namespaceUri);
		}

		public static void Add(ElementResolver resolver)
		{
			// Keyed by element name alone, so registering a second resolver of the same type for
			// the same name is ignored.
			string key = resolver.ElementName;
			ResolverCache<ElementResolver>.Register(resolver, key);
		}
	}

	class ResolverCache<T> where T : class
	{
		#region Data

		/// <summary>
		/// Per-type tables of resolvers. The outer key is the resolver's type and the inner key is
		/// a path. There is one table set per closed generic T.
		/// </summary>
		static Dictionary<Type, Dictionary<string, T>> _cache;

		#endregion

		#region Init

		static ResolverCache()
		{
			ResolverCache<T>._cache = new Dictionary<Type, Dictionary<string, T>>();
		}

		#endregion

		#region Public Methods

		public static TDerived Get<TDerived>(string path)
		{
			// Locks on the dictionary instance itself. Get, Register and Clear all serialize on
			// it.
			lock (ResolverCache<T>._cache)
			{
				Dictionary<string, T> containter;
				// Lookup is by the exact requested type. A resolver registered under a derived
				// runtime type is not found through its base type. A miss still creates an empty
				// table for that type.
				if (!ResolverCache<T>._cache.TryGetValue(typeof(TDerived), out containter))
				{
					containter = new Dictionary<string, T>();
					ResolverCache<T>._cache.Add(typeof(TDerived), containter);
				}

				// A null path is treated as the empty string, the same as in Register.
				if (path == null)
					path = "";
				if (containter.ContainsKey(path))
					return (TDerived)(object)containter[path];
				else
					return default(TDerived);
			}
		}

		public static void Register(T resolver, string path)
		{
			lock (ResolverCache<T>._cache)
			{
				Dictionary<string, T> containter;
				// Registered under the resolver's runtime type, which must match the type later
				// passed to Get.
				if (!ResolverCache<T>._cache.TryGetValue(resolver.GetType(), out containter))
				{
					containter = new Dictionary<string, T>();
					ResolverCache<T>._cache.Add(resolver.GetType(), containter);
				}

				if (path == null)
					path = "";
				// The first resolver registered for a path wins. Later ones are silently dropped.
				if (!containter.ContainsKey(path))
					containter.Add(path, resolver);
			}
		}

		public static void Clear()
		{
			lock (ResolverCache<T>._cache)
			{
				// Inner tables are emptied before the outer one, so any reference kept to an inner
				// table is also left empty.
				foreach (var item in ResolverCache<T>._cache.Values)
					item.Clear();

				ResolverCache<T>._cache.Clear();
			}
		}

		#endregion
	}

	#endregion
}

#endif
namespace Rebex.Net
{

	/// <summary>
	/// Represents an updates retrieved from the Exchange Server during synchronization of folders.
	/// </summary>
	[ComVisible(false)]
	public class EwsUpdatedFoldersInfo : EwsUpdatesInfo<EwsFolderInfo, EwsFolderId>
	{
		/// <summary>
		/// Only passes the checkpoint on. The lists start empty.
		/// </summary>
		internal EwsUpdatedFoldersInfo(string checkpoint)
			: base(checkpoint)
		{ }
	}

	/// <summary>
	/// Represents an updates retrieved from the Exchange Server during synchronization of items.
	/// </summary>
	[ComVisible(false)]
	public class EwsUpdatedItemsInfo : EwsUpdatesInfo<EwsItemInfo, EwsItemId>
	{
		private IList<EwsItemReadFlagInfo> _readFlagChanges;

		internal EwsUpdatedItemsInfo(string checkpoint)
			: base(checkpoint)
		{
			// Starts empty and is never null after construction.
			_readFlagChanges = new List<EwsItemReadFlagInfo>();
		}

		/// <summary>
		/// Gets a collection of <see cref="EwsItemReadFlagInfo"/> instances representing item that
		/// have been read or not since the last checkpoint.
		/// </summary>
		public IList<EwsItemReadFlagInfo> ReadFlagChanged
		{
			get { return _readFlagChanges; }
			private set { _readFlagChanges = value; }
		}
	}

	/// <summary>
	/// Represents an updates retrieved from the Exchange Server during synchronization.
	/// </summary>
	[ComVisible(false)]
	public abstract class EwsUpdatesInfo<TInfo, TId>
	{
		private string _checkpoint;
		/// <summary>
		/// Null until set internally, so null means not known, not false.
		/// </summary>
		private bool? _isLastResult;
		private IList<TInfo> _created;
		private IList<TInfo> _updated;
		private IList<TId> _deleted;

		/// <summary>
		/// All three lists are created empty here and are never null after construction. The
		/// checkpoint is stored as given, including null.
		/// </summary>
		internal EwsUpdatesInfo(string checkpoint)
		{
			this.Checkpoint = checkpoint;
			this.Created = new List<TInfo>();
			this.Updated = new List<TInfo>();
			this.Deleted = new List<TId>();
		}

		/// <summary>
		/// Gets the checkpoint.
		/// </summary>
		public string Checkpoint
		{
			get { return _checkpoint; }
			private set { _checkpoint = value; }
		}

		/// <summary>
		/// Gets or sets whether this was the last response.
		/// </summary>
		public bool? IsLastResult
		{
			get { return _isLastResult; }
			internal set { _isLastResult = value; }
		}

		/// <summary>
		/// Gets a collection of <see cref="EwsFolderInfo"/> objects that represent created folders. This set 
		/// includes newly created folders (in terms of folders that have been created since formerly retrieved 
		/// state) and also folders that were present when synchronization started.
		/// </summary>
		public IList<TInfo> Created
		{
			get { return _created; }
			private set { _created = value; }
		}

		/// <summary>
		/// Gets a collection of <see cref="EwsFolderInfo"/> instances that represent updated folders.
		/// </summary>
		public IList<TInfo> Updated
		{
			get { return _updated; }
			private set { _updated = value; }
		}

		/// <summary>
		/// Gets a collection of identifiers of deleted folders. These objects were identified as deleted
		/// from last retrieved state.
		/// </summary>
		public IList<TId> Deleted
		{
			get { return _deleted; }
			private set { _deleted = value; }
		}
	}

	/// <summary>
	/// Provides impersonation settings.
	/// </summary>
	[ComVisible(false)]
	public class EwsImpersonation
	{
		private string _emailAddress;

		/// <summary>
		/// Initializes a new instance of the <see cref="EwsImpersonation"/> class.
		/// </summary>
		public EwsImpersonation()
		{
		}

		/// <summary>
		/// Gets or sets an E-mail address of the user to impersonate.
		/// </summary>
		public string SmtpAddress
		{
			get { return _emailAddress; }
			set { _emailAddress = value; }
		}
	}

	/// <summary>
	/// Represents a <see cref="EwsItemInfo"/> item whose read flag has been changed.
	/// </summary>
	[ComVisible(false)]
	public class EwsItemReadFlagInfo
	{
		private EwsItemId _id;
		private bool _isRead;

		/// <summary>
		/// Captures the id and the read state at the time of the change.
		/// </summary>
		internal EwsItemReadFlagInfo(EwsItemId id, bool isRead)
		{
			this.Id = id;
			this.IsRead = isRead;
		}

		/// <summary>
		/// Gets the identifier of the item that had changed its read flag.
		/// </summary>
		public EwsItemId Id
		{
			get { return _id; }
			private set { _id = value; }
		}

		/// <summary>
		/// Gets value indicating whether the item is read.
		/// </summary>
		public bool IsRead
		{
			get { return _isRead; }
			private set { _isRead = value; }
		}
	}

}
