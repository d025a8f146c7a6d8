using System;
using System.Xml;
using System.Xml.Serialization;
namespace Rebex.Exchange
{
		/// <summary>
		/// Shared reader for comparison restrictions. It exposes no override, so the wrappers below
		/// call it by passing their own targets as IKY.
		/// </summary>
		internal class TWC : HE
		{
			private FCC baseSerializer;
			private CZ fieldUriSerializer;
			private DZ indexedFieldUriSerializer;
			private XV extendedFieldUriSerializer;
			/// <summary>
			/// Kept apart from the path readers because its result goes to U, the right-hand side
			/// of a comparison, rather than to C.
			/// </summary>
			private RWC fieldUriOrConstantSerializer;

			public TWC(string elementName) : base(elementName)
			{
				this.baseSerializer = FCC.UE(null);
			}

			public static TWC UE(string elementName)
			{
				TWC instance = ZE.R<TWC>(elementName);
				if (instance == null)
				{
					instance = new TWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public void WE(XmlReader reader, IKY target)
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
							// The three path forms all land in C, so a second path element
							// replaces the first.
							case "FieldURI":
								this.fieldUriSerializer = CZ.UE("FieldURI");
								target.LSD = this.fieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "FieldURI");
								break;

							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = DZ.UE("IndexedFieldURI");
								target.LSD = this.indexedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "IndexedFieldURI");
								break;

							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = XV.UE("ExtendedFieldURI");
								target.LSD = this.extendedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "ExtendedFieldURI");
								break;

							// The nested reader may return a path or a constant. Either way it is
							// stored in U and never touches C.
							case "FieldURIOrConstant":
								this.fieldUriOrConstantSerializer = RWC.UE("FieldURIOrConstant");
								target.RSD = this.fieldUriOrConstantSerializer.WE(reader.ReadSubtree());
								TE(reader, "FieldURIOrConstant");
								break;

							// Anything unrecognised goes to the base reader against the same
							// target, so shared fields are still filled.
							default:
								this.baseSerializer.WE(reader, target);
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Thin wrapper that sends every element and attribute to the shared comparison reader. It
		/// has no element names of its own.
		/// </summary>
		internal class JWC : BE<BKY>
		{
			private TWC baseSerializer;

			public JWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static JWC UE(string elementName)
			{
				JWC instance = ZE.R<JWC>(elementName);
				if (instance == null)
				{
					instance = new JWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, BKY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Reads the right-hand side of a comparison. Every form, including Constant, writes D, so
		/// only the last one read survives.
		/// </summary>
		internal class RWC : BE<FieldURIOrConstant>
		{
			private FV pathSerializer;
			private XV extendedFieldUriSerializer;
			private DZ indexedFieldUriSerializer;
			private CZ fieldUriSerializer;
			private CWC constantSerializer;

			public RWC(string elementName) : base(elementName)
			{
			}

			public static RWC UE(string elementName)
			{
				RWC instance = ZE.R<RWC>(elementName);
				if (instance == null)
				{
					instance = new RWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			/// <summary>
			/// Unlike the readers above, there is no default branch here. Unknown names are skipped
			/// silently and leave D unchanged.
			/// </summary>
			public override void WE(XmlReader reader, FieldURIOrConstant target)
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
							case "ExtendedFieldURI":
								this.extendedFieldUriSerializer = XV.UE("ExtendedFieldURI");
								target.D = this.extendedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "ExtendedFieldURI");
								break;

							case "IndexedFieldURI":
								this.indexedFieldUriSerializer = DZ.UE("IndexedFieldURI");
								target.D = this.indexedFieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "IndexedFieldURI");
								break;

							case "FieldURI":
								this.fieldUriSerializer = CZ.UE("FieldURI");
								target.D = this.fieldUriSerializer.WE(reader.ReadSubtree());
								TE(reader, "FieldURI");
								break;

							// A constant shares D with the path forms, so a consumer has to check
							// the runtime type of D to tell them apart.
							case "Constant":
								this.constantSerializer = CWC.UE("Constant");
								target.D = this.constantSerializer.WE(reader.ReadSubtree());
								TE(reader, "Constant");
								break;
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same wrapper pattern as above; every element goes to the shared comparison reader.
		/// </summary>
		internal class QWC : BE<IsLessThanOrEqualTo>
		{
			private TWC baseSerializer;

			public QWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static QWC UE(string elementName)
			{
				QWC instance = ZE.R<QWC>(elementName);
				if (instance == null)
				{
					instance = new QWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, IsLessThanOrEqualTo target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same wrapper pattern as above; every element goes to the shared comparison reader.
		/// </summary>
		internal class KWC : BE<IsLessThan>
		{
			private TWC baseSerializer;

			public KWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static KWC UE(string elementName)
			{
				KWC instance = ZE.R<KWC>(elementName);
				if (instance == null)
				{
					instance = new KWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, IsLessThan target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same wrapper pattern as above; every element goes to the shared comparison reader.
		/// </summary>
		internal class UWC : BE<IsGreaterThanOrEqualTo>
		{
			private TWC baseSerializer;

			public UWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static UWC UE(string elementName)
			{
				UWC instance = ZE.R<UWC>(elementName);
				if (instance == null)
				{
					instance = new UWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, IsGreaterThanOrEqualTo target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same wrapper pattern as above; every element goes to the shared comparison reader.
		/// </summary>
		internal class GWC : BE<CUY>
		{
			private TWC baseSerializer;

			public GWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static GWC UE(string elementName)
			{
				GWC instance = ZE.R<GWC>(elementName);
				if (instance == null)
				{
					instance = new GWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, CUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Same wrapper pattern as above; every element goes to the shared comparison reader.
		/// </summary>
		internal class LWC : BE<WUY>
		{
			private TWC baseSerializer;

			public LWC(string elementName) : base(elementName)
			{
				this.baseSerializer = TWC.UE(null);
			}

			public static LWC UE(string elementName)
			{
				LWC instance = ZE.R<LWC>(elementName);
				if (instance == null)
				{
					instance = new LWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, WUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Wrapper that sends every element to a different base reader rather than the comparison
		/// reader.
		/// </summary>
		internal class NWC : BE<Or>
		{
			private XCC baseSerializer;

			public NWC(string elementName) : base(elementName)
			{
				this.baseSerializer = XCC.UE(null);
			}

			public static NWC UE(string elementName)
			{
				NWC instance = ZE.R<NWC>(elementName);
				if (instance == null)
				{
					instance = new NWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, Or target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						this.baseSerializer.WE(reader, target);
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
		/// <summary>
		/// Keeps only FolderId. All other children are skipped, and a repeated FolderId replaces
		/// the earlier one.
		/// </summary>
		internal class EWC : BE<OUY>
		{
			private KZ folderIdSerializer;

			public EWC(string elementName) : base(elementName)
			{
			}

			public static EWC UE(string elementName)
			{
				EWC instance = ZE.R<EWC>(elementName);
				if (instance == null)
				{
					instance = new EWC(elementName);
					ZE.Q(instance);
				}
				return instance;
			}

			public override void WE(XmlReader reader, OUY target)
			{
				if (OE(reader))
				{
					AE(reader);
				}
				do
				{
					if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
					{
						if (reader.LocalName == "FolderId")
						{
							this.folderIdSerializer = KZ.UE("FolderId");
							target.D = this.folderIdSerializer.WE(reader.ReadSubtree());
							TE(reader, "FolderId");
						}
					}
					if (YE)
					{
						AE(reader);
					}
				} while (RE(reader));
			}
		}
	}
