/*
 * Emits the XML text for a FlaggedForActionType value. The static Write switches over the eleven
 * handled members and passes XmlWriter.WriteValue a string literal equal to the member name, so
 * the output does not depend on the enum's ToString.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes FlaggedForActionType values as XML text.
	/// </summary>
	internal class FlaggedForActionTypeWriter
	{
		public FlaggedForActionTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, FlaggedForActionType value)
		{
			FlaggedForActionType kind = value;
			switch (kind)
			{
			case FlaggedForActionType.Any:
				writer.WriteValue("Any");
				break;
			case FlaggedForActionType.Call:
				writer.WriteValue("Call");
				break;
			case FlaggedForActionType.DoNotForward:
				writer.WriteValue("DoNotForward");
				break;
			case FlaggedForActionType.FollowUp:
				writer.WriteValue("FollowUp");
				break;
			case FlaggedForActionType.FYI:
				writer.WriteValue("FYI");
				break;
			case FlaggedForActionType.Forward:
				writer.WriteValue("Forward");
				break;
			case FlaggedForActionType.NoResponseNecessary:
				writer.WriteValue("NoResponseNecessary");
				break;
			case FlaggedForActionType.Read:
				writer.WriteValue("Read");
				break;
			case FlaggedForActionType.Reply:
				writer.WriteValue("Reply");
				break;
			case FlaggedForActionType.ReplyToAll:
				writer.WriteValue("ReplyToAll");
				break;
			case FlaggedForActionType.Review:
				writer.WriteValue("Review");
				break;
			// Any value outside the eleven cases, such as an integer cast to the enum, ends here
			// before the writer is touched, so no partial text is written.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
