using System;
using System.Xml;
using System.Collections.Generic;
using Rebex.Exchange;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads search parameters: a restriction, a traversal mode and the base folder ids.
	/// </summary>
	class ICC : BE<KKY>
	{
		private BCC restrictionReader;
		private GZ distinguishedFolderIdReader;
		private KZ folderIdReader;

		#region XmlReader
		public ICC(string ns) : base(ns)
		{
		}

		public static ICC UE(string ns)
		{
			ICC reader = ZE.R<ICC>(ns);
			if (reader == null)
			{
				reader = new ICC(ns);
				ZE.Q(reader);
			}
			return reader;
		}

		public override void WE(XmlReader dr, KKY obj)
		{
			if (OE(dr)) AE(dr);
			do
			{
				if (dr.NodeType == XmlNodeType.Element || dr.NodeType == XmlNodeType.Attribute)
				{
					switch (dr.LocalName)
					{
						case @"Restriction":
						{
							restrictionReader = BCC.UE("Restriction");
							obj.D = restrictionReader.WE(dr.ReadSubtree());
							TE(dr, "Restriction");
							break;
						}
						case @"Traversal":
						{
							// ReadContentAsString advances past the text. The shared RE step then
							// continues from the node that follows.
							string v = dr.ReadContentAsString();
							obj.O = CZC.D(v);
							obj.A = true;
							break;
						}
						case @"BaseFolderIds":
						{
							XmlReader sdr = dr.ReadSubtree();
							// Distinguished and ordinary folder ids go into one list, in document
							// order.
							List<XDY> __Arr_XDY = new List<XDY>();
							while (JE(sdr))
							{
								if (dr.NodeType == XmlNodeType.Element)
								{
									switch (sdr.LocalName)
									{
										case @"DistinguishedFolderId":
										{
											distinguishedFolderIdReader = GZ.UE("DistinguishedFolderId");
											__Arr_XDY.Add(distinguishedFolderIdReader.WE(sdr.ReadSubtree()));
											TE(dr, "DistinguishedFolderId");
											break;
										}
										case @"FolderId":
										{
											folderIdReader = KZ.UE("FolderId");
											__Arr_XDY.Add(folderIdReader.WE(sdr.ReadSubtree()));
											TE(dr, "FolderId");
											break;
										}
									}
								}
								AE(sdr);
							}
							obj.C = __Arr_XDY.ToArray();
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
