using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a search folder. SearchParameters is handled here and everything else goes to the
	/// folder reader.
	/// </summary>
	class PCC : BE<QKY>
	{
		private ZCC baseReader;
		private ICC searchParametersReader;

		#region XmlReader
		public PCC(string ns) : base(ns)
		{
			this.baseReader = ZCC.UE(null);
		}

		public static PCC UE(string ns)
		{
			PCC reader = ZE.R<PCC>(ns);
			if (reader == null)
			{
				reader = new PCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, QKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"SearchParameters":
						{
							searchParametersReader = ICC.UE("SearchParameters");
							obj.AC = searchParametersReader.WE(dr.ReadSubtree());
							TE(dr, "SearchParameters");
							break;
						}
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
