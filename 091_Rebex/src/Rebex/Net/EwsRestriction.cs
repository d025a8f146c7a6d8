using Rebex.Exchange;
using Rebex.IO;
using System;
using System.Globalization;

namespace Rebex.Net
{
	static class EwsRestriction
	{
		internal const string EwsDateFormat = "yyyy-MM-ddTHH:mm:ssZ";


		/// <summary>
		/// ORs a case-insensitive match with one that also ignores non-spacing marks, so "resume"
		/// will match "Résumé".
		/// </summary>
		internal static RestrictionType Subject(string subject, UnindexedFieldURIType field)
		{
			var caseInsensitive = EwsRestriction.Contains(subject, ContainmentComparisonType.IgnoreCase, field);
			var accentAndCaseInsensitive = EwsRestriction.Contains(subject, ContainmentComparisonType.IgnoreCaseAndNonSpacingCharacters, field);

			return new OrType { Items = new RestrictionType[] { caseInsensitive, accentAndCaseInsensitive } };
		}

		static ContainsExpressionType Contains(string value, ContainmentComparisonType comparison, UnindexedFieldURIType field)
		{
			return new ContainsExpressionType
			{
				Constant = new ConstantValueType { Value = value },
				ContainmentComparison = comparison,
				ContainmentComparisonSpecified = true,
				ContainmentMode = ContainmentModeType.Substring,
				ContainmentModeSpecified = true,
				Item = EwsRestriction.Property(field)
			};
		}

		internal static RestrictionType RequiredCategory(string requiredCategory)
		{
			var constant = EwsRestriction.Constant(requiredCategory);
			// An equality test on the multi-valued categories field; the restriction is true when
			// any one category equals the constant.
			var equals = EwsRestriction.IsEqual(EwsRestriction.Property(UnindexedFieldURIType.itemCategories), constant);

			return equals;
		}

		internal static RestrictionType ForbiddenCategory(string forbiddenCategory)
		{
			var constant = EwsRestriction.Constant(forbiddenCategory);
			var notEquals = EwsRestriction.IsNotEqual(EwsRestriction.Property(UnindexedFieldURIType.itemCategories), constant);

			return notEquals;
		}

		internal static RestrictionType RequiredText(
			string requiredText, UnindexedFieldURIType mainField, UnindexedFieldURIType? secondaryField)
		{
			var mainContains = EwsRestriction.Contains(requiredText);
			mainContains.Item = EwsRestriction.Property(mainField);

			if (!secondaryField.HasValue)
				return mainContains;

			var secondaryContains = EwsRestriction.Contains(requiredText);
			// Contains already sets Substring, so this line repeats what the factory did.
			secondaryContains.ContainmentMode = ContainmentModeType.Substring;
			secondaryContains.Item = EwsRestriction.Property(secondaryField.Value);

			return new OrType { Items = new RestrictionType[] { mainContains, secondaryContains } };
		}

		internal static ContainsExpressionType Contains(string requiredText)
		{
			// set ignore-case by default
			return new ContainsExpressionType
			{
				ContainmentComparison = ContainmentComparisonType.IgnoreCase,
				ContainmentComparisonSpecified = true,
				ContainmentMode = ContainmentModeType.Substring,
				ContainmentModeSpecified = true,
				Constant = new ConstantValueType { Value = requiredText }
			};
		}

		internal static PropertyUriType Property(UnindexedFieldURIType field)
		{
			return new PropertyUriType { FieldURI = field };
		}

		internal static ConstantValueType Constant(string value)
		{
			return new ConstantValueType { Value = value };
		}

		internal static ConstantValueType Constant(bool value)
		{
			return new ConstantValueType { Value = value ? "true" : "false" };
		}

		internal static ConstantValueType Constant(EwsItemImportance value)
		{
			return new ConstantValueType { Value = value.ToString() };
		}

		internal static RestrictionType IsWithin(DateTime dayDate, UnindexedFieldURIType dayProperty)
		{
			// Date >= dayStart
			var isGreaterOrEqual = new IsGreaterThanOrEqualToType();
			isGreaterOrEqual.Item = EwsRestriction.Property(dayProperty);
			isGreaterOrEqual.FieldURIOrConstant = new FieldURIOrConstantType();
			// Lower bound is local midnight of dayDate, sent as UTC. For example, 2020-03-05 14:30
			// gives 2020-03-05 00:00 local.
			isGreaterOrEqual.FieldURIOrConstant.Item = EwsRestriction.Constant(dayDate.Date);

			// Date <= dayEnd
			var isLessOrEqual = new IsLessThanOrEqualToType();
			isLessOrEqual.Item = EwsRestriction.Property(dayProperty);
			isLessOrEqual.FieldURIOrConstant = new FieldURIOrConstantType();
			// Upper bound is the next midnight and is inclusive, so an item stamped exactly at the
			// start of the following day also matches.
			isLessOrEqual.FieldURIOrConstant.Item = EwsRestriction.Constant(dayDate.Date.AddDays(1));

			// Date >= dayStart && Date <= dayEnd
			var isEqual = new AndType();
			isEqual.Items = new RestrictionType[] { isGreaterOrEqual, isLessOrEqual };

			return isEqual;
		}

		internal static ConstantValueType Constant(DateTime value)
		{
			// Converted to UTC and formatted with the invariant culture, with Z appended. A Kind
			// of Unspecified is treated as local by ToUniversalTime.
			return new ConstantValueType { Value = value.ToUniversalTime().ToString(EwsRestriction.EwsDateFormat, CultureInfo.InvariantCulture) };
		}

		internal static IsEqualToType IsEqual(BasePathToElementType path, ConstantValueType value)
		{
			var equals = new IsEqualToType();
			equals.FieldURIOrConstant = new FieldURIOrConstantType();
			equals.FieldURIOrConstant.Item = value;
			equals.Item = path;

			return equals;
		}

		internal static RestrictionType IsNotEqual(BasePathToElementType path, ConstantValueType value)
		{
			var notEquals = new IsNotEqualToType();
			notEquals.FieldURIOrConstant = new FieldURIOrConstantType();
			notEquals.FieldURIOrConstant.Item = value;
			notEquals.Item = path;

			return notEquals;
		}
	}
}
