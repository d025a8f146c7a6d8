namespace Rebex.Exchange {

	/// <summary>
	/// Reader for GNY. The switch has no named cases, so every element and attribute in scope is
	/// passed to the shared fallback reader.
	/// </summary>
	internal class FAC : BE<GNY> {

		/// <summary>
		/// Created with a null namespace, so every reader in this file shares the fallback that
		/// SAC.UE returns for null.
		/// </summary>
		SAC fallback;

		public FAC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		/// <summary>
		/// Returns the instance cached under namespaceUri, creating and registering one on a miss.
		/// Later calls with the same key get the same object back, so instances must not hold
		/// per-call state.
		/// </summary>
		public static FAC UE(string namespaceUri) {
			FAC instance = ZE.R<FAC>(namespaceUri);
			if (instance == null) {
				instance = new FAC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills target in place and returns nothing. The loop runs the body for the current node
		/// first and checks RE only afterwards, so the starting node is always examined once.
		/// </summary>
		public override void WE(System.Xml.XmlReader sources, GNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				// Both element and attribute nodes are dispatched by LocalName. The prefix and
				// namespace play no part in the match.
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						// No named cases, so unknown and known names alike go to the fallback with
						// the same target.
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				// Runs for every node, including those that are neither elements nor attributes,
				// before the loop test.
				if (YE) AE(sources);
				// This is the only exit from the loop. If RE never returns false, the loop does
				// not end.
				if (!RE(sources)) break;
			}
		}

	}

	internal class XAC : BE<LNY> {

		SAC fallback;

		public XAC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static XAC UE(string namespaceUri) {
			XAC instance = ZE.R<XAC>(namespaceUri);
			if (instance == null) {
				instance = new XAC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, LNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class MAC : BE<NNY> {

		SAC fallback;

		public MAC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static MAC UE(string namespaceUri) {
			MAC instance = ZE.R<MAC>(namespaceUri);
			if (instance == null) {
				instance = new MAC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, NNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class DTC : BE<ENY> {

		SAC fallback;

		public DTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static DTC UE(string namespaceUri) {
			DTC instance = ZE.R<DTC>(namespaceUri);
			if (instance == null) {
				instance = new DTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, ENY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class CTC : BE<SNY> {

		SAC fallback;

		public CTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static CTC UE(string namespaceUri) {
			CTC instance = ZE.R<CTC>(namespaceUri);
			if (instance == null) {
				instance = new CTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, SNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class WTC : BE<VNY> {

		SAC fallback;

		public WTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static WTC UE(string namespaceUri) {
			WTC instance = ZE.R<WTC>(namespaceUri);
			if (instance == null) {
				instance = new WTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, VNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class YTC : BE<ZNY> {

		SAC fallback;

		public YTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static YTC UE(string namespaceUri) {
			YTC instance = ZE.R<YTC>(namespaceUri);
			if (instance == null) {
				instance = new YTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, ZNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class OTC : BE<HNY> {

		SAC fallback;

		public OTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static OTC UE(string namespaceUri) {
			OTC instance = ZE.R<OTC>(namespaceUri);
			if (instance == null) {
				instance = new OTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, HNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class ATC : BE<PNY> {

		SAC fallback;

		public ATC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static ATC UE(string namespaceUri) {
			ATC instance = ZE.R<ATC>(namespaceUri);
			if (instance == null) {
				instance = new ATC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, PNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class TTC : BE<INY> {

		SAC fallback;

		public TTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static TTC UE(string namespaceUri) {
			TTC instance = ZE.R<TTC>(namespaceUri);
			if (instance == null) {
				instance = new TTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, INY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class JTC : BE<BNY> {

		SAC fallback;

		public JTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static JTC UE(string namespaceUri) {
			JTC instance = ZE.R<JTC>(namespaceUri);
			if (instance == null) {
				instance = new JTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, BNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class RTC : BE<FNY> {

		SAC fallback;

		public RTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static RTC UE(string namespaceUri) {
			RTC instance = ZE.R<RTC>(namespaceUri);
			if (instance == null) {
				instance = new RTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, FNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class QTC : BE<XNY> {

		SAC fallback;

		public QTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static QTC UE(string namespaceUri) {
			QTC instance = ZE.R<QTC>(namespaceUri);
			if (instance == null) {
				instance = new QTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, XNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class KTC : BE<MNY> {

		SAC fallback;

		public KTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static KTC UE(string namespaceUri) {
			KTC instance = ZE.R<KTC>(namespaceUri);
			if (instance == null) {
				instance = new KTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, MNY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class UTC : BE<DEY> {

		SAC fallback;

		public UTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static UTC UE(string namespaceUri) {
			UTC instance = ZE.R<UTC>(namespaceUri);
			if (instance == null) {
				instance = new UTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, DEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class GTC : BE<CEY> {

		SAC fallback;

		public GTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static GTC UE(string namespaceUri) {
			GTC instance = ZE.R<GTC>(namespaceUri);
			if (instance == null) {
				instance = new GTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, CEY target) {

			if (OE(sources)) AE(sources);
			// Same order as the while (true) form elsewhere in this file: the body runs once, then
			// RE decides whether to go on. Only the layout differs, not the behaviour.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class LTC : BE<WEY> {

		SAC fallback;

		public LTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static LTC UE(string namespaceUri) {
			LTC instance = ZE.R<LTC>(namespaceUri);
			if (instance == null) {
				instance = new LTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, WEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class NTC : BE<YEY> {

		SAC fallback;

		public NTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static NTC UE(string namespaceUri) {
			NTC instance = ZE.R<NTC>(namespaceUri);
			if (instance == null) {
				instance = new NTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, YEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class ETC : BE<OEY> {

		SAC fallback;

		public ETC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static ETC UE(string namespaceUri) {
			ETC instance = ZE.R<ETC>(namespaceUri);
			if (instance == null) {
				instance = new ETC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, OEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class STC : BE<AEY> {

		SAC fallback;

		public STC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static STC UE(string namespaceUri) {
			STC instance = ZE.R<STC>(namespaceUri);
			if (instance == null) {
				instance = new STC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, AEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class VTC : BE<TEY> {

		SAC fallback;

		public VTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static VTC UE(string namespaceUri) {
			VTC instance = ZE.R<VTC>(namespaceUri);
			if (instance == null) {
				instance = new VTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, TEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class ZTC : BE<JEY> {

		SAC fallback;

		public ZTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static ZTC UE(string namespaceUri) {
			ZTC instance = ZE.R<ZTC>(namespaceUri);
			if (instance == null) {
				instance = new ZTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, JEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class HTC : BE<REY> {

		SAC fallback;

		public HTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static HTC UE(string namespaceUri) {
			HTC instance = ZE.R<HTC>(namespaceUri);
			if (instance == null) {
				instance = new HTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, REY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class PTC : BE<QEY> {

		SAC fallback;

		public PTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static PTC UE(string namespaceUri) {
			PTC instance = ZE.R<PTC>(namespaceUri);
			if (instance == null) {
				instance = new PTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, QEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class ITC : BE<KEY> {

		SAC fallback;

		public ITC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static ITC UE(string namespaceUri) {
			ITC instance = ZE.R<ITC>(namespaceUri);
			if (instance == null) {
				instance = new ITC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, KEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class BTC : BE<UEY> {

		SAC fallback;

		public BTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static BTC UE(string namespaceUri) {
			BTC instance = ZE.R<BTC>(namespaceUri);
			if (instance == null) {
				instance = new BTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, UEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class FTC : BE<GEY> {

		SAC fallback;

		public FTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static FTC UE(string namespaceUri) {
			FTC instance = ZE.R<FTC>(namespaceUri);
			if (instance == null) {
				instance = new FTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, GEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class XTC : BE<LEY> {

		SAC fallback;

		public XTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static XTC UE(string namespaceUri) {
			XTC instance = ZE.R<XTC>(namespaceUri);
			if (instance == null) {
				instance = new XTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, LEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class MTC : BE<NEY> {

		SAC fallback;

		public MTC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static MTC UE(string namespaceUri) {
			MTC instance = ZE.R<MTC>(namespaceUri);
			if (instance == null) {
				instance = new MTC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, NEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class DJC : BE<EEY> {

		SAC fallback;

		public DJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static DJC UE(string namespaceUri) {
			DJC instance = ZE.R<DJC>(namespaceUri);
			if (instance == null) {
				instance = new DJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, EEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	/// <summary>
	/// Reader for records that carry two lists, Members and Owners, each filled from
	/// IdentityDetails children. Every other element or attribute goes to the shared fallback
	/// reader.
	/// </summary>
	internal class CJC : BE<SEY> {

		SAC fallback;
		/// <summary>
		/// Reassigned before each IdentityDetails item is read, so it holds whatever instance
		/// NAC.UE last returned.
		/// </summary>
		NAC identityReader;

		public CJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		/// <summary>
		/// The cache is keyed by namespaceUri. Two calls with different URIs give separate CJC
		/// instances, each with its own identityReader field.
		/// </summary>
		public static CJC UE(string namespaceUri) {
			CJC instance = ZE.R<CJC>(namespaceUri);
			if (instance == null) {
				instance = new CJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Fills target in place from the current position of sources. Members and Owners each
		/// replace their array on target rather than append to it, so a repeated element keeps only
		/// its last list.
		/// </summary>
		public override void WE(System.Xml.XmlReader sources, SEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						// The Members children are read through a subtree reader, which cannot
						// move past the end tag of Members. An item that is skipped or cut short
						// therefore cannot eat into the sibling elements.
						case "Members":
							{
								// ReadSubtree wraps the same underlying reader, so sources and
								// subtree sit on the same node while this block runs. The check
								// below relies on that.
								System.Xml.XmlReader subtree = sources.ReadSubtree();
								var items = new System.Collections.Generic.List<YNY>();
								// The list starts empty on each visit. A Members element with no
								// IdentityDetails children still sets target.C, to an empty array
								// rather than null.
								while (JE(subtree)) {
									// Only element nodes are read as list items. Text, whitespace
									// and end tags fall through to the advance at the end of the
									// loop.
									if (sources.NodeType == System.Xml.XmlNodeType.Element) {
										// Children with any other local name are passed over
										// without being stored.
										switch (subtree.LocalName) {
											case "IdentityDetails":
												// The key passed here is the element name, not
												// namespaceUri. All IdentityDetails items share the
												// one instance that UE returns for that key.
												this.identityReader = NAC.UE("IdentityDetails");
												// A nested subtree reader limits the item reader to
												// this one IdentityDetails element.
												items.Add(this.identityReader.WE(subtree.ReadSubtree()));
												TE(sources, "IdentityDetails");
												break;
										}
									}
									AE(subtree);
								}
								// Converted once, after the whole subtree has been read, so
								// target.C never holds a partly filled list.
								target.C = items.ToArray();
							}
							break;
						// Same steps as Members, but the result goes to target.O.
						case "Owners":
							{
								System.Xml.XmlReader subtree = sources.ReadSubtree();
								var items = new System.Collections.Generic.List<YNY>();
								while (JE(subtree)) {
									if (sources.NodeType == System.Xml.XmlNodeType.Element) {
										switch (subtree.LocalName) {
											case "IdentityDetails":
												this.identityReader = NAC.UE("IdentityDetails");
												items.Add(this.identityReader.WE(subtree.ReadSubtree()));
												TE(sources, "IdentityDetails");
												break;
										}
									}
									AE(subtree);
								}
								// Replaces any earlier Owners array. An Owners element with no
								// IdentityDetails children gives an empty array.
								target.O = items.ToArray();
							}
							break;
						// Any name other than Members or Owners is handed to the fallback with the
						// same target. The fallback then sees only the fields this class does not
						// handle itself.
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class WJC : BE<VEY> {

		SAC fallback;

		public WJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static WJC UE(string namespaceUri) {
			WJC instance = ZE.R<WJC>(namespaceUri);
			if (instance == null) {
				instance = new WJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, VEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class YJC : BE<ZEY> {

		SAC fallback;

		public YJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static YJC UE(string namespaceUri) {
			YJC instance = ZE.R<YJC>(namespaceUri);
			if (instance == null) {
				instance = new YJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, ZEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class OJC : BE<HEY> {

		SAC fallback;

		public OJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static OJC UE(string namespaceUri) {
			OJC instance = ZE.R<OJC>(namespaceUri);
			if (instance == null) {
				instance = new OJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, HEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class AJC : BE<PEY> {

		SAC fallback;

		public AJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static AJC UE(string namespaceUri) {
			AJC instance = ZE.R<AJC>(namespaceUri);
			if (instance == null) {
				instance = new AJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, PEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class TJC : BE<IEY> {

		SAC fallback;

		public TJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static TJC UE(string namespaceUri) {
			TJC instance = ZE.R<TJC>(namespaceUri);
			if (instance == null) {
				instance = new TJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, IEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class JJC : BE<BEY> {

		SAC fallback;

		public JJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static JJC UE(string namespaceUri) {
			JJC instance = ZE.R<JJC>(namespaceUri);
			if (instance == null) {
				instance = new JJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, BEY target) {

			if (OE(sources)) AE(sources);
			while (true) {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
				if (!RE(sources)) break;
			}
		}

	}

	internal class RJC : BE<FEY> {

		SAC fallback;

		public RJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static RJC UE(string namespaceUri) {
			RJC instance = ZE.R<RJC>(namespaceUri);
			if (instance == null) {
				instance = new RJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, FEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

	internal class QJC : BE<XEY> {

		SAC fallback;

		public QJC(string namespaceUri) : base(namespaceUri) {
			fallback = SAC.UE(null);
		}

		public static QJC UE(string namespaceUri) {
			QJC instance = ZE.R<QJC>(namespaceUri);
			if (instance == null) {
				instance = new QJC(namespaceUri);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(System.Xml.XmlReader sources, XEY target) {

			if (OE(sources)) AE(sources);
			// Do-while form, equal in effect to the while (true) loops: the body runs at least
			// once before RE is tested.
			do {
				if (sources.NodeType == System.Xml.XmlNodeType.Element || sources.NodeType == System.Xml.XmlNodeType.Attribute) {
					string name = sources.LocalName;
					switch (name) {
						default:
							this.fallback.WE(sources, target);
							break;
					}
				}
				if (YE) AE(sources);
			} while (RE(sources));
		}

	}

}
