#pragma warning disable 1591

namespace Rebex.Exchange
{
	using System;
	using System.Xml.Serialization;
	using Rebex.Exchange;

	internal class MB : BE<LAY> {
		CF addressEntityParser;
		JF meetingSuggestionParser;
		WF taskSuggestionParser;
		QF emailAddressEntityParser;
		AF contactParser;
		RF urlEntityParser;
		OF phoneParser;
		public MB(string name) : 
				base(name) {
		}

		/// <summary>
		/// Returns the instance registered under this name, creating and registering one on first
		/// use; callers always receive the shared instance, so parsers must hold no per-call state.
		/// </summary>
		public static MB UE(string name) {
			MB instance = ZE.R<MB>(name);
			if ((instance == null)) {
				instance = new MB(name);
				ZE.Q(instance);
			}
			return instance;
		}

		/// <summary>
		/// Walks the entity-extraction element and fills one array per known collection; each
		/// collection found replaces the matching array on the target, and collections that are
		/// absent leave their arrays untouched.
		/// </summary>
		public override void WE(System.Xml.XmlReader reader, LAY target) {
			// Moves past the start of the wrapper element when needed, so the loop begins on the
			// first child.
			if (OE(reader)) AE(reader);
			do {
				if (((reader.NodeType == System.Xml.XmlNodeType.Element)
							|| (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
					switch (reader.LocalName) {
						case "Addresses":
							// The subtree reader confines the loop to the Addresses children, so
							// an unknown child cannot pull the outer reader past the collection's
							// end.
							System.Xml.XmlReader addressesReader = reader.ReadSubtree();
							System.Collections.Generic.List<EAY> addresses = new System.Collections.Generic.List<EAY>();
							while (JE(addressesReader)) {
								// This checks the outer reader's node type, not the subtree
								// reader's; both share position while the subtree reader is
								// active, which is what makes the test meaningful.
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (addressesReader.LocalName) {
										case "AddressEntity":
											addressEntityParser = CF.UE("AddressEntity");
											// Each child gets its own subtree reader, so the item
											// parser cannot read beyond the AddressEntity it was
											// given.
											addresses.Add(addressEntityParser.WE(addressesReader.ReadSubtree()));
											// Realigns the outer reader on the AddressEntity end
											// tag after the item parser returns, so the next AE
											// call advances to the following sibling.
											TE(reader, "AddressEntity");
											break;
									}
								}
								AE(addressesReader);
							}
							// An Addresses element with no AddressEntity children gives an empty
							// array, not null.
							target.D = addresses.ToArray();
							break;
						case "MeetingSuggestions":
							System.Xml.XmlReader meetingsReader = reader.ReadSubtree();
							System.Collections.Generic.List<MeetingSuggestion> meetingSuggestions = new System.Collections.Generic.List<MeetingSuggestion>();
							while (JE(meetingsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (meetingsReader.LocalName) {
										case "MeetingSuggestion":
											meetingSuggestionParser = JF.UE("MeetingSuggestion");
											meetingSuggestions.Add(meetingSuggestionParser.WE(meetingsReader.ReadSubtree()));
											TE(reader, "MeetingSuggestion");
											break;
									}
								}
								AE(meetingsReader);
							}
							target.C = meetingSuggestions.ToArray();
							break;
						case "TaskSuggestions":
							System.Xml.XmlReader tasksReader = reader.ReadSubtree();
							System.Collections.Generic.List<TaskSuggestion> taskSuggestions = new System.Collections.Generic.List<TaskSuggestion>();
							while (JE(tasksReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (tasksReader.LocalName) {
										case "TaskSuggestion":
											taskSuggestionParser = WF.UE("TaskSuggestion");
											taskSuggestions.Add(taskSuggestionParser.WE(tasksReader.ReadSubtree()));
											TE(reader, "TaskSuggestion");
											break;
									}
								}
								AE(tasksReader);
							}
							target.O = taskSuggestions.ToArray();
							break;
						case "EmailAddresses":
							System.Xml.XmlReader emailsReader = reader.ReadSubtree();
							System.Collections.Generic.List<EmailAddressEntity> emailAddresses = new System.Collections.Generic.List<EmailAddressEntity>();
							while (JE(emailsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (emailsReader.LocalName) {
										case "EmailAddressEntity":
											emailAddressEntityParser = QF.UE("EmailAddressEntity");
											emailAddresses.Add(emailAddressEntityParser.WE(emailsReader.ReadSubtree()));
											TE(reader, "EmailAddressEntity");
											break;
									}
								}
								AE(emailsReader);
							}
							target.A = emailAddresses.ToArray();
							break;
						case "Contacts":
							System.Xml.XmlReader contactsReader = reader.ReadSubtree();
							System.Collections.Generic.List<ContactEntity> contacts = new System.Collections.Generic.List<ContactEntity>();
							while (JE(contactsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (contactsReader.LocalName) {
										case "Contact":
											contactParser = AF.UE("Contact");
											contacts.Add(contactParser.WE(contactsReader.ReadSubtree()));
											TE(reader, "Contact");
											break;
									}
								}
								AE(contactsReader);
							}
							target.T = contacts.ToArray();
							break;
						case "Urls":
							System.Xml.XmlReader urlsReader = reader.ReadSubtree();
							System.Collections.Generic.List<UrlEntity> urls = new System.Collections.Generic.List<UrlEntity>();
							while (JE(urlsReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (urlsReader.LocalName) {
										case "UrlEntity":
											this.urlEntityParser = RF.UE("UrlEntity");
											urls.Add(this.urlEntityParser.WE(urlsReader.ReadSubtree()));
											TE(reader, "UrlEntity");
											break;
									}
								}
								AE(urlsReader);
							}
							target.J = urls.ToArray();
							break;
						case "PhoneNumbers":
							System.Xml.XmlReader phonesReader = reader.ReadSubtree();
							System.Collections.Generic.List<PhoneEntity> phones = new System.Collections.Generic.List<PhoneEntity>();
							while (JE(phonesReader)) {
								if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
									switch (phonesReader.LocalName) {
										case "Phone":
											phoneParser = OF.UE("Phone");
											phones.Add(phoneParser.WE(phonesReader.ReadSubtree()));
											TE(reader, "Phone");
											break;
									}
								}
								AE(phonesReader);
							}
							target.R = phones.ToArray();
							break;
					}
				}
				// YE reports whether the current node still needs advancing; a case that already
				// consumed its content leaves it off so no sibling is skipped.
				if (YE) AE(reader);
			}
			while (RE(reader));
		}
	}
    
    
    internal class DF : BE<NAY> {
        public DF(string name) : 
                base(name) {
        }
        
