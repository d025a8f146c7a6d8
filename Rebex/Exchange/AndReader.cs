using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads And. All operands go through the multi-operand reader, which fills obj.D.
	/// </summary>
	class AndReader : XmlObjectReader<And>
	{
		private MultipleOperandExpressionReader baseReader;

		#region XmlReader
		public AndReader(string ns) : base(ns)
		{
			this.baseReader = MultipleOperandExpressionReader.GetReader(null);
		}

		public static AndReader GetReader(string ns)
		{
			AndReader reader = XmlReaderCache.Find<AndReader>(ns);
			if (reader == null)
			{
				reader = new AndReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, And obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						default:
						{
							baseReader.Read(dr, obj);
							break;
						}
					}
				}
				if (NeedsAdvance) Advance(dr);
			} while (HasMoreNodes(dr));
		}
		#endregion
	}
}
