using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a type with no fields of its own. Every element goes to the folder reader defined in
	/// ZCC.
	/// </summary>
	class HCC : BE<RKY>
	{
		private ZCC baseReader;

		#region XmlReader
		public HCC(string ns) : base(ns)
		{
			this.baseReader = ZCC.UE(null);
		}

		public static HCC UE(string ns)
		{
			HCC reader = ZE.R<HCC>(ns);
			if (reader == null)
			{
				reader = new HCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, RKY obj)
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
