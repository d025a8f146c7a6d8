/*
 * Turns XML response nodes into typed response objects, one reader class per response type. Each
 * class is obtained through a static GetReader that asks XmlReaderCache.Find for an instance under
 * the given namespace and, on null, builds one and registers it with XmlReaderCache.Add. At
 * construction every reader takes a fallback from BaseResponseMessageReader.GetReader(null), and
 * its Read steps off the start node when IsAtStart says so. Read then visits element and attribute
 * nodes by LocalName until HasMoreNodes returns false, handing every name to that fallback
 * together with the same XmlReader and target. The one exception is CJC, which handles "Members"
 * and "Owners" itself by collecting IdentityDetails children through IdentityDetailsReader into
 * arrays on its target.
 */
namespace Rebex.Exchange {

	/// <summary>
	/// Reads a GNY but names no element of its own, so every element or attribute node this loop
	/// visits is handed to the fallback along with the same target.
	/// </summary>
	internal class FAC : XmlObjectReader<GNY> {

		/// <summary>
		/// Created with a null namespace, so every reader in this file shares the fallback that
		/// BaseResponseMessageReader.GetReader returns for null.
		/// </summary>
		BaseResponseMessageReader fallback;

		/// <summary>
		/// The namespace goes to the base class. The fallback is fetched once here and kept for
		/// every later Read on this instance.
		/// </summary>
		public FAC(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Returns the instance XmlReaderCache.Find yields for namespaceUri. When Find yields null,
		/// it constructs a reader, passes it to XmlReaderCache.Add and returns that new instance,
		/// so a later call with the same key can get it back through Find.
		/// </summary>
		public static FAC GetReader(string namespaceUri) {
			FAC instance = XmlReaderCache.Find<FAC>(namespaceUri);
			if (instance == null) {
				instance = new FAC(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills target in place and returns nothing. The loop runs the body for the current node
		/// first and checks HasMoreNodes only afterwards, so the starting node is always examined once.
		/// </summary>
		public override void Read(System.Xml.XmlReader sources, GNY target) {

			// IsAtStart is tested only once. When it is true, one Advance moves off the start node
			// before NodeType is first read, so the loop begins on the node after it.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				// Only element and attribute nodes are dispatched. Text, whitespace, end tags and
				// every other node type skip the switch and go straight to the advance step.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The fallback gets the same XmlReader and the same target. Any
							// reading it does moves the shared reader, and this loop carries on
							// from wherever it stops.
							this.fallback.Read(sources, target);
							break;
					}
				}
				// When NeedsAdvance is false the reader is not moved here, and HasMoreNodes judges
				// the position the fallback left behind.
				if (NeedsAdvance) Advance(sources);
				// This is the only exit from the loop. If HasMoreNodes never returns false, the loop does
				// not end.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an UpdateUserConfigurationResponse and has no element names of its own. Each element
	/// or attribute node goes to the shared fallback.
	/// </summary>
	internal class UpdateUserConfigurationResponseReader : XmlObjectReader<UpdateUserConfigurationResponse> {

		/// <summary>
		/// Set once in the constructor from BaseResponseMessageReader.GetReader(null) and never
		/// reassigned, so every Read on this instance uses the same fallback.
		/// </summary>
		BaseResponseMessageReader fallback;

		public UpdateUserConfigurationResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Example: two calls with the same namespace string. The first gets null from Find, so it
		/// builds and adds a reader. The second is given whatever instance Find then returns for
		/// that key.
		/// </summary>
		public static UpdateUserConfigurationResponseReader GetReader(string namespaceUri) {
			UpdateUserConfigurationResponseReader instance = XmlReaderCache.Find<UpdateUserConfigurationResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new UpdateUserConfigurationResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, UpdateUserConfigurationResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				// Example: on an element whose local name is "Foo" the switch has no case, so
				// default hands it to the fallback. On a text node the whole if is skipped.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// This is the only way out of the loop. Nothing is returned, and target is left in
				// whatever state the fallback calls put it.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetUserConfigurationResponse with the same loop as the other plain readers here. No
	/// local name is matched, so the fallback sees every element and attribute.
	/// </summary>
	internal class GetUserConfigurationResponseReader : XmlObjectReader<GetUserConfigurationResponse> {

		BaseResponseMessageReader fallback;

		public GetUserConfigurationResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// The cached instance is shared by every caller that passes the same namespaceUri, so its
		/// fallback field is shared with them too.
		/// </summary>
		public static GetUserConfigurationResponseReader GetReader(string namespaceUri) {
			GetUserConfigurationResponseReader instance = XmlReaderCache.Find<GetUserConfigurationResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetUserConfigurationResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetUserConfigurationResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The switch has only a default arm, so the LocalName read just above
							// never changes which path is taken here.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a DeleteUserConfigurationResponse, passing each element or attribute node to the
	/// fallback.
	/// </summary>
	internal class DeleteUserConfigurationResponseReader : XmlObjectReader<DeleteUserConfigurationResponse> {

		BaseResponseMessageReader fallback;

		public DeleteUserConfigurationResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static DeleteUserConfigurationResponseReader GetReader(string namespaceUri) {
			DeleteUserConfigurationResponseReader instance = XmlReaderCache.Find<DeleteUserConfigurationResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new DeleteUserConfigurationResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, DeleteUserConfigurationResponse target) {

			// Skipping the start node here means the first node the switch sees is the first one
			// after the element the caller positioned on.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// If the fallback leaves the reader past the last node, HasMoreNodes ends the loop
				// even when NeedsAdvance caused no move.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CreateUserConfigurationResponse. All its content handling lives in the fallback
	/// obtained with a null namespace.
	/// </summary>
	internal class CreateUserConfigurationResponseReader : XmlObjectReader<CreateUserConfigurationResponse> {

		BaseResponseMessageReader fallback;

		public CreateUserConfigurationResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// On a cache miss the new reader is stored before it is returned. A reader that is never
		/// added would be rebuilt, with a fresh fallback lookup, on every call.
		/// </summary>
		public static CreateUserConfigurationResponseReader GetReader(string namespaceUri) {
			CreateUserConfigurationResponseReader instance = XmlReaderCache.Find<CreateUserConfigurationResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CreateUserConfigurationResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CreateUserConfigurationResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// Attributes reach the fallback as well as elements, since the test
							// above accepts both node types.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a ConvertIdResponse and declares no element names of its own, so each element or
	/// attribute is delegated.
	/// </summary>
	internal class ConvertIdResponseReader : XmlObjectReader<ConvertIdResponse> {

		BaseResponseMessageReader fallback;

		/// <summary>
		/// The base constructor receives namespaceUri, while the fallback is always looked up under
		/// null, whatever namespace this reader was built for.
		/// </summary>
		public ConvertIdResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static ConvertIdResponseReader GetReader(string namespaceUri) {
			ConvertIdResponseReader instance = XmlReaderCache.Find<ConvertIdResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new ConvertIdResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, ConvertIdResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// Returning false from HasMoreNodes right after the first node ends Read after
				// exactly one pass through the body.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a SyncFolderItemsResponse through the shared fallback. No local name is handled here.
	/// </summary>
	internal class SyncFolderItemsResponseReader : XmlObjectReader<SyncFolderItemsResponse> {

		BaseResponseMessageReader fallback;

		public SyncFolderItemsResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static SyncFolderItemsResponseReader GetReader(string namespaceUri) {
			SyncFolderItemsResponseReader instance = XmlReaderCache.Find<SyncFolderItemsResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new SyncFolderItemsResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, SyncFolderItemsResponse target) {

			// The start-node check comes before the loop so that it runs once per Read call, not
			// once per node.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The same target object is passed on every pass, so the results of
							// successive fallback calls all land on one SyncFolderItemsResponse.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a SyncFolderHierarchyResponse, delegating every element and attribute node to the
	/// fallback.
	/// </summary>
	internal class SyncFolderHierarchyResponseReader : XmlObjectReader<SyncFolderHierarchyResponse> {

		BaseResponseMessageReader fallback;

		public SyncFolderHierarchyResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// GetReader is static and builds only when Find returns null, so a reader's constructor
		/// runs only on a cache miss or a direct new.
		/// </summary>
		public static SyncFolderHierarchyResponseReader GetReader(string namespaceUri) {
			SyncFolderHierarchyResponseReader instance = XmlReaderCache.Find<SyncFolderHierarchyResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new SyncFolderHierarchyResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, SyncFolderHierarchyResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				// Advance is conditional, so a fallback call that has already moved the reader is
				// not followed by a second step from here.
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a PNY. Like FAC it matches no names, so the whole of its handling comes from the
	/// fallback.
	/// </summary>
	internal class ATC : XmlObjectReader<PNY> {

		BaseResponseMessageReader fallback;

		public ATC(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Find is given the type ATC and the namespace. A reader of another class cached under the
		/// same namespace is a different generic lookup.
		/// </summary>
		public static ATC GetReader(string namespaceUri) {
			ATC instance = XmlReaderCache.Find<ATC>(namespaceUri);
			if (instance == null) {
				instance = new ATC(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, PNY target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// When HasMoreNodes returns false, Read ends with target as the fallback left it.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetStreamingEventsResponse, with all element and attribute handling left to the
	/// fallback.
	/// </summary>
	internal class GetStreamingEventsResponseReader : XmlObjectReader<GetStreamingEventsResponse> {

		BaseResponseMessageReader fallback;

		public GetStreamingEventsResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static GetStreamingEventsResponseReader GetReader(string namespaceUri) {
			GetStreamingEventsResponseReader instance = XmlReaderCache.Find<GetStreamingEventsResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetStreamingEventsResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetStreamingEventsResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				// A node of any other type is not inspected at all. Only the NeedsAdvance step and
				// the HasMoreNodes test run for it.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetEventsResponse through the fallback. The switch holds no named cases.
	/// </summary>
	internal class GetEventsResponseReader : XmlObjectReader<GetEventsResponse> {

		BaseResponseMessageReader fallback;

		public GetEventsResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// The key passed to Find and to the constructor is the same namespaceUri, so a reader
		/// built here carries the namespace it is cached under.
		/// </summary>
		public static GetEventsResponseReader GetReader(string namespaceUri) {
			GetEventsResponseReader instance = XmlReaderCache.Find<GetEventsResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetEventsResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetEventsResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				// Example: a document with three element nodes after the start runs the body three
				// times, provided HasMoreNodes returns true after the first two and false after
				// the third.
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an UnsubscribeResponse and passes each element or attribute node to the fallback.
	/// </summary>
	internal class UnsubscribeResponseReader : XmlObjectReader<UnsubscribeResponse> {

		BaseResponseMessageReader fallback;

		public UnsubscribeResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static UnsubscribeResponseReader GetReader(string namespaceUri) {
			UnsubscribeResponseReader instance = XmlReaderCache.Find<UnsubscribeResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new UnsubscribeResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, UnsubscribeResponse target) {

			// Skipping the start node matters because the loop body would otherwise hand that
			// opening node itself to the fallback.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a SubscribeResponse. No local name is matched here, so the fallback handles all
	/// content.
	/// </summary>
	internal class SubscribeResponseReader : XmlObjectReader<SubscribeResponse> {

		BaseResponseMessageReader fallback;

		public SubscribeResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static SubscribeResponseReader GetReader(string namespaceUri) {
			SubscribeResponseReader instance = XmlReaderCache.Find<SubscribeResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new SubscribeResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Read writes into the caller's target in place. The caller must supply a non-null
		/// SubscribeResponse, since it is passed on to the fallback untouched.
		/// </summary>
		public override void Read(System.Xml.XmlReader sources, SubscribeResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CreateManagedFolderResponse, delegating each element or attribute node to the
	/// fallback.
	/// </summary>
	internal class CreateManagedFolderResponseReader : XmlObjectReader<CreateManagedFolderResponse> {

		BaseResponseMessageReader fallback;

		public CreateManagedFolderResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static CreateManagedFolderResponseReader GetReader(string namespaceUri) {
			CreateManagedFolderResponseReader instance = XmlReaderCache.Find<CreateManagedFolderResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CreateManagedFolderResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CreateManagedFolderResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				// The reader is moved only when NeedsAdvance holds. HasMoreNodes is tested after
				// every pass either way.
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetServerTimeZonesResponse through the fallback. No name is matched here.
	/// </summary>
	internal class GetServerTimeZonesResponseReader : XmlObjectReader<GetServerTimeZonesResponse> {

		BaseResponseMessageReader fallback;

		public GetServerTimeZonesResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static GetServerTimeZonesResponseReader GetReader(string namespaceUri) {
			GetServerTimeZonesResponseReader instance = XmlReaderCache.Find<GetServerTimeZonesResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetServerTimeZonesResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetServerTimeZonesResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					// The name is taken before the switch. With only a default arm, every value,
					// including an empty local name, follows the same path.
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an ExpandDLResponse with a do-while loop. No element names are handled here.
	/// </summary>
	internal class ExpandDLResponseReader : XmlObjectReader<ExpandDLResponse> {

		BaseResponseMessageReader fallback;

		public ExpandDLResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// The builds-on-miss rule is the same as in the other GetReader methods: one new reader
		/// per Find miss, registered before it is returned.
		/// </summary>
		public static ExpandDLResponseReader GetReader(string namespaceUri) {
			ExpandDLResponseReader instance = XmlReaderCache.Find<ExpandDLResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new ExpandDLResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, ExpandDLResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Same order as the while (true) form elsewhere in this file: the body runs once, then
			// HasMoreNodes decides whether to go on. Only the layout differs, not the behaviour.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads a ResolveNamesResponse. Every element or attribute node goes to the fallback.
	/// </summary>
	internal class ResolveNamesResponseReader : XmlObjectReader<ResolveNamesResponse> {

		BaseResponseMessageReader fallback;

		public ResolveNamesResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static ResolveNamesResponseReader GetReader(string namespaceUri) {
			ResolveNamesResponseReader instance = XmlReaderCache.Find<ResolveNamesResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new ResolveNamesResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, ResolveNamesResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The fallback is handed the live reader, not a subtree, so it can
							// move past the current node before control returns here.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads a GetClientAccessTokenResponse, delegating all element and attribute handling to the
	/// fallback.
	/// </summary>
	internal class GetClientAccessTokenResponseReader : XmlObjectReader<GetClientAccessTokenResponse> {

		BaseResponseMessageReader fallback;

		public GetClientAccessTokenResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static GetClientAccessTokenResponseReader GetReader(string namespaceUri) {
			GetClientAccessTokenResponseReader instance = XmlReaderCache.Find<GetClientAccessTokenResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetClientAccessTokenResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetClientAccessTokenResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// The exit test follows the advance step, so HasMoreNodes always sees the position
				// after any move made on this pass.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an ArchiveItemResponse through the fallback. No names are matched in the switch.
	/// </summary>
	internal class ArchiveItemResponseReader : XmlObjectReader<ArchiveItemResponse> {

		BaseResponseMessageReader fallback;

		public ArchiveItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static ArchiveItemResponseReader GetReader(string namespaceUri) {
			ArchiveItemResponseReader instance = XmlReaderCache.Find<ArchiveItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new ArchiveItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, ArchiveItemResponse target) {

			// When IsAtStart is false the reader is used where the caller left it, and that node
			// is the first the loop examines.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a FindItemResponse. Every element or attribute node is passed to the fallback with the
	/// same target.
	/// </summary>
	internal class FindItemResponseReader : XmlObjectReader<FindItemResponse> {

		BaseResponseMessageReader fallback;

		public FindItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Callers that ask for a FindItemResponseReader under one namespace share one cached
		/// instance once it has been added.
		/// </summary>
		public static FindItemResponseReader GetReader(string namespaceUri) {
			FindItemResponseReader instance = XmlReaderCache.Find<FindItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new FindItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, FindItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a DeleteItemResponse, leaving all element and attribute handling to the fallback.
	/// </summary>
	internal class DeleteItemResponseReader : XmlObjectReader<DeleteItemResponse> {

		BaseResponseMessageReader fallback;

		public DeleteItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static DeleteItemResponseReader GetReader(string namespaceUri) {
			DeleteItemResponseReader instance = XmlReaderCache.Find<DeleteItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new DeleteItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, DeleteItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// Anything the fallback reads for this node goes into the
							// DeleteItemResponse passed in, not into a new object.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CopyItemResponse through the fallback, with no names of its own.
	/// </summary>
	internal class CopyItemResponseReader : XmlObjectReader<CopyItemResponse> {

		BaseResponseMessageReader fallback;

		public CopyItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static CopyItemResponseReader GetReader(string namespaceUri) {
			CopyItemResponseReader instance = XmlReaderCache.Find<CopyItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CopyItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CopyItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				// Only element and attribute nodes get a LocalName lookup. Other node types pass
				// straight to the advance step.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a MoveItemResponse. The switch has only a default arm, so each node goes to the
	/// fallback.
	/// </summary>
	internal class MoveItemResponseReader : XmlObjectReader<MoveItemResponse> {

		BaseResponseMessageReader fallback;

		public MoveItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static MoveItemResponseReader GetReader(string namespaceUri) {
			MoveItemResponseReader instance = XmlReaderCache.Find<MoveItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new MoveItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, MoveItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				// As in the other loops, the reader is moved here only under NeedsAdvance, then
				// HasMoreNodes decides whether to go on.
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetItemResponse, delegating each element or attribute node to the fallback.
	/// </summary>
	internal class GetItemResponseReader : XmlObjectReader<GetItemResponse> {

		BaseResponseMessageReader fallback;

		public GetItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// On a null from Find a fresh reader is built and its fallback fetched in the constructor,
		/// before the reader is added.
		/// </summary>
		public static GetItemResponseReader GetReader(string namespaceUri) {
			GetItemResponseReader instance = XmlReaderCache.Find<GetItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an UpdateItemInRecoverableItemsResponse through the fallback. No local name is matched
	/// here.
	/// </summary>
	internal class UpdateItemInRecoverableItemsResponseReader : XmlObjectReader<UpdateItemInRecoverableItemsResponse> {

		BaseResponseMessageReader fallback;

		public UpdateItemInRecoverableItemsResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static UpdateItemInRecoverableItemsResponseReader GetReader(string namespaceUri) {
			UpdateItemInRecoverableItemsResponseReader instance = XmlReaderCache.Find<UpdateItemInRecoverableItemsResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new UpdateItemInRecoverableItemsResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, UpdateItemInRecoverableItemsResponse target) {

			// Stepping off the start node first keeps the loop from handing the enclosing element
			// itself to the fallback.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an UpdateItemResponse, with every element or attribute node delegated to the fallback.
	/// </summary>
	internal class UpdateItemResponseReader : XmlObjectReader<UpdateItemResponse> {

		BaseResponseMessageReader fallback;

		public UpdateItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static UpdateItemResponseReader GetReader(string namespaceUri) {
			UpdateItemResponseReader instance = XmlReaderCache.Find<UpdateItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new UpdateItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, UpdateItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// Read returns only when HasMoreNodes is false, and target keeps whatever the
				// fallback calls set on it.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CreateItemResponse through the fallback. There are no named cases.
	/// </summary>
	internal class CreateItemResponseReader : XmlObjectReader<CreateItemResponse> {

		BaseResponseMessageReader fallback;

		public CreateItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static CreateItemResponseReader GetReader(string namespaceUri) {
			CreateItemResponseReader instance = XmlReaderCache.Find<CreateItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CreateItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CreateItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The fallback gets the CreateItemResponse as its target. The call
							// compiles, so that type must be accepted by the fallback's Read.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a GetAttachmentResponse, passing each element or attribute node to the fallback.
	/// </summary>
	internal class GetAttachmentResponseReader : XmlObjectReader<GetAttachmentResponse> {

		BaseResponseMessageReader fallback;

		public GetAttachmentResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// The returned instance may already have served earlier calls, since it comes from
		/// XmlReaderCache whenever Find locates it.
		/// </summary>
		public static GetAttachmentResponseReader GetReader(string namespaceUri) {
			GetAttachmentResponseReader instance = XmlReaderCache.Find<GetAttachmentResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetAttachmentResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetAttachmentResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a DeleteAttachmentResponse with a do-while loop and no names of its own.
	/// </summary>
	internal class DeleteAttachmentResponseReader : XmlObjectReader<DeleteAttachmentResponse> {

		BaseResponseMessageReader fallback;

		public DeleteAttachmentResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static DeleteAttachmentResponseReader GetReader(string namespaceUri) {
			DeleteAttachmentResponseReader instance = XmlReaderCache.Find<DeleteAttachmentResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new DeleteAttachmentResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, DeleteAttachmentResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				// Advance runs only under NeedsAdvance, just before the while condition tests
				// HasMoreNodes.
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads a CreateAttachmentResponse. All element and attribute nodes go to the fallback.
	/// </summary>
	internal class CreateAttachmentResponseReader : XmlObjectReader<CreateAttachmentResponse> {

		BaseResponseMessageReader fallback;

		public CreateAttachmentResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static CreateAttachmentResponseReader GetReader(string namespaceUri) {
			CreateAttachmentResponseReader instance = XmlReaderCache.Find<CreateAttachmentResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CreateAttachmentResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CreateAttachmentResponse target) {

			// The start-node step runs before the loop, so each Read call skips at most one node
			// this way.
			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an SEY and, unlike the other readers in this file, handles two local names itself,
	/// "Members" and "Owners". Each becomes an IdentityDetails array on target, and every other
	/// name goes to the fallback.
	/// </summary>
	internal class CJC : XmlObjectReader<SEY> {

		BaseResponseMessageReader fallback;
		/// <summary>
		/// Reassigned before each IdentityDetails item is read, so it holds whatever instance
		/// IdentityDetailsReader.GetReader last returned.
		/// </summary>
		IdentityDetailsReader identityReader;

		/// <summary>
		/// Only the fallback is set here. identityReader stays null until the first IdentityDetails
		/// child is met inside Members or Owners.
		/// </summary>
		public CJC(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Caching is keyed on namespaceUri as for the other readers. The identityReader field is
		/// kept on the cached instance, so it is shared across calls.
		/// </summary>
		public static CJC GetReader(string namespaceUri) {
			CJC instance = XmlReaderCache.Find<CJC>(namespaceUri);
			if (instance == null) {
				instance = new CJC(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, SEY target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						// Members is rebuilt from scratch. A fresh list is filled and its array
						// replaces target.Members, so a second Members element would overwrite the
						// first rather than add to it.
						case "Members":
							{
								// ReadSubtree scopes subtree to this Members element and its
								// descendants. The loop below moves only subtree, through
								// HasSubtreeNodes and Advance(subtree).
								System.Xml.XmlReader subtree = sources.ReadSubtree();
								var items = new System.Collections.Generic.List<IdentityDetails>();
								while (HasSubtreeNodes(subtree)) {
									if (sources.NodeType == System.Xml.XmlNodeType.Element) {
										switch (subtree.LocalName) {
											// A child with any other local name matches no case
											// and is stepped over by the Advance below without
											// being added.
											case "IdentityDetails":
												// The key passed here is the element name, not
												// namespaceUri. All IdentityDetails items share the
												// one instance that GetReader returns for that key.
												this.identityReader = IdentityDetailsReader.GetReader("IdentityDetails");
												// The one-argument Read takes a fresh subtree scoped
												// to this single child and returns the
												// IdentityDetails it built. The result is appended,
												// so array order follows document order.
												items.Add(this.identityReader.Read(subtree.ReadSubtree()));
												SkipToEndElement(sources, "IdentityDetails");
												break;
										}
									}
									// Advance runs on every pass, matched or not, so each node in
									// the Members subtree is visited once and the loop moves
									// forward.
									Advance(subtree);
								}
								// Example: a Members element with two IdentityDetails children
								// gives a two-element array. One with no such children gives an
								// empty array, not null.
								target.Members = items.ToArray();
							}
							break;
						// Owners follows the same steps as Members with its own subtree and list,
						// and it replaces target.Owners.
						case "Owners":
							{
								System.Xml.XmlReader subtree = sources.ReadSubtree();
								var items = new System.Collections.Generic.List<IdentityDetails>();
								while (HasSubtreeNodes(subtree)) {
									if (sources.NodeType == System.Xml.XmlNodeType.Element) {
										switch (subtree.LocalName) {
											case "IdentityDetails":
												this.identityReader = IdentityDetailsReader.GetReader("IdentityDetails");
												items.Add(this.identityReader.Read(subtree.ReadSubtree()));
												SkipToEndElement(sources, "IdentityDetails");
												break;
										}
									}
									Advance(subtree);
								}
								// Owners and Members each get their own array, so filling one
								// never changes the other.
								target.Owners = items.ToArray();
							}
							break;
						default:
							// Any local name other than "Members" and "Owners" is handed to the
							// fallback with the same SEY target.
							this.fallback.Read(sources, target);
							break;
					}
				}
				// After a Members or Owners case, NeedsAdvance still decides whether the outer
				// reader moves before HasMoreNodes is tested.
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a VEY with a do-while loop. It matches no names, so all content goes to the fallback.
	/// </summary>
	internal class WJC : XmlObjectReader<VEY> {

		BaseResponseMessageReader fallback;

		public WJC(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// A cached WJC is returned when Find has one for the namespace. Otherwise a new one is
		/// built and added.
		/// </summary>
		public static WJC GetReader(string namespaceUri) {
			WJC instance = XmlReaderCache.Find<WJC>(namespaceUri);
			if (instance == null) {
				instance = new WJC(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, VEY target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads an ApplyConversationActionResponse. Every element or attribute node is passed to the
	/// fallback.
	/// </summary>
	internal class ApplyConversationActionResponseReader : XmlObjectReader<ApplyConversationActionResponse> {

		BaseResponseMessageReader fallback;

		public ApplyConversationActionResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static ApplyConversationActionResponseReader GetReader(string namespaceUri) {
			ApplyConversationActionResponseReader instance = XmlReaderCache.Find<ApplyConversationActionResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new ApplyConversationActionResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, ApplyConversationActionResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// The fallback is called with the live reader and this target, so its
							// reading moves the loop's own position.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads a SendItemResponse through the fallback. No names are handled here.
	/// </summary>
	internal class SendItemResponseReader : XmlObjectReader<SendItemResponse> {

		BaseResponseMessageReader fallback;

		public SendItemResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static SendItemResponseReader GetReader(string namespaceUri) {
			SendItemResponseReader instance = XmlReaderCache.Find<SendItemResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new SendItemResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, SendItemResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// The loop ends only on a false HasMoreNodes, after any advance made on this pass.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CreateFolderPathResponse, delegating each element or attribute node to the fallback.
	/// </summary>
	internal class CreateFolderPathResponseReader : XmlObjectReader<CreateFolderPathResponse> {

		BaseResponseMessageReader fallback;

		public CreateFolderPathResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static CreateFolderPathResponseReader GetReader(string namespaceUri) {
			CreateFolderPathResponseReader instance = XmlReaderCache.Find<CreateFolderPathResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CreateFolderPathResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CreateFolderPathResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				// Attribute nodes are accepted as well as elements, and both are routed by
				// LocalName alone, without their namespace.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a CopyFolderResponse. The switch has no named cases.
	/// </summary>
	internal class CopyFolderResponseReader : XmlObjectReader<CopyFolderResponse> {

		BaseResponseMessageReader fallback;

		public CopyFolderResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// Find is tried before construction, so the constructor's fallback lookup runs only when
		/// no reader is registered yet.
		/// </summary>
		public static CopyFolderResponseReader GetReader(string namespaceUri) {
			CopyFolderResponseReader instance = XmlReaderCache.Find<CopyFolderResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new CopyFolderResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, CopyFolderResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads a MoveFolderResponse through the fallback, with the same target passed on every pass.
	/// </summary>
	internal class MoveFolderResponseReader : XmlObjectReader<MoveFolderResponse> {

		BaseResponseMessageReader fallback;

		public MoveFolderResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static MoveFolderResponseReader GetReader(string namespaceUri) {
			MoveFolderResponseReader instance = XmlReaderCache.Find<MoveFolderResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new MoveFolderResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, MoveFolderResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
				// Example: if the fallback has already consumed the last node and NeedsAdvance is
				// false, the body still runs once, then HasMoreNodes ends it.
				if (!HasMoreNodes(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reads an UpdateFolderResponse with a do-while loop. All element and attribute nodes go to
	/// the fallback.
	/// </summary>
	internal class UpdateFolderResponseReader : XmlObjectReader<UpdateFolderResponse> {

		BaseResponseMessageReader fallback;

		public UpdateFolderResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		/// <summary>
		/// The new reader is added to XmlReaderCache only on a Find miss, so one instance is
		/// registered per such miss.
		/// </summary>
		public static UpdateFolderResponseReader GetReader(string namespaceUri) {
			UpdateFolderResponseReader instance = XmlReaderCache.Find<UpdateFolderResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new UpdateFolderResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, UpdateFolderResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

	/// <summary>
	/// Reads a GetFolderResponse with a do-while loop and no names of its own.
	/// </summary>
	internal class GetFolderResponseReader : XmlObjectReader<GetFolderResponse> {

		BaseResponseMessageReader fallback;

		public GetFolderResponseReader(string namespaceUri) : base(namespaceUri) {
			fallback = BaseResponseMessageReader.GetReader(null);
		}

		public static GetFolderResponseReader GetReader(string namespaceUri) {
			GetFolderResponseReader instance = XmlReaderCache.Find<GetFolderResponseReader>(namespaceUri);
			if (instance == null) {
				instance = new GetFolderResponseReader(namespaceUri);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		public override void Read(System.Xml.XmlReader sources, GetFolderResponse target) {

			if (IsAtStart(sources)) Advance(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before HasMoreNodes is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							// Each element or attribute node of the GetFolderResponse body goes to
							// the fallback, which shares the reader and target with this loop.
							this.fallback.Read(sources, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(sources);
			} while (HasMoreNodes(sources));
		}

	}

}
