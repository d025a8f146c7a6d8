using System;

using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a task element into a ZOY. It handles the task-specific children itself and passes
    /// every other element to a shared ItemReader.
    /// </summary>
    internal class OB: XmlObjectReader<ZOY> 
	{
		/// <summary>
		/// This is the shared ItemReader registered under a null name. The default branch sends it
		/// every element this class does not name.
		/// </summary>
		private ItemReader inner;
		/// <summary>
		/// This field is reassigned on every Recurrence element. Because instances are cached and
		/// shared, two parses running at once on the same OB would share this field.
		/// </summary>
		private AB recurrenceReader;

		public OB(string name) : base(name)
		{
			this.inner = ItemReader.GetReader(null);
		}
        
		/// <summary>
		/// Returns the instance cached in XmlReaderCache under this name, creating and registering it on first
		/// use. Every later call with the same name gets the same object, so instance fields must
		/// not hold per-document state.
		/// </summary>
		public static OB GetReader(string name)
		{
			OB instance = XmlReaderCache.Find<OB>(name);
			if(instance == null)
			{
				instance = new OB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ZOY target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
								target.ActualWork = Convert.ToInt32(value);
								// Each numeric, date or boolean value has a companion flag set to
								// true. This lets callers tell a value the server sent from the
								// type's default, for example 0 or DateTime.MinValue.
								target.ActualWorkSpecified = true;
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
								target.AssignedTime = Convert.ToDateTime(value);
								target.AssignedTimeSpecified = true;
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
								target.BillingInformation = value;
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
								target.ChangeCount = Convert.ToInt32(value);
								target.ChangeCountSpecified = true;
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

								while(HasSubtreeNodes(items))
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
									Advance(items);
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
								target.CompleteDate = Convert.ToDateTime(value);
								target.CompleteDateSpecified = true;
							}
							break;

						//
						// element OB.ELEMENT.Contacts
						//
						case "Contacts":
							{
								System.Xml.XmlReader items = reader.ReadSubtree();
								List<string> values = new List<string>();

								while(HasSubtreeNodes(items))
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
									Advance(items);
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
								target.DelegationState = HSC.Parse(value);
								target.DelegationStateSpecified = true;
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
								target.Delegator = value;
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
								target.DueDate = Convert.ToDateTime(value);
								target.DueDateSpecified = true;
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
								target.IsAssignmentEditable = Convert.ToInt32(value);
								target.IsAssignmentEditableSpecified = true;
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
								target.IsComplete = Convert.ToBoolean(value);
								target.IsCompleteSpecified = true;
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
								target.IsRecurring = Convert.ToBoolean(value);
								target.IsRecurringSpecified = true;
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
								target.IsTeamTask = Convert.ToBoolean(value);
								target.IsTeamTaskSpecified = true;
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
								target.Mileage = value;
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
								target.Owner = value;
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
								target.PercentComplete = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
								target.PercentCompleteSpecified = true;
							}
							break;

						//
						// element OB.ELEMENT.Recurrence
						//
						case "Recurrence":
							// The Recurrence element is read as a whole by the cached AB reader.
							// The result replaces anything LT held before.
							recurrenceReader = AB.GetReader("Recurrence");
							target.Recurrence = recurrenceReader.Read(reader.ReadSubtree());
							// SkipToEndElement is called with the same element name after the subtree has been
							// consumed, before the main loop continues.
							SkipToEndElement(reader, "Recurrence");
							break;

						//
						// element OB.ELEMENT.StartDate
						//
						case "StartDate":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.StartDate = Convert.ToDateTime(value);
								target.StartDateSpecified = true;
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
								target.Status = PSC.Parse(value);
								target.StatusSpecified = true;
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
								target.StatusDescription = value;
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
								target.TotalWork = Convert.ToInt32(value);
								target.TotalWorkSpecified = true;
							}
							break;

						// Every element not named above goes to the shared base reader. It fills
						// fields common to more kinds of item.
						default:
							this.inner.Read(reader, target);
							break;
					}
				}

				if(NeedsAdvance)
				{
					Advance(reader);
				}
							
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Recurrence element into a HOY. The pattern elements all write D and the range
    /// elements all write C, so each group keeps only the last matching child.
    /// </summary>
    internal class AB: XmlObjectReader<HOY> 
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
        
		public static AB GetReader(string name)
		{
			AB instance = XmlReaderCache.Find<AB>(name);
			if(instance == null)
			{
				instance = new AB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, HOY target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
							absoluteYearlyReader = AbsoluteYearlyRecurrenceReader.GetReader("AbsoluteYearlyRecurrence");
							// Any pattern element overwrites D. If a reply held two pattern
							// elements, the earlier one would be lost.
							target.D = absoluteYearlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AbsoluteYearlyRecurrence");
							break;

						//
						// element AB.ELEMENT.RelativeYearlyRecurrence
						//
						case "RelativeYearlyRecurrence":
							relativeYearlyReader = RelativeYearlyRecurrenceReader.GetReader("RelativeYearlyRecurrence");
							target.D = relativeYearlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "RelativeYearlyRecurrence");
							break;

						//
						// element AB.ELEMENT.YearlyRegeneration
						//
						case "YearlyRegeneration":
							yearlyRegenerationReader = IntervalPatternReader.GetReader("YearlyRegeneration");
							target.D = yearlyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "YearlyRegeneration");
							break;

						//
						// element AB.ELEMENT.AbsoluteMonthlyRecurrence
						//
						case "AbsoluteMonthlyRecurrence":
							absoluteMonthlyReader = AbsoluteMonthlyRecurrenceReader.GetReader("AbsoluteMonthlyRecurrence");
							target.D = absoluteMonthlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AbsoluteMonthlyRecurrence");
							break;

						//
						// element AB.ELEMENT.DailyRecurrence
						//
						case "DailyRecurrence":
							dailyRecurrenceReader = DailyRecurrenceReader.GetReader("DailyRecurrence");
							target.D = dailyRecurrenceReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DailyRecurrence");
							break;

						//
						// element AB.ELEMENT.DailyRegeneration
						//
						case "DailyRegeneration":
							dailyRegenerationReader = XP.GetReader("DailyRegeneration");
							target.D = dailyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DailyRegeneration");
							break;

						//
						// element AB.ELEMENT.MonthlyRegeneration
						//
						case "MonthlyRegeneration":
							monthlyRegenerationReader = BP.GetReader("MonthlyRegeneration");
							target.D = monthlyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "MonthlyRegeneration");
							break;

						//
						// element AB.ELEMENT.RelativeMonthlyRecurrence
						//
						case "RelativeMonthlyRecurrence":
							relativeMonthlyReader = RelativeMonthlyRecurrenceReader.GetReader("RelativeMonthlyRecurrence");
							target.D = relativeMonthlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "RelativeMonthlyRecurrence");
							break;

						//
						// element AB.ELEMENT.WeeklyRecurrence
						//
						case "WeeklyRecurrence":
							weeklyRecurrenceReader = WeeklyRecurrenceReader.GetReader("WeeklyRecurrence");
							target.D = weeklyRecurrenceReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "WeeklyRecurrence");
							break;

						//
						// element AB.ELEMENT.WeeklyRegeneration
						//
						case "WeeklyRegeneration":
							weeklyRegenerationReader = FP.GetReader("WeeklyRegeneration");
							target.D = weeklyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "WeeklyRegeneration");
							break;

						//
						// element AB.ELEMENT.NoEndRecurrence
						//
						case "NoEndRecurrence":
							noEndReader = WI.GetReader("NoEndRecurrence");
							// Any range element overwrites C. If a reply held two range elements,
							// the earlier one would be lost.
							target.C = noEndReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NoEndRecurrence");
							break;

						//
						// element AB.ELEMENT.EndDateRecurrence
						//
						case "EndDateRecurrence":
							endDateReader = DI.GetReader("EndDateRecurrence");
							target.C = endDateReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "EndDateRecurrence");
							break;

						//
						// element AB.ELEMENT.NumberedRecurrence
						//
						case "NumberedRecurrence":
							numberedReader = CI.GetReader("NumberedRecurrence");
							target.C = numberedReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NumberedRecurrence");
							break;
					}
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
							
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a header into an InternetMessageHeader. The element named HeaderName sets HeaderName, and text content sets C.
    /// </summary>
    internal class TB: XmlObjectReader<InternetMessageHeader> 
	{
		public TB(string name) : base(name)
		{
		}
        
		public static TB GetReader(string name)
		{
			TB instance = XmlReaderCache.Find<TB>(name);
			if(instance == null)
			{
				instance = new TB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, InternetMessageHeader target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
							target.HeaderName = reader.ReadContentAsString();
                    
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

				if(NeedsAdvance)
				{
					Advance(reader);
				}
							
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an identifier element into a ReferenceItemResponse. Every element goes to the shared PH reader, so this
    /// class adds no fields of its own.
    /// </summary>
    internal class JB: XmlObjectReader<ReferenceItemResponse> 
	{
		private PH inner;

		public JB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static JB GetReader(string name)
		{
			JB instance = XmlReaderCache.Find<JB>(name);
			if(instance == null)
			{
				instance = new JB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ReferenceItemResponse target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element JB.ELEMENT.AnyIdentifier
					//
					this.inner.Read(reader, target);
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an account descriptor through JB. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class RB: XmlObjectReader<AcceptSharingInvitation> 
	{
		private JB inner;
		public RB(string name) : base(name)
		{
			this.inner = JB.GetReader(null);
		}
        
		public static RB GetReader(string name)
		{
			RB instance = XmlReaderCache.Find<RB>(name);
			if(instance == null)
			{
				instance = new RB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, AcceptSharingInvitation target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element RB.ELEMENT.AccountDescriptor
					//
					this.inner.Read(reader, target);
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads allowed response actions through JB. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class QB: XmlObjectReader<SuppressReadReceipt> 
	{
		private JB inner;
		public QB(string name) : base(name)
		{
			this.inner = JB.GetReader(null);
		}
        
		public static QB GetReader(string name)
		{
			QB instance = XmlReaderCache.Find<QB>(name);
			if(instance == null)
			{
				instance = new QB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, SuppressReadReceipt target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element QB.ELEMENT.AllowedResponseActions
					//
					this.inner.Read(reader, target);
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads excluded occurrences by passing every element to the shared PH reader.
    /// </summary>
    internal class KB: XmlObjectReader<AddItemToMyCalendar> 
	{
		private PH inner;

		public KB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static KB GetReader(string name)
		{
			KB instance = XmlReaderCache.Find<KB>(name);
			if(instance == null)
			{
				instance = new KB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, AddItemToMyCalendar target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element KB.ELEMENT.ExcludedOccurrences
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a FileAs element by passing every element to the shared PH reader. GB relies on this
    /// class as its fallback.
    /// </summary>
    internal class UB: XmlObjectReader<SmartResponseBase> 
	{
		private PH inner;

		public UB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static UB GetReader(string name)
		{
			UB instance = XmlReaderCache.Find<UB>(name);
			if(instance == null)
			{
				instance = new UB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, SmartResponseBase target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element UB.ELEMENT.FileAs
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	

    /// <summary>
    /// Reads an item whose NewBodyContent is read separately. All other elements go through UB and
    /// from there to PH.
    /// </summary>
    internal class GB: XmlObjectReader<SmartResponse> 
	{
		private UB inner;
		private BodyReader bodyContentReader;

		public GB(string name) : base(name)
		{
			this.inner = UB.GetReader(null);
		}
        
		public static GB GetReader(string name)
		{
			GB instance = XmlReaderCache.Find<GB>(name);
			if(instance == null)
			{
				instance = new GB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, SmartResponse target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
							bodyContentReader = BodyReader.GetReader("NewBodyContent");
							// The body is read as a whole subtree by the cached BodyReader and
							// replaces QU.
							target.NewBodyContent = bodyContentReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NewBodyContent");
							break;
						default:
							this.inner.Read(reader, target);
							break;
					}
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an Item through GB, so NewBodyContent is handled and everything else falls through to
    /// UB.
    /// </summary>
    internal class LB: XmlObjectReader<CancelCalendarItem> 
	{
		private GB inner;
		public LB(string name) : base(name)
		{
			this.inner = GB.GetReader(null);
		}
        
		public static LB GetReader(string name)
		{
			LB instance = XmlReaderCache.Find<LB>(name);
			if(instance == null)
			{
				instance = new LB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, CancelCalendarItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element LB.ELEMENT.Item
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Folder through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class NB: XmlObjectReader<ForwardItem> 
	{
		private GB inner;
		public NB(string name) : base(name)
		{
			this.inner = GB.GetReader(null);
		}
        
		public static NB GetReader(string name)
		{
			NB instance = XmlReaderCache.Find<NB>(name);
			if(instance == null)
			{
				instance = new NB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ForwardItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element NB.ELEMENT.Folder
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Folder through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class EB: XmlObjectReader<ReplyAllToItem> 
	{
		private GB inner;
		public EB(string name) : base(name)
		{
			this.inner = GB.GetReader(null);
		}
        
		public static EB GetReader(string name)
		{
			EB instance = XmlReaderCache.Find<EB>(name);
			if(instance == null)
			{
				instance = new EB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ReplyAllToItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element EB.ELEMENT.Folder
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads an Item through GB, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class SB: XmlObjectReader<ReplyToItem> 
	{
		private GB inner;
		public SB(string name) : base(name)
		{
			this.inner = GB.GetReader(null);
		}
        
		public static SB GetReader(string name)
		{
			SB instance = XmlReaderCache.Find<SB>(name);
			if(instance == null)
			{
				instance = new SB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ReplyToItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element SB.ELEMENT.Item
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	

    /// <summary>
    /// Reads required attendees by passing every element to the shared MeetingRegistrationResponseObjectReader.
    /// </summary>
    internal class VB: XmlObjectReader<AAY> 
	{
		private MeetingRegistrationResponseObjectReader inner;
		public VB(string name) : base(name)
		{
			this.inner = MeetingRegistrationResponseObjectReader.GetReader(null);
		}
        
		public static VB GetReader(string name)
		{
			VB instance = XmlReaderCache.Find<VB>(name);
			if(instance == null)
			{
				instance = new VB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, AAY target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element VB.ELEMENT.RequiredAttendees
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader. HB relies on this
    /// class as its fallback.
    /// </summary>
    internal class ZB: XmlObjectReader<PostReplyItemBase> 
	{
		private PH inner;

		public ZB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static ZB GetReader(string name)
		{
			ZB instance = XmlReaderCache.Find<ZB>(name);
			if(instance == null)
			{
				instance = new ZB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, PostReplyItemBase target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element ZB.ELEMENT.Body
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Works like GB, but its fallback is ZB instead of UB. NewBodyContent is still read here
    /// first.
    /// </summary>
    internal class HB: XmlObjectReader<PostReplyItem> 
	{
		private ZB inner;
		private BodyReader bodyContentReader;

		public HB(string name) : base(name)
		{
			this.inner = ZB.GetReader(null);
		}
        
		public static HB GetReader(string name)
		{
			HB instance = XmlReaderCache.Find<HB>(name);
			if(instance == null)
			{
				instance = new HB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, PostReplyItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
							bodyContentReader = BodyReader.GetReader("NewBodyContent");
							target.NewBodyContent = bodyContentReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NewBodyContent");
							break;
						default:
							this.inner.Read(reader, target);
							break;
					}
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader.
    /// </summary>
    internal class PB: XmlObjectReader<ProposeNewTime> 
	{
		private PH inner;

		public PB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static PB GetReader(string name)
		{
			PB instance = XmlReaderCache.Find<PB>(name);
			if(instance == null)
			{
				instance = new PB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, ProposeNewTime target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element PB.ELEMENT.Body
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Body element by passing every element to the shared PH reader.
    /// </summary>
    internal class IB: XmlObjectReader<RemoveItem> 
	{
		private PH inner;

		public IB(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static IB GetReader(string name)
		{
			IB instance = XmlReaderCache.Find<IB>(name);
			if(instance == null)
			{
				instance = new IB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, RemoveItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element IB.ELEMENT.Body
					//
					this.inner.Read(reader, target);
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a reference attachment by passing every element to the shared MeetingRegistrationResponseObjectReader.
    /// </summary>
    internal class BB: XmlObjectReader<TentativelyAcceptItem> 
	{
		private MeetingRegistrationResponseObjectReader inner;

		public BB(string name) : base(name)
		{
			this.inner = MeetingRegistrationResponseObjectReader.GetReader(null);
		}
        
		public static BB GetReader(string name)
		{
			BB instance = XmlReaderCache.Find<BB>(name);
			if(instance == null)
			{
				instance = new BB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, TentativelyAcceptItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element BB.ELEMENT.ReferenceAttachment
					//
					this.inner.Read(reader, target);
				}
							
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads folder permission switches into an EffectiveRights. Only ViewPrivateItems records whether it was
    /// present. For the others, a missing element and "false" leave the target looking the same.
    /// </summary>
    internal class FB: XmlObjectReader<EffectiveRights> 
	{
		public FB(string name) : base(name)
		{
		}
        
		public static FB GetReader(string name)
		{
			FB instance = XmlReaderCache.Find<FB>(name);
			if(instance == null)
			{
				instance = new FB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, EffectiveRights target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
								target.CreateAssociated = Convert.ToBoolean(value);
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
								target.CreateContents = Convert.ToBoolean(value);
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
								target.CreateHierarchy = Convert.ToBoolean(value);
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
								target.Delete = Convert.ToBoolean(value);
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
								target.Modify = Convert.ToBoolean(value);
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
								target.Read = Convert.ToBoolean(value);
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
								target.ViewPrivateItems = Convert.ToBoolean(value);
								// ViewPrivateItems alone sets a presence flag, Q. Callers can
								// therefore tell a missing value from an explicit false.
								target.ViewPrivateItemsSpecified = true;
							}
							break;
					}
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
							
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads follow-up flag fields into a Flag. Each date sets its own presence flag, while
    /// FlagStatus has none.
    /// </summary>
    internal class XB: XmlObjectReader<Flag> 
	{
		public XB(string name) : base(name)
		{
		}
        
		public static XB GetReader(string name)
		{
			XB instance = XmlReaderCache.Find<XB>(name);
			if(instance == null)
			{
				instance = new XB(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, Flag target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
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
								target.FlagStatus = BSC.Parse(value);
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
								target.StartDate = Convert.ToDateTime(value);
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
								target.DueDate = Convert.ToDateTime(value);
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
								target.CompleteDate = Convert.ToDateTime(value);
								target.R = true;
							}
							break;
					}
				}
				
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
}
