/*
 * Writes a SearchResultType as XML text, mapping StatisticsOnly and PreviewOnly to literals equal
 * to their names and throwing for any other value.
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Writes SearchResultType values as XML text.
	/// </summary>
	internal class SearchResultTypeWriter
	{
		public SearchResultTypeWriter()
		{
		}

		public static void Write(XmlWriter writer, SearchResultType value)
		{
			SearchResultType kind = value;
			switch (kind)
			{
			case SearchResultType.StatisticsOnly:
				writer.WriteValue("StatisticsOnly");
				break;
			case SearchResultType.PreviewOnly:
				writer.WriteValue("PreviewOnly");
				break;
			// No text is written on this path.
			default:
				throw new ArgumentOutOfRangeException("value", $"Argument value '{value}' is out of range of valid values.");
			}
		}
	}
}