        public static DF UE(string name) {
            DF instance = ZE.R<DF>(name);
            if ((instance == null)) {
                instance = new DF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Shared parser for the fields common to every extracted entity; the entity parsers hand
        /// it each element they do not recognise, so it must tolerate being entered mid-element on
        /// the caller's reader.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, NAY target) {
            if (OE(reader)) {
                AE(reader);
            }
            // The list is seeded from any positions already on the target, so repeated calls for
            // the same entity append rather than replace; target.D is rebuilt as a fresh array
            // after the loop.
            System.Collections.Generic.List<EmailPositionType> positions;
            if ((target.D == null)) {
                positions = new System.Collections.Generic.List<EmailPositionType>();
            }
            else {
                positions = new System.Collections.Generic.List<EmailPositionType>(target.D);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        // Each Position element adds one value, so an entity listing two positions
                        // ends with a two-element array. The text is converted by FSC.D, and a
                        // value it cannot map is not filtered here.
                        case "Position":
                            // Read moves onto the element's text node; an empty Position element
                            // would give the value of whatever node follows instead.
                            reader.Read();
                            string position = reader.Value;
                            positions.Add(FSC.D(position));

                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
            // Written back even when no Position was seen, so target.D becomes an empty array
            // rather than staying null after any pass through this parser.
            target.D = positions.ToArray();
        }
    }
    
    internal class CF : BE<EAY> {
        DF entityParser;
        
        public CF(string name) : 
                base(name) {
            // The shared entity parser is fetched once under a null name and kept; every entity
            // parser below does the same, so they all reuse one registered instance.
            this.entityParser = DF.UE(null);
        }
        
        public static CF UE(string name) {
            CF instance = ZE.R<CF>(name);
            if ((instance == null)) {
                instance = new CF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, EAY target) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "Address":
                            // Empty elements are skipped so that Read does not step past the
                            // element and pick up the next node's value; the field then keeps its
                            // prior value.
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string address = reader.Value;
                            target.C = address;

                            break;
                        default:
                            // Anything other than Address goes to the shared entity parser on the
                            // same reader, which is how Position values reach this entity.
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class WF : BE<TaskSuggestion> {
        DF entityParser;
        YF emailUserParser;
        
        public WF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static WF UE(string name) {
            WF instance = ZE.R<WF>(name);
            if ((instance == null)) {
                instance = new WF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, TaskSuggestion target) {
            if (OE(reader)) {
                AE(reader);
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
                        case "Assignees":
                            // Assignees are collected from EmailUser children only; other children
                            // are stepped over, and the result replaces any earlier assignee
                            // array.
                            System.Xml.XmlReader assigneesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<EmailUser> assignees = new System.Collections.Generic.List<EmailUser>();
                            while (JE(assigneesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (assigneesReader.LocalName) {
                                        case "EmailUser":
                                            emailUserParser = YF.UE("EmailUser");
                                            assignees.Add(emailUserParser.WE(assigneesReader.ReadSubtree()));
                                            TE(reader, "EmailUser");
                                            break;
                                    }
                                }
                                AE(assigneesReader);
                            }
                            target.Assignees = assignees.ToArray();
                            break;
                        default:
                            // Unrecognised elements, including Position, are passed to the shared
                            // entity parser.
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class YF : BE<EmailUser> {
        public YF(string name) : 
                base(name) {
        }
        
        public static YF UE(string name) {
            YF instance = ZE.R<YF>(name);
            if ((instance == null)) {
                instance = new YF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, EmailUser target) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "Name":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string userName = reader.Value;
                            target.Name = userName;

                            break;
                        // An empty UserId leaves target.C as it was rather than setting it to an
                        // empty string.
                        case "UserId":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string userId = reader.Value;
                                target.UserId = userId;
                            }
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class OF : BE<PhoneEntity> {
        DF entityParser;
        
        public OF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static OF UE(string name) {
            OF instance = ZE.R<OF>(name);
            if ((instance == null)) {
                instance = new OF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Phone entities keep the original text and the normalised phone string in separate
        /// fields; each is only set when its element has content.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, PhoneEntity target) {
            if (OE(reader)) {
                AE(reader);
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
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string phoneType = reader.Value;
                            target.Type = phoneType;

                            break;
                        default:
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class AF : BE<ContactEntity> {
        DF entityParser;
        TF phoneParser;
        
        public AF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static AF UE(string name) {
            AF instance = ZE.R<AF>(name);
            if ((instance == null)) {
                instance = new AF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Parses an extracted contact. Plain-string collections (Urls, EmailAddresses, Addresses)
        /// read each child's text directly instead of using an item parser.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, ContactEntity target) {
            if (OE(reader)) {
                AE(reader);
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
                        case "PhoneNumbers":
                            System.Xml.XmlReader phonesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<PhoneNumber> phones = new System.Collections.Generic.List<PhoneNumber>();
                            while (JE(phonesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (phonesReader.LocalName) {
                                        case "Phone":
                                            phoneParser = TF.UE("Phone");
                                            phones.Add(phoneParser.WE(phonesReader.ReadSubtree()));
                                            TE(reader, "Phone");
                                            break;
                                    }
                                }
                                AE(phonesReader);
                            }
                            target.PhoneNumbers = phones.ToArray();
                            break;
                        case "Urls":
                            System.Xml.XmlReader urlsReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> urls = new System.Collections.Generic.List<string>();
                            while (JE(urlsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (urlsReader.LocalName) {
                                        case "Url":
                                            // Read lands on the child's text; an empty Url element
                                            // would add the value of the next node rather than an
                                            // empty string.
                                            urlsReader.Read();
                                            string url = urlsReader.Value;
                                            urls.Add(url);
                                            break;
                                    }
                                }
                                AE(urlsReader);
                            }
                            target.Urls = urls.ToArray();
                            break;
                        case "EmailAddresses":
                            System.Xml.XmlReader emailsReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> emails = new System.Collections.Generic.List<string>();
                            while (JE(emailsReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (emailsReader.LocalName) {
                                        case "EmailAddress":
                                            emailsReader.Read();
                                            string email = emailsReader.Value;
                                            emails.Add(email);
                                            break;
                                    }
                                }
                                AE(emailsReader);
                            }
                            target.EmailAddresses = emails.ToArray();
                            break;
                        case "Addresses":
                            System.Xml.XmlReader addressesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<string> addresses = new System.Collections.Generic.List<string>();
                            while (JE(addressesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (addressesReader.LocalName) {
                                        case "Address":
                                            addressesReader.Read();
                                            string address = addressesReader.Value;
                                            addresses.Add(address);
                                            break;
                                    }
                                }
                                AE(addressesReader);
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
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class TF : BE<PhoneNumber> {
        public TF(string name) : 
                base(name) {
        }
        
        public static TF UE(string name) {
            TF instance = ZE.R<TF>(name);
            if ((instance == null)) {
                instance = new TF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Phone entries inside a contact; unlike the top-level phone parser there is no fallback
        /// to the shared entity parser, so Position children are ignored here.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, PhoneNumber target) {
            if (OE(reader)) {
                AE(reader);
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
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string phoneType = reader.Value;
                                target.Type = phoneType;
                            }
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class JF : BE<MeetingSuggestion> {
        DF entityParser;
        YF emailUserParser;
        
        public JF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static JF UE(string name) {
            JF instance = ZE.R<JF>(name);
            if ((instance == null)) {
                instance = new JF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, MeetingSuggestion target) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "Attendees":
                            System.Xml.XmlReader attendeesReader = reader.ReadSubtree();
                            System.Collections.Generic.List<EmailUser> attendees = new System.Collections.Generic.List<EmailUser>();
                            while (JE(attendeesReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (attendeesReader.LocalName) {
                                        case "EmailUser":
                                            emailUserParser = YF.UE("EmailUser");
                                            attendees.Add(emailUserParser.WE(attendeesReader.ReadSubtree()));
                                            TE(reader, "EmailUser");
                                            break;
                                    }
                                }
                                AE(attendeesReader);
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
                        case "MeetingString":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string meetingString = reader.Value;
                            target.MeetingString = meetingString;

                            break;
                        // Convert.ToDateTime parses with the current culture and throws
                        // FormatException on text it cannot read, which aborts the whole parse.
                        case "StartTime":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string startTime = reader.Value;
                            target.StartTime = System.Convert.ToDateTime(startTime);
                            // Marks the start time as present so an absent StartTime can be told
                            // apart from the default DateTime value.
                            target.StartTimeSpecified = true;

                            break;
                        case "EndTime":
                            if (reader.IsEmptyElement) {
                                break;
                            }
                            reader.Read();
                            string endTime = reader.Value;
                            target.EndTime = System.Convert.ToDateTime(endTime);
                            // Same presence flag, for the end time.
                            target.EndTimeSpecified = true;

                            break;
                        default:
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class RF : BE<UrlEntity> {
        DF entityParser;
        
        public RF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static RF UE(string name) {
            RF instance = ZE.R<RF>(name);
            if ((instance == null)) {
                instance = new RF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, UrlEntity target) {
            if (OE(reader)) {
                AE(reader);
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
                            target.Url = url;

                            break;
                        default:
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class QF : BE<EmailAddressEntity> {
        DF entityParser;
        
        public QF(string name) : 
                base(name) {
            this.entityParser = DF.UE(null);
        }
        
        public static QF UE(string name) {
            QF instance = ZE.R<QF>(name);
            if ((instance == null)) {
                instance = new QF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        public override void WE(System.Xml.XmlReader reader, EmailAddressEntity target) {
            if (OE(reader)) {
                AE(reader);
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
                            target.EmailAddress = emailAddress;

                            break;
                        default:
                            this.entityParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class KF : BE<RetentionTag> {
        public KF(string name) : 
                base(name) {
        }
        
        public static KF UE(string name) {
            KF instance = ZE.R<KF>(name);
            if ((instance == null)) {
                instance = new KF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Reads an element whose boolean IsExplicit comes from an attribute while its text content
        /// becomes target.C.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, RetentionTag target) {
            if (OE(reader)) {
                AE(reader);
            }
            do {
                if (((reader.NodeType == System.Xml.XmlNodeType.Element) 
                            || (reader.NodeType == System.Xml.XmlNodeType.Attribute))) {
                    switch (reader.LocalName) {
                        case "IsExplicit":
                            // ReadContentAsBoolean accepts only XML Schema booleans ("true",
                            // "false", "1", "0") and throws on anything else.
                            target.IsExplicit = reader.ReadContentAsBoolean();
                            break;
                    }
                }
                // Text nodes are caught outside the element switch so the element's own content is
                // stored even though it has no child name.
                if ((reader.NodeType == System.Xml.XmlNodeType.Text)) {
                    target.Value = reader.Value;
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class UF : BE<RightsManagementLicenseData> {
        public UF(string name) : 
                base(name) {
        }
        
        public static UF UE(string name) {
            UF instance = ZE.R<UF>(name);
            if ((instance == null)) {
                instance = new UF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Parses rights-managed message details. Each boolean or numeric field is paired with a
        /// flag set to true once the value is read, so callers can tell "not sent" from false or
        /// zero.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, RightsManagementLicenseData target) {
            if (OE(reader)) {
                AE(reader);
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
                            // Convert.ToInt32 throws on non-numeric text or values beyond the
                            // Int32 range, ending the parse.
                            target.RightsManagedMessageDecryptionStatus = System.Convert.ToInt32(decryptionStatus);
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
                            // Convert.ToBoolean accepts only "True" or "False" ignoring case, so
                            // XML "1" or "0" would throw here.
                            target.EditAllowed = System.Convert.ToBoolean(editAllowed);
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
                            reader.Read();
                            string contentOwner = reader.Value;
                            target.ContentOwner = contentOwner;

                            break;
                        // The expiry date is stored as raw text, with no date parsing and no
                        // presence flag.
                        case "ContentExpiryDate":
                            if (!reader.IsEmptyElement) {
                                reader.Read();
                                string contentExpiryDate = reader.Value;
                                target.ContentExpiryDate = contentExpiryDate;
                            }
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
    
    internal class GF : BE<DistributionList> {
        VH itemParser;
        LF memberParser;
        
        public GF(string name) : 
                base(name) {
            this.itemParser = VH.UE(null);
        }
        
        public static GF UE(string name) {
            GF instance = ZE.R<GF>(name);
            if ((instance == null)) {
                instance = new GF(name);
                ZE.Q(instance);
            }
            return instance;
        }
        
        /// <summary>
        /// Parses a distribution list. Its own fields are handled here; every other element goes to
        /// the shared item parser, so general item properties land on the same target.
        /// </summary>
        public override void WE(System.Xml.XmlReader reader, DistributionList target) {
            if (OE(reader)) {
                AE(reader);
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
                            target.ContactSource = ESC.D(contactSource);
                            // Presence flag for the contact source, set only after ESC.D has
                            // converted the text.
                            target.ContactSourceSpecified = true;

                            break;
                        case "Members":
                            // Members are read through a subtree reader; an empty Members element
                            // yields an empty array, replacing any earlier member list.
                            System.Xml.XmlReader membersReader = reader.ReadSubtree();
                            System.Collections.Generic.List<DistributionListMember> members = new System.Collections.Generic.List<DistributionListMember>();
                            while (JE(membersReader)) {
                                if ((reader.NodeType == System.Xml.XmlNodeType.Element)) {
                                    switch (membersReader.LocalName) {
                                        case "Member":
                                            memberParser = LF.UE("Member");
                                            members.Add(memberParser.WE(membersReader.ReadSubtree()));
                                            // Realigns the outer reader on the Member end tag so
                                            // the next advance moves to the following member.
                                            TE(reader, "Member");
                                            break;
                                    }
                                }
                                AE(membersReader);
                            }
                            target.Members = members.ToArray();
                            break;
                        default:
                            // Falls back to the item parser on the same reader, so it must leave
                            // the reader where this loop can continue.
                            this.itemParser.WE(reader, target);
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            }
            while (RE(reader));
        }
    }
}
