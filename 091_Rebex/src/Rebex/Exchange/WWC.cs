using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads Not, which has a single operand in obj.C. A later operand overwrites an earlier one.
	/// </summary>
	class WWC : BE<ObjectNot>
	{
		private FCC baseReader;
		private JWC isEqualToReader;
		private NWC orReader;
		private DWC containsReader;
		private MCC andReader;
		private GWC isGreaterThanReader;
		private WWC notReader;
		private YWC excludesReader;
		private AWC existsReader;
		private UWC isGreaterThanOrEqualToReader;
		private KWC isLessThanReader;
		private QWC isLessThanOrEqualToReader;
		private LWC isNotEqualToReader;

		#region XmlReader
		public WWC(string ns) : base(ns)
		{
			this.baseReader = FCC.UE(null);
		}

		public static WWC UE(string ns)
		{
			WWC reader = ZE.R<WWC>(ns);
			if (reader == null)
			{
				reader = new WWC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, ObjectNot obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"IsEqualTo":
						{
							isEqualToReader = JWC.UE("IsEqualTo");
							obj.Inner = isEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsEqualTo");
							break;
						}
						case @"Or":
						{
							orReader = NWC.UE("Or");
							obj.Inner = orReader.WE(dr.ReadSubtree());
							TE(dr, "Or");
							break;
						}
						case @"SearchExpression":
						{
							break;
						}
						case @"Contains":
						{
							containsReader = DWC.UE("Contains");
							obj.Inner = containsReader.WE(dr.ReadSubtree());
							TE(dr, "Contains");
							break;
						}
						case @"And":
						{
							andReader = MCC.UE("And");
							obj.Inner = andReader.WE(dr.ReadSubtree());
							TE(dr, "And");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = GWC.UE("IsGreaterThan");
							obj.Inner = isGreaterThanReader.WE(dr.ReadSubtree());
							TE(dr, "IsGreaterThan");
							break;
						}
						case @"Not":
						{
							// This calls its own factory without a class prefix, so nested Not
							// elements reuse the cached Not reader recursively.
							notReader = UE("Not");
							obj.Inner = notReader.WE(dr.ReadSubtree());
							TE(dr, "Not");
							break;
						}
						case @"Excludes":
						{
							excludesReader = YWC.UE("Excludes");
							obj.Inner = excludesReader.WE(dr.ReadSubtree());
							TE(dr, "Excludes");
							break;
						}
						case @"Exists":
						{
							existsReader = AWC.UE("Exists");
							obj.Inner = existsReader.WE(dr.ReadSubtree());
							TE(dr, "Exists");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = UWC.UE("IsGreaterThanOrEqualTo");
							obj.Inner = isGreaterThanOrEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = KWC.UE("IsLessThan");
							obj.Inner = isLessThanReader.WE(dr.ReadSubtree());
							TE(dr, "IsLessThan");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = QWC.UE("IsLessThanOrEqualTo");
							obj.Inner = isLessThanOrEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsLessThanOrEqualTo");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = LWC.UE("IsNotEqualTo");
							obj.Inner = isNotEqualToReader.WE(dr.ReadSubtree());
							TE(dr, "IsNotEqualTo");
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
