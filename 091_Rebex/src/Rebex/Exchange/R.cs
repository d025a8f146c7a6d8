using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class ZNC : BE<JFY>
	{
		FQC unknownElementParser;
		JS itemIdParser;
		public ZNC(String elementName)
			: base(elementName)
		{
			// Elements without a case below go to this shared fallback reader, built with a null
			// element name.
			this.unknownElementParser = FQC.UE(null);
		}

		/// <summary>
		/// Returns the instance that ZE.R gives for this element name, and creates one and hands it
		/// to ZE.Q only when none comes back, so repeated calls with one name share a parser and
		/// its fields.
		/// </summary>
		public static new ZNC UE(String elementName)
		{
			ZNC parser = ZE.R<ZNC>(elementName);
			if (parser == null)
			{
				parser = new ZNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, JFY target)
		{
			// When OE reports true, the reader is moved once before the loop, so the first pass
			// already sees the node after it.
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ItemIds":
						{
							// The subtree reader keeps the walk inside ItemIds, so the loop below
							// stops at its end tag and cannot read on into sibling elements.
							XmlReader subtreeReader = reader.ReadSubtree();
							// Entries are collected in order and turned into an array only once
							// the subtree is done. An empty ItemIds gives an empty array, not
							// null.
							System.Collections.Generic.List<MXW> items = new System.Collections.Generic.List<MXW>();
							while (JE(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "ItemId":
										{
											this.itemIdParser = JS.UE("ItemId");
											items.Add(this.itemIdParser.WE(subtreeReader.ReadSubtree()));
											// TE is called with the child name after its subtree
											// has been consumed.
											TE(reader, "ItemId");
											break;
										}
									}
								}
								AE(subtreeReader);
							}
							// This replaces any earlier value, so a second ItemIds element
							// overwrites the first.
							target.YW = items.ToArray();
							break;
						}
						default:
						{
							// Gets the same reader and target, so unknown elements are still read
							// into this result.
							this.unknownElementParser.WE(reader, target);
							break;
						}
					}
				}

				// The reader is moved here only while YE is true. When it is false, the walk
				// depends on RE alone.
				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class HNC : BE<RFY>
	{
		FQC unknownElementParser;
		UploadItemReader itemParser;
		public HNC(String elementName)
			: base(elementName)
		{
			this.unknownElementParser = FQC.UE(null);
		}

		public static new HNC UE(String elementName)
		{
			HNC parser = ZE.R<HNC>(elementName);
			if (parser == null)
			{
				parser = new HNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, RFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Items":
						{
							// Same collect-then-assign pattern as ItemIds. An empty Items element
							// yields an empty array.
							XmlReader subtreeReader = reader.ReadSubtree();
							System.Collections.Generic.List<KZY> items = new System.Collections.Generic.List<KZY>();
							while (JE(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "Item":
										{
											this.itemParser = UploadItemReader.UE("Item");
											items.Add(this.itemParser.WE(subtreeReader.ReadSubtree()));
											TE(reader, "Item");
											break;
										}
									}
								}
								AE(subtreeReader);
							}
							target.IQ = items.ToArray();
							break;
						}
						default:
						{
							this.unknownElementParser.WE(reader, target);
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class PNC : BE<QFY>
	{
		FQC unknownElementParser;
		BQC folderShapeParser;
		GZ distinguishedFolderIdParser;
		KZ folderIdParser;
		public PNC(String elementName)
			: base(elementName)
		{
			this.unknownElementParser = FQC.UE(null);
		}

		public static new PNC UE(String elementName)
		{
			PNC parser = ZE.R<PNC>(elementName);
			if (parser == null)
			{
				parser = new PNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, QFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "FolderShape":
						{
							this.folderShapeParser = BQC.UE("FolderShape");
							// FolderShape is parsed from its own subtree and stored whole. A
							// repeated element replaces the earlier value.
							target.YJ = this.folderShapeParser.WE(reader.ReadSubtree());
							TE(reader, "FolderShape");
							break;
						}
						case "FolderIds":
						{
							XmlReader subtreeReader = reader.ReadSubtree();
							// Both id kinds are cast to XDY and kept in one list in document
							// order, so distinguished and plain ids can be mixed.
							System.Collections.Generic.List<XDY> folderIds = new System.Collections.Generic.List<XDY>();
							while (JE(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "DistinguishedFolderId":
										{
											this.distinguishedFolderIdParser = GZ.UE("DistinguishedFolderId");
											folderIds.Add((XDY)this.distinguishedFolderIdParser.WE(subtreeReader.ReadSubtree()));
											TE(reader, "DistinguishedFolderId");
											break;
										}
										case "FolderId":
										{
											this.folderIdParser = KZ.UE("FolderId");
											folderIds.Add((XDY)this.folderIdParser.WE(subtreeReader.ReadSubtree()));
											TE(reader, "FolderId");
											break;
										}
									}
								}
								AE(subtreeReader);
							}
							target.DY = folderIds.ToArray();
							break;
						}
						default:
						{
							this.unknownElementParser.WE(reader, target);
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class INC : BE<KFY>
	{
		public INC(String elementName)
			: base(elementName)
		{
		}

		public static new INC UE(String elementName)
		{
			INC parser = ZE.R<INC>(elementName);
			if (parser == null)
			{
				parser = new INC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, KFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				// Only text nodes are stored. If there are several, the last one read is kept.
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.D = reader.Value;
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class BNC : BE<UFY>
	{
		public BNC(String elementName)
			: base(elementName)
		{
		}

		public static new BNC UE(String elementName)
		{
			BNC parser = ZE.R<BNC>(elementName);
			if (parser == null)
			{
				parser = new BNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, UFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.D = reader.Value;
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class FNC : BE<GFY>
	{
		public FNC(String elementName)
			: base(elementName)
		{
		}

		public static new FNC UE(String elementName)
		{
			FNC parser = ZE.R<FNC>(elementName);
			if (parser == null)
			{
				parser = new FNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, GFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.D = reader.Value;
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class XNC : BE<LFY>
	{
		public XNC(String elementName)
			: base(elementName)
		{
		}

		public static new XNC UE(String elementName)
		{
			XNC parser = ZE.R<XNC>(elementName);
			if (parser == null)
			{
				parser = new XNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, LFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.D = reader.Value;
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class MNC : BE<NFY>
	{
		/// <summary>
		/// Each child element has its own parser type, but every case below writes its result to
		/// the same field D.
		/// </summary>
		XNC principalNameParser;
		FNC sidParser;
		BNC primarySmtpAddressParser;
		INC smtpAddressParser;
		public MNC(String elementName)
			: base(elementName)
		{
		}

		public static new MNC UE(String elementName)
		{
			MNC parser = ZE.R<MNC>(elementName);
			if (parser == null)
			{
				parser = new MNC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, NFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						// These cases have no default branch, so unknown children are skipped
						// instead of going to a fallback reader.
						case "PrincipalName":
						{
							this.principalNameParser = XNC.UE("PrincipalName");
							target.D = this.principalNameParser.WE(reader.ReadSubtree());
							TE(reader, "PrincipalName");
							break;
						}
						case "SID":
						{
							this.sidParser = FNC.UE("SID");
							target.D = this.sidParser.WE(reader.ReadSubtree());
							TE(reader, "SID");
							break;
						}
						case "PrimarySmtpAddress":
						{
							this.primarySmtpAddressParser = BNC.UE("PrimarySmtpAddress");
							target.D = this.primarySmtpAddressParser.WE(reader.ReadSubtree());
							TE(reader, "PrimarySmtpAddress");
							break;
						}
						case "SmtpAddress":
						{
							this.smtpAddressParser = INC.UE("SmtpAddress");
							target.D = this.smtpAddressParser.WE(reader.ReadSubtree());
							TE(reader, "SmtpAddress");
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class DEC : BE<EFY>
	{
		public DEC(String elementName)
			: base(elementName)
		{
		}

		public static new DEC UE(String elementName)
		{
			DEC parser = ZE.R<DEC>(elementName);
			if (parser == null)
			{
				parser = new DEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, EFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "MajorVersion":
						{
							// ReadContentAsInt throws when the content is not an integer, so a
							// malformed number stops the whole parse.
							target.O = reader.ReadContentAsInt();
							// This flag records that the number was present. Without it, an absent
							// value could not be told apart from zero. MinorVersion,
							// MajorBuildNumber and MinorBuildNumber follow the same rule with
							// their own flags.
							target.A = true;
							break;
						}
						case "MinorVersion":
						{
							target.T = reader.ReadContentAsInt();
							target.J = true;
							break;
						}
						case "MajorBuildNumber":
						{
							target.R = reader.ReadContentAsInt();
							target.Q = true;
							break;
						}
						case "MinorBuildNumber":
						{
							target.U = reader.ReadContentAsInt();
							target.L = true;
							break;
						}
						case "Version":
						{
							// Here the version text is kept as the raw string.
							target.N = reader.ReadContentAsString();
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class CEC : BE<SFY>
	{
		JI timeZoneDefinitionParser;
		public CEC(String elementName)
			: base(elementName)
		{
		}

		public static new CEC UE(String elementName)
		{
			CEC parser = ZE.R<CEC>(elementName);
			if (parser == null)
			{
				parser = new CEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, SFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "TimeZoneDefinition":
						{
							this.timeZoneDefinitionParser = JI.UE("TimeZoneDefinition");
							// Only TimeZoneDefinition is read. Other children are passed over.
							target.V = this.timeZoneDefinitionParser.WE(reader.ReadSubtree());
							TE(reader, "TimeZoneDefinition");
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class WEC : BE<VFY>
	{
		MNC connectingSidParser;
		public WEC(String elementName)
			: base(elementName)
		{
		}

		public static new WEC UE(String elementName)
		{
			WEC parser = ZE.R<WEC>(elementName);
			if (parser == null)
			{
				parser = new WEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, VFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ConnectingSID":
						{
							this.connectingSidParser = MNC.UE("ConnectingSID");
							// ConnectingSID is read by the identity parser, which stores whichever
							// of its child kinds comes last.
							target.Z = this.connectingSidParser.WE(reader.ReadSubtree());
							TE(reader, "ConnectingSID");
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class YEC : BE<ZFY>
	{
		public YEC(String elementName)
			: base(elementName)
		{
		}

		public static new YEC UE(String elementName)
		{
			YEC parser = ZE.R<YEC>(elementName);
			if (parser == null)
			{
				parser = new YEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, ZFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "Version":
						{
							String version = reader.ReadContentAsString();
							// Unlike the other reader, this one stores the result of OPC.D, not
							// the raw text.
							target.N = OPC.D(version);
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class OEC : BE<HFY>
	{
		public OEC(String elementName)
			: base(elementName)
		{
		}

		public static new OEC UE(String elementName)
		{
			OEC parser = ZE.R<OEC>(elementName);
			if (parser == null)
			{
				parser = new OEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, HFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "UserRoles":
						{
							XmlReader subtreeReader = reader.ReadSubtree();
							// Each container gets a fresh list, so user roles and application
							// roles never mix.
							System.Collections.Generic.List<String> roles = new System.Collections.Generic.List<String>();
							while (JE(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "Role":
										{
											// Read moves from the Role start tag to its content,
											// so Value holds the role text. An empty Role adds
											// whatever node follows instead, such as its end tag.
											subtreeReader.Read();
											String role = subtreeReader.Value;
											roles.Add(role);
											break;
										}
									}
								}
								AE(subtreeReader);
							}
							// The array is assigned even when no Role was found, giving an empty
							// array.
							target.I = roles.ToArray();
							break;
						}
						case "ApplicationRoles":
						{
							XmlReader subtreeReader = reader.ReadSubtree();
							System.Collections.Generic.List<String> roles = new System.Collections.Generic.List<String>();
							while (JE(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "Role":
										{
											subtreeReader.Read();
											String role = subtreeReader.Value;
											roles.Add(role);
											break;
										}
									}
								}
								AE(subtreeReader);
							}
							// Same rule as the user roles, stored in a separate field.
							target.B = roles.ToArray();
							break;
						}
					}
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

	internal class AEC : BE<PFY>
	{
		public AEC(String elementName)
			: base(elementName)
		{
		}

		public static new AEC UE(String elementName)
		{
			AEC parser = ZE.R<AEC>(elementName);
			if (parser == null)
			{
				parser = new AEC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}

		public override void WE(XmlReader reader, PFY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					// Each text node replaces the array with a new one-element array, so only the
					// last text value is kept.
					target.M = new String[1] { reader.Value };
				}

				if (YE)
				{
					AE(reader);
				}
			} while (RE(reader));
		}
	}

}
