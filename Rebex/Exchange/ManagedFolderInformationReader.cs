using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads the managed folder information. There is no default branch, so unknown elements are
	/// skipped and never reach another reader.
	/// </summary>
	class ManagedFolderInformationReader : XmlObjectReader<ManagedFolderInformation>
	{
		#region XmlReader
		public ManagedFolderInformationReader(string ns) : base(ns)
		{
		}

		public static ManagedFolderInformationReader GetReader(string ns)
		{
			ManagedFolderInformationReader reader = XmlReaderCache.Find<ManagedFolderInformationReader>(ns);
			if (reader == null)
			{
				reader = new ManagedFolderInformationReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, ManagedFolderInformation obj)
		{
			if (IsAtStart(dr)) Advance(dr);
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
							obj.CanDelete = Convert.ToBoolean(_tmp_A_dr__Rread);
							obj.CanDeleteSpecified = true;
							break;
						}
						case @"CanRenameOrMove":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_B_dr__Rread = dr.Value;
							obj.CanRenameOrMove = Convert.ToBoolean(_tmp_B_dr__Rread);
							obj.CanRenameOrMoveSpecified = true;
							break;
						}
						case @"MustDisplayComment":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_C_dr__Rread = dr.Value;
							obj.MustDisplayComment = Convert.ToBoolean(_tmp_C_dr__Rread);
							obj.MustDisplayCommentSpecified = true;
							break;
						}
						case @"HasQuota":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_D_dr__Rread = dr.Value;
							obj.HasQuota = Convert.ToBoolean(_tmp_D_dr__Rread);
							obj.HasQuotaSpecified = true;
							break;
						}
						case @"IsManagedFoldersRoot":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_E_dr__Rread = dr.Value;
							obj.IsManagedFoldersRoot = Convert.ToBoolean(_tmp_E_dr__Rread);
							obj.IsManagedFoldersRootSpecified = true;
							break;
						}
						case @"ManagedFolderId":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_F_dr__Rread = dr.Value;
							obj.ManagedFolderId = _tmp_F_dr__Rread;
							break;
						}
						case @"Comment":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_G_dr__Rread = dr.Value;
							obj.Comment = _tmp_G_dr__Rread;
							break;
						}
						case @"StorageQuota":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_H_dr__Rread = dr.Value;
							// Convert.ToInt32 throws on values above int.MaxValue and on
							// non-numeric text. Nothing here catches either failure.
							obj.StorageQuota = Convert.ToInt32(_tmp_H_dr__Rread);
							obj.StorageQuotaSpecified = true;
							break;
						}
						case @"FolderSize":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_I_dr__Rread = dr.Value;
							obj.FolderSize = Convert.ToInt32(_tmp_I_dr__Rread);
							obj.FolderSizeSpecified = true;
							break;
						}
						case @"HomePage":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_J_dr__Rread = dr.Value;
							obj.HomePage = _tmp_J_dr__Rread;
							break;
						}
					}
				}
				if (NeedsAdvance) Advance(dr);
			} while (HasMoreNodes(dr));
		}
		#endregion
	}
}
