using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder move or copy into a DFY: a destination folder and the folders it applies to.
	/// It is also the base reader for GNC and LNC.
	/// </summary>
	internal class UNC : BE<DFY>
	{
		// Fields
		private FQC baseReader;
		private XX toFolderReader;
		private KZ folderIdReader;
		private GZ distinguishedFolderIdReader;

		public UNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static UNC UE(String elementName)
		{
			UNC instance = ZE.R<UNC>(elementName);
			if (instance == null)
			{
				instance = new UNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, DFY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "ToFolderId":
						{
							toFolderReader = XX.UE("ToFolderId");
							target.YQ = toFolderReader.WE(reader.ReadSubtree());
							TE(reader, "ToFolderId");
							break;
						}

						case "FolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// Plain and distinguished folder ids are cast to XDY and mixed in one
							// array in document order.
							List<XDY> ids = new List<XDY>();
							while (JE(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "FolderId":
										{
											folderIdReader = KZ.UE("FolderId");
											ids.Add((XDY)folderIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "FolderId");
											break;
										}

										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = GZ.UE("DistinguishedFolderId");
											ids.Add((XDY)distinguishedFolderIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "DistinguishedFolderId");
											break;
										}
									}
								}
								AE(idsReader);
							}
							// Without a FolderIds element, DY keeps whatever value it had before.
							target.DY = ids.ToArray();
							break;
						}

						default:
						{
							baseReader.WE(reader, target);
							break;
						}
					}
				}
				if (YE)
					AE(reader);
			} while (RE(reader));
		}
	} // (class) UNC
} // (ns) Rebex.Exchange
