using System;
using System.Xml;
using System.Collections.Generic;
namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a response element that may hold TimeZoneDefinitions. Every other child is left to the
    /// shared reader CS.
    /// </summary>
    internal class MWC : BE<NUY>
    {
        CS baseReader;
        DYC timeZoneDefinitionsReader;
        public MWC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        /// <summary>
        /// Returns the instance ZE.R gives for this name. Otherwise it builds a new one and passes
        /// it to ZE.Q, so later calls with the same name get that same object.
        /// </summary>
        public static new MWC UE( string name ) {
            var instance = ZE.R<MWC> ( name );
            if ( instance == null ) {
                instance = new MWC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , NUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                // Attributes and elements go through one switch, so an attribute whose local name
                // matches a case is read the same way as an element of that name.
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					var elementName = reader.LocalName;
					switch ( elementName ) {
						case "TimeZoneDefinitions":
								// The reader field is fetched again for each element. Because UE
								// returns the same instance for the same name, the field ends up
								// holding the same object.
								timeZoneDefinitionsReader = DYC.UE ( "TimeZoneDefinitions" );
								target.SY = timeZoneDefinitionsReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "TimeZoneDefinitions" );
							break;
						default:
							// Names not listed above go to the shared reader CS, with the target
							// viewed as HXW, so common fields are filled there.
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Collects each TimeZoneDefinition child into the target's D array, read one at a time through
    /// JI.
    /// </summary>
    internal class DYC : BE<EUY>
    {
        JI timeZoneDefinitionReader;
        public DYC( string name ) : base( name ) { }
        public static new DYC UE( string name ) {
            var instance = ZE.R<DYC> ( name );
            if ( instance == null ) {
                instance = new DYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , EUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            // Starts from a copy of any items already on the target, so a repeated call appends to
            // them rather than replacing them. When no TimeZoneDefinition element is seen, D still
            // ends up as an empty array, never null.
            var items = target.D == null ? new List<IYY>( ) : new List<IYY> ( target.D ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "TimeZoneDefinition":
								timeZoneDefinitionReader = JI.UE ( "TimeZoneDefinition" );
								items.Add ( 	 timeZoneDefinitionReader.WE ( reader.ReadSubtree ( )) );
								TE ( reader , "TimeZoneDefinition" );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
            // Written once, after the loop ends, so D changes only if the whole subtree reads
            // without throwing.
            target.D = ( items.ToArray ( ) );
        }
    }
    /// <summary>
    /// Reads a distribution list expansion response: the expansion itself, its paging values and
    /// their presence flags.
    /// </summary>
    internal class CYC : BE<SUY>
    {
        CS baseReader;
        WYC expansionReader;
        public CYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new CYC UE( string name ) {
            var instance = ZE.R<CYC> ( name );
            if ( instance == null ) {
                instance = new CYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , SUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "DLExpansion":
								expansionReader = WYC.UE ( "DLExpansion" );
								target.VY = expansionReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "DLExpansion" );
							break;
						// Each paging value is paired with a flag, such as ZY with HY, so an
						// offset of 0 from the server can be told apart from one never sent.
						case "IndexedPagingOffset":
								target.ZY = reader.ReadContentAsInt ( ) ;
								target.HY = true;
							break;
						case "NumeratorOffset":
								target.PY = reader.ReadContentAsInt ( ) ;
								target.IY = true;
							break;
						case "AbsoluteDenominator":
								target.BY = reader.ReadContentAsInt ( ) ;
								target.FY = true;
							break;
						// OY carries the value and AY records that the element was present. Only
						// AY shows whether OY = false came from the response.
						case "IncludesLastItemInRange":
								target.OY = reader.ReadContentAsBoolean ( ) ;
								target.AY = true;
							break;
						case "TotalItemsInView":
								target.XY = reader.ReadContentAsInt ( ) ;
								target.MY = true;
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads the mailboxes of an expansion plus the same paging values found on the response.
    /// </summary>
    internal class WYC : BE<VUY>
    {
        JZ mailboxReader;
        public WYC( string name ) : base( name ) { }
        public static new WYC UE( string name ) {
            var instance = ZE.R<WYC> ( name );
            if ( instance == null ) {
                instance = new WYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , VUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            // Seeds the list from the existing D, so mailboxes from an earlier call are kept and
            // new ones are appended after them. With no Mailbox elements, D becomes an empty array
            // rather than null.
            var items = target.D == null ? new List<BDY>( ) : new List<BDY> ( target.D ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Mailbox":
								mailboxReader = JZ.UE ( "Mailbox" );
								items.Add ( 	 mailboxReader.WE ( reader.ReadSubtree ( )) );
								TE ( reader , "Mailbox" );
							break;
						// C and O are set together. O stays false unless IndexedPagingOffset
						// appears.
						case "IndexedPagingOffset":
								target.C = reader.ReadContentAsInt ( ) ;
								target.O = true;
							break;
						case "NumeratorOffset":
								target.A = reader.ReadContentAsInt ( ) ;
								target.T = true;
							break;
						case "AbsoluteDenominator":
								target.J = reader.ReadContentAsInt ( ) ;
								target.R = true;
							break;
						// Q holds the value and U marks it as received. A missing element leaves U
						// false.
						case "IncludesLastItemInRange":
								target.Q = reader.ReadContentAsBoolean ( ) ;
								target.U = true;
							break;
						case "TotalItemsInView":
								target.L = reader.ReadContentAsInt ( ) ;
								target.N = true;
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
            // Assigned after the loop, so an exception partway through leaves D as it was before
            // the call.
            target.D = ( items.ToArray ( ) );
        }
    }
    /// <summary>
    /// Reads a response that may carry base64 AudioData, decoded into DO.
    /// </summary>
    internal class YYC : BE<ZUY>
    {
        CS baseReader;
        public YYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new YYC UE( string name ) {
            var instance = ZE.R<YYC> ( name );
            if ( instance == null ) {
                instance = new YYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , ZUY target ) {
            if ( OE( reader ) ) AE( reader ); 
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
                                    target.DO = Convert.FromBase64String ( value );
                                }
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a response whose PromptNames children become the CO string array.
    /// </summary>
    internal class OYC : BE<HUY>
    {
        CS baseReader;
        public OYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new OYC UE( string name ) {
            var instance = ZE.R<OYC> ( name );
            if ( instance == null ) {
                instance = new OYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , HUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PromptNames":
							// The names are gathered from a separate subtree reader and stored as
							// a new array. Any earlier CO is replaced, not appended to. An empty
							// PromptNames element gives an empty array.
							var subtree = reader.ReadSubtree();
							var names = new List<String>();
							while ( JE( subtree ) ) {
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
								AE ( subtree );
							}
							target.CO = names.ToArray();
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Defines no elements of its own, so every child is passed to CS.
    /// </summary>
    internal class AYC : BE<PUY>
    {
        CS baseReader;
        public AYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new AYC UE( string name ) {
            var instance = ZE.R<AYC> ( name );
            if ( instance == null ) {
                instance = new AYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , PUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Defines no elements of its own. All children go to the shared reader.
    /// </summary>
    internal class TYC : BE<IUY>
    {
        CS baseReader;
        public TYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new TYC UE( string name ) {
            var instance = ZE.R<TYC> ( name );
            if ( instance == null ) {
                instance = new TYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , IUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Has no specific cases, so everything goes through CS.
    /// </summary>
    internal class JYC : BE<BUY>
    {
        CS baseReader;
        public JYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new JYC UE( string name ) {
            var instance = ZE.R<JYC> ( name );
            if ( instance == null ) {
                instance = new JYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , BUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a response holding PhoneCallInformation, filled through QYC.
    /// </summary>
    internal class RYC : BE<FUY>
    {
        CS baseReader;
        QYC phoneCallInformationReader;
        public RYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new RYC UE( string name ) {
            var instance = ZE.R<RYC> ( name );
            if ( instance == null ) {
                instance = new RYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , FUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallInformation":
								phoneCallInformationReader = QYC.UE ( "PhoneCallInformation" );
								target.WO = phoneCallInformationReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "PhoneCallInformation" );
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads call state, failure cause and SIP response details. Unknown children are ignored,
    /// since there is no default case.
    /// </summary>
    internal class QYC : BE<XUY>
    {
        public QYC( string name ) : base( name ) { }
        public static new QYC UE( string name ) {
            var instance = ZE.R<QYC> ( name );
            if ( instance == null ) {
                instance = new QYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , XUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallState":
                            // Empty elements are skipped, so D keeps its previous value. The text
                            // is passed to AZC.D as it stands.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.D = AZC.D(value);
                            }
							break;
						case "ConnectionFailureCause":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.C = TZC.D(value);
                            }
							break;
						case "SIPResponseText":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.O = value;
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
                                target.A = Convert.ToInt32(value);
                                target.T = true;
                            }
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a response that carries a PhoneCallId, read through UYC.
    /// </summary>
    internal class KYC : BE<MUY>
    {
        CS baseReader;
        UYC phoneCallIdReader;
        public KYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new KYC UE( string name ) {
            var instance = ZE.R<KYC> ( name );
            if ( instance == null ) {
                instance = new KYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , MUY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PhoneCallId":
								phoneCallIdReader = UYC.UE ( "PhoneCallId" );
								target.YO = phoneCallIdReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "PhoneCallId" );
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    internal class UYC : BE<DGY>
    {
        public UYC( string name ) : base( name ) { }
        public static new UYC UE( string name ) {
            var instance = ZE.R<UYC> ( name );
            if ( instance == null ) {
                instance = new UYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , DGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						// Id is read with ReadContentAsString whether it arrives as an attribute
						// or an element of that name.
						case "Id":
                                target.D = reader.ReadContentAsString();
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads one mail tips response message. Its MailTips child is read by LYC, and other children
    /// go to CS.
    /// </summary>
    internal class GYC : BE<CGY>
    {
        CS baseReader;
        LYC mailTipsReader;
        public GYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new GYC UE( string name ) {
            var instance = ZE.R<GYC> ( name );
            if ( instance == null ) {
                instance = new GYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , CGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "MailTips":
								mailTipsReader = LYC.UE ( "MailTips" );
								target.OO = mailTipsReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "MailTips" );
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads one recipient's mail tips. Numeric and boolean tips each set a presence flag beside
    /// the value.
    /// </summary>
    internal class LYC : BE<WGY>
    {
        JZ mailboxReader;
        NYC outOfOfficeReader;
        public LYC( string name ) : base( name ) { }
        public static new LYC UE( string name ) {
            var instance = ZE.R<LYC> ( name );
            if ( instance == null ) {
                instance = new LYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , WGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "RecipientAddress":
								mailboxReader = JZ.UE ( "RecipientAddress" );
								target.D = mailboxReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "RecipientAddress" );
							break;
						case "PendingMailTips":
                            // An empty PendingMailTips element leaves C unchanged. Non-empty text
                            // is handed to JZC.D as it stands.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.C = JZC.D(value);
                            }
							break;
						case "OutOfOffice":
								outOfOfficeReader = NYC.UE ( "OutOfOffice" );
								target.O = outOfOfficeReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "OutOfOffice" );
							break;
						case "MailboxFull":
                            // Convert.ToBoolean accepts only "true" or "false", in any letter case
                            // and with surrounding white space. Any other text, including "1" or
                            // "0", throws FormatException before T is set.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.A = Convert.ToBoolean(value);
                                target.T = true;
                            }
							break;
						case "CustomMailTip":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.J = value;
                            }
							break;
						case "TotalMemberCount":
                            // Q marks that R came from the response, since 0 is also the default.
                            // Text outside the Int32 range throws OverflowException, so a count
                            // like 3000000000 fails the whole read.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.R = Convert.ToInt32(value);
                                target.Q = true;
                            }
							break;
						case "ExternalMemberCount":
                            // L is set only together with U, so a missing element leaves L false,
                            // not a count of 0.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.U = Convert.ToInt32(value);
                                target.L = true;
                            }
							break;
						case "MaxMessageSize":
                            // V distinguishes a received size from the default 0. The value must
                            // fit in Int32, with a maximum of 2147483647.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.N = Convert.ToInt32(value);
                                target.V = true;
                            }
							break;
						case "DeliveryRestricted":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.Z = Convert.ToBoolean(value);
                                target.I = true;
                            }
							break;
						case "IsModerated":
                            // M is set only when IsModerated has text that Convert.ToBoolean
                            // accepts. Otherwise FormatException is thrown before M changes.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.B = Convert.ToBoolean(value);
                                target.M = true;
                            }
							break;
						case "InvalidRecipient":
                            // WC records presence. DC alone cannot tell a received false from an
                            // absent element.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.DC = Convert.ToBoolean(value);
                                target.WC = true;
                            }
							break;
						case "Scope":
                            // OC is set with YC, so a Scope of 0 can be told apart from no Scope
                            // element.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.YC = Convert.ToInt32(value);
                                target.OC = true;
                            }
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads an out-of-office notice: the reply body and the duration. Other children are ignored.
    /// </summary>
    internal class NYC : BE<YGY>
    {
        EYC replyBodyReader;
        SYC durationReader;
        public NYC( string name ) : base( name ) { }
        public static new NYC UE( string name ) {
            var instance = ZE.R<NYC> ( name );
            if ( instance == null ) {
                instance = new NYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , YGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ReplyBody":
								replyBodyReader = EYC.UE ( "ReplyBody" );
								target.D = replyBodyReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "ReplyBody" );
							break;
						case "Duration":
								durationReader = SYC.UE ( "Duration" );
								target.C = durationReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "Duration" );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a reply body's Message text and its lang value.
    /// </summary>
    internal class EYC : BE<OGY>
    {
        public EYC( string name ) : base( name ) { }
        public static new EYC UE( string name ) {
            var instance = ZE.R<EYC> ( name );
            if ( instance == null ) {
                instance = new EYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , OGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Message":
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.D = value;
                            }
							break;
						// lang is matched by local name only, so it is read when it arrives as an
						// attribute, such as xml:lang, as well as an element. ReadContentAsString
						// gives its text in C.
						case "lang":
                                target.C = reader.ReadContentAsString();
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a start and end time. Either may be absent, which leaves its field unchanged.
    /// </summary>
    internal class SYC : BE<AGY>
    {
        public SYC( string name ) : base( name ) { }
        public static new SYC UE( string name ) {
            var instance = ZE.R<SYC> ( name );
            if ( instance == null ) {
                instance = new SYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , AGY target ) {
            if ( OE( reader ) ) AE( reader ); 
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
                                target.D = Convert.ToDateTime(value);
                            }
							break;
						case "EndTime":
                            // Follows the same rule as StartTime. Text that cannot be parsed
                            // throws FormatException and leaves C as it was.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.C = Convert.ToDateTime(value);
                            }
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a mail tips response whose ResponseMessages children become the SW array.
    /// </summary>
    internal class VYC : BE<TGY>
    {
        CS baseReader;
        GYC responseMessageReader;
        public VYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new VYC UE( string name ) {
            var instance = ZE.R<VYC> ( name );
            if ( instance == null ) {
                instance = new VYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , TGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ResponseMessages":
							// A fresh list is built for each ResponseMessages element, so SW is
							// replaced, not extended. With no matching children, SW is an empty
							// array.
							var subtree = reader.ReadSubtree();
							var messages = new List<CGY>();
							while ( JE( subtree ) ) {
								if ( reader.NodeType == XmlNodeType.Element ) {
									switch ( subtree.LocalName ) {
										case "MailTipsResponseMessageType":
												responseMessageReader = GYC.UE ( "MailTipsResponseMessageType" );
												// Each MailTipsResponseMessageType child is read
												// from its own nested subtree and added in document
												// order.
												messages.Add ( 	 responseMessageReader.WE ( subtree.ReadSubtree ( )) );
												TE ( reader , "MailTipsResponseMessageType" );
											break;
									}
								}
								AE ( subtree );
							}
							target.SW = messages.ToArray();
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a response that may carry PasswordExpirationDate. Other children go to CS.
    /// </summary>
    internal class ZYC : BE<JGY>
    {
        CS baseReader;
        public ZYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new ZYC UE( string name ) {
            var instance = ZE.R<ZYC> ( name );
            if ( instance == null ) {
                instance = new ZYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , JGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "PasswordExpirationDate":
                            // Parsed with Convert.ToDateTime under the current culture. An empty
                            // element leaves AO at its prior value.
                            if ( !reader.IsEmptyElement ) {
                                reader.Read ( );
								var value = reader.Value;
                                target.AO = Convert.ToDateTime(value);
                            }
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads a name resolution response. Its ResolutionSet is read by PYC.
    /// </summary>
    internal class HYC : BE<RGY>
    {
        CS baseReader;
        PYC resolutionSetReader;
        public HYC( string name ) : base( name ) { 
            baseReader = CS.UE ( null );
        }
        public static new HYC UE( string name ) {
            var instance = ZE.R<HYC> ( name );
            if ( instance == null ) {
                instance = new HYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , RGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "ResolutionSet":
								resolutionSetReader = PYC.UE ( "ResolutionSet" );
								target.TO = resolutionSetReader.WE ( reader.ReadSubtree ( )) ;
								TE ( reader , "ResolutionSet" );
							break;
						default:
							baseReader.WE ( reader , ( HXW ) target );
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
        }
    }
    /// <summary>
    /// Reads the Resolution items of a set along with its paging values and flags.
    /// </summary>
    internal class PYC : BE<QGY>
    {
        IYC resolutionReader;
        public PYC( string name ) : base( name ) { }
        public static new PYC UE( string name ) {
            var instance = ZE.R<PYC> ( name );
            if ( instance == null ) {
                instance = new PYC ( name );
                ZE.Q ( instance );
            }
            return instance;
        }
        public override void WE( XmlReader reader , QGY target ) {
            if ( OE( reader ) ) AE( reader ); 
            // Copies any resolutions already in D, so a second pass over another page appends
            // rather than replaces. With no Resolution elements, D is still an empty array, never
            // null.
            var items = target.D == null ? new List<KGY>( ) : new List<KGY> ( target.D ) ;
            do {
                if ( reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute ) {
					switch ( reader.LocalName ) {
						case "Resolution":
								resolutionReader = IYC.UE ( "Resolution" );
								items.Add ( 	 resolutionReader.WE ( reader.ReadSubtree ( )) );
								TE ( reader , "Resolution" );
							break;
						// The paging fields mirror those in WYC. Each value is paired with a
						// presence flag that is set only after the content parses.
						case "IndexedPagingOffset":
								target.C = reader.ReadContentAsInt ( ) ;
								target.O = true;
							break;
						case "NumeratorOffset":
								target.A = reader.ReadContentAsInt ( ) ;
								target.T = true;
							break;
						case "AbsoluteDenominator":
								target.J = reader.ReadContentAsInt ( ) ;
								target.R = true;
							break;
						case "IncludesLastItemInRange":
								target.Q = reader.ReadContentAsBoolean ( ) ;
								target.U = true;
							break;
						case "TotalItemsInView":
								target.L = reader.ReadContentAsInt ( ) ;
								target.N = true;
							break;
					}
				}
                    
                if ( YE ) AE ( reader );
            } while ( RE( reader ) );
            // Set only after the full loop, so a failure while reading a Resolution leaves D
            // unchanged.
            target.D = ( items.ToArray ( ) );
        }
    }
}
