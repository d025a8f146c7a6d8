/*
 * Fills entity-extraction results, extracted entities, retention tags, rights-management license
 * data and distribution lists from a streaming System.Xml reader, with one reader class per target
 * type. Each class hands out instances through a static GetReader that asks XmlReaderCache for a
 * reader of that type and name and registers a new one on a miss. Read steps off the start node,
 * switches on the LocalName of each element or attribute node, and then either copies text into
 * the target or passes a child subtree to another cached reader. It then calls Advance until
 * HasMoreNodes ends the loop. Repeated child elements are collected in a List and stored as an
 * array. A name a class does not list either goes to a base-type reader that fills inherited
 * members on the same target, or is passed over.
 */
#pragma warning disable 1591

namespace Rebex.Exchange
{
	using System;
	using System.Xml.Serialization;
	using Rebex.Exchange;

	/// <summary>
	/// Reads the container that groups every kind of extracted entity. It has no default case, so
	/// any child element other than the seven collection names below leaves the target untouched.
	/// </summary>
	internal class EntityExtractionResultReader : XmlObjectReader<EntityExtractionResult> {
		/// <summary>
		/// These parser fields are not set by the constructor. Each is filled from the reader cache
		/// the first time its item element turns up during Read, and afterwards it holds the last
		/// reader fetched.
		/// </summary>
		AddressEntityReader addressEntityParser;
		MeetingSuggestionReader meetingSuggestionParser;
		TaskSuggestionReader taskSuggestionParser;
		EmailAddressEntityReader emailAddressEntityParser;
		ContactEntityReader contactParser;
		UrlEntityReader urlEntityParser;
		PhoneEntityReader phoneParser;
		public EntityExtractionResultReader(string name) : 
				base(name) {
		}

		/// <summary>
		/// Looks up a reader of this exact type under the given name and builds and registers one
		/// only when Find returns null. A later lookup with the same name can therefore return this
		/// instance instead of building another.
		/// </summary>
		public static EntityExtractionResultReader GetReader(string name) {
			EntityExtractionResultReader instance = XmlReaderCache.Find<EntityExtractionResultReader>(name);
			if ((instance == null)) {
				instance = new EntityExtractionResultReader(name);
				XmlReaderCache.Add(instance);
			}
			return instance;
		}

