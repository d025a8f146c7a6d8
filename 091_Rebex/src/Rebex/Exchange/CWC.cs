using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a constant. Only its Value text is kept.
	/// </summary>
	class CWC : BE<ConstantValue>
	{
		#region XmlReader
		public CWC(string ns) : base(ns)
		{
		}

		public static CWC UE(string ns)
		{
			CWC reader = ZE.R<CWC>(ns);
			if (reader == null)
			{
				reader = new CWC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, ConstantValue obj)
		{
			if (OE(dr)) AE(dr);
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
				if (YE) AE(dr);
			} while (RE(dr));
		}
		#endregion
	}
}
