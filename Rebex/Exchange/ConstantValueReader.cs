using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a constant. Only its Value text is kept.
	/// </summary>
	class ConstantValueReader : XmlObjectReader<ConstantValue>
	{
		#region XmlReader
		public ConstantValueReader(string ns) : base(ns)
		{
		}

		public static ConstantValueReader GetReader(string ns)
		{
			ConstantValueReader reader = XmlReaderCache.Find<ConstantValueReader>(ns);
			if (reader == null)
			{
				reader = new ConstantValueReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, ConstantValue obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Value":
						{
							obj.Value = dr.ReadContentAsString();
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
