/*
 * Writes a RuleValidationErrorCodeType value as XML text. The static Write has one case for each
 * of twenty-four handled members, and each case passes XmlWriter.WriteValue a literal identical to
 * the member name. Values with no case throw ArgumentOutOfRangeException instead of writing. The
 * type keeps no state, and the call writes a single text value into whatever node the caller has
 * open.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes RuleValidationErrorCodeType values as XML text.
	/// </summary>
	internal class RuleValidationErrorCodeTypeWriter
	{
		/// <summary>
		/// No fields are set, so instances carry nothing that Write uses.
		/// </summary>
		public RuleValidationErrorCodeTypeWriter()
		{
		}

		/// <summary>
		/// For example, RuleValidationErrorCodeType.InvalidFolderId produces the text
		/// InvalidFolderId. Because each string is a literal, renaming a member does not change the
		/// output, and a new member needs a case here.
		/// </summary>
		public static void Write(XmlWriter writer, RuleValidationErrorCodeType value)
		{
			RuleValidationErrorCodeType kind = value;
			switch (kind)
			{
			// The literal keeps the upper-case AD prefix of the member name.
			case RuleValidationErrorCodeType.ADOperationFailure:
				writer.WriteValue("ADOperationFailure");
				break;
			case RuleValidationErrorCodeType.ConnectedAccountNotFound:
				writer.WriteValue("ConnectedAccountNotFound");
				break;
			case RuleValidationErrorCodeType.CreateWithRuleId:
				writer.WriteValue("CreateWithRuleId");
				break;
			case RuleValidationErrorCodeType.EmptyValueFound:
				writer.WriteValue("EmptyValueFound");
				break;
			case RuleValidationErrorCodeType.DuplicatedPriority:
				writer.WriteValue("DuplicatedPriority");
				break;
			case RuleValidationErrorCodeType.DuplicatedOperationOnTheSameRule:
				writer.WriteValue("DuplicatedOperationOnTheSameRule");
				break;
			case RuleValidationErrorCodeType.FolderDoesNotExist:
				writer.WriteValue("FolderDoesNotExist");
				break;
			case RuleValidationErrorCodeType.InvalidAddress:
				writer.WriteValue("InvalidAddress");
				break;
			case RuleValidationErrorCodeType.InvalidDateRange:
				writer.WriteValue("InvalidDateRange");
				break;
			case RuleValidationErrorCodeType.InvalidFolderId:
				writer.WriteValue("InvalidFolderId");
				break;
			case RuleValidationErrorCodeType.InvalidSizeRange:
				writer.WriteValue("InvalidSizeRange");
				break;
			case RuleValidationErrorCodeType.InvalidValue:
				writer.WriteValue("InvalidValue");
				break;
			case RuleValidationErrorCodeType.MessageClassificationNotFound:
				writer.WriteValue("MessageClassificationNotFound");
				break;
			case RuleValidationErrorCodeType.MissingAction:
				writer.WriteValue("MissingAction");
				break;
			case RuleValidationErrorCodeType.MissingParameter:
				writer.WriteValue("MissingParameter");
				break;
			case RuleValidationErrorCodeType.MissingRangeValue:
				writer.WriteValue("MissingRangeValue");
				break;
			case RuleValidationErrorCodeType.NotSettable:
				writer.WriteValue("NotSettable");
				break;
			case RuleValidationErrorCodeType.RecipientDoesNotExist:
				writer.WriteValue("RecipientDoesNotExist");
				break;
			case RuleValidationErrorCodeType.RuleNotFound:
				writer.WriteValue("RuleNotFound");
				break;
			// Each error code is written as its name; the name is text only and is not checked
			// against any size here.
			case RuleValidationErrorCodeType.SizeLessThanZero:
				writer.WriteValue("SizeLessThanZero");
				break;
			case RuleValidationErrorCodeType.StringValueTooBig:
				writer.WriteValue("StringValueTooBig");
				break;
			case RuleValidationErrorCodeType.UnsupportedAddress:
				writer.WriteValue("UnsupportedAddress");
				break;
			case RuleValidationErrorCodeType.UnexpectedError:
				writer.WriteValue("UnexpectedError");
				break;
			case RuleValidationErrorCodeType.UnsupportedRule:
				writer.WriteValue("UnsupportedRule");
				break;
			// Any value without a case, such as an undefined integer cast to the enum, throws
			// here, and the writer receives no text; the message shows such a value as its number.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
