/*
 * Writes a MemberStatusType as XML text: each of three members becomes a literal matching its
 * name, and other values throw.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes MemberStatusType values as XML text.
	/// </summary>
	internal class MemberStatusTypeWriter
	{
		public MemberStatusTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, MemberStatusType value)
		{
			MemberStatusType kind = value;
			switch (kind)
			{
			// Unrecognized is itself a handled case and writes text; only values without a case
			// reach the throw.
			case MemberStatusType.Unrecognized:
				writer.WriteValue("Unrecognized");
				break;
			case MemberStatusType.Normal:
				writer.WriteValue("Normal");
				break;
			case MemberStatusType.Demoted:
				writer.WriteValue("Demoted");
				break;
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
