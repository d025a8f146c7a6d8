using System;

using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a task element into a ZOY. It handles the task-specific children itself and passes
    /// every other element to a shared VH reader.
    /// </summary>
    internal class OB: BE<ZOY> 
	{
		/// <summary>
		/// This is the shared VH reader registered under a null name. The default branch sends it
		/// every element this class does not name.
		/// </summary>
		private VH inner;
		/// <summary>
		/// This field is reassigned on every Recurrence element. Because instances are cached and
		/// shared, two parses running at once on the same OB would share this field.
		/// </summary>
		private AB recurrenceReader;

		public OB(string name) : base(name)
		{
			this.inner = VH.UE(null);
		}
        
		/// <summary>
		/// Returns the instance cached in ZE under this name, creating and registering it on first
		/// use. Every later call with the same name gets the same object, so instance fields must
		/// not hold per-document state.
		/// </summary>
		public static OB UE(string name)
		{
			OB instance = ZE.R<OB>(name);
			if(instance == null)
			{
				instance = new OB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, ZOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				// Attribute nodes also go through the name switch. An attribute whose local name
				// matches a case would be handled like an element of that name.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					switch(reader.LocalName)
					{
						//
						// element OB.ELEMENT.ActualWork
						//
						case "ActualWork":
							// An empty element such as <ActualWork/> has no text child. It is
							// skipped so that both the value and its presence flag stay unset.
							if(reader.IsEmptyElement == false)
							{
								// Read moves onto the child text node, so Value below is the
								// element's text rather than the element name, which would be
								// empty.
								reader.Read();
								string value = reader.Value;
								// Convert.ToInt32 throws FormatException on non-numeric text and
								// OverflowException outside the Int32 range. Either exception ends
								// the whole read.
								target.YK = Convert.ToInt32(value);
								// Each numeric, date or boolean value has a companion flag set to
								// true. This lets callers tell a value the server sent from the
								// type's default, for example 0 or DateTime.MinValue.
								target.AK = true;
							}
							break;

						//
						// element OB.ELEMENT.AssignedTime
						//
						case "AssignedTime":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// Convert.ToDateTime parses with the current thread culture. A
								// timestamp such as 2020-01-02T03:04:05Z is converted to local
								// time because of its Z suffix.
								target.TK = Convert.ToDateTime(value);
								target.JK = true;
							}
							break;

						//
						// element OB.ELEMENT.BillingInformation
						//
						case "BillingInformation":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// String fields have no presence flag. A missing or empty element
								// leaves the field as it was, which is null on a new target.
								target.RK = value;
							}
							break;

						//
						// element OB.ELEMENT.ChangeCount
						//
						case "ChangeCount":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.QK = Convert.ToInt32(value);
								target.KK = true;
							}
							break;

						//
						// element OB.ELEMENT.Companies
						//
						case "Companies":
							{
								// ReadSubtree requires the reader to be on an element and throws
								// InvalidOperationException otherwise. The outer reader must not
								// be advanced while this subtree reader is in use.
								System.Xml.XmlReader items = reader.ReadSubtree();
								// One entry is collected for each String child, in document order.
								// Other child names are ignored.
								List<string> values = new List<string>();

								while(JE(items))
								{
									if(reader.NodeType == XmlNodeType.Element) 
									{
										switch(items.LocalName)
										{
											case "String":
												items.Read();
												string item = items.Value;
												values.Add(item);
												break;
										}
									}
									AE(items);
								}

								// An array is always assigned, even when there are no String
								// children. In that case it is empty rather than null.
								target.QR = values.ToArray();
							}
							break;

						//
						// element OB.ELEMENT.CompleteDate
						//
						case "CompleteDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.UK = Convert.ToDateTime(value);
								target.GK = true;
							}
							break;

						//
						// element OB.ELEMENT.Contacts
						//
						case "Contacts":
							{
								System.Xml.XmlReader items = reader.ReadSubtree();
								List<string> values = new List<string>();

								while(JE(items))
								{
									if(reader.NodeType == XmlNodeType.Element) 
									{
										switch(items.LocalName)
										{
											case "String":
												items.Read();
												string item = items.Value;
												values.Add(item);
												break;
										}
									}
									AE(items);
								}

								// An array is always assigned, even when there are no String
								// children. In that case it is empty rather than null.
								target.LK = values.ToArray();
							}
							break;

						//
						// element OB.ELEMENT.DelegationState
						//
						case "DelegationState":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The text is mapped through HSC.D instead of Convert, so what
								// counts as valid text is decided there.
								target.NK = HSC.D(value);
								target.EK = true;
							}
							break;

						//
						// element OB.ELEMENT.Delegator
						//
						case "Delegator":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.SK = value;
							}
							break;

						//
						// element OB.ELEMENT.DueDate
						//
						case "DueDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.VK = Convert.ToDateTime(value);
								target.ZK = true;
							}
							break;

						//
						// element OB.ELEMENT.IsAssignmentEditable
						//
						case "IsAssignmentEditable":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.HK = Convert.ToInt32(value);
								target.PK = true;
							}
							break;

						//
						// element OB.ELEMENT.IsComplete
						//
						case "IsComplete":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// Convert.ToBoolean accepts only "True" or "False", ignoring case
								// and surrounding white space. Text such as "1" throws
								// FormatException.
								target.IK = Convert.ToBoolean(value);
								target.BK = true;
							}
							break;

						//
						// element OB.ELEMENT.IsRecurring
						//
						case "IsRecurring":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.LA = Convert.ToBoolean(value);
								target.NA = true;
							}
							break;

						//
						// element OB.ELEMENT.IsTeamTask
						//
						case "IsTeamTask":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.FK = Convert.ToBoolean(value);
								target.XK = true;
							}
							break;

						//
						// element OB.ELEMENT.Mileage
						//
						case "Mileage":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.VR = value;
							}
							break;

						//
						// element OB.ELEMENT.Owner
						//
						case "Owner":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.MK = value;
							}
							break;

						//
						// element OB.ELEMENT.PercentComplete
						//
						case "PercentComplete":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.DU = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
								target.CU = true;
							}
							break;

						//
						// element OB.ELEMENT.Recurrence
						//
						case "Recurrence":
							// The Recurrence element is read as a whole by the cached AB reader.
							// The result replaces anything LT held before.
							recurrenceReader = AB.UE("Recurrence");
							target.LT = recurrenceReader.WE(reader.ReadSubtree());
							// TE is called with the same element name after the subtree has been
							// consumed, before the main loop continues.
							TE(reader, "Recurrence");
							break;

						//
						// element OB.ELEMENT.StartDate
						//
						case "StartDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.WU = Convert.ToDateTime(value);
								target.YU = true;
							}
							break;

						//
						// element OB.ELEMENT.Status
						//
						case "Status":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The text is mapped through PSC.D. The presence flag is set only
								// if that call returns without throwing.
								target.OU = PSC.D(value);
								target.AU = true;
							}
							break;

						//
						// element OB.ELEMENT.StatusDescription
						//
						case "StatusDescription":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.TU = value;
							}
							break;

						//
						// element OB.ELEMENT.TotalWork
						//
						case "TotalWork":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.JU = Convert.ToInt32(value);
								target.RU = true;
							}
							break;

						// Every element not named above goes to the shared base reader. It fills
						// fields common to more kinds of item.
						default:
							this.inner.WE(reader, target);
							break;
					}
				}

				if(YE)
				{
					AE(reader);
				}
							
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Recurrence element into a HOY. The pattern elements all write D and the range
    /// elements all write C, so each group keeps only the last matching child.
    /// </summary>
    internal class AB: BE<HOY> 
	{
		private AbsoluteYearlyRecurrenceReader absoluteYearlyReader;
		private RelativeYearlyRecurrenceReader relativeYearlyReader;
		private IntervalPatternReader yearlyRegenerationReader;
		private AbsoluteMonthlyRecurrenceReader absoluteMonthlyReader;
		private DailyRecurrenceReader dailyRecurrenceReader;
		private XP dailyRegenerationReader;
		private BP monthlyRegenerationReader;
		private RelativeMonthlyRecurrenceReader relativeMonthlyReader;
		private WeeklyRecurrenceReader weeklyRecurrenceReader;
		private FP weeklyRegenerationReader;
		private WI noEndReader;
		private DI endDateReader;
		private CI numberedReader;


		public AB(string name) : base(name)
		{
		}
        
		public static AB UE(string name)
		{
			AB instance = ZE.R<AB>(name);
			if(instance == null)
			{
				instance = new AB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, HOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					// There is no default branch. Children with any other name are passed over
					// without being read.
					switch(reader.LocalName)
					{
						//
						// element AB.ELEMENT.AbsoluteYearlyRecurrence
						//
						case "AbsoluteYearlyRecurrence":
							// Each pattern reader is fetched from the cache by element name. The
							// same instance is reused across documents.
							absoluteYearlyReader = AbsoluteYearlyRecurrenceReader.UE("AbsoluteYearlyRecurrence");
							// Any pattern element overwrites D. If a reply held two pattern
							// elements, the earlier one would be lost.
							target.D = absoluteYearlyReader.WE(reader.ReadSubtree());
							TE(reader, "AbsoluteYearlyRecurrence");
							break;

						//
						// element AB.ELEMENT.RelativeYearlyRecurrence
						//
						case "RelativeYearlyRecurrence":
							relativeYearlyReader = RelativeYearlyRecurrenceReader.UE("RelativeYearlyRecurrence");
							target.D = relativeYearlyReader.WE(reader.ReadSubtree());
							TE(reader, "RelativeYearlyRecurrence");
							break;

						//
						// element AB.ELEMENT.YearlyRegeneration
						//
						case "YearlyRegeneration":
							yearlyRegenerationReader = IntervalPatternReader.UE("YearlyRegeneration");
							target.D = yearlyRegenerationReader.WE(reader.ReadSubtree());
							TE(reader, "YearlyRegeneration");
							break;

						//
						// element AB.ELEMENT.AbsoluteMonthlyRecurrence
						//
						case "AbsoluteMonthlyRecurrence":
							absoluteMonthlyReader = AbsoluteMonthlyRecurrenceReader.UE("AbsoluteMonthlyRecurrence");
							target.D = absoluteMonthlyReader.WE(reader.ReadSubtree());
							TE(reader, "AbsoluteMonthlyRecurrence");
							break;

						//
						// element AB.ELEMENT.DailyRecurrence
						//
						case "DailyRecurrence":
							dailyRecurrenceReader = DailyRecurrenceReader.UE("DailyRecurrence");
							target.D = dailyRecurrenceReader.WE(reader.ReadSubtree());
							TE(reader, "DailyRecurrence");
							break;

						//
						// element AB.ELEMENT.DailyRegeneration
						//
						case "DailyRegeneration":
							dailyRegenerationReader = XP.UE("DailyRegeneration");
							target.D = dailyRegenerationReader.WE(reader.ReadSubtree());
							TE(reader, "DailyRegeneration");
							break;

						//
						// element AB.ELEMENT.MonthlyRegeneration
						//
						case "MonthlyRegeneration":
							monthlyRegenerationReader = BP.UE("MonthlyRegeneration");
							target.D = monthlyRegenerationReader.WE(reader.ReadSubtree());
							TE(reader, "MonthlyRegeneration");
							break;

						//
						// element AB.ELEMENT.RelativeMonthlyRecurrence
						//
						case "RelativeMonthlyRecurrence":
							relativeMonthlyReader = RelativeMonthlyRecurrenceReader.UE("RelativeMonthlyRecurrence");
							target.D = relativeMonthlyReader.WE(reader.ReadSubtree());
							TE(reader, "RelativeMonthlyRecurrence");
							break;

						//
						// element AB.ELEMENT.WeeklyRecurrence
						//
						case "WeeklyRecurrence":
							weeklyRecurrenceReader = WeeklyRecurrenceReader.UE("WeeklyRecurrence");
							target.D = weeklyRecurrenceReader.WE(reader.ReadSubtree());
							TE(reader, "WeeklyRecurrence");
							break;

						//
						// element AB.ELEMENT.WeeklyRegeneration
						//
						case "WeeklyRegeneration":
							weeklyRegenerationReader = FP.UE("WeeklyRegeneration");
							target.D = weeklyRegenerationReader.WE(reader.ReadSubtree());
							TE(reader, "WeeklyRegeneration");
							break;

						//
						// element AB.ELEMENT.NoEndRecurrence
						//
						case "NoEndRecurrence":
							noEndReader = WI.UE("NoEndRecurrence");
							// Any range element overwrites C. If a reply held two range elements,
							// the earlier one would be lost.
							target.C = noEndReader.WE(reader.ReadSubtree());
							TE(reader, "NoEndRecurrence");
							break;

						//
						// element AB.ELEMENT.EndDateRecurrence
						//
						case "EndDateRecurrence":
							endDateReader = DI.UE("EndDateRecurrence");
							target.C = endDateReader.WE(reader.ReadSubtree());
							TE(reader, "EndDateRecurrence");
							break;

						//
						// element AB.ELEMENT.NumberedRecurrence
						//
						case "NumberedRecurrence":
							numberedReader = CI.UE("NumberedRecurrence");
							target.C = numberedReader.WE(reader.ReadSubtree());
							TE(reader, "NumberedRecurrence");
							break;
					}
				}
				
				if(YE)
				{
					AE(reader);
				}
							
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a header into a POY. The element named HeaderName sets D, and text content sets C.
    /// </summary>
    internal class TB: BE<POY> 
	{
		public TB(string name) : base(name)
		{
		}
        
		public static TB UE(string name)
		{
			TB instance = ZE.R<TB>(name);
			if(instance == null)
			{
				instance = new TB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, POY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element TB.ELEMENT.HeaderName
					//
					switch(reader.LocalName)
					{
						case "HeaderName":

							// ReadContentAsString concatenates the text content at the current
							// position and moves the reader past it.
							target.D = reader.ReadContentAsString();
                    
						break;
					}
				}

				//
				// element TB.ELEMENT.HeaderValue
				//
				if (reader.NodeType == XmlNodeType.Text)
				{

					target.C = reader.Value;
                    
				}

				if(YE)
				{
					AE(reader);
				}
							
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an identifier element into an IOY. Every element goes to the shared PH reader, so this
    /// class adds no fields of its own.
    /// </summary>
    internal class JB: BE<IOY> 
	{
		private PH inner;

		public JB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static JB UE(string name)
		{
			JB instance = ZE.R<JB>(name);
			if(instance == null)
			{
				instance = new JB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, IOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element JB.ELEMENT.AnyIdentifier
					//
					this.inner.WE(reader, target);
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an account descriptor through JB. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class RB: BE<BOY> 
	{
		private JB inner;
		public RB(string name) : base(name)
		{
			this.inner = JB.UE(null);
		}
        
		public static RB UE(string name)
		{
			RB instance = ZE.R<RB>(name);
			if(instance == null)
			{
				instance = new RB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, BOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element RB.ELEMENT.AccountDescriptor
					//
					this.inner.WE(reader, target);
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads allowed response actions through JB. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class QB: BE<FOY> 
	{
		private JB inner;
		public QB(string name) : base(name)
		{
			this.inner = JB.UE(null);
		}
        
		public static QB UE(string name)
		{
			QB instance = ZE.R<QB>(name);
			if(instance == null)
			{
				instance = new QB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, FOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element QB.ELEMENT.AllowedResponseActions
					//
					this.inner.WE(reader, target);
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads excluded occurrences by passing every element to the shared PH reader.
    /// </summary>
    internal class KB: BE<XOY> 
	{
		private PH inner;

		public KB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static KB UE(string name)
		{
			KB instance = ZE.R<KB>(name);
			if(instance == null)
			{
				instance = new KB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, XOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element KB.ELEMENT.ExcludedOccurrences
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a FileAs element by passing every element to the shared PH reader. GB relies on this
    /// class as its fallback.
    /// </summary>
    internal class UB: BE<MOY> 
	{
		private PH inner;

		public UB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static UB UE(string name)
		{
			UB instance = ZE.R<UB>(name);
			if(instance == null)
			{
				instance = new UB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, MOY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element UB.ELEMENT.FileAs
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	

    /// <summary>
    /// Reads an item whose NewBodyContent is read separately. All other elements go through UB and
    /// from there to PH.
    /// </summary>
    internal class GB: BE<DAY> 
	{
		private UB inner;
		private OP bodyContentReader;

		public GB(string name) : base(name)
		{
			this.inner = UB.UE(null);
		}
        
		public static GB UE(string name)
		{
			GB instance = ZE.R<GB>(name);
			if(instance == null)
			{
				instance = new GB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, DAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element GB.ELEMENT.NewBodyContent
					//
					switch(reader.LocalName)
	                {
						
						case "NewBodyContent":
							bodyContentReader = OP.UE("NewBodyContent");
							// The body is read as a whole subtree by the cached OP reader and
							// replaces QU.
							target.QU = bodyContentReader.WE(reader.ReadSubtree());
							TE(reader, "NewBodyContent");
							break;
						default:
							this.inner.WE(reader, target);
							break;
					}
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an Item through GB, so NewBodyContent is handled and everything else falls through to
    /// UB.
    /// </summary>
    internal class LB: BE<CAY> 
	{
		private GB inner;
		public LB(string name) : base(name)
		{
			this.inner = GB.UE(null);
		}
        
		public static LB UE(string name)
		{
			LB instance = ZE.R<LB>(name);
			if(instance == null)
			{
				instance = new LB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, CAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element LB.ELEMENT.Item
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Folder through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class NB: BE<WAY> 
	{
		private GB inner;
		public NB(string name) : base(name)
		{
			this.inner = GB.UE(null);
		}
        
		public static NB UE(string name)
		{
			NB instance = ZE.R<NB>(name);
			if(instance == null)
			{
				instance = new NB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, WAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element NB.ELEMENT.Folder
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Folder through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class EB: BE<YAY> 
	{
		private GB inner;
		public EB(string name) : base(name)
		{
			this.inner = GB.UE(null);
		}
        
		public static EB UE(string name)
		{
			EB instance = ZE.R<EB>(name);
			if(instance == null)
			{
				instance = new EB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, YAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element EB.ELEMENT.Folder
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an Item through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class SB: BE<OAY> 
	{
		private GB inner;
		public SB(string name) : base(name)
		{
			this.inner = GB.UE(null);
		}
        
		public static SB UE(string name)
		{
			SB instance = ZE.R<SB>(name);
			if(instance == null)
			{
				instance = new SB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, OAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element SB.ELEMENT.Item
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	

    /// <summary>
    /// Reads required attendees by passing every element to the shared BH reader.
    /// </summary>
    internal class VB: BE<AAY> 
	{
		private BH inner;
		public VB(string name) : base(name)
		{
			this.inner = BH.UE(null);
		}
        
		public static VB UE(string name)
		{
			VB instance = ZE.R<VB>(name);
			if(instance == null)
			{
				instance = new VB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, AAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element VB.ELEMENT.RequiredAttendees
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader. HB relies on this
    /// class as its fallback.
    /// </summary>
    internal class ZB: BE<TAY> 
	{
		private PH inner;

		public ZB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static ZB UE(string name)
		{
			ZB instance = ZE.R<ZB>(name);
			if(instance == null)
			{
				instance = new ZB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, TAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element ZB.ELEMENT.Body
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Works like GB, but its fallback is ZB instead of UB. NewBodyContent is still read here
    /// first.
    /// </summary>
    internal class HB: BE<JAY> 
	{
		private ZB inner;
		private OP bodyContentReader;

		public HB(string name) : base(name)
		{
			this.inner = ZB.UE(null);
		}
        
		public static HB UE(string name)
		{
			HB instance = ZE.R<HB>(name);
			if(instance == null)
			{
				instance = new HB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, JAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element HB.ELEMENT.NewBodyContent
					//
					switch(reader.LocalName)
	                {
						
						case "NewBodyContent":
							bodyContentReader = OP.UE("NewBodyContent");
							target.QU = bodyContentReader.WE(reader.ReadSubtree());
							TE(reader, "NewBodyContent");
							break;
						default:
							this.inner.WE(reader, target);
							break;
					}
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader.
    /// </summary>
    internal class PB: BE<RAY> 
	{
		private PH inner;

		public PB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static PB UE(string name)
		{
			PB instance = ZE.R<PB>(name);
			if(instance == null)
			{
				instance = new PB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, RAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element PB.ELEMENT.Body
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader.
    /// </summary>
    internal class IB: BE<QAY> 
	{
		private PH inner;

		public IB(string name) : base(name)
		{
			this.inner = PH.UE(null);
		}
        
		public static IB UE(string name)
		{
			IB instance = ZE.R<IB>(name);
			if(instance == null)
			{
				instance = new IB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, QAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element IB.ELEMENT.Body
					//
					this.inner.WE(reader, target);
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a reference attachment by passing every element to the shared BH reader.
    /// </summary>
    internal class BB: BE<KAY> 
	{
		private BH inner;

		public BB(string name) : base(name)
		{
			this.inner = BH.UE(null);
		}
        
		public static BB UE(string name)
		{
			BB instance = ZE.R<BB>(name);
			if(instance == null)
			{
				instance = new BB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, KAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element BB.ELEMENT.ReferenceAttachment
					//
					this.inner.WE(reader, target);
				}
							
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads folder permission switches into a UAY. Only ViewPrivateItems records whether it was
    /// present. For the others, a missing element and "false" leave the target looking the same.
    /// </summary>
    internal class FB: BE<UAY> 
	{
		public FB(string name) : base(name)
		{
		}
        
		public static FB UE(string name)
		{
			FB instance = ZE.R<FB>(name);
			if(instance == null)
			{
				instance = new FB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, UAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					switch(reader.LocalName)   
					{
						//
						// element FB.ELEMENT.CreateAssociated
						//
						case "CreateAssociated":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// There is no presence flag here. An empty or missing element
								// leaves D at whatever value the target already held.
								target.D = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.CreateContents
						//
						case "CreateContents":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.C = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.CreateHierarchy
						//
						case "CreateHierarchy":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.O = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.Delete
						//
						case "Delete":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.A = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.Modify
						//
						case "Modify":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.T = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.Read
						//
						case "Read":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.J = Convert.ToBoolean(value);
							}
							break;

						//
						// element FB.ELEMENT.ViewPrivateItems
						//
						case "ViewPrivateItems":
							if(reader.IsEmptyElement == false)
							{                    
								reader.Read();
								string value = reader.Value;
								target.R = Convert.ToBoolean(value);
								// ViewPrivateItems alone sets a presence flag, Q. Callers can
								// therefore tell a missing value from an explicit false.
								target.Q = true;
							}
							break;
					}
				}
				
				if(YE)
				{
					AE(reader);
				}
							
			}
			while(RE(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads follow-up flag fields into a GAY. Each date sets its own presence flag, while
    /// FlagStatus has none.
    /// </summary>
    internal class XB: BE<GAY> 
	{
		public XB(string name) : base(name)
		{
		}
        
		public static XB UE(string name)
		{
			XB instance = ZE.R<XB>(name);
			if(instance == null)
			{
				instance = new XB(name);
				ZE.Q(instance);   
			}
			return(instance);
		}
		
		public override void
		WE(XmlReader reader, GAY target)
		{
			if(OE(reader))
			{
				AE(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					switch(reader.LocalName)
	                {
						//
						// element XB.ELEMENT.FlagStatus
						//
						case "FlagStatus":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The status text is mapped through BSC.D, which decides what text
								// is accepted.
								target.D = BSC.D(value);
							}
							break;

						//
						// element XB.ELEMENT.StartDate
						//
						case "StartDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The date is parsed with the current culture, and an explicit
								// offset or Z suffix is converted to local time.
								target.C = Convert.ToDateTime(value);
								target.O = true;
							}
							break;

						//
						// element XB.ELEMENT.DueDate
						//
						case "DueDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.A = Convert.ToDateTime(value);
								target.T = true;
							}
							break;

						//
						// element XB.ELEMENT.CompleteDate
						//
						case "CompleteDate":
							if(reader.IsEmptyElement == false)
							{                    
								reader.Read();
								string value = reader.Value;
								target.J = Convert.ToDateTime(value);
								target.R = true;
							}
							break;
					}
				}
				
				if(YE)
				{
					AE(reader);
				}
				
			}
			while(RE(reader));
                    
		}
	}
}
