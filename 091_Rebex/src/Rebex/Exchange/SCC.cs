using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder together with its permission set. All other elements go to the shared base
	/// folder reader.
	/// </summary>
	class SCC : BE<AKY>
	{
		private QCC baseReader;
		private VCC permissionSetReader;

		#region XmlReader
		public SCC(string ns) : base(ns)
		{
			this.baseReader = QCC.UE(null);
		}

		public static SCC UE(string ns)
		{
			SCC reader = ZE.R<SCC>(ns);
			if (reader == null)
			{
				reader = new SCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, AKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"SharingEffectiveRights":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							obj.M = FVC.D(_tmp_A_dr__Rread);
							obj.DC = true;
							break;
						}
						case @"PermissionSet":
						{
							// The reader for the nested element is fetched from the shared cache
							// by element name. The subtree is then parsed on its own, and TE moves
							// the outer reader past the closing tag.
							permissionSetReader = VCC.UE("PermissionSet");
							obj.WC = permissionSetReader.WE(dr.ReadSubtree());
							TE(dr, "PermissionSet");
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
