/*
 * Reads a stored user-configuration object out of an XML reply.
 * GetUserConfigurationResponseMessageReader takes out the UserConfiguration element and leaves
 * every other element to ResponseMessageReader. UserConfigurationReader fills a name, an item id,
 * a Dictionary of entries and two base64 payloads. Each DictionaryEntry is parsed by
 * UserConfigurationDictionaryEntryReader, which reads its key and value through
 * UserConfigurationDictionaryObjectReader. That last reader accumulates Value strings into an
 * array and records the Type.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	class GetUserConfigurationResponseMessageReader : XmlObjectReader<GetUserConfigurationResponseMessage>
	{
		ResponseMessageReader baseParser;
		UserConfigurationReader configurationParser;
	
		
		public GetUserConfigurationResponseMessageReader(string elementName) : 
				base(elementName)
		{
			// Fetched once in the constructor and used for every element other than
			// UserConfiguration.
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static GetUserConfigurationResponseMessageReader GetReader(string elementName)
		{
			GetUserConfigurationResponseMessageReader parser = XmlReaderCache.Find<GetUserConfigurationResponseMessageReader>(elementName);
			if (parser == null) {
				parser = new GetUserConfigurationResponseMessageReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetUserConfigurationResponseMessage target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfiguration":
							configurationParser = UserConfigurationReader.GetReader("UserConfiguration");
							// UserConfigurationReader gets only this element's subtree.
							// SkipToEndElement is then called with the same name.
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
	/// Fills a UserConfiguration. The switch has no default, so element names not listed are
	/// ignored.
	/// </summary>
	class UserConfigurationReader : XmlObjectReader<UserConfiguration>
	{
		UserConfigurationNameReader nameParser;
		ItemIdReader itemIdParser;
		UserConfigurationDictionaryEntryReader entryParser;
	
		
		public UserConfigurationReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static UserConfigurationReader GetReader(string elementName)
		{
			UserConfigurationReader parser = XmlReaderCache.Find<UserConfigurationReader>(elementName);
			if (parser == null) {
				parser = new UserConfigurationReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UserConfiguration target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "UserConfigurationName":
							this.nameParser = UserConfigurationNameReader.GetReader("UserConfigurationName");
							// The name and ItemId are each parsed by their own cached reader. A
							// repeated element overwrites the earlier value.
							target.UserConfigurationName = this.nameParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "UserConfigurationName");
							break;
						case "ItemId":
							this.itemIdParser = ItemIdReader.GetReader("ItemId");
							target.ItemId = this.itemIdParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "ItemId");
							break;
						case "Dictionary":
							// Entries are collected from a subtree limited to the Dictionary
							// element.
							XmlReader subtree = reader.ReadSubtree();
							List<UserConfigurationDictionaryEntry> entries = new List<UserConfigurationDictionaryEntry>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "DictionaryEntry":
                                        {
                                            entryParser = UserConfigurationDictionaryEntryReader.GetReader ("DictionaryEntry");
                                            entries.Add(entryParser.Read(subtree.ReadSubtree()));
                                            SkipToEndElement(reader, "DictionaryEntry");
                                        }
                                        break;
									}
								}
								Advance(subtree);
							}
							// Replaces any earlier Dictionary array. A Dictionary with no
							// DictionaryEntry children gives an empty array.
							target.Dictionary = entries.ToArray();
							break;
						case "XmlData":
							if (reader.IsEmptyElement) {
								break;
							}
							reader.Read();
							string xmlData = reader.Value;
							// FromBase64String throws FormatException on text that is not valid
							// base64. For example, "AQID" decodes to the three bytes 1, 2, 3.
							target.XmlData = Convert.FromBase64String(xmlData);
							break;
						case "BinaryData":
							if (!reader.IsEmptyElement) {
								reader.Read();
								string binaryData = reader.Value;
								// Decoded the same way as XmlData. An open and close tag with no
								// text decodes to an empty byte array, while a self-closing one
								// leaves the property unchanged.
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
	/// The same UserConfigurationDictionaryObjectReader type parses both key and value, each cached under its own element name.
	/// </summary>
	class UserConfigurationDictionaryEntryReader : XmlObjectReader<UserConfigurationDictionaryEntry>
	{
		UserConfigurationDictionaryObjectReader valueParser;
	
		
		public UserConfigurationDictionaryEntryReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static UserConfigurationDictionaryEntryReader GetReader(string elementName)
		{
			UserConfigurationDictionaryEntryReader parser = XmlReaderCache.Find<UserConfigurationDictionaryEntryReader>(elementName);
			if (parser == null) {
				parser = new UserConfigurationDictionaryEntryReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UserConfigurationDictionaryEntry target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "DictionaryKey":
							this.valueParser = UserConfigurationDictionaryObjectReader.GetReader("DictionaryKey");
							// A repeated DictionaryKey overwrites the earlier key. The field ends
							// up holding the reader for whichever of key or value was read last.
							target.DictionaryKey = this.valueParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DictionaryKey");
							break;
						case "DictionaryValue":
							this.valueParser = UserConfigurationDictionaryObjectReader.GetReader("DictionaryValue");
							// The value is read from its own subtree in the same way as the key.
							target.DictionaryValue = this.valueParser.Read(reader.ReadSubtree());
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
	/// Type.
	/// </summary>
	class UserConfigurationDictionaryObjectReader : XmlObjectReader<UserConfigurationDictionaryObject>
	{
	
		
		public UserConfigurationDictionaryObjectReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static UserConfigurationDictionaryObjectReader GetReader(string elementName)
		{
			UserConfigurationDictionaryObjectReader parser = XmlReaderCache.Find<UserConfigurationDictionaryObjectReader>(elementName);
			if (parser == null) {
				parser = new UserConfigurationDictionaryObjectReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UserConfigurationDictionaryObject target)
		{
			if (IsAtStart(reader)) Advance(reader);
            // Builds on any values already in Value, so calling the parser again on the same target
            // appends instead of replacing.
            List<string> list;
			if (target.Value == null) {
				list = new List<string>();
			} else {
				list = new List<string>(target.Value);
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
							// The parsed type is stored with no Specified flag. A self-closing
							// Type leaves the property unchanged.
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
							// Example: if Value starts as {"a"}, reading <Value>b</Value> and then
							// <Value/> leaves {"a", "b", ""}.
							list.Add(text);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
			// Value is replaced with a new array even when no Value was read, so afterwards it is
			// never null.
			target.Value = list.ToArray();
		}
	}
}
