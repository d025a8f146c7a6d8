namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Parses a user-configuration reply: the UserConfiguration element fills IW and the base
	/// parser handles everything else.
	/// </summary>
	class ADC : XmlObjectReader<HRY>
	{
		ResponseMessageReader baseParser;
		TDC configurationParser;
	
		
		public ADC(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static ADC GetReader(string elementName)
		{
			ADC parser = XmlReaderCache.Find<ADC>(elementName);
			if (parser == null) {
				parser = new ADC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, HRY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfiguration":
							configurationParser = TDC.GetReader("UserConfiguration");
							target.UserConfiguration = configurationParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UserConfiguration");
							break;
						default:
							
                            this.baseParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Fills a stored user configuration from its name, its item id, its Dictionary entries and its
	/// two base64 payloads.
	/// </summary>
	class TDC : XmlObjectReader<PRY>
	{
		MX nameParser;
		ItemIdReader itemIdParser;
		JDC entryParser;
	
		
		public TDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static TDC GetReader(string elementName)
		{
			TDC parser = XmlReaderCache.Find<TDC>(elementName);
			if (parser == null) {
				parser = new TDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, PRY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfigurationName":
							this.nameParser = MX.GetReader("UserConfigurationName");
							target.UserConfigurationName = this.nameParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UserConfigurationName");
							break;
						case "ItemId":
							this.itemIdParser = ItemIdReader.GetReader("ItemId");
							target.ItemId = this.itemIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						case "Dictionary":
							XmlReader subtree = reader.ReadSubtree();
							List<IRY> entries = new List<IRY>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "DictionaryEntry":
                                        {
                                            entryParser = JDC.GetReader ("DictionaryEntry");
                                            entries.Add(entryParser.Read(subtree.ReadSubtree()));
                                            SkipToEndElement(reader, "DictionaryEntry");
                                        }
                                        break;
									}
								}
								Advance(subtree);
							}
							target.Dictionary = entries.ToArray();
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
							target.XmlData = Convert.FromBase64String(xmlData);
							break;
						case "BinaryData":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string binaryData = reader.Value;
								target.BinaryData = Convert.FromBase64String(binaryData);
							}
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// The same RDC type parses both key and value, each cached under its own element name.
	/// </summary>
	class JDC : XmlObjectReader<IRY>
	{
		RDC valueParser;
	
		
		public JDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static JDC GetReader(string elementName)
		{
			JDC parser = XmlReaderCache.Find<JDC>(elementName);
			if (parser == null) {
				parser = new JDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, IRY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DictionaryKey":
							this.valueParser = RDC.GetReader("DictionaryKey");
							target.DictionaryKey = this.valueParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DictionaryKey");
							break;
						case "DictionaryValue":
							this.valueParser = RDC.GetReader("DictionaryValue");
							target.C = this.valueParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DictionaryValue");
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Parses a typed dictionary value, collecting each Value child in order and naming its type in
	/// D.
	/// </summary>
	class RDC : XmlObjectReader<BRY>
	{
	
		
		public RDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static RDC GetReader(string elementName)
		{
			RDC parser = XmlReaderCache.Find<RDC>(elementName);
			if (parser == null) {
				parser = new RDC(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, BRY target)
		{
			if (IsAtStart(reader)) Advance(reader);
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
							target.Type = UserConfigurationDictionaryObjectTypesTypeParser.Parse(typeName);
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
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
			// C is replaced with a new array even when no Value was read, so afterwards it is
			// never null.
			target.C = list.ToArray();
		}
	}
}
