using System;
using System.Collections.Generic;
using System.Xml;

namespace Rebex.Exchange
{
	/// <summary>
	/// Reads OCY (PhoneNumberAttributedValue): the elements and attributes XBC writes.
	/// </summary>
	internal class EZ : BE<OCY>
	{
		public EZ(string name) : base(name)
		{
		}

		public static EZ UE(string name)
		{
			EZ instance = ZE.R<EZ>(name);
			if (instance == null)
			{
				instance = new EZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, OCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.D = RZ.UE("Value").WE(reader.ReadSubtree());
							TE(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads RCY (StringArrayAttributedValue): the elements and attributes WFC writes.
	/// </summary>
	internal class HZ : BE<RCY>
	{
		public HZ(string name) : base(name)
		{
		}

		public static HZ UE(string name)
		{
			HZ instance = ZE.R<HZ>(name);
			if (instance == null)
			{
				instance = new HZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, RCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Values":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Value" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.D = items.ToArray();
								TE(reader, "Values");
							}
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads KVY (ConversationAction): the elements and attributes ConversationActionSerializer writes.
	/// </summary>
	internal class IRC : BE<KVY>
	{
		public IRC(string name) : base(name)
		{
		}

		public static IRC UE(string name)
		{
			IRC instance = ZE.R<IRC>(name);
			if (instance == null)
			{
				instance = new IRC(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, KVY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Action":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "ConversationLastSyncTime":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.A = text;
								target.T = true;
							}
							break;
						case "ProcessRightAway":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.J = text;
								target.R = true;
							}
							break;
						case "EnableAlwaysDelete":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.L = text;
								target.N = true;
							}
							break;
						case "IsRead":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.V = text;
								target.Z = true;
							}
							break;
						case "DeleteType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.I = text;
								target.B = true;
							}
							break;
						case "RetentionPolicyType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.M = text;
								target.DC = true;
							}
							break;
						case "RetentionPolicyTagId":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.WC = text;
							}
							break;
						case "SuppressReadReceipts":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.OC = text;
								target.AC = true;
							}
							break;
						case "ConversationId":
							target.C = JS.UE("ConversationId").WE(reader.ReadSubtree());
							TE(reader, "ConversationId");
							break;
						case "ContextFolderId":
							target.O = XX.UE("ContextFolderId").WE(reader.ReadSubtree());
							TE(reader, "ContextFolderId");
							break;
						case "DestinationFolderId":
							target.Q = XX.UE("DestinationFolderId").WE(reader.ReadSubtree());
							TE(reader, "DestinationFolderId");
							break;
						case "Flag":
							target.YC = XB.UE("Flag").WE(reader.ReadSubtree());
							TE(reader, "Flag");
							break;
						case "Categories":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "String" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.U = items.ToArray();
								TE(reader, "Categories");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads WCY (Attribution): the elements and attributes BBC writes.
	/// </summary>
	internal class LZ : BE<WCY>
	{
		public LZ(string name) : base(name)
		{
		}

		public static LZ UE(string name)
		{
			LZ instance = ZE.R<LZ>(name);
			if (instance == null)
			{
				instance = new LZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, WCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Id":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "DisplayName":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.O = text;
							}
							break;
						case "IsWritable":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.A = text;
								target.T = true;
							}
							break;
						case "IsQuickContact":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.J = text;
								target.R = true;
							}
							break;
						case "IsHidden":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Q = text;
								target.U = true;
							}
							break;
						case "SourceId":
							target.C = JS.UE("SourceId").WE(reader.ReadSubtree());
							TE(reader, "SourceId");
							break;
						case "FolderId":
							target.L = KZ.UE("FolderId").WE(reader.ReadSubtree());
							TE(reader, "FolderId");
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads YCY (StringAttributedValue): the elements and attributes FBC writes.
	/// </summary>
	internal class NZ : BE<YCY>
	{
		public NZ(string name) : base(name)
		{
		}

