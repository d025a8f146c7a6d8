using System;
using System.Xml;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder together with its permission set. All other elements go to the shared base
	/// folder reader.
	/// </summary>
	class ContactsFolderReader : XmlObjectReader<ContactsFolder>
	{
		private BaseFolderReader baseReader;
		private PermissionSetReader permissionSetReader;

		#region XmlReader
		public ContactsFolderReader(string ns) : base(ns)
		{
			this.baseReader = BaseFolderReader.GetReader(null);
		}

		public static ContactsFolderReader GetReader(string ns)
		{
			ContactsFolderReader reader = XmlReaderCache.Find<ContactsFolderReader>(ns);
			if (reader == null)
			{
				reader = new ContactsFolderReader(ns);
				XmlReaderCache.Add(reader);
			}
			return reader;
		}

		public override void Read(XmlReader dr, ContactsFolder obj)
		{
			if (IsAtStart(dr)) Advance(dr);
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
							obj.SharingEffectiveRights = PermissionReadAccessTypeParser.Parse(_tmp_A_dr__Rread);
							obj.SharingEffectiveRightsSpecified = true;
							break;
						}
						case @"PermissionSet":
						{
							// The reader for the nested element is fetched from the shared cache
							// by element name. The subtree is then parsed on its own, and SkipToEndElement moves
							// the outer reader past the closing tag.
							permissionSetReader = PermissionSetReader.GetReader("PermissionSet");
							obj.PermissionSet = permissionSetReader.Read(dr.ReadSubtree());
							SkipToEndElement(dr, "PermissionSet");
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
