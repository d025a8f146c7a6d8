using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads And. All operands go through the multi-operand reader, which fills obj.D.
	/// </summary>
	class MCC : BE<And>
	{
		private XCC baseReader;

		#region XmlReader
		public MCC(string ns) : base(ns)
		{
			this.baseReader = XCC.UE(null);
		}

		public static MCC UE(string ns)
		{
			MCC reader = ZE.R<MCC>(ns);
			if (reader == null)
			{
				reader = new MCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, And obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						default:
						{
							baseReader.WE(dr, obj);
							break;
						}
					}
				}
				if (YE) AE(dr);
			} while (RE(dr));
		}
		#endregion
	}
}
