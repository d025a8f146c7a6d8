using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads a folder-update element into an MBY. Only FolderChanges is handled here; the rest goes
	/// to FQC.
	/// </summary>
	internal class KNC : BE<MBY>
	{
		// Fields
		private FQC baseReader;
		private NQC folderChangeReader;

		public KNC(String elementName) : base(elementName)
		{
			this.baseReader = FQC.UE(null);
		}

		public new static KNC UE(String elementName)
		{
			KNC instance = ZE.R<KNC>(elementName);
			if (instance == null)
			{
				instance = new KNC(elementName);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, MBY target)
		{
			if (OE(reader))
				AE(reader);

			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch(reader.LocalName)
					{
						case "FolderChanges":
						{
							XmlReader changesReader = reader.ReadSubtree();
							// Only FolderChange children count, kept in document order. An empty
							// list gives an empty array.
							List<YZY> changes = new List<YZY>();
							while (JE(changesReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch(changesReader.LocalName)
									{
										case "FolderChange":
										{
											folderChangeReader = NQC.UE("FolderChange");
											changes.Add(folderChangeReader.WE(changesReader.ReadSubtree()));
											TE(reader, "FolderChange");
											break;
										}
									}
								}
								AE(changesReader);
							}
							target.MQ = changes.ToArray();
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
	} // (class) KNC
} // (ns) Rebex.Exchange
