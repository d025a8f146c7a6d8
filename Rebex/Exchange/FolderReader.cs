using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder that has a permission set and an unread count. The rest goes to the base
	/// folder reader.
	/// </summary>
	class FolderReader : XmlObjectReader<Folder>
	{
		private BaseFolderReader baseReader;
		private PermissionSetReader permissionSetReader;

		#region XmlReader
		public FolderReader(string ns) : base(ns)
		{
			this.baseReader = BaseFolderReader.GetReader(null);
		}

		public static FolderReader GetReader(string ns)
		{
			FolderReader reader = XmlReaderCache.Find<FolderReader>(ns);
			if (reader == null)
			{
				reader = new FolderReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, Folder obj)
		{
			if (IsAtStart(dr)) Advance(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"PermissionSet":
						{
							permissionSetReader = PermissionSetReader.GetReader("PermissionSet");
							obj.PermissionSet = permissionSetReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "PermissionSet");
							break;
						}
						case @"UnreadCount":
						{
							if (dr.IsEmptyElement) break;
							dr.Read();
							string _tmp_A_dr__Rread = dr.Value;
							// UnreadCountSpecified marks that the count was present, which tells a real zero apart
							// from a missing value.
							obj.UnreadCount = Convert.ToInt32(_tmp_A_dr__Rread);
							obj.UnreadCountSpecified = true;
							break;
						}
						default:
						{
							baseReader.Read(dr, obj);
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
