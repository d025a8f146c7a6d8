/*
 * Writes a ReminderGroupType value as XML text, mapping Calendar and Task to literals equal to
 * their names and throwing for any other value.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes ReminderGroupType values as XML text.
	/// </summary>
	internal class ReminderGroupTypeWriter
	{
		public ReminderGroupTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, ReminderGroupType value)
		{
			ReminderGroupType kind = value;
			switch (kind)
			{
			case ReminderGroupType.Calendar:
				writer.WriteValue("Calendar");
				break;
			case ReminderGroupType.Task:
				writer.WriteValue("Task");
				break;
			// No text is written when this throws.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
