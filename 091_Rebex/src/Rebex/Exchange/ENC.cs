using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-emptying element into an OFY: the folder ids and a delete type.
	/// </summary>
	internal class ENC : BE<OFY>
	{
		// Fields
		private FQC baseReader;
		private GZ distinguishedFolderIdReader;
		private KZ folderIdReader;

		public ENC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static ENC UE(String elementName)
		{
			ENC instance = ZE.R<ENC>(elementName);
			if (instance == null)
			{
				instance = new ENC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, OFY target)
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
							// The id kinds are mixed in one XDY array in document order. Unknown
							// children are skipped.
							List<XDY> ids = new List<XDY>();
							while (JE(idsReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(idsReader.LocalName)
									{
										case "DistinguishedFolderId":
										{
											distinguishedFolderIdReader = GZ.UE("DistinguishedFolderId");
											ids.Add((XDY)distinguishedFolderIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "DistinguishedFolderId");
											break;
										}

										case "FolderId":
										{
											folderIdReader = KZ.UE("FolderId");
											ids.Add((XDY)folderIdReader.WE(idsReader.ReadSubtree()));
											TE(reader, "FolderId");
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
							// TQ is only set when DeleteType is present. No flag records whether
							// it was read.
							target.TQ = XZC.D(reader.ReadContentAsString());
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
	} // (class) ENC
} // (ns) Rebex.Exchange
