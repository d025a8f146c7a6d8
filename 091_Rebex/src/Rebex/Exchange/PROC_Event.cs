namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Parses a user-configuration reply: the UserConfiguration element fills IW and the base
	/// parser handles everything else.
	/// </summary>
	class ADC : BE<HRY>
	{
		CS baseParser;
		TDC configurationParser;
	
		
		public ADC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static ADC UE(string elementName)
		{
			ADC parser = ZE.R<ADC>(elementName);
			if (parser == null) {
				parser = new ADC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, HRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfiguration":
							configurationParser = TDC.UE("UserConfiguration");
							target.IW = configurationParser.WE(reader.ReadSubtree());
							TE(reader, "UserConfiguration");
							break;
						default:
							
                            this.baseParser.WE(reader, (HXW)target);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Fills a stored user configuration from its name, its item id, its Dictionary entries and its
	/// two base64 payloads.
	/// </summary>
	class TDC : BE<PRY>
	{
		MX nameParser;
		JS itemIdParser;
		JDC entryParser;
	
		
		public TDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static TDC UE(string elementName)
		{
			TDC parser = ZE.R<TDC>(elementName);
			if (parser == null) {
				parser = new TDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, PRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfigurationName":
							this.nameParser = MX.UE("UserConfigurationName");
							target.D = this.nameParser.WE(reader.ReadSubtree());
							TE(reader, "UserConfigurationName");
							break;
						case "ItemId":
							this.itemIdParser = JS.UE("ItemId");
							target.C = this.itemIdParser.WE(reader.ReadSubtree());
							TE(reader, "ItemId");
							break;
						case "Dictionary":
							XmlReader subtree = reader.ReadSubtree();
							List<IRY> entries = new List<IRY>();
							while (JE(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "DictionaryEntry":
                                        {
                                            entryParser = JDC.UE ("DictionaryEntry");
                                            entries.Add(entryParser.WE(subtree.ReadSubtree()));
                                            TE(reader, "DictionaryEntry");
                                        }
                                        break;
									}
								}
								AE(subtree);
							}
							target.O = entries.ToArray();
							break;
						case "XmlData":
							// A self-closing element has no text node, so reading ahead would land
							// on the next sibling instead of data.
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string xmlData = reader.Value;
							// Convert.FromBase64String throws FormatException on malformed text,
							// and that exception is not caught here.
							target.A = Convert.FromBase64String(xmlData);
							break;
						case "BinaryData":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string binaryData = reader.Value;
								target.T = Convert.FromBase64String(binaryData);
							}
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// The same RDC type parses both key and value, each cached under its own element name.
	/// </summary>
	class JDC : BE<IRY>
	{
		RDC valueParser;
	
		
		public JDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static JDC UE(string elementName)
		{
			JDC parser = ZE.R<JDC>(elementName);
			if (parser == null) {
				parser = new JDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, IRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DictionaryKey":
							this.valueParser = RDC.UE("DictionaryKey");
							target.D = this.valueParser.WE(reader.ReadSubtree());
							TE(reader, "DictionaryKey");
							break;
						case "DictionaryValue":
							this.valueParser = RDC.UE("DictionaryValue");
							target.C = this.valueParser.WE(reader.ReadSubtree());
							TE(reader, "DictionaryValue");
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Parses a typed dictionary value, collecting each Value child in order and naming its type in
	/// D.
	/// </summary>
	class RDC : BE<BRY>
	{
	
		
		public RDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static RDC UE(string elementName)
		{
			RDC parser = ZE.R<RDC>(elementName);
			if (parser == null) {
				parser = new RDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, BRY target)
		{
			if (OE(reader)) AE(reader);
            // Builds on any values already in C, so calling the parser again on the same target
            // appends instead of replacing.
            List<string> list;
			if (target.C == null) {
				list = new List<string>();
			} else {
				list = new List<string>(target.C);
			}
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "Type":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string typeName = reader.Value;
							target.D = LVC.D(typeName);
							break;
						case "Value":
							// A self-closing Value has no text node and is kept as an empty string.
							if (reader.IsEmptyElement) {
								list.Add(string.Empty);
								break;
							}
							reader.Read();
							string text = reader.Value;
							list.Add(text);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
			// C is replaced with a new array even when no Value was read, so afterwards it is
			// never null.
			target.C = list.ToArray();
		}
	}
}
