using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads one folder permission entry. Elements it does not name go to the shared base reader
	/// built in the constructor, so that reader fills the fields common to all permission entries.
	/// </summary>
	class NCC : BE<YKY>
	{
		private GCC baseReader;

		#region XmlReader
		public NCC(string ns) : base(ns)
		{
			this.baseReader = GCC.UE(null);
		}

		public static NCC UE(string ns)
		{
			NCC reader = ZE.R<NCC>(ns);
			if (reader == null)
			{
				reader = new NCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, YKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"ReadItems":
						{
							// An empty element leaves both the value and its presence flag
							// untouched, so the flag stays false.
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							obj.M = FVC.D(_tmp_A_dr__Rread);
							// The presence flag tells callers that the value was read, which a
							// default enum value alone could not show.
							obj.DC = true;
							break;
						}
						case @"PermissionLevel":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_B_dr__Rread = dr.Value;
							obj.YC = XVC.D(_tmp_B_dr__Rread);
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
