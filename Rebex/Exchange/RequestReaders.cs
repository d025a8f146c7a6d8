using System;
using System.Xml;

namespace Rebex.Exchange
{
	internal class ExportItemsRequestReader : XmlObjectReader<ExportItemsType>
	{
		BaseRequestReader unknownElementParser;
		ItemIdReader itemIdParser;
		public ExportItemsRequestReader(String elementName)
			: base(elementName)
		{
			// Elements without a case below go to this shared fallback reader, built with a null
			// element name.
			this.unknownElementParser = BaseRequestReader.GetReader(null);
		}

		/// <summary>
		/// Returns the instance that XmlReaderCache.Find gives for this element name, and creates one and hands it
		/// to XmlReaderCache.Add only when none comes back, so repeated calls with one name share a parser and
		/// its fields.
		/// </summary>
		public static new ExportItemsRequestReader GetReader(String elementName)
		{
			ExportItemsRequestReader parser = XmlReaderCache.Find<ExportItemsRequestReader>(elementName);
			if (parser == null)
			{
				parser = new ExportItemsRequestReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, ExportItemsType target)
		{
			// When IsAtStart reports true, the reader is moved once before the loop, so the first pass
			// already sees the node after it.
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							System.Collections.Generic.List<ItemId> items = new System.Collections.Generic.List<ItemId>();
							while (HasSubtreeNodes(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "ItemId":
										{
											this.itemIdParser = ItemIdReader.GetReader("ItemId");
											items.Add(this.itemIdParser.Read(subtreeReader.ReadSubtree()));
											// SkipToEndElement is called with the child name after its subtree
											// has been consumed.
											SkipToEndElement(reader, "ItemId");
											break;
										}
									}
								}
								Advance(subtreeReader);
							}
							// This replaces any earlier value, so a second ItemIds element
							// overwrites the first.
							target.ItemIds = items.ToArray();
							break;
						}
						default:
						{
							// Gets the same reader and target, so unknown elements are still read
							// into this result.
							this.unknownElementParser.Read(reader, target);
							break;
						}
					}
				}

				// The reader is moved here only while NeedsAdvance is true. When it is false, the walk
				// depends on HasMoreNodes alone.
				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class UploadItemsRequestReader : XmlObjectReader<UploadItemsType>
	{
		BaseRequestReader unknownElementParser;
		UploadItemReader itemParser;
		public UploadItemsRequestReader(String elementName)
			: base(elementName)
		{
			this.unknownElementParser = BaseRequestReader.GetReader(null);
		}

		public static new UploadItemsRequestReader GetReader(String elementName)
		{
			UploadItemsRequestReader parser = XmlReaderCache.Find<UploadItemsRequestReader>(elementName);
			if (parser == null)
			{
				parser = new UploadItemsRequestReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, UploadItemsType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							System.Collections.Generic.List<UploadItemType> items = new System.Collections.Generic.List<UploadItemType>();
							while (HasSubtreeNodes(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "Item":
										{
											this.itemParser = UploadItemReader.GetReader("Item");
											items.Add(this.itemParser.Read(subtreeReader.ReadSubtree()));
											SkipToEndElement(reader, "Item");
											break;
										}
									}
								}
								Advance(subtreeReader);
							}
							target.Items = items.ToArray();
							break;
						}
						default:
						{
							this.unknownElementParser.Read(reader, target);
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class GetFolderRequestReader : XmlObjectReader<GetFolderType>
	{
		BaseRequestReader unknownElementParser;
		ResponseShapeReader folderShapeParser;
		DistinguishedFolderIdReader distinguishedFolderIdParser;
		FolderIdReader folderIdParser;
		public GetFolderRequestReader(String elementName)
			: base(elementName)
		{
			this.unknownElementParser = BaseRequestReader.GetReader(null);
		}

		public static new GetFolderRequestReader GetReader(String elementName)
		{
			GetFolderRequestReader parser = XmlReaderCache.Find<GetFolderRequestReader>(elementName);
			if (parser == null)
			{
				parser = new GetFolderRequestReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, GetFolderType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "FolderShape":
						{
							this.folderShapeParser = ResponseShapeReader.GetReader("FolderShape");
							// FolderShape is parsed from its own subtree and stored whole. A
							// repeated element replaces the earlier value.
							target.FolderShape = this.folderShapeParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "FolderShape");
							break;
						}
						case "FolderIds":
						{
							XmlReader subtreeReader = reader.ReadSubtree();
							// Both id kinds are cast to BaseFolderId and kept in one list in document
							// order, so distinguished and plain ids can be mixed.
							System.Collections.Generic.List<BaseFolderId> folderIds = new System.Collections.Generic.List<BaseFolderId>();
							while (HasSubtreeNodes(subtreeReader))
							{
								if (reader.NodeType == XmlNodeType.Element)
								{
									switch (subtreeReader.LocalName)
									{
										case "DistinguishedFolderId":
										{
											this.distinguishedFolderIdParser = DistinguishedFolderIdReader.GetReader("DistinguishedFolderId");
											folderIds.Add(this.distinguishedFolderIdParser.Read(subtreeReader.ReadSubtree()));
											SkipToEndElement(reader, "DistinguishedFolderId");
											break;
										}
										case "FolderId":
										{
											this.folderIdParser = FolderIdReader.GetReader("FolderId");
											folderIds.Add(this.folderIdParser.Read(subtreeReader.ReadSubtree()));
											SkipToEndElement(reader, "FolderId");
											break;
										}
									}
								}
								Advance(subtreeReader);
							}
							target.FolderIds = folderIds.ToArray();
							break;
						}
						default:
						{
							this.unknownElementParser.Read(reader, target);
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class SmtpAddressReader : XmlObjectReader<SmtpAddress>
	{
		public SmtpAddressReader(String elementName)
			: base(elementName)
		{
		}

		public static new SmtpAddressReader GetReader(String elementName)
		{
			SmtpAddressReader parser = XmlReaderCache.Find<SmtpAddressReader>(elementName);
			if (parser == null)
			{
				parser = new SmtpAddressReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, SmtpAddress target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				// Only text nodes are stored. If there are several, the last one read is kept.
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.Value = reader.Value;
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class PrimarySmtpAddressReader : XmlObjectReader<PrimarySmtpAddress>
	{
		public PrimarySmtpAddressReader(String elementName)
			: base(elementName)
		{
		}

		public static new PrimarySmtpAddressReader GetReader(String elementName)
		{
			PrimarySmtpAddressReader parser = XmlReaderCache.Find<PrimarySmtpAddressReader>(elementName);
			if (parser == null)
			{
				parser = new PrimarySmtpAddressReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, PrimarySmtpAddress target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.Value = reader.Value;
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class SidReader : XmlObjectReader<Sid>
	{
		public SidReader(String elementName)
			: base(elementName)
		{
		}

		public static new SidReader GetReader(String elementName)
		{
			SidReader parser = XmlReaderCache.Find<SidReader>(elementName);
			if (parser == null)
			{
				parser = new SidReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, Sid target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.Value = reader.Value;
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class PrincipalNameReader : XmlObjectReader<PrincipalName>
	{
		public PrincipalNameReader(String elementName)
			: base(elementName)
		{
		}

		public static new PrincipalNameReader GetReader(String elementName)
		{
			PrincipalNameReader parser = XmlReaderCache.Find<PrincipalNameReader>(elementName);
			if (parser == null)
			{
				parser = new PrincipalNameReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, PrincipalName target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					target.Value = reader.Value;
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class ConnectingSidReader : XmlObjectReader<ConnectingSID>
	{
		/// <summary>
		/// Each child element has its own parser type, but every case below writes its result to
		/// the same field Identity.
		/// </summary>
		PrincipalNameReader principalNameParser;
		SidReader sidParser;
		PrimarySmtpAddressReader primarySmtpAddressParser;
		SmtpAddressReader smtpAddressParser;
		public ConnectingSidReader(String elementName)
			: base(elementName)
		{
		}

		public static new ConnectingSidReader GetReader(String elementName)
		{
			ConnectingSidReader parser = XmlReaderCache.Find<ConnectingSidReader>(elementName);
			if (parser == null)
			{
				parser = new ConnectingSidReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, ConnectingSID target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							this.principalNameParser = PrincipalNameReader.GetReader("PrincipalName");
							target.Identity = this.principalNameParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PrincipalName");
							break;
						}
						case "SID":
						{
							this.sidParser = SidReader.GetReader("SID");
							target.Identity = this.sidParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SID");
							break;
						}
						case "PrimarySmtpAddress":
						{
							this.primarySmtpAddressParser = PrimarySmtpAddressReader.GetReader("PrimarySmtpAddress");
							target.Identity = this.primarySmtpAddressParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "PrimarySmtpAddress");
							break;
						}
						case "SmtpAddress":
						{
							this.smtpAddressParser = SmtpAddressReader.GetReader("SmtpAddress");
							target.Identity = this.smtpAddressParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "SmtpAddress");
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class ServerVersionInfoReader : XmlObjectReader<ServerVersionInfo>
	{
		public ServerVersionInfoReader(String elementName)
			: base(elementName)
		{
		}

		public static new ServerVersionInfoReader GetReader(String elementName)
		{
			ServerVersionInfoReader parser = XmlReaderCache.Find<ServerVersionInfoReader>(elementName);
			if (parser == null)
			{
				parser = new ServerVersionInfoReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, ServerVersionInfo target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							target.MajorVersion = reader.ReadContentAsInt();
							// This flag records that the number was present. Without it, an absent
							// value could not be told apart from zero. MinorVersion,
							// MajorBuildNumber and MinorBuildNumber follow the same rule with
							// their own flags.
							target.MajorVersionSpecified = true;
							break;
						}
						case "MinorVersion":
						{
							target.MinorVersion = reader.ReadContentAsInt();
							target.MinorVersionSpecified = true;
							break;
						}
						case "MajorBuildNumber":
						{
							target.MajorBuildNumber = reader.ReadContentAsInt();
							target.MajorBuildNumberSpecified = true;
							break;
						}
						case "MinorBuildNumber":
						{
							target.MinorBuildNumber = reader.ReadContentAsInt();
							target.MinorBuildNumberSpecified = true;
							break;
						}
						case "Version":
						{
							// Here the version text is kept as the raw string.
							target.Version = reader.ReadContentAsString();
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class TimeZoneContextReader : XmlObjectReader<TimeZoneContextType>
	{
		TimeZoneDefinitionReader timeZoneDefinitionParser;
		public TimeZoneContextReader(String elementName)
			: base(elementName)
		{
		}

		public static new TimeZoneContextReader GetReader(String elementName)
		{
			TimeZoneContextReader parser = XmlReaderCache.Find<TimeZoneContextReader>(elementName);
			if (parser == null)
			{
				parser = new TimeZoneContextReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, TimeZoneContextType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "TimeZoneDefinition":
						{
							this.timeZoneDefinitionParser = TimeZoneDefinitionReader.GetReader("TimeZoneDefinition");
							// Only TimeZoneDefinition is read. Other children are passed over.
							target.TimeZoneDefinition = this.timeZoneDefinitionParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "TimeZoneDefinition");
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class ExchangeImpersonationReader : XmlObjectReader<ExchangeImpersonationType>
	{
		ConnectingSidReader connectingSidParser;
		public ExchangeImpersonationReader(String elementName)
			: base(elementName)
		{
		}

		public static new ExchangeImpersonationReader GetReader(String elementName)
		{
			ExchangeImpersonationReader parser = XmlReaderCache.Find<ExchangeImpersonationReader>(elementName);
			if (parser == null)
			{
				parser = new ExchangeImpersonationReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, ExchangeImpersonationType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					switch (reader.LocalName)
					{
						case "ConnectingSID":
						{
							this.connectingSidParser = ConnectingSidReader.GetReader("ConnectingSID");
							// ConnectingSID is read by the identity parser, which stores whichever
							// of its child kinds comes last.
							target.ConnectingSID = this.connectingSidParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ConnectingSID");
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class RequestServerVersionReader : XmlObjectReader<RequestServerVersion>
	{
		public RequestServerVersionReader(String elementName)
			: base(elementName)
		{
		}

		public static new RequestServerVersionReader GetReader(String elementName)
		{
			RequestServerVersionReader parser = XmlReaderCache.Find<RequestServerVersionReader>(elementName);
			if (parser == null)
			{
				parser = new RequestServerVersionReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, RequestServerVersion target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							// Unlike the other reader, this one stores the result of ExchangeVersionTypeTextParser.Parse, not
							// the raw text.
							target.Version = ExchangeVersionTypeTextParser.Parse(version);
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class ManagementRoleReader : XmlObjectReader<ManagementRoleType>
	{
		public ManagementRoleReader(String elementName)
			: base(elementName)
		{
		}

		public static new ManagementRoleReader GetReader(String elementName)
		{
			ManagementRoleReader parser = XmlReaderCache.Find<ManagementRoleReader>(elementName);
			if (parser == null)
			{
				parser = new ManagementRoleReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, ManagementRoleType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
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
							while (HasSubtreeNodes(subtreeReader))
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
								Advance(subtreeReader);
							}
							// The array is assigned even when no Role was found, giving an empty
							// array.
							target.UserRoles = roles.ToArray();
							break;
						}
						case "ApplicationRoles":
						{
							XmlReader subtreeReader = reader.ReadSubtree();
							System.Collections.Generic.List<String> roles = new System.Collections.Generic.List<String>();
							while (HasSubtreeNodes(subtreeReader))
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
								Advance(subtreeReader);
							}
							// Same rule as the user roles, stored in a separate field.
							target.ApplicationRoles = roles.ToArray();
							break;
						}
					}
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

	internal class DateTimePrecisionReader : XmlObjectReader<DateTimePrecisionType>
	{
		public DateTimePrecisionReader(String elementName)
			: base(elementName)
		{
		}

		public static new DateTimePrecisionReader GetReader(String elementName)
		{
			DateTimePrecisionReader parser = XmlReaderCache.Find<DateTimePrecisionReader>(elementName);
			if (parser == null)
			{
				parser = new DateTimePrecisionReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}

		public override void Read(XmlReader reader, DateTimePrecisionType target)
		{
			if (IsAtStart(reader))
			{
				Advance(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Text)
				{
					// Each text node replaces the array with a new one-element array, so only the
					// last text value is kept.
					target.M = new String[1] { reader.Value };
				}

				if (NeedsAdvance)
				{
					Advance(reader);
				}
			} while (HasMoreNodes(reader));
		}
	}

}
