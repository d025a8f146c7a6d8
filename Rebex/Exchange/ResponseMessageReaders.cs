using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a response element that may hold TimeZoneDefinitions. Every other child is left to the
    /// shared reader ResponseMessageReader.
    /// </summary>
    internal class GetServerTimeZonesResponseMessageReader : XmlObjectReader<GetServerTimeZonesResponseMessage>
    {
        ResponseMessageReader baseReader;
        ArrayOfTimeZoneDefinitionsReader timeZoneDefinitionsReader;
        public GetServerTimeZonesResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        /// <summary>
        /// Returns the instance XmlReaderCache.Find gives for this name. Otherwise it builds a new one and passes
        /// it to XmlReaderCache.Add, so later calls with the same name get that same object.
        /// </summary>
        public static new GetServerTimeZonesResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetServerTimeZonesResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new GetServerTimeZonesResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetServerTimeZonesResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                // Attributes and elements go through one switch, so an attribute whose local name
                // matches a case is read the same way as an element of that name.
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					var elementName = reader.LocalName;
					switch ( elementName ) {
						case "TimeZoneDefinitions":
								// The reader field is fetched again for each element. Because GetReader
								// returns the same instance for the same name, the field ends up
								// holding the same object.
								timeZoneDefinitionsReader = ArrayOfTimeZoneDefinitionsReader.GetReader ( "TimeZoneDefinitions" );
								target.TimeZoneDefinitions = timeZoneDefinitionsReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "TimeZoneDefinitions" );
							break;
						default:
							// Names not listed above go to the shared reader ResponseMessageReader, with the target
							// viewed as ResponseMessage, so common fields are filled there.
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Collects each TimeZoneDefinition child into the target's TimeZoneDefinition array, read one at a time through
    /// TimeZoneDefinitionReader.
    /// </summary>
    internal class ArrayOfTimeZoneDefinitionsReader : XmlObjectReader<ArrayOfTimeZoneDefinitions>
    {
        TimeZoneDefinitionReader timeZoneDefinitionReader;
        public ArrayOfTimeZoneDefinitionsReader( string name ) : base( name ) { }
        public static new ArrayOfTimeZoneDefinitionsReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<ArrayOfTimeZoneDefinitionsReader> ( name );
            if ( instance == null ) {
                instance = new ArrayOfTimeZoneDefinitionsReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , ArrayOfTimeZoneDefinitions target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            // Starts from a copy of any items already on the target, so a repeated call appends to
            // them rather than replacing them. When no TimeZoneDefinition element is seen, TimeZoneDefinition still
            // ends up as an empty array, never null.
            var items = target.TimeZoneDefinition == null ? new List<TimeZoneDefinition>( ) : new List<TimeZoneDefinition> ( target.TimeZoneDefinition ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "TimeZoneDefinition":
								timeZoneDefinitionReader = TimeZoneDefinitionReader.GetReader ( "TimeZoneDefinition" );
								items.Add ( 	 timeZoneDefinitionReader.Read ( reader.ReadSubtree ( )) );
								SkipToEndElement ( reader , "TimeZoneDefinition" );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
            // Written once, after the loop ends, so TimeZoneDefinition changes only if the whole subtree reads
            // without throwing.
            target.TimeZoneDefinition = ( items.ToArray ( ) );
        }
    }
    /// <summary>
    /// Reads a distribution list expansion response: the expansion itself, its paging values and
    /// their presence flags.
    /// </summary>
    internal class ExpandDLResponseMessageReader : XmlObjectReader<ExpandDLResponseMessage>
    {
        ResponseMessageReader baseReader;
        DLExpansionReader expansionReader;
        public ExpandDLResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new ExpandDLResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<ExpandDLResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new ExpandDLResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , ExpandDLResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "DLExpansion":
								expansionReader = DLExpansionReader.GetReader ( "DLExpansion" );
								target.DLExpansion = expansionReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "DLExpansion" );
							break;
						// Each paging value is paired with a flag, such as ZY with HY, so an
						// offset of 0 from the server can be told apart from one never sent.
						case "IndexedPagingOffset":
								target.IndexedPagingOffset = reader.ReadContentAsInt ( ) ;
								target.IndexedPagingOffsetSpecified = true;
							break;
						case "NumeratorOffset":
								target.NumeratorOffset = reader.ReadContentAsInt ( ) ;
								target.NumeratorOffsetSpecified = true;
							break;
						case "AbsoluteDenominator":
								target.AbsoluteDenominator = reader.ReadContentAsInt ( ) ;
								target.AbsoluteDenominatorSpecified = true;
							break;
						// OY carries the value and AY records that the element was present. Only
						// AY shows whether OY = false came from the response.
						case "IncludesLastItemInRange":
								target.IncludesLastItemInRange = reader.ReadContentAsBoolean ( ) ;
								target.IncludesLastItemInRangeSpecified = true;
							break;
						case "TotalItemsInView":
								target.TotalItemsInView = reader.ReadContentAsInt ( ) ;
								target.TotalItemsInViewSpecified = true;
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads the mailboxes of an expansion plus the same paging values found on the response.
    /// </summary>
    internal class DLExpansionReader : XmlObjectReader<DLExpansion>
    {
        EmailAddressTypeReader mailboxReader;
        public DLExpansionReader( string name ) : base( name ) { }
        public static new DLExpansionReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<DLExpansionReader> ( name );
            if ( instance == null ) {
                instance = new DLExpansionReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , DLExpansion target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            // Seeds the list from the existing Mailbox, so mailboxes from an earlier call are kept and
            // new ones are appended after them. With no Mailbox elements, Mailbox becomes an empty array
            // rather than null.
            var items = target.Mailbox == null ? new List<EwsEmailAddress>( ) : new List<EwsEmailAddress> ( target.Mailbox ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Mailbox":
								mailboxReader = EmailAddressTypeReader.GetReader ( "Mailbox" );
								items.Add ( 	 mailboxReader.Read ( reader.ReadSubtree ( )) );
								SkipToEndElement ( reader , "Mailbox" );
							break;
						// C and O are set together. O stays false unless IndexedPagingOffset
						// appears.
						case "IndexedPagingOffset":
								target.IndexedPagingOffset = reader.ReadContentAsInt ( ) ;
								target.IndexedPagingOffsetSpecified = true;
							break;
						case "NumeratorOffset":
								target.NumeratorOffset = reader.ReadContentAsInt ( ) ;
								target.NumeratorOffsetSpecified = true;
							break;
						case "AbsoluteDenominator":
								target.AbsoluteDenominator = reader.ReadContentAsInt ( ) ;
								target.AbsoluteDenominatorSpecified = true;
							break;
						// Q holds the value and U marks it as received. A missing element leaves U
						// false.
						case "IncludesLastItemInRange":
								target.IncludesLastItemInRange = reader.ReadContentAsBoolean ( ) ;
								target.IncludesLastItemInRangeSpecified = true;
							break;
						case "TotalItemsInView":
								target.TotalItemsInView = reader.ReadContentAsInt ( ) ;
								target.TotalItemsInViewSpecified = true;
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
            // Assigned after the loop, so an exception partway through leaves Mailbox as it was before
            // the call.
            target.Mailbox = ( items.ToArray ( ) );
        }
    }
    /// <summary>
    /// Reads a response that may carry base64 AudioData, decoded into DO.
    /// </summary>
    internal class GetUMPromptResponseMessageReader : XmlObjectReader<GetUMPromptResponseMessage>
    {
        ResponseMessageReader baseReader;
        public GetUMPromptResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new GetUMPromptResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetUMPromptResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new GetUMPromptResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetUMPromptResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "AudioData":
                                // An empty AudioData element leaves DO untouched. It is not set to
                                // an empty array. Text that is not valid base64 makes
                                // FromBase64String throw FormatException.
                                if ( !reader.IsEmptyElement ) {
                                    reader.Read ( );
								    var value = reader.Value;
                                    target.AudioData = Convert.FromBase64String ( value );
                                }
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a response whose PromptNames children become the CO string array.
    /// </summary>
    internal class GetUMPromptNamesResponseMessageReader : XmlObjectReader<GetUMPromptNamesResponseMessage>
    {
        ResponseMessageReader baseReader;
        public GetUMPromptNamesResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new GetUMPromptNamesResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetUMPromptNamesResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new GetUMPromptNamesResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetUMPromptNamesResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PromptNames":
							// The names are gathered from a separate subtree reader and stored as
							// a new array. Any earlier CO is replaced, not appended to. An empty
							// PromptNames element gives an empty array.
							var subtree = reader.ReadSubtree();
							var names = new List<String>();
							while ( HasSubtreeNodes( subtree ) ) {
								if ( reader.NodeType == XmlNodeType.Element ) {
									switch ( subtree.LocalName ) {
										case "String":
                                            // Moves to the node inside String and takes its Value
                                            // as the name.
                                            subtree.Read ( );
								            var value = subtree.Value;
                                            names.Add ( value );
											break;
									}
								}
								Advance ( subtree );
							}
							target.PromptNames = names.ToArray();
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Defines no elements of its own, so every child is passed to ResponseMessageReader.
    /// </summary>
    internal class CreateUMPromptResponseMessageReader : XmlObjectReader<CreateUMPromptResponseMessage>
    {
        ResponseMessageReader baseReader;
        public CreateUMPromptResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new CreateUMPromptResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<CreateUMPromptResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new CreateUMPromptResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , CreateUMPromptResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Defines no elements of its own. All children go to the shared reader.
    /// </summary>
    internal class DeleteUMPromptsResponseMessageReader : XmlObjectReader<DeleteUMPromptsResponseMessage>
    {
        ResponseMessageReader baseReader;
        public DeleteUMPromptsResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new DeleteUMPromptsResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<DeleteUMPromptsResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new DeleteUMPromptsResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , DeleteUMPromptsResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Has no specific cases, so everything goes through ResponseMessageReader.
    /// </summary>
    internal class DisconnectPhoneCallResponseReader : XmlObjectReader<DisconnectPhoneCallResponse>
    {
        ResponseMessageReader baseReader;
        public DisconnectPhoneCallResponseReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new DisconnectPhoneCallResponseReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<DisconnectPhoneCallResponseReader> ( name );
            if ( instance == null ) {
                instance = new DisconnectPhoneCallResponseReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , DisconnectPhoneCallResponse target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a response holding PhoneCallInformation, filled through PhoneCallInformationReader.
    /// </summary>
    internal class GetPhoneCallInformationResponseReader : XmlObjectReader<GetPhoneCallInformationResponse>
    {
        ResponseMessageReader baseReader;
        PhoneCallInformationReader phoneCallInformationReader;
        public GetPhoneCallInformationResponseReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new GetPhoneCallInformationResponseReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetPhoneCallInformationResponseReader> ( name );
            if ( instance == null ) {
                instance = new GetPhoneCallInformationResponseReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetPhoneCallInformationResponse target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallInformation":
								phoneCallInformationReader = PhoneCallInformationReader.GetReader ( "PhoneCallInformation" );
								target.PhoneCallInformation = phoneCallInformationReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "PhoneCallInformation" );
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads call state, failure cause and SIP response details. Unknown children are ignored,
    /// since there is no default case.
    /// </summary>
    internal class PhoneCallInformationReader : XmlObjectReader<PhoneCallInformation>
    {
        public PhoneCallInformationReader( string name ) : base( name ) { }
        public static new PhoneCallInformationReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<PhoneCallInformationReader> ( name );
            if ( instance == null ) {
                instance = new PhoneCallInformationReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , PhoneCallInformation target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallState":
                            // Empty elements are skipped, so D keeps its previous value. The text
                            // is passed to PhoneCallStateTypeParser.Parse as it stands.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.PhoneCallState = PhoneCallStateTypeParser.Parse(value);
                            }
							break;
						case "ConnectionFailureCause":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.ConnectionFailureCause = ConnectionFailureCauseTypeParser.Parse(value);
                            }
							break;
						case "SIPResponseText":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.SIPResponseText = value;
                            }
							break;
						case "SIPResponseCode":
                            // T records that A was actually received, because 0 would otherwise be
                            // ambiguous. Non-numeric text throws FormatException, and values
                            // outside the Int32 range throw OverflowException. In either case T
                            // stays unset.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.SIPResponseCode = Convert.ToInt32(value);
                                target.SIPResponseCodeSpecified = true;
                            }
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a response that carries a PhoneCallId, read through PhoneCallIdReader.
    /// </summary>
    internal class PlayOnPhoneResponseReader : XmlObjectReader<PlayOnPhoneResponse>
    {
        ResponseMessageReader baseReader;
        PhoneCallIdReader phoneCallIdReader;
        public PlayOnPhoneResponseReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new PlayOnPhoneResponseReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<PlayOnPhoneResponseReader> ( name );
            if ( instance == null ) {
                instance = new PlayOnPhoneResponseReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , PlayOnPhoneResponse target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallId":
								phoneCallIdReader = PhoneCallIdReader.GetReader ( "PhoneCallId" );
								target.PhoneCallId = phoneCallIdReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "PhoneCallId" );
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    internal class PhoneCallIdReader : XmlObjectReader<PhoneCallId>
    {
        public PhoneCallIdReader( string name ) : base( name ) { }
        public static new PhoneCallIdReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<PhoneCallIdReader> ( name );
            if ( instance == null ) {
                instance = new PhoneCallIdReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , PhoneCallId target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						// Id is read with ReadContentAsString whether it arrives as an attribute
						// or an element of that name.
						case "Id":
                                target.Id = reader.ReadContentAsString();
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads one mail tips response message. Its MailTips child is read by MailTipsReader, and other children
    /// go to ResponseMessageReader.
    /// </summary>
    internal class MailTipsResponseMessageReader : XmlObjectReader<MailTipsResponseMessage>
    {
        ResponseMessageReader baseReader;
        MailTipsReader mailTipsReader;
        public MailTipsResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new MailTipsResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<MailTipsResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new MailTipsResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , MailTipsResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "MailTips":
								mailTipsReader = MailTipsReader.GetReader ( "MailTips" );
								target.MailTips = mailTipsReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "MailTips" );
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads one recipient's mail tips. Numeric and boolean tips each set a presence flag beside
    /// the value.
    /// </summary>
    internal class MailTipsReader : XmlObjectReader<MailTips>
    {
        EmailAddressTypeReader mailboxReader;
        OutOfOfficeMailTipReader outOfOfficeReader;
        public MailTipsReader( string name ) : base( name ) { }
        public static new MailTipsReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<MailTipsReader> ( name );
            if ( instance == null ) {
                instance = new MailTipsReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , MailTips target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "RecipientAddress":
								mailboxReader = EmailAddressTypeReader.GetReader ( "RecipientAddress" );
								target.RecipientAddress = mailboxReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "RecipientAddress" );
							break;
						case "PendingMailTips":
                            // An empty PendingMailTips element leaves C unchanged. Non-empty text
                            // is handed to MailTipTypesParser.Parse as it stands.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.PendingMailTips = MailTipTypesParser.Parse(value);
                            }
							break;
						case "OutOfOffice":
								outOfOfficeReader = OutOfOfficeMailTipReader.GetReader ( "OutOfOffice" );
								target.OutOfOffice = outOfOfficeReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "OutOfOffice" );
							break;
						case "MailboxFull":
                            // Convert.ToBoolean accepts only "true" or "false", in any letter case
                            // and with surrounding white space. Any other text, including "1" or
                            // "0", throws FormatException before T is set.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.MailboxFull = Convert.ToBoolean(value);
                                target.MailboxFullSpecified = true;
                            }
							break;
						case "CustomMailTip":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.CustomMailTip = value;
                            }
							break;
						case "TotalMemberCount":
                            // Q marks that R came from the response, since 0 is also the default.
                            // Text outside the Int32 range throws OverflowException, so a count
                            // like 3000000000 fails the whole read.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.TotalMemberCount = Convert.ToInt32(value);
                                target.TotalMemberCountSpecified = true;
                            }
							break;
						case "ExternalMemberCount":
                            // L is set only together with U, so a missing element leaves L false,
                            // not a count of 0.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.ExternalMemberCount = Convert.ToInt32(value);
                                target.ExternalMemberCountSpecified = true;
                            }
							break;
						case "MaxMessageSize":
                            // V distinguishes a received size from the default 0. The value must
                            // fit in Int32, with a maximum of 2147483647.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.MaxMessageSize = Convert.ToInt32(value);
                                target.MaxMessageSizeSpecified = true;
                            }
							break;
						case "DeliveryRestricted":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.DeliveryRestricted = Convert.ToBoolean(value);
                                target.DeliveryRestrictedSpecified = true;
                            }
							break;
						case "IsModerated":
                            // M is set only when IsModerated has text that Convert.ToBoolean
                            // accepts. Otherwise FormatException is thrown before M changes.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.IsModerated = Convert.ToBoolean(value);
                                target.IsModeratedSpecified = true;
                            }
							break;
						case "InvalidRecipient":
                            // WC records presence. DC alone cannot tell a received false from an
                            // absent element.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.InvalidRecipient = Convert.ToBoolean(value);
                                target.InvalidRecipientSpecified = true;
                            }
							break;
						case "Scope":
                            // OC is set with YC, so a Scope of 0 can be told apart from no Scope
                            // element.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.Scope = Convert.ToInt32(value);
                                target.ScopeSpecified = true;
                            }
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads an out-of-office notice: the reply body and the duration. Other children are ignored.
    /// </summary>
    internal class OutOfOfficeMailTipReader : XmlObjectReader<OutOfOfficeMailTip>
    {
        ReplyBodyReader replyBodyReader;
        DurationReader durationReader;
        public OutOfOfficeMailTipReader( string name ) : base( name ) { }
        public static new OutOfOfficeMailTipReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<OutOfOfficeMailTipReader> ( name );
            if ( instance == null ) {
                instance = new OutOfOfficeMailTipReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , OutOfOfficeMailTip target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ReplyBody":
								replyBodyReader = ReplyBodyReader.GetReader ( "ReplyBody" );
								target.ReplyBody = replyBodyReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "ReplyBody" );
							break;
						case "Duration":
								durationReader = DurationReader.GetReader ( "Duration" );
								target.Duration = durationReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "Duration" );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a reply body's Message text and its lang value.
    /// </summary>
    internal class ReplyBodyReader : XmlObjectReader<ReplyBody>
    {
        public ReplyBodyReader( string name ) : base( name ) { }
        public static new ReplyBodyReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<ReplyBodyReader> ( name );
            if ( instance == null ) {
                instance = new ReplyBodyReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , ReplyBody target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Message":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.Message = value;
                            }
							break;
						// lang is matched by local name only, so it is read when it arrives as an
						// attribute, such as xml:lang, as well as an element. ReadContentAsString
						// gives its text in C.
						case "lang":
                                target.Lang = reader.ReadContentAsString();
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a start and end time. Either may be absent, which leaves its field unchanged.
    /// </summary>
    internal class DurationReader : XmlObjectReader<Duration>
    {
        public DurationReader( string name ) : base( name ) { }
        public static new DurationReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<DurationReader> ( name );
            if ( instance == null ) {
                instance = new DurationReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , Duration target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "StartTime":
                            // Convert.ToDateTime parses with the current culture. Text with a UTC
                            // designator or offset comes back converted to local time. Empty
                            // elements leave D unchanged.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.StartTime = Convert.ToDateTime(value);
                            }
							break;
						case "EndTime":
                            // Follows the same rule as StartTime. Text that cannot be parsed
                            // throws FormatException and leaves C as it was.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.EndTime = Convert.ToDateTime(value);
                            }
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a mail tips response whose ResponseMessages children become the SW array.
    /// </summary>
    internal class GetMailTipsResponseReader : XmlObjectReader<GetMailTipsResponse>
    {
        ResponseMessageReader baseReader;
        MailTipsResponseMessageReader responseMessageReader;
        public GetMailTipsResponseReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new GetMailTipsResponseReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetMailTipsResponseReader> ( name );
            if ( instance == null ) {
                instance = new GetMailTipsResponseReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetMailTipsResponse target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ResponseMessages":
							// A fresh list is built for each ResponseMessages element, so SW is
							// replaced, not extended. With no matching children, SW is an empty
							// array.
							var subtree = reader.ReadSubtree();
							var messages = new List<MailTipsResponseMessage>();
							while ( HasSubtreeNodes( subtree ) ) {
								if ( reader.NodeType == XmlNodeType.Element ) {
									switch ( subtree.LocalName ) {
										case "MailTipsResponseMessageType":
												responseMessageReader = MailTipsResponseMessageReader.GetReader ( "MailTipsResponseMessageType" );
												// Each MailTipsResponseMessageType child is read
												// from its own nested subtree and added in document
												// order.
												messages.Add ( 	 responseMessageReader.Read ( subtree.ReadSubtree ( )) );
												SkipToEndElement ( reader , "MailTipsResponseMessageType" );
											break;
									}
								}
								Advance ( subtree );
							}
							target.ResponseMessages = messages.ToArray();
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a response that may carry PasswordExpirationDate. Other children go to ResponseMessageReader.
    /// </summary>
    internal class GetPasswordExpirationDateResponseReader : XmlObjectReader<GetPasswordExpirationDateResponse>
    {
        ResponseMessageReader baseReader;
        public GetPasswordExpirationDateResponseReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new GetPasswordExpirationDateResponseReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<GetPasswordExpirationDateResponseReader> ( name );
            if ( instance == null ) {
                instance = new GetPasswordExpirationDateResponseReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , GetPasswordExpirationDateResponse target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PasswordExpirationDate":
                            // Parsed with Convert.ToDateTime under the current culture. An empty
                            // element leaves AO at its prior value.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.PasswordExpirationDate = Convert.ToDateTime(value);
                            }
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads a name resolution response. Its ResolutionSet is read by ResolutionSetReader.
    /// </summary>
    internal class ResolveNamesResponseMessageReader : XmlObjectReader<ResolveNamesResponseMessage>
    {
        ResponseMessageReader baseReader;
        ResolutionSetReader resolutionSetReader;
        public ResolveNamesResponseMessageReader( string name ) : base( name ) { 
            baseReader = ResponseMessageReader.GetReader ( null );
        }
        public static new ResolveNamesResponseMessageReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<ResolveNamesResponseMessageReader> ( name );
            if ( instance == null ) {
                instance = new ResolveNamesResponseMessageReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , ResolveNamesResponseMessage target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ResolutionSet":
								resolutionSetReader = ResolutionSetReader.GetReader ( "ResolutionSet" );
								target.ResolutionSet = resolutionSetReader.Read ( reader.ReadSubtree ( )) ;
								SkipToEndElement ( reader , "ResolutionSet" );
							break;
						default:
							baseReader.Read ( reader , target );
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
        }
    }
    /// <summary>
    /// Reads the Resolution items of a set along with its paging values and flags.
    /// </summary>
    internal class ResolutionSetReader : XmlObjectReader<ResolutionSet>
    {
        ResolutionReader resolutionReader;
        public ResolutionSetReader( string name ) : base( name ) { }
        public static new ResolutionSetReader GetReader( string name ) {
            var instance = XmlReaderCache.Find<ResolutionSetReader> ( name );
            if ( instance == null ) {
                instance = new ResolutionSetReader ( name );
                XmlReaderCache.Add ( instance );
            }
            return instance;
        }
        public override void Read( XmlReader reader , ResolutionSet target ) {
            if ( IsAtStart( reader ) ) Advance( reader ); 
            // Copies any resolutions already in Resolution, so a second pass over another page appends
            // rather than replaces. With no Resolution elements, Resolution is still an empty array, never
            // null.
            var items = target.Resolution == null ? new List<Resolution>( ) : new List<Resolution> ( target.Resolution ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Resolution":
								resolutionReader = ResolutionReader.GetReader ( "Resolution" );
								items.Add ( 	 resolutionReader.Read ( reader.ReadSubtree ( )) );
								SkipToEndElement ( reader , "Resolution" );
							break;
						// The paging fields mirror those in DLExpansionReader. Each value is paired with a
						// presence flag that is set only after the content parses.
						case "IndexedPagingOffset":
								target.IndexedPagingOffset = reader.ReadContentAsInt ( ) ;
								target.IndexedPagingOffsetSpecified = true;
							break;
						case "NumeratorOffset":
								target.NumeratorOffset = reader.ReadContentAsInt ( ) ;
								target.NumeratorOffsetSpecified = true;
							break;
						case "AbsoluteDenominator":
								target.AbsoluteDenominator = reader.ReadContentAsInt ( ) ;
								target.AbsoluteDenominatorSpecified = true;
							break;
						case "IncludesLastItemInRange":
								target.IncludesLastItemInRange = reader.ReadContentAsBoolean ( ) ;
								target.IncludesLastItemInRangeSpecified = true;
							break;
						case "TotalItemsInView":
								target.TotalItemsInView = reader.ReadContentAsInt ( ) ;
								target.TotalItemsInViewSpecified = true;
							break;
					}
				}
                    
                if ( NeedsAdvance ) Advance ( reader );
            } while ( HasMoreNodes( reader ) );
            // Set only after the full loop, so a failure while reading a Resolution leaves Resolution
            // unchanged.
            target.Resolution = ( items.ToArray ( ) );
        }
    }
}
