using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the managed folder information. There is no default branch, so unknown elements are
	/// skipped and never reach another reader.
	/// </summary>
	class ECC : BE<OKY>
	{
		#region XmlReader
		public ECC(string ns) : base(ns)
		{
		}

		public static ECC UE(string ns)
		{
			ECC reader = ZE.R<ECC>(ns);
			if (reader == null)
			{
				reader = new ECC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, OKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"CanDelete":
						{
							// An empty element is skipped, so its presence flag stays false and
							// the value keeps its default.
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							// Convert.ToBoolean accepts only "True" or "False" in any case, so the
							// XML literals "1" and "0" throw a FormatException.
							obj.D = Convert.ToBoolean(_tmp_A_dr__Rread);
							obj.C = true;
							break;
						}
						case @"CanRenameOrMove":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_B_dr__Rread = dr.Value;
							obj.O = Convert.ToBoolean(_tmp_B_dr__Rread);
							obj.A = true;
							break;
						}
						case @"MustDisplayComment":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_C_dr__Rread = dr.Value;
							obj.T = Convert.ToBoolean(_tmp_C_dr__Rread);
							obj.J = true;
							break;
						}
						case @"HasQuota":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_D_dr__Rread = dr.Value;
							obj.R = Convert.ToBoolean(_tmp_D_dr__Rread);
							obj.Q = true;
							break;
						}
						case @"IsManagedFoldersRoot":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_E_dr__Rread = dr.Value;
							obj.U = Convert.ToBoolean(_tmp_E_dr__Rread);
							obj.L = true;
							break;
						}
						case @"ManagedFolderId":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_F_dr__Rread = dr.Value;
							obj.N = _tmp_F_dr__Rread;
							break;
						}
						case @"Comment":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_G_dr__Rread = dr.Value;
							obj.V = _tmp_G_dr__Rread;
							break;
						}
						case @"StorageQuota":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_H_dr__Rread = dr.Value;
							// Convert.ToInt32 throws on values above int.MaxValue and on
							// non-numeric text. Nothing here catches either failure.
							obj.Z = Convert.ToInt32(_tmp_H_dr__Rread);
							obj.I = true;
							break;
						}
						case @"FolderSize":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_I_dr__Rread = dr.Value;
							obj.B = Convert.ToInt32(_tmp_I_dr__Rread);
							obj.M = true;
							break;
						}
						case @"HomePage":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_J_dr__Rread = dr.Value;
							obj.DC = _tmp_J_dr__Rread;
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
