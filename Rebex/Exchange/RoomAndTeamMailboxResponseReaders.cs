/*
 * Reads replies for room lookups and team-mailbox calls from XML. GetRoomsResponseReader gathers
 * Room children into an array, each parsed by RoomReader. RoomReader passes every element to
 * RoomTypeReader, which keeps only the Id child, read by EmailAddressTypeReader.
 * GetRoomListsResponseReader collects Address children into an array of EwsEmailAddress in the
 * same way. The two team-mailbox readers name no elements and pass all of them to
 * ResponseMessageReader, which each reader fetches once in its constructor.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;
	
	/// <summary>
	/// Parses a room-list reply: the Rooms collection goes into HW, every other element is handed
	/// to the shared ResponseMessageReader.
	/// </summary>
	class GetRoomsResponseReader : XmlObjectReader<GetRoomsResponse>
	{
		/// <summary>
		/// Fetched once in the constructor and used for every element other than Rooms.
		/// </summary>
		ResponseMessageReader baseParser;
		/// <summary>
		/// Refetched from the cache for each Room child, so it holds only the reader fetched last.
		/// </summary>
		RoomReader roomParser;
	
		
		public GetRoomsResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		/// <summary>
		/// Returns the parser cached in XmlReaderCache for this element name, creating and registering one on
		/// the first request, so later calls reuse the same instance.
		/// </summary>
		public static GetRoomsResponseReader GetReader(string elementName)
		{
			GetRoomsResponseReader parser = XmlReaderCache.Find<GetRoomsResponseReader>(elementName);
			if (parser == null) {
				parser = new GetRoomsResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetRoomsResponse target)
		{
			// If IsAtStart reports the reader is not yet on content, step forward once before the loop
			// inspects node types.
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "Rooms":
							// The subtree reader keeps the child loop inside the Rooms element.
							XmlReader subtree = reader.ReadSubtree();
							// A new list is made for each Rooms element. An empty Rooms gives a
							// zero-length array, and two Room children give two entries in
							// document order.
							List<Room> rooms = new List<Room>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "Room":
                                        {
                                            roomParser = RoomReader.GetReader ("Room");
                                            rooms.Add(roomParser.Read(subtree.ReadSubtree()));
                                            // Skips past the end of the Room element so the next
                                            // Advance(subtree) starts at the following sibling.
                                            SkipToEndElement(reader, "Room");
                                        }
                                        break;
									}
								}
								Advance(subtree);
							}
							// Assigned after the loop, so it replaces any earlier array rather
							// than extending it.
							target.Rooms = rooms.ToArray();
							break;
						default:
							
                            // Every element other than Rooms is read by ResponseMessageReader,
                            // with the response itself as the target.
                            this.baseParser.Read(reader, target);
							break;
					}
				}
				// NeedsAdvance decides whether the handler already moved the reader; advancing only when it
				// is set stops a node from being skipped or read twice.
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads an NRY. Only an element named Id is recognised, and it is parsed by
	/// EmailAddressTypeReader from its own subtree. Other names are ignored.
	/// </summary>
	class RoomTypeReader : XmlObjectReader<NRY>
	{
		EmailAddressTypeReader idParser;
	
		
		public RoomTypeReader(string elementName) : 
				base(elementName)
		{
		}
	
		
		public static RoomTypeReader GetReader(string elementName)
		{
			RoomTypeReader parser = XmlReaderCache.Find<RoomTypeReader>(elementName);
			if (parser == null) {
				parser = new RoomTypeReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, NRY target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "Id":
							this.idParser = EmailAddressTypeReader.GetReader("Id");
							// A repeated Id overwrites the earlier value.
							target.Id = this.idParser.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "Id");
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	/// <summary>
	/// Reads a Room by passing every element to RoomTypeReader. Because a Room is passed where an
	/// NRY is expected, Room must convert to NRY.
	/// </summary>
	class RoomReader : XmlObjectReader<Room>
	{
		RoomTypeReader idParser;
	
		
		public RoomReader(string elementName) : 
				base(elementName)
		{
			// The RoomTypeReader comes from the cache under a null element name and is kept for
			// this instance's lifetime.
			idParser = RoomTypeReader.GetReader(null);
		}
	
		
		public static RoomReader GetReader(string elementName)
		{
			RoomReader parser = XmlReaderCache.Find<RoomReader>(elementName);
			if (parser == null) {
				parser = new RoomReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, Room target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						default:
							// The switch has only a default, so every element goes to
							// RoomTypeReader, and that reader decides what is kept.
							this.idParser.Read(reader, target);
							break;
					}
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}

	/// <summary>
	/// Collects the Address children of RoomLists as EwsEmailAddress values. Any other element goes
	/// to ResponseMessageReader.
	/// </summary>
	class GetRoomListsResponseReader : XmlObjectReader<GetRoomListsResponse>
	{
		ResponseMessageReader baseParser;
		EmailAddressTypeReader addressParser;
	
		
		public GetRoomListsResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static GetRoomListsResponseReader GetReader(string elementName)
		{
			GetRoomListsResponseReader parser = XmlReaderCache.Find<GetRoomListsResponseReader>(elementName);
			if (parser == null) {
				parser = new GetRoomListsResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, GetRoomListsResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					switch (reader.LocalName) {
						case "RoomLists":
							XmlReader subtree = reader.ReadSubtree();
							List<EwsEmailAddress> addresses = new List<EwsEmailAddress>();
							while (HasSubtreeNodes(subtree)) {
								if (reader.NodeType == XmlNodeType.Element) {
									switch (subtree.LocalName) {
                                    default:
                                        break;
                                    case "Address":
                                        {
                                            addressParser = EmailAddressTypeReader.GetReader ("Address");
                                            // Each Address is parsed by EmailAddressTypeReader
                                            // from its own subtree and appended in document order.
                                            addresses.Add(addressParser.Read(subtree.ReadSubtree()));
                                            SkipToEndElement(reader, "Address");
                                        }
                                        break;
									}
								}
								Advance(subtree);
							}
							// An empty RoomLists sets a zero-length array. When RoomLists is
							// absent, this line never runs and the property keeps its old value.
							target.RoomLists = addresses.ToArray();
							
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
	
	class UnpinTeamMailboxResponseReader : XmlObjectReader<UnpinTeamMailboxResponse>
	{
		ResponseMessageReader baseParser;
	
		
		public UnpinTeamMailboxResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static UnpinTeamMailboxResponseReader GetReader(string elementName)
		{
			UnpinTeamMailboxResponseReader parser = XmlReaderCache.Find<UnpinTeamMailboxResponseReader>(elementName);
			if (parser == null) {
				parser = new UnpinTeamMailboxResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, UnpinTeamMailboxResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// No element is handled here. Each one goes straight to ResponseMessageReader
					// with the unpin response as the target.
					this.baseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
	
	class SetTeamMailboxResponseReader : XmlObjectReader<SetTeamMailboxResponse>
	{
		ResponseMessageReader baseParser;
	
		
		public SetTeamMailboxResponseReader(string elementName) : 
				base(elementName)
		{
			baseParser = ResponseMessageReader.GetReader(null);
		}
	
		
		public static SetTeamMailboxResponseReader GetReader(string elementName)
		{
			SetTeamMailboxResponseReader parser = XmlReaderCache.Find<SetTeamMailboxResponseReader>(elementName);
			if (parser == null) {
				parser = new SetTeamMailboxResponseReader(elementName);
				XmlReaderCache.Add(parser);
			}
			return parser;
		}
	
		
		public override void Read(XmlReader reader, SetTeamMailboxResponse target)
		{
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
					// Same pass-through as the unpin reader, with a SetTeamMailboxResponse as the
					// target.
					this.baseParser.Read(reader, target);
				}
				if (NeedsAdvance) Advance(reader);
			} while (HasMoreNodes(reader));
		}
	}
}
