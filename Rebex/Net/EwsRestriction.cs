/*
 * Builds the search-filter trees sent with Exchange find requests. Each leaf comparison pairs a
 * field path with a constant, and leaves are combined under Or and And nodes. Small helpers build
 * paths and constants. Higher-level methods assemble the usual filters for subject, categories,
 * free text and a single day. Dates are formatted in UTC with the invariant culture, so the filter
 * text does not depend on the local culture.
 */
using Rebex.Exchange;
using Rebex.IO;
using System;
using System.Globalization;

namespace Rebex.Net
{
	static class EwsRestriction
	{
		/// <summary>
		/// The literal Z is correct only because Constant(DateTime) converts the value to UTC
		/// before formatting it.
		/// </summary>
		internal const string EwsDateFormat = "yyyy-MM-ddTHH:mm:ssZ";


		/// <summary>
		/// Matches when the field contains the text ignoring case, or when it contains it ignoring
		/// both case and non-spacing characters such as accents. The two tests are joined with Or.
		/// </summary>
		internal static SearchExpression Subject(string subject, UnindexedFieldURIType field)
		{
			var caseInsensitive = EwsRestriction.Contains(subject, ContainmentComparisonType.IgnoreCase, field);
			var accentAndCaseInsensitive = EwsRestriction.Contains(subject, ContainmentComparisonType.IgnoreCaseAndNonSpacingCharacters, field);

			return new Or { Items = new SearchExpression[] { caseInsensitive, accentAndCaseInsensitive } };
		}

		/// <summary>
		/// Unlike the public overload, this one sets the field and the comparison mode in one step.
		/// </summary>
		static ContainsExpression Contains(string value, ContainmentComparisonType comparison, UnindexedFieldURIType field)
		{
			return new ContainsExpression
			{
				Constant = new ConstantValue { Value = value },
				ContainmentComparison = comparison,
				ContainmentComparisonSpecified = true,
				ContainmentMode = ContainmentModeType.Substring,
				ContainmentModeSpecified = true,
				Field = EwsRestriction.Property(field)
			};
		}

		/// <summary>
		/// Tests equality of itemCategories against the given category string.
		/// </summary>
		internal static SearchExpression RequiredCategory(string requiredCategory)
		{
			var constant = EwsRestriction.Constant(requiredCategory);
			var equals = EwsRestriction.IsEqual(EwsRestriction.Property(UnindexedFieldURIType.itemCategories), constant);

			return equals;
		}

		/// <summary>
		/// This is the negated form of RequiredCategory and uses IsNotEqualTo on the same field.
		/// </summary>
		internal static SearchExpression ForbiddenCategory(string forbiddenCategory)
		{
			var constant = EwsRestriction.Constant(forbiddenCategory);
			var notEquals = EwsRestriction.IsNotEqual(EwsRestriction.Property(UnindexedFieldURIType.itemCategories), constant);

			return notEquals;
		}

		/// <summary>
		/// With no secondary field, returns a single case-insensitive substring test on the main
		/// field. Otherwise, it ORs the same test over both fields.
		/// </summary>
		internal static SearchExpression RequiredText(
			string requiredText, UnindexedFieldURIType mainField, UnindexedFieldURIType? secondaryField)
		{
			var mainContains = EwsRestriction.Contains(requiredText);
			mainContains.Field = EwsRestriction.Property(mainField);

			if (!secondaryField.HasValue)
				return mainContains;

			var secondaryContains = EwsRestriction.Contains(requiredText);
			secondaryContains.ContainmentMode = ContainmentModeType.Substring;
			secondaryContains.Field = EwsRestriction.Property(secondaryField.Value);

			return new Or { Items = new SearchExpression[] { mainContains, secondaryContains } };
		}

		/// <summary>
		/// The returned node has no Field set. Callers must assign one before use, as RequiredText
		/// does.
		/// </summary>
		internal static ContainsExpression Contains(string requiredText)
		{
			// set ignore-case by default
			return new ContainsExpression
			{
				ContainmentComparison = ContainmentComparisonType.IgnoreCase,
				ContainmentComparisonSpecified = true,
				ContainmentMode = ContainmentModeType.Substring,
				ContainmentModeSpecified = true,
				Constant = new ConstantValue { Value = requiredText }
			};
		}

		internal static PathToUnindexedField Property(UnindexedFieldURIType field)
		{
			return new PathToUnindexedField { FieldURI = field };
		}

		internal static ConstantValue Constant(string value)
		{
			return new ConstantValue { Value = value };
		}

		/// <summary>
		/// Writes lower-case true and false, not bool.ToString's True and False.
		/// </summary>
		internal static ConstantValue Constant(bool value)
		{
			return new ConstantValue { Value = value ? "true" : "false" };
		}

		/// <summary>
		/// Sends the enum member's name, so renaming a member changes the filter text.
		/// </summary>
		internal static ConstantValue Constant(EwsItemImportance value)
		{
			return new ConstantValue { Value = value.ToString() };
		}

		/// <summary>
		/// Both bounds are inclusive, running from midnight of the given day to midnight of the
		/// next day. Each bound is converted to UTC by Constant(DateTime). Date drops the time of
		/// day, and ToUniversalTime treats a Kind of Unspecified as local time.
		/// </summary>
		internal static SearchExpression IsWithin(DateTime dayDate, UnindexedFieldURIType dayProperty)
		{
			// Date >= dayStart
			var isGreaterOrEqual = new IsGreaterThanOrEqualTo();
			isGreaterOrEqual.Item = EwsRestriction.Property(dayProperty);
			isGreaterOrEqual.FieldURIOrConstant = new FieldURIOrConstant();
			isGreaterOrEqual.FieldURIOrConstant.Item = EwsRestriction.Constant(dayDate.Date);

			// Date <= dayEnd
			var isLessOrEqual = new IsLessThanOrEqualTo();
			isLessOrEqual.Item = EwsRestriction.Property(dayProperty);
			isLessOrEqual.FieldURIOrConstant = new FieldURIOrConstant();
			isLessOrEqual.FieldURIOrConstant.Item = EwsRestriction.Constant(dayDate.Date.AddDays(1));

			// Date >= dayStart && Date <= dayEnd
			var isEqual = new And();
			isEqual.Items = new SearchExpression[] { isGreaterOrEqual, isLessOrEqual };

			return isEqual;
		}

		/// <summary>
		/// Converts the value to UTC first, then formats it with the invariant culture, so the
		/// trailing Z in the format is accurate.
		/// </summary>
		internal static ConstantValue Constant(DateTime value)
		{
			return new ConstantValue { Value = value.ToUniversalTime().ToString(EwsRestriction.EwsDateFormat, CultureInfo.InvariantCulture) };
		}

		/// <summary>
		/// The field path goes in Item and the constant goes inside FieldURIOrConstant. Both must
		/// be set for the comparison to be complete.
		/// </summary>
		internal static IsEqualTo IsEqual(BasePathToElement path, ConstantValue value)
		{
			var equals = new IsEqualTo();
			equals.FieldURIOrConstant = new FieldURIOrConstant();
			equals.FieldURIOrConstant.Item = value;
			equals.Item = path;

			return equals;
		}

		internal static SearchExpression IsNotEqual(BasePathToElement path, ConstantValue value)
		{
			var notEquals = new IsNotEqualTo();
			notEquals.FieldURIOrConstant = new FieldURIOrConstant();
			notEquals.FieldURIOrConstant.Item = value;
			notEquals.Item = path;

			return notEquals;
		}
	}
}
