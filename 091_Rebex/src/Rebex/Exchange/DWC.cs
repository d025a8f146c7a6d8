using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a Contains expression. Any of the three field URI forms goes into the same field, so
	/// the last one read wins.
	/// </summary>
	class DWC : BE<ContainsExpression>
	{
		private FCC baseReader;
		private XV extendedFieldUriReader;
		private DZ indexedFieldUriReader;
		private CZ fieldUriReader;
		private CWC constantReader;

		#region XmlReader
		public DWC(string ns) : base(ns)
		{
			this.baseReader = FCC.UE(null);
		}

		public static DWC UE(string ns)
		{
			DWC reader = ZE.R<DWC>(ns);
			if (reader == null)
			{
				reader = new DWC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, ContainsExpression obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"ExtendedFieldURI":
						{
							extendedFieldUriReader = XV.UE("ExtendedFieldURI");
							obj.Field = extendedFieldUriReader.WE(dr.ReadSubtree());
							TE(dr, "ExtendedFieldURI");
							break;
						}
						case @"IndexedFieldURI":
						{
							indexedFieldUriReader = DZ.UE("IndexedFieldURI");
							obj.Field = indexedFieldUriReader.WE(dr.ReadSubtree());
							TE(dr, "IndexedFieldURI");
							break;
						}
						case @"FieldURI":
						{
							fieldUriReader = CZ.UE("FieldURI");
							obj.Field = fieldUriReader.WE(dr.ReadSubtree());
							TE(dr, "FieldURI");
							break;
						}
						case @"Constant":
						{
							constantReader = CWC.UE("Constant");
							obj.Constant = constantReader.WE(dr.ReadSubtree());
							TE(dr, "Constant");
							break;
						}
						case @"ContainmentMode":
						{
							// The mode and comparison are attributes, read as text and then parsed
							// into enums. Each one also sets a presence flag.
							string v = dr.ReadContentAsString();
							obj.A = MVC.D(v);
							obj.T = true;
							break;
						}
						case @"ContainmentComparison":
						{
							string v_A = dr.ReadContentAsString();
							obj.J = DZC.D(v_A);
							obj.R = true;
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
