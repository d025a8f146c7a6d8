using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a restriction. It holds a single expression, so if there are several, each later one
	/// overwrites obj.D and only the last is kept.
	/// </summary>
	class BCC : BE<UKY>
	{
		private NWC orReader;
		private JWC isEqualToReader;
		private WWC notReader;
		private GWC isGreaterThanReader;
		private UWC isGreaterThanOrEqualToReader;
		private LWC isNotEqualToReader;
		private MCC andReader;
		private DWC containsReader;
		private YWC excludesReader;
		private AWC existsReader;
		private KWC isLessThanReader;
		private QWC isLessThanOrEqualToReader;

		#region XmlReader
		public BCC(string ns) : base(ns)
		{
		}

		public static BCC UE(string ns)
		{
			BCC reader = ZE.R<BCC>(ns);
			if (reader == null)
			{
				reader = new BCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, UKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Or":
						{
							orReader = NWC.UE("Or");
							obj.D = orReader.WE(dr.ReadSubtree());
							TE(dr, "Or");
							break;
						}
						case @"IsEqualTo":
						{
							isEqualToReader = JWC.UE("IsEqualTo");
							obj.D = isEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsEqualTo");
							break;
						}
						case @"Not":
						{
							notReader = WWC.UE("Not");
							obj.D = notReader.WE(dr.ReadSubtree());
							TE(dr, "Not");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = GWC.UE("IsGreaterThan");
							obj.D = isGreaterThanReader.WE(dr.ReadSubtree());
							TE(dr, "IsGreaterThan");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = UWC.UE("IsGreaterThanOrEqualTo");
							obj.D = isGreaterThanOrEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = LWC.UE("IsNotEqualTo");
							obj.D = isNotEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsNotEqualTo");
							break;
						}
						case @"And":
						{
							andReader = MCC.UE("And");
							obj.D = andReader.WE(dr.ReadSubtree());
							TE(dr, "And");
							break;
						}
						case @"Contains":
						{
							containsReader = DWC.UE("Contains");
							obj.D = containsReader.WE(dr.ReadSubtree());
							TE(dr, "Contains");
							break;
						}
						case @"Excludes":
						{
							excludesReader = YWC.UE("Excludes");
							obj.D = excludesReader.WE(dr.ReadSubtree());
							TE(dr, "Excludes");
							break;
						}
						case @"Exists":
						{
							existsReader = AWC.UE("Exists");
							obj.D = existsReader.WE(dr.ReadSubtree());
							TE(dr, "Exists");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = KWC.UE("IsLessThan");
							obj.D = isLessThanReader.WE(dr.ReadSubtree());
							TE(dr, "IsLessThan");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = QWC.UE("IsLessThanOrEqualTo");
							obj.D = isLessThanOrEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsLessThanOrEqualTo");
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
