using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the operands of a multi-operand expression such as And.
	/// </summary>
	internal class XCC : HE
	{
		private FCC baseReader;
		private YWC excludesReader;
		private LWC isNotEqualToReader;
		private QWC isLessThanOrEqualToReader;
		private JWC isEqualToReader;
		private GWC isGreaterThanReader;
		private WWC notReader;
		private NWC orReader;
		private UWC isGreaterThanOrEqualToReader;
		private KWC isLessThanReader;
		private MCC andReader;
		private DWC containsReader;
		private AWC existsReader;

		#region XmlReader
		public XCC(string ns) : base(ns)
		{
			this.baseReader = FCC.UE(null);
		}

		public static XCC UE(string ns)
		{
			XCC reader = ZE.R<XCC>(ns);
			if (reader == null)
			{
				reader = new XCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public void WE(XmlReader dr, MultipleOperandExpression obj)
		{
			if (OE(dr)) AE(dr);
			// The list starts from any existing operands, so calling this more than once appends
			// instead of replacing.
			List<SearchExpression> __Arr_GKY = obj.Items == null ? new List<SearchExpression>() : new List<SearchExpression>(obj.Items);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"SearchExpression":
						{
							// A SearchExpression wrapper is stepped into, not parsed, so the
							// operands inside it are reached on later iterations.
							break;
						}
						case @"Excludes":
						{
							excludesReader = YWC.UE("Excludes");
							__Arr_GKY.Add(excludesReader.WE(dr.ReadSubtree()));
							TE(dr, "Excludes");
							break;
						}
						case @"IsNotEqualTo":
						{
							isNotEqualToReader = LWC.UE("IsNotEqualTo");
							__Arr_GKY.Add(isNotEqualToReader.WE(dr.ReadSubtree()));
							TE(dr, "IsNotEqualTo");
							break;
						}
						case @"IsLessThanOrEqualTo":
						{
							isLessThanOrEqualToReader = QWC.UE("IsLessThanOrEqualTo");
							__Arr_GKY.Add(isLessThanOrEqualToReader.WE(dr.ReadSubtree()));
							TE(dr, "IsLessThanOrEqualTo");
							break;
						}
						case @"IsEqualTo":
						{
							isEqualToReader = JWC.UE("IsEqualTo");
							__Arr_GKY.Add(isEqualToReader.WE(dr.ReadSubtree()));
							TE(dr, "IsEqualTo");
							break;
						}
						case @"IsGreaterThan":
						{
							isGreaterThanReader = GWC.UE("IsGreaterThan");
							__Arr_GKY.Add(isGreaterThanReader.WE(dr.ReadSubtree()));
							TE(dr, "IsGreaterThan");
							break;
						}
						case @"Not":
						{
							notReader = WWC.UE("Not");
							__Arr_GKY.Add(notReader.WE(dr.ReadSubtree()));
							TE(dr, "Not");
							break;
						}
						case @"Or":
						{
							orReader = NWC.UE("Or");
							__Arr_GKY.Add(orReader.WE(dr.ReadSubtree()));
							TE(dr, "Or");
							break;
						}
						case @"IsGreaterThanOrEqualTo":
						{
							isGreaterThanOrEqualToReader = UWC.UE("IsGreaterThanOrEqualTo");
							__Arr_GKY.Add(isGreaterThanOrEqualToReader.WE(dr.ReadSubtree()));
							TE(dr, "IsGreaterThanOrEqualTo");
							break;
						}
						case @"IsLessThan":
						{
							isLessThanReader = KWC.UE("IsLessThan");
							__Arr_GKY.Add(isLessThanReader.WE(dr.ReadSubtree()));
							TE(dr, "IsLessThan");
							break;
						}
						case @"And":
						{
							andReader = MCC.UE("And");
							__Arr_GKY.Add(andReader.WE(dr.ReadSubtree()));
							TE(dr, "And");
							break;
						}
						case @"Contains":
						{
							containsReader = DWC.UE("Contains");
							__Arr_GKY.Add(containsReader.WE(dr.ReadSubtree()));
							TE(dr, "Contains");
							break;
						}
						case @"Exists":
						{
							existsReader = AWC.UE("Exists");
							__Arr_GKY.Add(existsReader.WE(dr.ReadSubtree()));
							TE(dr, "Exists");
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
			// The array is assigned only after the whole element has been read. An exception part
			// way through leaves the earlier operands in place.
			obj.Items = __Arr_GKY.ToArray();
		}
		#endregion
	}
}
