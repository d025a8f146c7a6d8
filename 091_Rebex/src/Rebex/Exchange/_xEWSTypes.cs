namespace Rebex.Exchange
{
	using System;
	using System.Xml;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Security;
	using System.Security.Cryptography;
	using System.Security.Cryptography.X509Certificates;
	using Rebex;
	using System.IO;
	
	internal class FDC : HE {
	
		public FDC(string sNamespace) : base(sNamespace) { }
	
		/// <summary>
		/// Instances are cached per namespace through ZE. A cached reader is returned rather than a
		/// new one being built, so reader fields hold only per-call scratch state.
		/// </summary>
		public static FDC UE(string sNamespace) {
	       
			FDC ret = ZE.R<FDC>(sNamespace);
			if(ret == null) {
				ret = new FDC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		
		/// <summary>
		/// Shared base reader. Elements other than Format are ignored here, which makes it the end
		/// of the FolderId and ItemId chains.
		/// </summary>
		public void WE(XmlReader reader, GQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Format"): {
								string srValue = reader.ReadContentAsString();
								o.D = ZVC.D(srValue);
								break;
							}						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	internal class XDC : BE<LQY> {
	
		private FDC baseReader;
		
		public XDC(string sNamespace) : base(sNamespace) {
			// The base reader is created with a null namespace, so all derived readers share one
			// cached FDC instance.
			this.baseReader = FDC.UE(null);	}
	
		public static XDC UE(string sNamespace) {
	       
			XDC ret = ZE.R<XDC>(sNamespace);
			if(ret == null) {
				ret = new XDC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// FolderId is taken from the element's text. Everything else is passed down to FDC, so
		/// Format is set on the same object.
		/// </summary>
		public override void WE(XmlReader reader, LQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("FolderId"): {
								o.C = reader.ReadContentAsString();
								break;							}						default:
							baseReader.WE(reader, o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	internal class MDC : BE<NQY> {
	
		private XDC baseReader;
		
		public MDC(string sNamespace) : base(sNamespace) {
			this.baseReader = XDC.UE(null);	}
	
		public static MDC UE(string sNamespace) {
	       
			MDC ret = ZE.R<MDC>(sNamespace);
			if(ret == null) {
				ret = new MDC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Unknown names go to XDC and then FDC. The cast lets one object collect ItemId, FolderId
		/// and Format.
		/// </summary>
		public override void WE(XmlReader reader, NQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("ItemId"): {
								o.O = reader.ReadContentAsString();
								break;							}						default:
							baseReader.WE(reader, (LQY)o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	internal class DCC : BE<EQY> {
	
		private FDC baseReader;
		
		public DCC(string sNamespace) : base(sNamespace) {
			this.baseReader = FDC.UE(null);	}
	
		public static DCC UE(string sNamespace) {
	       
			DCC ret = ZE.R<DCC>(sNamespace);
			if(ret == null) {
				ret = new DCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, EQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Id"): {
								o.A = reader.ReadContentAsString();
								break;							}							case("Mailbox"): {
								o.T = reader.ReadContentAsString();
								break;							}							case("IsArchive"): {
								// o.R flags that IsArchive was present. ReadContentAsBoolean
								// accepts the xsd forms, including "1" and "0", unlike the
								// Convert.ToBoolean paths elsewhere.
								o.J = reader.ReadContentAsBoolean();
								o.R = true;
								break;							}						default:
							baseReader.WE(reader, o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponse]
	internal class CCC : BE<SQY> {
	
		private CS baseReader;
		
		private WCC changesReader;
		
		public CCC(string sNamespace) : base(sNamespace) {
			this.baseReader = CS.UE(null);	}
	
		public static CCC UE(string sNamespace) {
	       
			CCC ret = ZE.R<CCC>(sNamespace);
			if(ret == null) {
				ret = new CCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, SQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SyncState"): {
								// An empty SyncState element leaves o.YY untouched. Otherwise Read
								// steps onto the text node and its Value is stored as is.
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.YY = srValue;
								break;							}							case("IncludesLastItemInRange"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.OY = Convert.ToBoolean(srValue);
								// o.AY records that IncludesLastItemInRange was present, so a
								// false value can be told apart from an absent one.
								// Convert.ToBoolean throws FormatException on anything other than
								// "True" or "False" in any letter case, with surrounding
								// whitespace allowed. That means a schema value such as "1" fails.
								o.AY = true;
								break;							}							case("Changes"): {
								// The reader is fetched from the cache on each element instead of
								// once, so the field only reflects the most recent lookup.
								changesReader = WCC.UE("Changes");
								// ReadSubtree restricts the changes reader to this element. TE
								// then advances the outer reader past its end, and skipping this
								// step would make the loop reparse the inner nodes.
								o.TY = changesReader.WE(reader.ReadSubtree());
								TE(reader, "Changes");
								break;							}						default:
							baseReader.WE(reader, o);
							// Names not handled here, such as response-code fields, go to the
							// shared CS reader.
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes]
	internal class WCC : BE<VQY> {
	
		private YCC itemChangeReader;
		
		private OCC deleteReader;
		
		private ACC readFlagReader;
		
		public WCC(string sNamespace) : base(sNamespace) {        }
	
		public static WCC UE(string sNamespace) {
	       
			WCC ret = ZE.R<WCC>(sNamespace);
			if(ret == null) {
				ret = new WCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, VQY o) {
			if( OE(reader))
				AE(reader);
			// Items already on o.D and o.C are copied in first, so a second call on the same
			// object appends to them. Both lists grow in step: items[i] is described by
			// itemsChoiceType[i], and the arrays must stay equal in length and order for consumers
			// that pair them by index.
			var items = o.D == null ? new List<object>() : new List<object>(o.D);
			var itemsChoiceType = o.C == null ? new List<ItemsChoiceType2>() : new List<ItemsChoiceType2>(o.C);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Update"): {
								itemChangeReader = YCC.UE("Update");
								items.Add(itemChangeReader.WE(reader.ReadSubtree()));
								TE(reader, "Update");
								// The choice tag is added only after the subtree has been read and
								// skipped with TE. If the inner deserializer throws, neither list
								// gets the entry, so the pairing stays intact.
								itemsChoiceType.Add(ItemsChoiceType2.Update);
								break;							}							case("Delete"): {
								deleteReader = OCC.UE("Delete");
								items.Add(deleteReader.WE(reader.ReadSubtree()));
								TE(reader, "Delete");
								itemsChoiceType.Add(ItemsChoiceType2.Delete);
								break;							}							case("Create"): {
								itemChangeReader = YCC.UE("Create");
								items.Add(itemChangeReader.WE(reader.ReadSubtree()));
								TE(reader, "Create");
								itemsChoiceType.Add(ItemsChoiceType2.Create);
								break;							}							case("ReadFlagChange"): {
								readFlagReader = ACC.UE("ReadFlagChange");
								items.Add(readFlagReader.WE(reader.ReadSubtree()));
								TE(reader, "ReadFlagChange");
								itemsChoiceType.Add(ItemsChoiceType2.ReadFlagChange);
								break;							}						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));
			o.D = items.ToArray();
			o.C = itemsChoiceType.ToArray();
		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::Create]
	internal class YCC : BE<ZQY> {
	
		private MI meetingCancellationReader;
		
		private XI meetingMessageReader;
		
		private ZI contactReader;
		
		private CB meetingRequestReader;
		
		private DB meetingResponseReader;
		
		private CalendarItemReader calendarItemReader;
		
		private GF distributionListReader;
		
		private ZH messageReader;
		
		private YB postItemReader;
		
		private OB taskReader;
		
		private VH itemReader;
		
		public YCC(string sNamespace) : base(sNamespace) {        }
	
		public static YCC UE(string sNamespace) {
	       
			YCC ret = ZE.R<YCC>(sNamespace);
			if(ret == null) {
				ret = new YCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Each recognised child overwrites o.D. If several item elements appear, only the last one
		/// survives, and unknown element names are ignored.
		/// </summary>
		public override void WE(XmlReader reader, ZQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					switch(reader.LocalName) {
					case("MeetingCancellation"):
						meetingCancellationReader = MI.UE("MeetingCancellation");
						o.D = meetingCancellationReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingCancellation");
						break;
					case("MeetingMessage"):
						meetingMessageReader = XI.UE("MeetingMessage");
						o.D = meetingMessageReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingMessage");
						break;
					case("Contact"):
						this.contactReader = ZI.UE("Contact");
						o.D = this.contactReader.WE(reader.ReadSubtree());
						TE(reader, "Contact");
						break;
					case("MeetingRequest"):
						meetingRequestReader = CB.UE("MeetingRequest");
						o.D = meetingRequestReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingRequest");
						break;
					case("MeetingResponse"):
						meetingResponseReader = DB.UE("MeetingResponse");
						o.D = meetingResponseReader.WE(reader.ReadSubtree());
						TE(reader, "MeetingResponse");
						break;
					case("CalendarItem"):
						calendarItemReader = CalendarItemReader.UE("CalendarItem");
						o.D = calendarItemReader.WE(reader.ReadSubtree());
						TE(reader, "CalendarItem");
						break;
					case("DistributionList"):
						distributionListReader = GF.UE("DistributionList");
						o.D = distributionListReader.WE(reader.ReadSubtree());
						TE(reader, "DistributionList");
						break;
					case("Message"):
						messageReader = ZH.UE("Message");
						o.D = messageReader.WE(reader.ReadSubtree());
						TE(reader, "Message");
						break;
					case("PostItem"):
						postItemReader = YB.UE("PostItem");
						o.D = postItemReader.WE(reader.ReadSubtree());
						TE(reader, "PostItem");
						break;
					case("Task"):
						taskReader = OB.UE("Task");
						o.D = taskReader.WE(reader.ReadSubtree());
						TE(reader, "Task");
						break;
					case("Item"):
						itemReader = VH.UE("Item");
						o.D = itemReader.WE(reader.ReadSubtree());
						TE(reader, "Item");
						break;
					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::Delete]
	internal class OCC : BE<HQY> {
	
		private JS itemIdReader;
		
		public OCC(string sNamespace) : base(sNamespace) {        }
	
		public static OCC UE(string sNamespace) {
	       
			OCC ret = ZE.R<OCC>(sNamespace);
			if(ret == null) {
				ret = new OCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Only ItemId is read, and a repeated ItemId replaces the earlier one.
		/// </summary>
		public override void WE(XmlReader reader, HQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("ItemId"):
						itemIdReader = JS.UE("ItemId");
						o.D = itemIdReader.WE(reader.ReadSubtree());
						TE(reader, "ItemId");
						break;
					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderItemsResponseMessage::Changes::ReadFlagChange]
	internal class ACC : BE<PQY> {
	
		private JS itemIdReader;
		
		public ACC(string sNamespace) : base(sNamespace) {        }
	
		public static ACC UE(string sNamespace) {
	       
			ACC ret = ZE.R<ACC>(sNamespace);
			if(ret == null) {
				ret = new ACC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, PQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
							switch(reader.LocalName) {
							case("ItemId"):
								itemIdReader = JS.UE("ItemId");
								o.D = itemIdReader.WE(reader.ReadSubtree());
								TE(reader, "ItemId");
								break;							case("IsRead"):
								if (!reader.IsEmptyElement) {
									reader.Read();
									var value = reader.Value;
									o.C = Convert.ToBoolean(value);
								}
								break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponse]
	internal class TCC : BE<IQY> {
	
		private CS baseReader;
		
		private JCC changesReader;
		
		public TCC(string sNamespace) : base(sNamespace) {
			this.baseReader = CS.UE(null);	}
	
		public static TCC UE(string sNamespace) {
	       
			TCC ret = ZE.R<TCC>(sNamespace);
			if(ret == null) {
				ret = new TCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, IQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SyncState"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.YY = srValue;
								break;							}							case("IncludesLastFolderInRange"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								// Same conversion rules as IncludesLastItemInRange. o.RY marks
								// that the element was present.
								o.JY = Convert.ToBoolean(srValue);
								o.RY = true;
								break;							}							case("Changes"): {
								changesReader = JCC.UE("Changes");
								o.TY = changesReader.WE(reader.ReadSubtree());
								TE(reader, "Changes");
								break;							}						default:
							baseReader.WE(reader, o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponseMessage::Changes]
	internal class JCC : BE<BQY> {
	
		private RCC folderChangeReader;
		
		private EWC deleteReader;
		
		public JCC(string sNamespace) : base(sNamespace) {        }
	
		public static JCC UE(string sNamespace) {
	       
			JCC ret = ZE.R<JCC>(sNamespace);
			if(ret == null) {
				ret = new JCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, BQY o) {
			if( OE(reader))
				AE(reader);
			// Same parallel-list scheme as for item changes, with ItemsChoiceType1. Create and
			// Update share one reader type; only the choice tag tells them apart.
			var items = o.D == null ? new List<object>() : new List<object>(o.D);
			var itemsChoiceType = o.C == null ? new List<ItemsChoiceType1>() : new List<ItemsChoiceType1>(o.C);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("Create"): {
								folderChangeReader = RCC.UE("Create");
								items.Add(folderChangeReader.WE(reader.ReadSubtree()));
								TE(reader, "Create");
								itemsChoiceType.Add(ItemsChoiceType1.Create);
								break;							}							case("Delete"): {
								deleteReader = EWC.UE("Delete");
								items.Add(deleteReader.WE(reader.ReadSubtree()));
								TE(reader, "Delete");
								itemsChoiceType.Add(ItemsChoiceType1.Delete);
								break;							}							case("Update"): {
								folderChangeReader = RCC.UE("Update");
								items.Add(folderChangeReader.WE(reader.ReadSubtree()));
								TE(reader, "Update");
								itemsChoiceType.Add(ItemsChoiceType1.Update);
								break;							}						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));
			o.D = items.ToArray();
			o.C = itemsChoiceType.ToArray();
		}	}
	
	
	// Deserializer [SyncFolderHierarchyResponseMessage::Changes::Create]
	internal class RCC : BE<FQY> {
	
		private ZCC folderReader;
		
		private HCC tasksFolderReader;
		
		private KCC calendarFolderReader;
		
		private SCC contactsFolderReader;
		
		private PCC searchFolderReader;
		
		public RCC(string sNamespace) : base(sNamespace) {        }
	
		public static RCC UE(string sNamespace) {
	       
			RCC ret = ZE.R<RCC>(sNamespace);
			if(ret == null) {
				ret = new RCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// As with item creation, o.D holds only the last recognised folder element. Folder kinds
		/// not listed are skipped.
		/// </summary>
		public override void WE(XmlReader reader, FQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					switch(reader.LocalName) {
					case("Folder"):
						folderReader = ZCC.UE("Folder");
						o.D = folderReader.WE(reader.ReadSubtree());
						TE(reader, "Folder");
						break;
					case("TasksFolder"):
						tasksFolderReader = HCC.UE("TasksFolder");
						o.D = tasksFolderReader.WE(reader.ReadSubtree());
						TE(reader, "TasksFolder");
						break;
					case("CalendarFolder"):
						calendarFolderReader = KCC.UE("CalendarFolder");
						o.D = calendarFolderReader.WE(reader.ReadSubtree());
						TE(reader, "CalendarFolder");
						break;
					case("ContactsFolder"):
						contactsFolderReader = SCC.UE("ContactsFolder");
						o.D = contactsFolderReader.WE(reader.ReadSubtree());
						TE(reader, "ContactsFolder");
						break;
					case("SearchFolder"):
						searchFolderReader = PCC.UE("SearchFolder");
						o.D = searchFolderReader.WE(reader.ReadSubtree());
						TE(reader, "SearchFolder");
						break;
					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [BaseFolderType]
	internal class QCC : HE {
	
		private KZ folderIdReader;
		
		private BV extendedPropertyReader;
		
		private ECC managedFolderReader;
		
		private FB effectiveRightsReader;
		
		private KF retentionTagReader;
		
		public QCC(string sNamespace) : base(sNamespace) {        }
	
		public static QCC UE(string sNamespace) {
	       
			QCC ret = ZE.R<QCC>(sNamespace);
			if(ret == null) {
				ret = new QCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// This method is not an override. Derived-folder readers such as KCC call it from their
		/// default branch for every element they do not handle themselves.
		/// </summary>
		public void WE(XmlReader reader, XQY o) {
			if( OE(reader))
				AE(reader);
			// ExtendedProperty elements accumulate here and are written back to o.U once the loop
			// ends. Existing entries are kept and new ones follow them.
			var items = o.U == null ? new List<UDY>() : new List<UDY>(o.U);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("FolderId"):
						this.folderIdReader = KZ.UE("FolderId");
						o.D = this.folderIdReader.WE(reader.ReadSubtree());
						TE(reader, "FolderId");
						break;
					case("ParentFolderId"):
						this.folderIdReader = KZ.UE("ParentFolderId");
						o.C = this.folderIdReader.WE(reader.ReadSubtree());
						TE(reader, "ParentFolderId");
						break;
					case("FolderClass"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var folderClass = reader.Value;
						o.O = folderClass;
						break;
					case("DisplayName"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var displayName = reader.Value;
						o.A = displayName;
						break;
					case("TotalCount"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var totalCount = reader.Value;
						// Convert.ToInt32 throws on non-numeric text or on values outside Int32
						// range. o.J is set only after a successful parse, so a failed count
						// leaves the flag false.
						o.T = Convert.ToInt32(totalCount);
						o.J = true;
						break;
					case("ChildFolderCount"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var childFolderCount = reader.Value;
						// o.Q marks that ChildFolderCount was present. A count of 0 is stored with
						// the flag true.
						o.R = Convert.ToInt32(childFolderCount);
						o.Q = true;
						break;
					case("ExtendedProperty"):
						extendedPropertyReader = BV.UE("ExtendedProperty");
						items.Add(extendedPropertyReader.WE(reader.ReadSubtree()));
						TE(reader, "ExtendedProperty");
						break;
					case("ManagedFolderInformation"):
						managedFolderReader = ECC.UE("ManagedFolderInformation");
						o.L = managedFolderReader.WE(reader.ReadSubtree());
						TE(reader, "ManagedFolderInformation");
						break;
					case("EffectiveRights"):
						effectiveRightsReader = FB.UE("EffectiveRights");
						o.N = effectiveRightsReader.WE(reader.ReadSubtree());
						TE(reader, "EffectiveRights");
						break;
					case("DistinguishedFolderId"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var distinguishedFolderId = reader.Value;
						// o.Z is set only after HEC.D returns, so it never signals a value whose
						// conversion threw.
						o.V = HEC.D(distinguishedFolderId);
						o.Z = true;
						break;
					case("PolicyTag"):
						retentionTagReader = KF.UE("PolicyTag");
						o.I = retentionTagReader.WE(reader.ReadSubtree());
						TE(reader, "PolicyTag");
						break;
					case("ArchiveTag"):
						retentionTagReader = KF.UE("ArchiveTag");
						o.B = retentionTagReader.WE(reader.ReadSubtree());
						TE(reader, "ArchiveTag");
						break;
					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));
			// o.U is assigned even when no ExtendedProperty appears. An object that started with
			// null therefore ends with an empty array, not null.
			o.U = items.ToArray();
		}	}
	
	
	// Deserializer [CalendarFolder]
	internal class KCC : BE<MQY> {
	
		private QCC baseReader;
		
		private UCC permissionSetReader;
		
		public KCC(string sNamespace) : base(sNamespace) {
			this.baseReader = QCC.UE(null);	}
	
		public static KCC UE(string sNamespace) {
	       
			KCC ret = ZE.R<KCC>(sNamespace);
			if(ret == null) {
				ret = new KCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, MQY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("SharingEffectiveRights"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.M = PVC.D(srValue);
								// o.DC marks that SharingEffectiveRights was present. Elements not
								// named here fall through to the BaseFolderType reader QCC.
								o.DC = true;
								break;							}							case("PermissionSet"): {
								permissionSetReader = UCC.UE("PermissionSet");
								o.WC = permissionSetReader.WE(reader.ReadSubtree());
								TE(reader, "PermissionSet");
								break;							}						default:
							baseReader.WE(reader, o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [CalendarFolder::PermissionSet]
	internal class UCC : BE<DKY> {
	
		private LCC permissionReader;
		
		public UCC(string sNamespace) : base(sNamespace) {        }
	
		public static UCC UE(string sNamespace) {
	       
			UCC ret = ZE.R<UCC>(sNamespace);
			if(ret == null) {
				ret = new UCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, DKY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("CalendarPermissions"):
						// ReadSubtree gives a reader bounded by this element. JE drives it and AE
						// advances it after each node, so an unrecognised child is stepped over
						// rather than looped on.
						XmlReader permissionsReader = reader.ReadSubtree();
						List<WKY> list = new List<WKY>();
						// The CalendarPermissions subtree is walked by hand instead of through a
						// nested deserializer. Each CalendarPermission child becomes one WKY in
						// document order, and an element with no such children yields an empty
						// array rather than null.
						while(JE(permissionsReader)) {
							switch(permissionsReader.NodeType) {
								case(XmlNodeType.Element):
								var permissionName = permissionsReader.LocalName;
								switch(permissionName) {
								case("CalendarPermission"):
									permissionReader = LCC.UE("CalendarPermission");
									list.Add(permissionReader.WE(permissionsReader.ReadSubtree()));
									// The cursor passed to TE here is the outer reader, not
									// permissionsReader, which is the one actually positioned on
									// the CalendarPermission element. Keep this argument as it
									// stands unless TE's handling of a reader other than the one
									// being stepped is understood.
									TE(reader, "CalendarPermission");
									break;
								}
									break;							}
							AE(permissionsReader);
						}
						o.D = list.ToArray();
						break;
					case("UnknownEntries"):
						XmlReader entriesReader = reader.ReadSubtree();
						List<string> entries = new List<string>();
						// Only UnknownEntry children are collected. Any other element inside the
						// list is skipped by the AE step.
						while(JE(entriesReader)) {
							switch(entriesReader.NodeType) {
								case(XmlNodeType.Element):
								var entryName = entriesReader.LocalName;
								switch(entryName) {
								case("UnknownEntry"):
									// Read moves onto the text node of UnknownEntry. For an empty
									// UnknownEntry element the value added is whatever node
									// follows, so entries keep one slot per element either way.
									entriesReader.Read();
									var entryValue = entriesReader.Value;
									entries.Add(entryValue);
									break;								}
									break;							}
							AE(entriesReader);
						}
						// UnknownEntries replaces any earlier array in o.C; it is not merged with
						// it. The same holds for CalendarPermissions and o.D.
						o.C = entries.ToArray();
						break;					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [CalendarPermission common fields]
	internal class GCC : HE {
	
		private VDC userIdReader;
		
		public GCC(string sNamespace) : base(sNamespace) {        }
	
		public static GCC UE(string sNamespace) {
	       
			GCC ret = ZE.R<GCC>(sNamespace);
			if(ret == null) {
				ret = new GCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		/// <summary>
		/// Every boolean here is paired with a presence flag set after conversion. EditItems and
		/// DeleteItems go through BVC.D the same way.
		/// </summary>
		public void WE(XmlReader reader, CKY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
					string localName = reader.LocalName;
					switch(localName) {
					case("UserId"):
						userIdReader = VDC.UE("UserId");
						o.D = userIdReader.WE(reader.ReadSubtree());
						TE(reader, "UserId");
						break;
					case("CanCreateItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var canCreateItems = reader.Value;
						// Convert.ToBoolean rejects "1" and "0". A server sending xsd numeric
						// booleans would throw here.
						o.C = Convert.ToBoolean(canCreateItems);
						o.O = true;
						break;
					case("CanCreateSubFolders"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var canCreateSubFolders = reader.Value;
						o.A = Convert.ToBoolean(canCreateSubFolders);
						o.T = true;
						break;
					case("IsFolderOwner"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderOwner = reader.Value;
						o.J = Convert.ToBoolean(isFolderOwner);
						o.R = true;
						break;
					case("IsFolderVisible"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderVisible = reader.Value;
						o.Q = Convert.ToBoolean(isFolderVisible);
						o.U = true;
						break;
					case("IsFolderContact"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var isFolderContact = reader.Value;
						o.L = Convert.ToBoolean(isFolderContact);
						o.N = true;
						break;
					case("EditItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var editItems = reader.Value;
						o.V = BVC.D(editItems);
						o.Z = true;
						break;
					case("DeleteItems"):
						if (reader.IsEmptyElement) break;
						reader.Read();
						var deleteItems = reader.Value;
						o.I = BVC.D(deleteItems);
						o.B = true;
						break;
					}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	
	
	// Deserializer [CalendarPermission]
	internal class LCC : BE<WKY> {
	
		private GCC baseReader;
		
		public LCC(string sNamespace) : base(sNamespace) {
			this.baseReader = GCC.UE(null);	}
	
		public static LCC UE(string sNamespace) {
	       
			LCC ret = ZE.R<LCC>(sNamespace);
			if(ret == null) {
				ret = new LCC(sNamespace);
				ZE.Q(ret);
			}
			return ret;
		}
		
		#pragma warning disable 168
		
		public override void WE(XmlReader reader, WKY o) {
			if( OE(reader))
				AE(reader);
			do {
				switch(reader.NodeType) {
					case(XmlNodeType.Element):
					case(XmlNodeType.Attribute):
						switch(reader.LocalName) {
							case("ReadItems"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.M = PVC.D(srValue);
								// Same presence flag as on folders. CalendarPermissionLevel has no
								// flag of its own, so its default value cannot be told from an
								// explicit one.
								o.DC = true;
								break;							}							case("CalendarPermissionLevel"): {
								if(reader.IsEmptyElement) break;
								reader.Read();
								var srValue = reader.Value;
								o.WC = IVC.D(srValue);
								break;							}						default:
							baseReader.WE(reader, o);
							break;						}
						break;				}
				if(YE) AE(reader);			} while(RE(reader));		}	}
	}
