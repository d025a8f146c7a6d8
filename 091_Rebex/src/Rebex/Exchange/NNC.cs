using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder delete into a YFY: folder ids, a delete type and whether subfolders are
	/// included.
	/// </summary>
	internal class NNC : BE<YFY>
	{
		// Fields
		private FQC baseReader;
		private KZ folderIdReader;
		private GZ distinguishedFolderIdReader;

		public NNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static NNC UE(String elementName)
		{
			NNC instance = ZE.R<NNC>(elementName);
			if (instance == null)
			{
				instance = new NNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, YFY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderIds":
						{
							XmlReader idsReader = reader.ReadSubtree();
							// Plain and distinguished ids share one array in document order. An
							// empty element gives an empty array.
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
							target.DY = ids.ToArray();
							break;
						}

						case "DeleteType":
						{
							target.TQ = XZC.D(reader.ReadContentAsString());
							break;
						}

						case "DeleteSubFolders":
						{
							// DeleteSubFolders has no presence flag, so an absent element and
							// "false" leave DK the same.
							target.DK = reader.ReadContentAsBoolean();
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
	} // (class) NNC
} // (ns) Rebex.Exchange