		public static NZ UE(string name)
		{
			NZ instance = ZE.R<NZ>(name);
			if (instance == null)
			{
				instance = new NZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, YCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads HDY (BodyContentAttributedValue): the elements and attributes LBC writes.
	/// </summary>
	internal class OZ : BE<HDY>
	{
		public OZ(string name) : base(name)
		{
		}

		public static OZ UE(string name)
		{
			OZ instance = ZE.R<OZ>(name);
			if (instance == null)
			{
				instance = new OZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, HDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.D = PDYReader.UE("Value").WE(reader.ReadSubtree());
							TE(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads QCY (ExtendedPropertyAttributedValue): the elements and attributes YFC writes.
	/// </summary>
	internal class PZ : BE<QCY>
	{
		public PZ(string name) : base(name)
		{
		}

		public static PZ UE(string name)
		{
			PZ instance = ZE.R<PZ>(name);
			if (instance == null)
			{
				instance = new PZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, QCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.D = BV.UE("Value").WE(reader.ReadSubtree());
							TE(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads FDY (PhoneNumber): the elements and attributes VBC writes.
	/// </summary>
	internal class RZ : BE<FDY>
	{
		public RZ(string name) : base(name)
		{
		}

		public static RZ UE(string name)
		{
			RZ instance = ZE.R<RZ>(name);
			if (instance == null)
			{
				instance = new RZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, FDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Number":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "Type":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.C = text;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads ACY (EmailAddressAttributedValue): the elements and attributes MBC writes.
	/// </summary>
	internal class SZ : BE<ACY>
	{
		public SZ(string name) : base(name)
		{
		}

		public static SZ UE(string name)
		{
			SZ instance = ZE.R<SZ>(name);
			if (instance == null)
			{
				instance = new SZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, ACY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.D = JZ.UE("Value").WE(reader.ReadSubtree());
							TE(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads TCY (PostalAddressAttributedValue): the elements and attributes DFC writes.
	/// </summary>
	internal class VZ : BE<TCY>
	{
		public VZ(string name) : base(name)
		{
		}

		public static VZ UE(string name)
		{
			VZ instance = ZE.R<VZ>(name);
			if (instance == null)
			{
				instance = new VZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, TCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							target.D = ZZ.UE("Value").WE(reader.ReadSubtree());
							TE(reader, "Value");
							break;
						case "Attributions":
							if (reader.NodeType == XmlNodeType.Element)
							{
								List<string> items = new List<string>();
								XmlReader itemsReader = reader.ReadSubtree();
								while (itemsReader.Read())
								{
									if (itemsReader.NodeType == XmlNodeType.Element && itemsReader.LocalName == "Attribution" && !itemsReader.IsEmptyElement)
									{
										itemsReader.Read();
										text = itemsReader.Value;
										items.Add(text);
									}
								}
								target.C = items.ToArray();
								TE(reader, "Attributions");
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads JCY (PostalAddress): the elements and attributes CFC writes.
	/// </summary>
	internal class ZZ : BE<JCY>
	{
		public ZZ(string name) : base(name)
		{
		}

		public static ZZ UE(string name)
		{
			ZZ instance = ZE.R<ZZ>(name);
			if (instance == null)
			{
				instance = new ZZ(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, JCY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Street":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "City":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.C = text;
							}
							break;
						case "State":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.O = text;
							}
							break;
						case "Country":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.A = text;
							}
							break;
						case "PostalCode":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.T = text;
							}
							break;
						case "PostOfficeBox":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.J = text;
							}
							break;
						case "Type":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.R = text;
							}
							break;
						case "Latitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.Q = text;
								target.U = true;
							}
							break;
						case "Longitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.L = text;
								target.N = true;
							}
							break;
						case "Accuracy":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.V = text;
								target.Z = true;
							}
							break;
						case "Altitude":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.I = text;
								target.B = true;
							}
							break;
						case "AltitudeAccuracy":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.M = text;
								target.DC = true;
							}
							break;
						case "FormattedAddress":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.WC = text;
							}
							break;
						case "LocationUri":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.YC = text;
							}
							break;
						case "LocationSource":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.OC = text;
								target.AC = true;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

	/// <summary>
	/// Reads PDY (Value): the elements and attributes NBC writes.
	/// </summary>
	internal class PDYReader : BE<PDY>
	{
		public PDYReader(string name) : base(name)
		{
		}

		public static PDYReader UE(string name)
		{
			PDYReader instance = ZE.R<PDYReader>(name);
			if (instance == null)
			{
				instance = new PDYReader(name);
				ZE.Q(instance);
			}
			return instance;
		}

		public override void WE(XmlReader reader, PDY target)
		{
			if (OE(reader))
			{
				AE(reader);
			}
			do
			{
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
				{
					string text;
					switch (reader.LocalName)
					{
						case "Value":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.D = text;
							}
							break;
						case "BodyType":
							if (!reader.IsEmptyElement)
							{
								reader.Read();
								text = reader.Value;
								target.C = text;
							}
							break;
					}
				}
				if (YE)
				{
					AE(reader);
				}
			}
			while (RE(reader));
		}
	}

}
