using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder that has a permission set and an unread count. The rest goes to the base
	/// folder reader.
	/// </summary>
	class ZCC : BE<JKY>
	{
		private QCC baseReader;
		private VCC permissionSetReader;

		#region XmlReader
		public ZCC(string ns) : base(ns)
		{
			this.baseReader = QCC.UE(null);
		}

		public static ZCC UE(string ns)
		{
			ZCC reader = ZE.R<ZCC>(ns);
			if (reader == null)
			{
				reader = new ZCC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, JKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"PermissionSet":
						{
							permissionSetReader = VCC.UE("PermissionSet");
							obj.WC = permissionSetReader.WE(dr.ReadSubtree());
							TE(dr, "PermissionSet");
							break;
						}
						case @"UnreadCount":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							// OC marks that the count was present, which tells a real zero apart
							// from a missing value.
							obj.YC = Convert.ToInt32(_tmp_A_dr__Rread);
							obj.OC = true;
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