		/// <summary>
		/// Every case here replaces one array property on the target. A result holding three
		/// AddressEntity children and one Phone child ends with Addresses of length 3 and
		/// PhoneNumbers of length 1. Properties whose container element never appears keep whatever
		/// value the target already had.
		/// </summary>
		public override void Read(System.Xml.XmlReader reader, EntityExtractionResult target) {
			// When the reader still sits on the node Read was handed, this step moves onto its
			// first content before the dispatch loop starts looking at names.
			if (IsAtStart(reader)) Advance(reader);
			do {
				if (((reader.NodeType == System.Xml.XmlNodeType.Element)
							|| (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
					// Only the container names are matched at this level. Item elements are
					// handled inside each container's own subtree loop, so they never reach this
					// switch directly.
					switch (reader.LocalName) {
						case "Addresses":
							// ReadSubtree gives a reader limited to this container element. Its
							// loop stops at the container's end, and item parsers cannot run on
							// into the next sibling container.
							System.Xml.XmlReader addressesReader = reader.ReadSubtree();
							// A fresh list per container means a second Addresses element in the
							// same result replaces the first one's items instead of adding to
							// them.
							System.Collections.Generic.List<AddressEntity> addresses = new System.Collections.Generic.List<AddressEntity>();
							while (HasSubtreeNodes(addressesReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (addressesReader.LocalName) {
										case "AddressEntity":
											// The cached reader is fetched again for every item.
											// After the first call GetReader finds the instance
											// already registered, so repeated items share one
											// AddressEntityReader.
											addressEntityParser = AddressEntityReader.GetReader("AddressEntity");
											// The one-argument Read gets its own nested subtree
											// bounded by this single AddressEntity element, and
											// the object it returns is added in document order.
											addresses.Add(addressEntityParser.Read(addressesReader.ReadSubtree()));
											// Realigns the outer reader on the AddressEntity end
											// tag after the item parser returns, so the next Advance
											// call advances to the following sibling.
											SkipToEndElement(reader, "AddressEntity");
											break;
									}
								}
								Advance(addressesReader);
							}
							// This assignment runs even when no AddressEntity child matched. An
							// Addresses container with no items therefore yields a zero-length
							// array, not null.
							target.Addresses = addresses.ToArray();
							break;
						// Same container pattern as Addresses: each MeetingSuggestion child
						// becomes one array entry, parsed by MeetingSuggestionReader.
						case "MeetingSuggestions":
							System.Xml.XmlReader meetingsReader = reader.ReadSubtree();
							System.Collections.Generic.List<MeetingSuggestion> meetingSuggestions = new System.Collections.Generic.List<MeetingSuggestion>();
							while (HasSubtreeNodes(meetingsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (meetingsReader.LocalName) {
										case "MeetingSuggestion":
											meetingSuggestionParser = MeetingSuggestionReader.GetReader("MeetingSuggestion");
											meetingSuggestions.Add(meetingSuggestionParser.Read(meetingsReader.ReadSubtree()));
											// Puts the outer reader back on the MeetingSuggestion
											// end tag, the same alignment used for the other item
											// kinds.
											SkipToEndElement(reader, "MeetingSuggestion");
											break;
									}
								}
								Advance(meetingsReader);
							}
							target.MeetingSuggestions = meetingSuggestions.ToArray();
							break;
						// Each TaskSuggestion child is parsed by TaskSuggestionReader, including
						// its nested Assignees list, and is added in document order.
						case "TaskSuggestions":
							System.Xml.XmlReader tasksReader = reader.ReadSubtree();
							System.Collections.Generic.List<TaskSuggestion> taskSuggestions = new System.Collections.Generic.List<TaskSuggestion>();
							while (HasSubtreeNodes(tasksReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (tasksReader.LocalName) {
										case "TaskSuggestion":
											taskSuggestionParser = TaskSuggestionReader.GetReader("TaskSuggestion");
											taskSuggestions.Add(taskSuggestionParser.Read(tasksReader.ReadSubtree()));
											SkipToEndElement(reader, "TaskSuggestion");
											break;
									}
								}
								Advance(tasksReader);
							}
							target.TaskSuggestions = taskSuggestions.ToArray();
							break;
						// The items are EmailAddressEntity elements. Each one's EmailAddress text
						// and inherited Position values come from EmailAddressEntityReader.
						case "EmailAddresses":
							System.Xml.XmlReader emailsReader = reader.ReadSubtree();
							System.Collections.Generic.List<EmailAddressEntity> emailAddresses = new System.Collections.Generic.List<EmailAddressEntity>();
							while (HasSubtreeNodes(emailsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (emailsReader.LocalName) {
										case "EmailAddressEntity":
											emailAddressEntityParser = EmailAddressEntityReader.GetReader("EmailAddressEntity");
											emailAddresses.Add(emailAddressEntityParser.Read(emailsReader.ReadSubtree()));
											SkipToEndElement(reader, "EmailAddressEntity");
											break;
									}
								}
								Advance(emailsReader);
							}
							target.EmailAddresses = emailAddresses.ToArray();
							break;
						// The container is named Contacts, but the item element matched inside it
						// is Contact, not ContactEntity. A child with any other name adds nothing.
						case "Contacts":
							System.Xml.XmlReader contactsReader = reader.ReadSubtree();
							System.Collections.Generic.List<ContactEntity> contacts = new System.Collections.Generic.List<ContactEntity>();
							while (HasSubtreeNodes(contactsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (contactsReader.LocalName) {
										case "Contact":
											contactParser = ContactEntityReader.GetReader("Contact");
											contacts.Add(contactParser.Read(contactsReader.ReadSubtree()));
											SkipToEndElement(reader, "Contact");
											break;
									}
								}
								Advance(contactsReader);
							}
							target.Contacts = contacts.ToArray();
							break;
						// Each UrlEntity child becomes one UrlEntity object. Contrast
						// ContactEntityReader, where Url children are kept as plain strings.
						case "Urls":
							System.Xml.XmlReader urlsReader = reader.ReadSubtree();
							System.Collections.Generic.List<UrlEntity> urls = new System.Collections.Generic.List<UrlEntity>();
							while (HasSubtreeNodes(urlsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (urlsReader.LocalName) {
										case "UrlEntity":
											this.urlEntityParser = UrlEntityReader.GetReader("UrlEntity");
											urls.Add(this.urlEntityParser.Read(urlsReader.ReadSubtree()));
											SkipToEndElement(reader, "UrlEntity");
											break;
									}
								}
								Advance(urlsReader);
							}
							target.Urls = urls.ToArray();
							break;
						// The container is PhoneNumbers and the item element is Phone.
						case "PhoneNumbers":
							System.Xml.XmlReader phonesReader = reader.ReadSubtree();
							System.Collections.Generic.List<PhoneEntity> phones = new System.Collections.Generic.List<PhoneEntity>();
							while (HasSubtreeNodes(phonesReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (phonesReader.LocalName) {
										// At this level a Phone element maps to PhoneEntity
										// through PhoneEntityReader, which also reads inherited
										// Position values. Inside a Contact the same element name
										// maps to PhoneNumber instead.
										case "Phone":
											phoneParser = PhoneEntityReader.GetReader("Phone");
											phones.Add(phoneParser.Read(phonesReader.ReadSubtree()));
											SkipToEndElement(reader, "Phone");
											break;
									}
								}
								Advance(phonesReader);
							}
							// As with the other containers, PhoneNumbers is set to an array
							// whenever the element is present, even with no Phone children.
							target.PhoneNumbers = phones.ToArray();
							break;
					}
				}
				// NeedsAdvance reports whether the current node still needs advancing; a case that already
				// consumed its content leaves it off so no sibling is skipped.
				if (NeedsAdvance) Advance(reader);
			}
			while (HasMoreNodes(reader));
		}
	}
    
    
    /// <summary>
    /// Reads the members shared by every extracted entity. The other readers here call it from
    /// their default case with their own target, and that compiles only because each of those
    /// target types converts to ExtractedEntity.
    /// </summary>
    internal class ExtractedEntityReader : XmlObjectReader<ExtractedEntity> {
        public ExtractedEntityReader(string name) : 
                base(name) {
        }
        
        /// <summary>
        /// Derived readers ask for this reader with a null name, so they all look up the same
        /// unnamed cache entry.
        /// </summary>
        public static ExtractedEntityReader GetReader(string name) {
            ExtractedEntityReader instance = XmlReaderCache.Find<ExtractedEntityReader>(name);
            if ((instance == null)) {
                instance = new ExtractedEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Collects Position values into a list and writes them back as one array at the end.
        /// Elements with other names fall through the switch and are left alone.
        /// </summary>
        public override void Read(System.Xml.XmlReader reader, ExtractedEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            // The list is seeded from any positions already on the target, so repeated calls for
            // the same entity append rather than replace; target.Position is rebuilt as a fresh array
            // after the loop.
            System.Collections.Generic.List<EmailPositionType> positions;
            if ((target.Position == null)) {
                positions = new System.Collections.Generic.List<EmailPositionType>();
            }
            else {
                // Copying the existing array into the list keeps earlier positions. If the target
                // already has one position and this pass sees one more, Position ends with two
                // entries.
                positions = new System.Collections.Generic.List<EmailPositionType>(target.Position);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        // Each Position element adds one value, so an entity listing two positions
                        // ends with a two-element array. The text is converted by EmailPositionTypeTextParser.Parse, and a
                        // value it cannot map is not filtered here.
                        case "Position":
                            // Moves from the Position start tag to its text node, so the Value
                            // read next is the element's text content.
                            reader.Read();
                            string position = reader.Value;
                            // Each element's text is converted separately and added in the order
                            // the elements appear.
                            positions.Add(EmailPositionTypeTextParser.Parse(position));

                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
            // Written back even when no Position was seen, so target.Position becomes an empty array
            // rather than staying null after any pass through this parser.
            target.Position = positions.ToArray();
        }
    }
    
    /// <summary>
    /// Reads an address entity. Address is handled here, and every other element name goes to the
    /// shared ExtractedEntityReader so inherited members such as Position land on the same object.
    /// </summary>
    internal class AddressEntityReader : XmlObjectReader<AddressEntity> {
        /// <summary>
        /// Fetched once in the constructor rather than per element, because every
        /// AddressEntityReader delegates to the same unnamed base reader.
        /// </summary>
        ExtractedEntityReader entityParser;
        
        public AddressEntityReader(string name) : 
                base(name) {
            // A null name selects the shared unnamed ExtractedEntityReader, which is created and
            // cached the first time any derived reader is constructed.
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static AddressEntityReader GetReader(string name) {
            AddressEntityReader instance = XmlReaderCache.Find<AddressEntityReader>(name);
            if ((instance == null)) {
                instance = new AddressEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, AddressEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "Address":
                            // For a self-closing Address element there is no text node. Calling
                            // Read here would step past the element, so the property keeps its
                            // previous value instead.
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            // For input like <Address>x</Address> this step lands on the text
                            // node, and Value gives "x". That string is stored as is, without
                            // trimming or conversion.
                            reader.Read();
                            string address = reader.Value;
                            target.Address = address;

                            break;
                        default:
                            // Any unlisted name, including Position, is handed over with the same
                            // reader and target, so the base reader's loop continues from the
                            // current node.
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a task suggestion. TaskString is plain text, Assignees is a list of EmailUser items,
    /// and other names go to the shared base-entity reader.
    /// </summary>
    internal class TaskSuggestionReader : XmlObjectReader<TaskSuggestion> {
        ExtractedEntityReader entityParser;
        /// <summary>
        /// Filled lazily from the reader cache when the first EmailUser element inside Assignees is
        /// met.
        /// </summary>
        EmailUserReader emailUserParser;
        
        public TaskSuggestionReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static TaskSuggestionReader GetReader(string name) {
            TaskSuggestionReader instance = XmlReaderCache.Find<TaskSuggestionReader>(name);
            if ((instance == null)) {
                instance = new TaskSuggestionReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, TaskSuggestion target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "TaskString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string taskString = reader.Value;
                            target.TaskString = taskString;

                            break;
                        // Builds a new assignee list from this element's subtree and replaces any
                        // earlier Assignees array on the target.
                        case "Assignees":
                            System.Xml.XmlReader assigneesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<EmailUser> assignees = new System.Collections.Generic.List<EmailUser>();
                            while (HasSubtreeNodes(assigneesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (assigneesReader.LocalName) {
                                        case "EmailUser":
                                            // Every EmailUser item inside Assignees uses the one
                                            // reader cached under the name "EmailUser".
                                            emailUserParser = EmailUserReader.GetReader("EmailUser");
                                            assignees.Add(emailUserParser.Read(assigneesReader.ReadSubtree()));
                                            // Moves the outer reader to the EmailUser end tag once
                                            // the item reader returns, keeping both readers on the
                                            // same item boundary.
                                            SkipToEndElement(reader, "EmailUser");
                                            break;
                                    }
                                }
                                Advance(assigneesReader);
                            }
                            // For an Assignees element with two EmailUser children, the array has
                            // length 2. With no matching children it is empty rather than null.
                            target.Assignees = assignees.ToArray();
                            break;
                        default:
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a user reference with only two text members. It has no default delegation, so unknown
    /// child names are passed over.
    /// </summary>
    internal class EmailUserReader : XmlObjectReader<EmailUser> {
        public EmailUserReader(string name) : 
                base(name) {
        }
        
        public static EmailUserReader GetReader(string name) {
            EmailUserReader instance = XmlReaderCache.Find<EmailUserReader>(name);
            if ((instance == null)) {
                instance = new EmailUserReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, EmailUser target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        // A self-closing Name element leaves target.Name unchanged because the
                        // text-reading steps are skipped.
                        case "Name":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string userName = reader.Value;
                            target.Name = userName;

                            break;
                        case "UserId":
                            // The guard is inverted compared with Name, but the effect is the
                            // same: the value is read only when the element has content.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string userId = reader.Value;
                                target.UserId = userId;
                            }
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a phone entity found directly under an extraction result. The three text members are
    /// copied verbatim, and inherited members come from the base-entity reader.
    /// </summary>
    internal class PhoneEntityReader : XmlObjectReader<PhoneEntity> {
        ExtractedEntityReader entityParser;
        
        public PhoneEntityReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static PhoneEntityReader GetReader(string name) {
            PhoneEntityReader instance = XmlReaderCache.Find<PhoneEntityReader>(name);
            if ((instance == null)) {
                instance = new PhoneEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, PhoneEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        // The raw and the normalized phone text arrive as separate elements and
                        // are stored in separate properties. Neither string is checked or
                        // converted here.
                        case "OriginalPhoneString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string originalPhone = reader.Value;
                            target.OriginalPhoneString = originalPhone;

                            break;
                        case "PhoneString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string phone = reader.Value;
                            target.PhoneString = phone;

                            break;
                        // Type is kept as plain text here. No enum conversion or validation is
                        // applied to it.
                        case "Type":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string phoneType = reader.Value;
                            target.Type = phoneType;

                            break;
                        default:
                            // Delegation covers every remaining name, so the base reader sees
                            // Position elements that sit beside the phone fields.
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a contact entity. The two name fields and ContactString are scalar text, PhoneNumbers
    /// holds nested objects, and Urls, EmailAddresses and Addresses are lists of strings.
    /// </summary>
    internal class ContactEntityReader : XmlObjectReader<ContactEntity> {
        ExtractedEntityReader entityParser;
        /// <summary>
        /// Unlike PhoneEntityReader's Phone handling, this field holds a PhoneNumberReader, so
        /// phones inside a contact become PhoneNumber objects without base-entity members.
        /// </summary>
        PhoneNumberReader phoneParser;
        
        public ContactEntityReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static ContactEntityReader GetReader(string name) {
            ContactEntityReader instance = XmlReaderCache.Find<ContactEntityReader>(name);
            if ((instance == null)) {
                instance = new ContactEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, ContactEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "PersonName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string personName = reader.Value;
                            target.PersonName = personName;

                            break;
                        case "BusinessName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string businessName = reader.Value;
                            target.BusinessName = businessName;

                            break;
                        // Each Phone child becomes a PhoneNumber. As in the other containers, the
                        // array is assigned even when no child matched.
                        case "PhoneNumbers":
                            System.Xml.XmlReader phonesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<PhoneNumber> phones = new System.Collections.Generic.List<PhoneNumber>();
                            while (HasSubtreeNodes(phonesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (phonesReader.LocalName) {
                                        case "Phone":
                                            phoneParser = PhoneNumberReader.GetReader("Phone");
                                            // The item reader gets its own nested subtree for this
                                            // Phone element and returns a new PhoneNumber that is
                                            // added in order.
                                            phones.Add(phoneParser.Read(phonesReader.ReadSubtree()));
                                            SkipToEndElement(reader, "Phone");
                                            break;
                                    }
                                }
                                Advance(phonesReader);
                            }
                            target.PhoneNumbers = phones.ToArray();
                            break;
                        // Url children are kept as raw strings rather than parsed objects.
                        // <Urls><Url>a</Url><Url>b</Url></Urls> gives the array ["a", "b"].
                        case "Urls":
                            System.Xml.XmlReader urlsReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> urls = new System.Collections.Generic.List<string>();
                            while (HasSubtreeNodes(urlsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (urlsReader.LocalName) {
                                        case "Url":
                                            // Reads forward on the subtree reader itself, so Value
                                            // is taken from the node just after the Url start tag,
                                            // normally its text.
                                            urlsReader.Read();
                                            string url = urlsReader.Value;
                                            urls.Add(url);
                                            break;
                                    }
                                }
                                Advance(urlsReader);
                            }
                            target.Urls = urls.ToArray();
                            break;
                        // Same pattern as Urls: each EmailAddress child's text becomes one string
                        // entry, and a new array replaces any previous EmailAddresses value.
                        case "EmailAddresses":
                            System.Xml.XmlReader emailsReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> emails = new System.Collections.Generic.List<string>();
                            while (HasSubtreeNodes(emailsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (emailsReader.LocalName) {
                                        case "EmailAddress":
                                            emailsReader.Read();
                                            string email = emailsReader.Value;
                                            emails.Add(email);
                                            break;
                                    }
                                }
                                Advance(emailsReader);
                            }
                            target.EmailAddresses = emails.ToArray();
                            break;
                        // Contact addresses are stored as strings here. In
                        // EntityExtractionResultReader, Addresses holds AddressEntity objects
                        // instead.
                        case "Addresses":
                            System.Xml.XmlReader addressesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> addresses = new System.Collections.Generic.List<string>();
                            while (HasSubtreeNodes(addressesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (addressesReader.LocalName) {
                                        case "Address":
                                            addressesReader.Read();
                                            string address = addressesReader.Value;
                                            addresses.Add(address);
                                            break;
                                    }
                                }
                                Advance(addressesReader);
                            }
                            target.Addresses = addresses.ToArray();
                            break;
                        case "ContactString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string contactString = reader.Value;
                            target.ContactString = contactString;

                            break;
                        default:
                            // Names not listed above, such as Position, fill the inherited
                            // extracted-entity members on this contact.
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a phone number nested in a contact. Its fields match PhoneEntity's text fields, but
    /// there is no default case, so base-entity elements are not read into it.
    /// </summary>
    internal class PhoneNumberReader : XmlObjectReader<PhoneNumber> {
        public PhoneNumberReader(string name) : 
                base(name) {
        }
        
        public static PhoneNumberReader GetReader(string name) {
            PhoneNumberReader instance = XmlReaderCache.Find<PhoneNumberReader>(name);
            if ((instance == null)) {
                instance = new PhoneNumberReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, PhoneNumber target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "OriginalPhoneString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string originalPhone = reader.Value;
                            target.OriginalPhoneString = originalPhone;

                            break;
                        case "PhoneString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string phone = reader.Value;
                            target.PhoneString = phone;

                            break;
                        case "Type":
                            // An inverted form of the same empty-element guard: Type is read only
                            // when the element has content.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string phoneType = reader.Value;
                                target.Type = phoneType;
                            }
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a meeting suggestion. It holds an attendee list, three text fields, optional start and
    /// end times, and inherited members from the base-entity reader.
    /// </summary>
    internal class MeetingSuggestionReader : XmlObjectReader<MeetingSuggestion> {
        ExtractedEntityReader entityParser;
        /// <summary>
        /// Filled from the reader cache when the first EmailUser element inside Attendees is met,
        /// and shared with every later attendee.
        /// </summary>
        EmailUserReader emailUserParser;
        
        public MeetingSuggestionReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static MeetingSuggestionReader GetReader(string name) {
            MeetingSuggestionReader instance = XmlReaderCache.Find<MeetingSuggestionReader>(name);
            if ((instance == null)) {
                instance = new MeetingSuggestionReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, MeetingSuggestion target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        // Each EmailUser child becomes one attendee, and the resulting array
                        // replaces any previous Attendees value.
                        case "Attendees":
                            System.Xml.XmlReader attendeesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<EmailUser> attendees = new System.Collections.Generic.List<EmailUser>();
                            while (HasSubtreeNodes(attendeesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (attendeesReader.LocalName) {
                                        case "EmailUser":
                                            emailUserParser = EmailUserReader.GetReader("EmailUser");
                                            attendees.Add(emailUserParser.Read(attendeesReader.ReadSubtree()));
                                            // Keeps the outer reader aligned on the EmailUser end
                                            // tag after the attendee reader returns.
                                            SkipToEndElement(reader, "EmailUser");
                                            break;
                                    }
                                }
                                Advance(attendeesReader);
                            }
                            target.Attendees = attendees.ToArray();
                            break;
                        case "Location":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string location = reader.Value;
                            target.Location = location;

                            break;
                        case "Subject":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string subject = reader.Value;
                            target.Subject = subject;

                            break;
                        // MeetingSuggestion's own text fields (Location, Subject and
                        // MeetingString) are stored verbatim. Only the times get a type
                        // conversion.
                        case "MeetingString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string meetingString = reader.Value;
                            target.MeetingString = meetingString;

                            break;
                        case "StartTime":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string startTime = reader.Value;
                            // Convert.ToDateTime parses the text with the current culture. Text it
                            // cannot parse throws FormatException before the Specified flag is
                            // set, so that flag stays false.
                            target.StartTime = System.Convert.ToDateTime(startTime);
                            // Setting the flag only after a successful parse lets callers tell a
                            // real start time apart from the default DateTime of an absent
                            // element.
                            target.StartTimeSpecified = true;

                            break;
                        case "EndTime":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string endTime = reader.Value;
                            // Parsed the same way as StartTime, and EndTimeSpecified is likewise
                            // set only once the conversion has succeeded.
                            target.EndTime = System.Convert.ToDateTime(endTime);
                            target.EndTimeSpecified = true;

                            break;
                        default:
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a URL entity. Url is its only own field, and every other element name goes to the
    /// shared base-entity reader.
    /// </summary>
    internal class UrlEntityReader : XmlObjectReader<UrlEntity> {
        ExtractedEntityReader entityParser;
        
        public UrlEntityReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static UrlEntityReader GetReader(string name) {
            UrlEntityReader instance = XmlReaderCache.Find<UrlEntityReader>(name);
            if ((instance == null)) {
                instance = new UrlEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, UrlEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "Url":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string url = reader.Value;
                            // The URL text is stored as received. No URI parsing takes place here.
                            target.Url = url;

                            break;
                        default:
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads an email-address entity. EmailAddress is its only own field, and all other names go to
    /// the shared base-entity reader.
    /// </summary>
    internal class EmailAddressEntityReader : XmlObjectReader<EmailAddressEntity> {
        ExtractedEntityReader entityParser;
        
        public EmailAddressEntityReader(string name) : 
                base(name) {
            this.entityParser = ExtractedEntityReader.GetReader(null);
        }
        
        public static EmailAddressEntityReader GetReader(string name) {
            EmailAddressEntityReader instance = XmlReaderCache.Find<EmailAddressEntityReader>(name);
            if ((instance == null)) {
                instance = new EmailAddressEntityReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, EmailAddressEntity target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "EmailAddress":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string emailAddress = reader.Value;
                            // Kept as a plain string with no address parsing. A self-closing
                            // EmailAddress element leaves the property unchanged.
                            target.EmailAddress = emailAddress;

                            break;
                        default:
                            this.entityParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a retention tag, which carries an IsExplicit flag and a text value taken from the
    /// element's text node.
    /// </summary>
    internal class RetentionTagReader : XmlObjectReader<RetentionTag> {
        public RetentionTagReader(string name) : 
                base(name) {
        }
        
        public static RetentionTagReader GetReader(string name) {
            RetentionTagReader instance = XmlReaderCache.Find<RetentionTagReader>(name);
            if ((instance == null)) {
                instance = new RetentionTagReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, RetentionTag target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "IsExplicit":
                            // ReadContentAsBoolean reads the current node's value using XML Schema
                            // boolean rules, so "true", "false", "1" and "0" are all accepted.
                            // That works when the node is an attribute.
                            target.IsExplicit = reader.ReadContentAsBoolean();
                            break;
                    }
                }
                // This check sits outside the name switch, so any text node the loop visits sets
                // Value. If more than one is visited, the last one wins.
                if ((reader.NodeType == System.Xml.XmlNodeType.Text)) {
                    target.Value = reader.Value;
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads rights-management license data. It maps each child element to a string, an Int32 or a
    /// Boolean property, and each non-string value sets a matching Specified flag.
    /// </summary>
    internal class RightsManagementLicenseDataReader : XmlObjectReader<RightsManagementLicenseData> {
        public RightsManagementLicenseDataReader(string name) : 
                base(name) {
        }
        
        public static RightsManagementLicenseDataReader GetReader(string name) {
            RightsManagementLicenseDataReader instance = XmlReaderCache.Find<RightsManagementLicenseDataReader>(name);
            if ((instance == null)) {
                instance = new RightsManagementLicenseDataReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, RightsManagementLicenseData target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "RightsManagedMessageDecryptionStatus":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string decryptionStatus = reader.Value;
                            // Convert.ToInt32 throws FormatException on non-numeric text and
                            // OverflowException beyond Int32 range. In both cases the Specified
                            // flag below is never set.
                            target.RightsManagedMessageDecryptionStatus = System.Convert.ToInt32(decryptionStatus);
                            // The flag separates a received value of 0 from a status that was
                            // never sent, since both leave the integer at 0.
                            target.RightsManagedMessageDecryptionStatusSpecified = true;

                            break;
                        case "RmsTemplateId":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string templateId = reader.Value;
                            target.RmsTemplateId = templateId;

                            break;
                        case "TemplateName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string templateName = reader.Value;
                            target.TemplateName = templateName;

                            break;
                        case "TemplateDescription":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string templateDescription = reader.Value;
                            target.TemplateDescription = templateDescription;

                            break;
                        case "EditAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string editAllowed = reader.Value;
                            // Convert.ToBoolean on a string follows Boolean.Parse: "true" or
                            // "false" in any letter case is accepted, and other text such as "1"
                            // throws FormatException.
                            target.EditAllowed = System.Convert.ToBoolean(editAllowed);
                            // Set only after a successful conversion, so an absent or self-closing
                            // EditAllowed leaves the flag false. The same holds for every
                            // permission below.
                            target.EditAllowedSpecified = true;

                            break;
                        case "ReplyAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string replyAllowed = reader.Value;
                            target.ReplyAllowed = System.Convert.ToBoolean(replyAllowed);
                            target.ReplyAllowedSpecified = true;

                            break;
                        case "ReplyAllAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string replyAllAllowed = reader.Value;
                            target.ReplyAllAllowed = System.Convert.ToBoolean(replyAllAllowed);
                            target.ReplyAllAllowedSpecified = true;

                            break;
                        case "ForwardAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string forwardAllowed = reader.Value;
                            target.ForwardAllowed = System.Convert.ToBoolean(forwardAllowed);
                            target.ForwardAllowedSpecified = true;

                            break;
                        case "ModifyRecipientsAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string modifyRecipientsAllowed = reader.Value;
                            target.ModifyRecipientsAllowed = System.Convert.ToBoolean(modifyRecipientsAllowed);
                            target.ModifyRecipientsAllowedSpecified = true;

                            break;
                        case "ExtractAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string extractAllowed = reader.Value;
                            target.ExtractAllowed = System.Convert.ToBoolean(extractAllowed);
                            target.ExtractAllowedSpecified = true;

                            break;
                        case "PrintAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string printAllowed = reader.Value;
                            target.PrintAllowed = System.Convert.ToBoolean(printAllowed);
                            target.PrintAllowedSpecified = true;

                            break;
                        case "ExportAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string exportAllowed = reader.Value;
                            target.ExportAllowed = System.Convert.ToBoolean(exportAllowed);
                            target.ExportAllowedSpecified = true;

                            // ProgrammaticAccessAllowed and IsOwner follow the same
                            // convert-then-flag order as the other permission booleans.
                            break;
                        case "ProgrammaticAccessAllowed":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string programmaticAccessAllowed = reader.Value;
                            target.ProgrammaticAccessAllowed = System.Convert.ToBoolean(programmaticAccessAllowed);
                            target.ProgrammaticAccessAllowedSpecified = true;

                            break;
                        case "IsOwner":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string isOwner = reader.Value;
                            target.IsOwner = System.Convert.ToBoolean(isOwner);
                            target.IsOwnerSpecified = true;

                            break;
                        case "ContentOwner":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            // ContentOwner is stored as plain text with no conversion.
                            reader.Read();
                            string contentOwner = reader.Value;
                            target.ContentOwner = contentOwner;

                            break;
                        case "ContentExpiryDate":
                            // The expiry date stays as its raw text. Unlike the meeting times, no
                            // DateTime conversion or Specified flag is involved.
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string contentExpiryDate = reader.Value;
                                target.ContentExpiryDate = contentExpiryDate;
                            }
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
    
    /// <summary>
    /// Reads a distribution list. Its own fields are DisplayName, FileAs, ContactSource and the
    /// member list, and every other name goes to the item reader so general item members fill the
    /// same object.
    /// </summary>
    internal class DistributionListReader : XmlObjectReader<DistributionList> {
        ItemReader itemParser;
        /// <summary>
        /// Filled lazily from the reader cache under the name "Member" when the first member
        /// element inside Members is met.
        /// </summary>
        DistributionListMemberReader memberParser;
        
        public DistributionListReader(string name) : 
                base(name) {
            // A null name selects the unnamed cached ItemReader, fetched once per
            // DistributionListReader instance.
            this.itemParser = ItemReader.GetReader(null);
        }
        
        public static DistributionListReader GetReader(string name) {
            DistributionListReader instance = XmlReaderCache.Find<DistributionListReader>(name);
            if ((instance == null)) {
                instance = new DistributionListReader(name);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }
        
        public override void Read(System.Xml.XmlReader reader, DistributionList target) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "DisplayName":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string displayName = reader.Value;
                            target.DisplayName = displayName;

                            break;
                        case "FileAs":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string fileAs = reader.Value;
                            target.FileAs = fileAs;

                            break;
                        case "ContactSource":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string contactSource = reader.Value;
                            // The text is converted by ESC.Parse, and ContactSourceSpecified is
                            // set only after that call returns. A failing conversion therefore
                            // leaves the flag false.
                            target.ContactSource = ESC.Parse(contactSource);
                            target.ContactSourceSpecified = true;

                            break;
                        // Each Member child becomes one DistributionListMember, and the array
                        // replaces any earlier Members value even when it is empty.
                        case "Members":
                            System.Xml.XmlReader membersReader = reader.ReadSubtree();
                            System.Collections.Generic.List<DistributionListMember> members = new System.Collections.Generic.List<DistributionListMember>();
                            while (HasSubtreeNodes(membersReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (membersReader.LocalName) {
                                        case "Member":
                                            memberParser = DistributionListMemberReader.GetReader("Member");
                                            members.Add(memberParser.Read(membersReader.ReadSubtree()));
                                            // Puts the outer reader on the Member end tag after
                                            // the member reader returns, so the next advance moves
                                            // on to the following sibling.
                                            SkipToEndElement(reader, "Member");
                                            break;
                                    }
                                }
                                Advance(membersReader);
                            }
                            target.Members = members.ToArray();
                            break;
                        default:
                            // Every unlisted element is passed with this target to the item
                            // reader. For that to compile, DistributionList has to convert to the
                            // item reader's target type.
                            this.itemParser.Read(reader, target);
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            }
            while (HasMoreNodes(reader));
        }
    }
}
