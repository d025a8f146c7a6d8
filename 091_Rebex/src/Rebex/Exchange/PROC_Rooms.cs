namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Parses a room-list reply: the Rooms collection goes into HW, every other element is handed
	/// to the shared CS parser.
	/// </summary>
	class MM : BE<LRY>
	{
		CS baseParser;
		CDC roomParser;
	
		
		public MM(string elementName) : 
				base(elementName)
		{
			// Built once per cached instance with a null element name, so the base parser reads
			// the current element in place rather than looking for a wrapper.
			baseParser = CS.UE(null);
		}
	
		
		/// <summary>
		/// Returns the parser cached in ZE for this element name, creating and registering one on
		/// the first request, so later calls reuse the same instance.
		/// </summary>
		public static MM UE(string elementName)
		{
			MM parser = ZE.R<MM>(elementName);
			if (parser == null) {
				parser = new MM(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, LRY target)
		{
			// If OE reports the reader is not yet on content, step forward once before the loop
			// inspects node types.
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "Rooms":
							// The subtree reader limits the inner loop to the Rooms element, so a
							// missing end tag cannot pull sibling elements into the list.
							XmlReader subtree = reader.ReadSubtree();
							List<ERY> rooms = new List<ERY>();
							while (JE(subtree)) {
								// The node-type test reads the outer reader while the name test
								// reads the subtree; both sit on the same node because the subtree
								// reader wraps the outer one.
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "Room":
                                        {
                                            roomParser = CDC.UE ("Room");
                                            // Each Room gets its own nested subtree, so the room
                                            // parser only ever sees one Room element.
                                            rooms.Add(roomParser.WE(subtree.ReadSubtree()));
                                            // Skips past the end of the Room element so the next
                                            // AE(subtree) starts at the following sibling.
                                            TE(reader, "Room");
                                        }
                                        break;
									}
								}
								AE(subtree);
							}
							// An empty Rooms element still produces an empty array, not null, so
							// callers can tell an empty list from a missing one.
							target.HW = rooms.ToArray();
							break;
						default:
							
                            this.baseParser.WE(reader, (HXW)target);
							break;
					}
				}
				// YE decides whether the handler already moved the reader; advancing only when it
				// is set stops a node from being skipped or read twice.
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Reads an element holding an Id child into the D field of its target.
	/// </summary>
	class DDC : BE<NRY>
	{
		JZ idParser;
	
		
		public DDC(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static DDC UE(string elementName)
		{
			DDC parser = ZE.R<DDC>(elementName);
			if (parser == null) {
				parser = new DDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, NRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "Id":
							this.idParser = JZ.UE("Id");
							target.D = this.idParser.WE(reader.ReadSubtree());
							TE(reader, "Id");
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	/// <summary>
	/// Parses a single Room; every child goes to the Id parser, so the target must also be an NRY
	/// for the cast to succeed.
	/// </summary>
	class CDC : BE<ERY>
	{
		DDC idParser;
	
		
		public CDC(string elementName) : 
				base(elementName)
		{
			idParser = DDC.UE(null);
		}
	
		
		public static CDC UE(string elementName)
		{
			CDC parser = ZE.R<CDC>(elementName);
			if (parser == null) {
				parser = new CDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, ERY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						default:
							this.idParser.WE(reader, (NRY)target);
							break;
					}
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}

	/// <summary>
	/// Parses a room-lists reply: each Address inside RoomLists becomes one entry in PW, and other
	/// elements go to the shared base parser.
	/// </summary>
	class WDC : BE<SRY>
	{
		CS baseParser;
		JZ addressParser;
	
		
		public WDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static WDC UE(string elementName)
		{
			WDC parser = ZE.R<WDC>(elementName);
			if (parser == null) {
				parser = new WDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, SRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "RoomLists":
							XmlReader subtree = reader.ReadSubtree();
							List<BDY> addresses = new List<BDY>();
							while (JE(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "Address":
                                        {
                                            addressParser = JZ.UE ("Address");
                                            addresses.Add(addressParser.WE(subtree.ReadSubtree()));
                                            TE(reader, "Address");
                                        }
                                        break;
									}
								}
								AE(subtree);
							}
							// Set only when RoomLists is present; if the element is absent, PW
							// keeps whatever value it had before.
							target.PW = addresses.ToArray();
							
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
	/// Holds no fields of its own, so every element goes straight to the shared base parser.
	/// </summary>
	class YDC : BE<VRY>
	{
		CS baseParser;
	
		
		public YDC(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static YDC UE(string elementName)
		{
			YDC parser = ZE.R<YDC>(elementName);
			if (parser == null) {
				parser = new YDC(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, VRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.baseParser.WE(reader, (HXW)target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
	
	class NORVOBEX : BE<ZRY>
	{
		CS baseParser;
	
		
		public NORVOBEX(string elementName) : 
				base(elementName)
		{
			baseParser = CS.UE(null);
		}
	
		
		public static NORVOBEX UE(string elementName)
		{
			NORVOBEX parser = ZE.R<NORVOBEX>(elementName);
			if (parser == null) {
				parser = new NORVOBEX(elementName);
				ZE.Q(parser);
			}
			return parser;
		}
	
		
		public override void WE(XmlReader reader, ZRY target)
		{
			if (OE(reader)) AE(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					this.baseParser.WE(reader, (HXW)target);
				}
				if (YE) AE(reader);
			} while (RE(reader));
		}
	}
}
