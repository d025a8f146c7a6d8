/*
 * Turns Exchange XML replies into objects. Each reader class walks an XmlReader with a single
 * do-while loop. It matches element local names, then either copies their text into the target's
 * properties or hands the node to another reader. Readers come from static GetReader methods,
 * which look in XmlReaderCache and create and register an instance only when none is found, so
 * instances are reused across parses. Many readers hold only a fallback fetched with
 * GetReader(null) and pass every element to it, forming chains such as CancelCalendarItemReader to
 * SmartResponseReader to SmartResponseBaseReader. Nested parts such as Recurrence and
 * NewBodyContent are read from a ReadSubtree reader by a separate cached reader.
 */
using System;

using System.Xml;
using System.Collections.Generic;

namespace Rebex.Exchange
{
    /// <summary>
    /// Reads a task element into a TaskItem. It handles the task-specific children itself and passes
    /// every other element to a shared ItemReader.
    /// </summary>
    internal class TaskReader: XmlObjectReader<TaskItem> 
	{
		/// <summary>
		/// This is the shared ItemReader registered under a null name. The default branch sends it
		/// every element this class does not name.
		/// </summary>
		private ItemReader inner;
		/// <summary>
		/// This field is reassigned on every Recurrence element. Because instances are cached and
		/// shared, two parses running at once on the same TaskReader would share this field.
		/// </summary>
		private TaskRecurrenceReader recurrenceReader;

		/// <summary>
		/// The fallback is fetched once here rather than on every Read call. GetReader builds a
		/// TaskReader only when the cache has no match, so this constructor runs once for each
		/// instance the cache keeps.
		/// </summary>
		public TaskReader(string name) : base(name)
		{
			this.inner = ItemReader.GetReader(null);
		}
        
		/// <summary>
		/// Returns the instance cached in XmlReaderCache under this name, creating and registering it on first
		/// use. Every later call with the same name gets the same object, so instance fields must
		/// not hold per-document state.
		/// </summary>
		public static TaskReader GetReader(string name)
		{
			// When a new reader is built, its constructor also asks for its own fallback under a
			// null name. The first request for a name can therefore create a whole chain of shared
			// readers, not just this one.
			TaskReader instance = XmlReaderCache.Find<TaskReader>(name);
			// Only a null result from Find leads to construction and Add, so a later call with the
			// same name returns the object this call registered.
			if(instance == null)
			{
				instance = new TaskReader(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		/// <summary>
		/// Fills the TaskItem passed in, in place, rather than returning a new one. Any property
		/// whose element is absent from the XML keeps whatever value the caller gave it before the
		/// call.
		/// </summary>
		public override void
		Read(XmlReader reader, TaskItem target)
		{
			// When IsAtStart reports true, the reader is moved once before the loop, so the first
			// switch does not run on the starting position. A reader from ReadSubtree, for
			// instance, begins in ReadState.Initial with NodeType None.
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			// Being a do-while, the body runs at least once, so the node the reader is on after
			// the start step is always examined before HasMoreNodes is asked.
			do
			{
				// Only element and attribute nodes reach the name switch. Text, white space and
				// end-element nodes skip it and go straight to the advance step.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					switch(reader.LocalName)
					{
						//
						// element TaskReader.ELEMENT.ActualWork
						//
						case "ActualWork":
							// Example: for <ActualWork>42</ActualWork>, IsEmptyElement is false,
							// Read moves onto the text node, ActualWork becomes 42 and
							// ActualWorkSpecified becomes true. For <ActualWork/>, nothing is
							// touched, so the flag keeps its earlier value and a self-closed
							// element counts as absent.
							if(reader.IsEmptyElement == false)
							{
								// Read steps from the start tag to its first child, whose Value is
								// the text. Convert.ToInt32 throws FormatException for text that
								// is not an integer and OverflowException for one such as
								// 3000000000, which is beyond Int32; in both cases the Specified
								// flag is never set.
								reader.Read();
								string value = reader.Value;
								target.ActualWork = Convert.ToInt32(value);
								target.ActualWorkSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.AssignedTime
						//
						case "AssignedTime":
							// Convert.ToDateTime parses with the current thread culture. Text
							// carrying a Z or an offset is turned into local time, so the stored
							// value depends on the machine's time zone.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.AssignedTime = Convert.ToDateTime(value);
								target.AssignedTimeSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.BillingInformation
						//
						case "BillingInformation":
							// No presence flag is written for text properties. An absent element
							// leaves BillingInformation as it was, while an element with a start
							// and end tag but no text makes Read land on the end tag, whose Value
							// is an empty string.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.BillingInformation = value;
							}
							break;

						//
						// element TaskReader.ELEMENT.ChangeCount
						//
						case "ChangeCount":
							// Same pattern as ActualWork: the count and its Specified flag change
							// together, and only when the element has content.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.ChangeCount = Convert.ToInt32(value);
								target.ChangeCountSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.Companies
						//
						case "Companies":
							{
								// ReadSubtree returns a reader limited to the Companies element
								// and its descendants. The outer reader must not be moved by other
								// code while that subtree reader is in use, and the loop stops
								// when HasSubtreeNodes reports false.
								System.Xml.XmlReader items = reader.ReadSubtree();
								// A fresh list for each Companies element means the resulting
								// array replaces any earlier Companies value instead of adding to
								// it. The array is empty, not null, when no String child is
								// collected.
								List<string> values = new List<string>();

								while(HasSubtreeNodes(items))
								{
									if(reader.NodeType == XmlNodeType.Element) 
									{
										switch(items.LocalName)
										{
											case "String":
												// Children named String are the only ones collected.
												// items.Read steps into the element so that Value is
												// its text, so for <String>X</String> the list gains
												// X, in document order.
												items.Read();
												string item = items.Value;
												values.Add(item);
												break;
										}
									}
									Advance(items);
								}

								target.Companies = values.ToArray();
							}
							break;

						//
						// element TaskReader.ELEMENT.CompleteDate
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
						// element TaskReader.ELEMENT.Contacts
						//
						case "Contacts":
							{
								// Contacts follows the Companies pattern exactly: only String
								// children count, and a new array replaces the property each time.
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

								target.Contacts = values.ToArray();
							}
							break;

						//
						// element TaskReader.ELEMENT.DelegationState
						//
						case "DelegationState":
							// DelegationStateSpecified is set only after the parser returns. If
							// Parse throws, the property and its flag are both left as they were.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The text is mapped through TaskDelegateStateTypeTextParser.Parse instead of Convert, so what
								// counts as valid text is decided there.
								target.DelegationState = TaskDelegateStateTypeTextParser.Parse(value);
								target.DelegationStateSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.Delegator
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
						// element TaskReader.ELEMENT.DueDate
						//
						case "DueDate":
							// A self-closed DueDate leaves both DueDate and DueDateSpecified
							// untouched. Otherwise both are set, unless Convert.ToDateTime throws
							// first.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.DueDate = Convert.ToDateTime(value);
								target.DueDateSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.IsAssignmentEditable
						//
						case "IsAssignmentEditable":
							// IsAssignmentEditable goes through Convert.ToInt32, so the text must
							// be an integer such as 1. Text such as true throws FormatException.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.IsAssignmentEditable = Convert.ToInt32(value);
								target.IsAssignmentEditableSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.IsComplete
						//
						case "IsComplete":
							// Convert.ToBoolean accepts true or false in any letter case, with
							// surrounding white space. Any other text, including 1 and 0, throws
							// FormatException before IsCompleteSpecified is set.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.IsComplete = Convert.ToBoolean(value);
								target.IsCompleteSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.IsRecurring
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
						// element TaskReader.ELEMENT.IsTeamTask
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
						// element TaskReader.ELEMENT.Mileage
						//
						case "Mileage":
							// Mileage is stored as raw text with no conversion, so any content is
							// accepted as it stands.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.Mileage = value;
							}
							break;

						//
						// element TaskReader.ELEMENT.Owner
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
						// element TaskReader.ELEMENT.PercentComplete
						//
						case "PercentComplete":
							// PercentComplete is parsed with InvariantCulture, so 50.5 gives 50.5
							// even on a machine whose culture uses a comma as the decimal
							// separator. The date fields above use the current culture instead.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.PercentComplete = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
								target.PercentCompleteSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.Recurrence
						//
						case "Recurrence":
							// The Recurrence element is read as a whole by the cached TaskRecurrenceReader reader.
							// The result replaces anything LT held before.
							recurrenceReader = TaskRecurrenceReader.GetReader("Recurrence");
							// Because ReadSubtree bounds the nested reader to the Recurrence
							// element, the recurrence reader cannot consume the task elements that
							// follow it. The outer reader stays untouched until that call returns.
							target.Recurrence = recurrenceReader.Read(reader.ReadSubtree());
							// SkipToEndElement is called with the same element name after the subtree has been
							// consumed, before the main loop continues.
							SkipToEndElement(reader, "Recurrence");
							break;

						//
						// element TaskReader.ELEMENT.StartDate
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
						// element TaskReader.ELEMENT.Status
						//
						case "Status":
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The text is mapped through TaskStatusTypeTextParser.Parse. The presence flag is set only
								// if that call returns without throwing.
								target.Status = TaskStatusTypeTextParser.Parse(value);
								target.StatusSpecified = true;
							}
							break;

						//
						// element TaskReader.ELEMENT.StatusDescription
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
						// element TaskReader.ELEMENT.TotalWork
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

						// Any name not listed above, including names the task format never uses,
						// goes to the fallback.
						default:
							// The outer reader itself is passed on, not a subtree, so the fallback
							// decides how far it moves. The same TaskItem object is the target, so
							// fields the fallback sets land on it.
							this.inner.Read(reader, target);
							break;
					}
				}

				// After every node, handled or not, NeedsAdvance decides whether this extra step
				// runs. HasMoreNodes then decides whether the loop continues from wherever the
				// reader now stands.
				if(NeedsAdvance)
				{
					Advance(reader);
				}
							
			}
			while(HasMoreNodes(reader));
                    
		}
	}
	


    /// <summary>
    /// Reads a Recurrence element into a TaskRecurrence. The pattern elements all write Pattern and the range
    /// elements all write Range, so each group keeps only the last matching child.
    /// </summary>
    internal class TaskRecurrenceReader: XmlObjectReader<TaskRecurrence> 
	{
		/// <summary>
		/// There is one field per child reader type. Each is overwritten with the cached instance
		/// when its element appears, so a field only ever points at the last reader used and holds
		/// no parsed data.
		/// </summary>
		private AbsoluteYearlyRecurrenceReader absoluteYearlyReader;
		private RelativeYearlyRecurrenceReader relativeYearlyReader;
		private IntervalPatternReader yearlyRegenerationReader;
		private AbsoluteMonthlyRecurrenceReader absoluteMonthlyReader;
		private DailyRecurrenceReader dailyRecurrenceReader;
		private DailyRegenerationReader dailyRegenerationReader;
		private MonthlyRegenerationReader monthlyRegenerationReader;
		private RelativeMonthlyRecurrenceReader relativeMonthlyReader;
		private WeeklyRecurrenceReader weeklyRecurrenceReader;
		private WeeklyRegenerationReader weeklyRegenerationReader;
		private NoEndRecurrenceReader noEndReader;
		private EndDateRecurrenceReader endDateReader;
		private NumberedRecurrenceReader numberedReader;


		/// <summary>
		/// Unlike TaskReader, this reader has no fallback, so the constructor adds nothing beyond
		/// the base class.
		/// </summary>
		public TaskRecurrenceReader(string name) : base(name)
		{
		}
        
		/// <summary>
		/// Same find-or-create lookup as TaskReader.GetReader, called with this type as the type
		/// argument and the given name.
		/// </summary>
		public static TaskRecurrenceReader GetReader(string name)
		{
			TaskRecurrenceReader instance = XmlReaderCache.Find<TaskRecurrenceReader>(name);
			if(instance == null)
			{
				instance = new TaskRecurrenceReader(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, TaskRecurrence target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					// There is no default branch. An element not listed matches nothing and only
					// goes through the advance step, so unknown recurrence children are skipped
					// without error.
					switch(reader.LocalName)
					{
						//
						// element TaskRecurrenceReader.ELEMENT.AbsoluteYearlyRecurrence
						//
						case "AbsoluteYearlyRecurrence":
							absoluteYearlyReader = AbsoluteYearlyRecurrenceReader.GetReader("AbsoluteYearlyRecurrence");
							// Any pattern element overwrites Pattern. If a reply held two pattern
							// elements, the earlier one would be lost.
							target.Pattern = absoluteYearlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AbsoluteYearlyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.RelativeYearlyRecurrence
						//
						case "RelativeYearlyRecurrence":
							relativeYearlyReader = RelativeYearlyRecurrenceReader.GetReader("RelativeYearlyRecurrence");
							target.Pattern = relativeYearlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "RelativeYearlyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.YearlyRegeneration
						//
						case "YearlyRegeneration":
							// YearlyRegeneration is read by IntervalPatternReader rather than by a
							// reader named after the element. The element name is still what is
							// handed to GetReader.
							yearlyRegenerationReader = IntervalPatternReader.GetReader("YearlyRegeneration");
							target.Pattern = yearlyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "YearlyRegeneration");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.AbsoluteMonthlyRecurrence
						//
						case "AbsoluteMonthlyRecurrence":
							absoluteMonthlyReader = AbsoluteMonthlyRecurrenceReader.GetReader("AbsoluteMonthlyRecurrence");
							target.Pattern = absoluteMonthlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "AbsoluteMonthlyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.DailyRecurrence
						//
						case "DailyRecurrence":
							dailyRecurrenceReader = DailyRecurrenceReader.GetReader("DailyRecurrence");
							target.Pattern = dailyRecurrenceReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DailyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.DailyRegeneration
						//
						case "DailyRegeneration":
							dailyRegenerationReader = DailyRegenerationReader.GetReader("DailyRegeneration");
							target.Pattern = dailyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "DailyRegeneration");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.MonthlyRegeneration
						//
						case "MonthlyRegeneration":
							monthlyRegenerationReader = MonthlyRegenerationReader.GetReader("MonthlyRegeneration");
							target.Pattern = monthlyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "MonthlyRegeneration");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.RelativeMonthlyRecurrence
						//
						case "RelativeMonthlyRecurrence":
							relativeMonthlyReader = RelativeMonthlyRecurrenceReader.GetReader("RelativeMonthlyRecurrence");
							target.Pattern = relativeMonthlyReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "RelativeMonthlyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.WeeklyRecurrence
						//
						case "WeeklyRecurrence":
							// Example: a Recurrence holding WeeklyRecurrence and then
							// NumberedRecurrence sets Pattern from the first and Range from the
							// second. The two groups write different properties, so they never
							// overwrite each other.
							weeklyRecurrenceReader = WeeklyRecurrenceReader.GetReader("WeeklyRecurrence");
							target.Pattern = weeklyRecurrenceReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "WeeklyRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.WeeklyRegeneration
						//
						case "WeeklyRegeneration":
							weeklyRegenerationReader = WeeklyRegenerationReader.GetReader("WeeklyRegeneration");
							target.Pattern = weeklyRegenerationReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "WeeklyRegeneration");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.NoEndRecurrence
						//
						case "NoEndRecurrence":
							noEndReader = NoEndRecurrenceReader.GetReader("NoEndRecurrence");
							// Any range element overwrites Range. If a reply held two range elements,
							// the earlier one would be lost.
							target.Range = noEndReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NoEndRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.EndDateRecurrence
						//
						case "EndDateRecurrence":
							endDateReader = EndDateRecurrenceReader.GetReader("EndDateRecurrence");
							target.Range = endDateReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "EndDateRecurrence");
							break;

						//
						// element TaskRecurrenceReader.ELEMENT.NumberedRecurrence
						//
						case "NumberedRecurrence":
							// Each range reader is fetched from the cache on every occurrence. The
							// field only keeps that reference between calls.
							numberedReader = NumberedRecurrenceReader.GetReader("NumberedRecurrence");
							target.Range = numberedReader.Read(reader.ReadSubtree());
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
    /// Reads a header into an InternetMessageHeader. The element named HeaderName sets HeaderName, and text content sets Value.
    /// </summary>
    internal class InternetMessageHeaderReader: XmlObjectReader<InternetMessageHeader> 
	{
		public InternetMessageHeaderReader(string name) : base(name)
		{
		}
        
		/// <summary>
		/// Same find-or-create lookup as the other readers. This reader has no fallback, so
		/// construction creates nothing else.
		/// </summary>
		public static InternetMessageHeaderReader GetReader(string name)
		{
			InternetMessageHeaderReader instance = XmlReaderCache.Find<InternetMessageHeaderReader>(name);
			if(instance == null)
			{
				instance = new InternetMessageHeaderReader(name);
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
				// HeaderName is the only name matched. Other elements and attributes pass through
				// untouched.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element InternetMessageHeaderReader.ELEMENT.HeaderName
					//
					switch(reader.LocalName)
					{
						case "HeaderName":

							// The name comes from ReadContentAsString on the current node, not
							// from stepping to a child node as the other readers' text fields do.
							target.HeaderName = reader.ReadContentAsString();
                    
						break;
					}
				}

				//
				// element InternetMessageHeaderReader.ELEMENT.HeaderValue
				//
				if (reader.NodeType == XmlNodeType.Text)
				{

					target.Value = reader.Value;
                    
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
    internal class ReferenceItemResponseReader: XmlObjectReader<ReferenceItemResponse> 
	{
		/// <summary>
		/// Fallback fetched once in the constructor under a null name. Every element or attribute
		/// node is passed to it.
		/// </summary>
		private PH inner;

		public ReferenceItemResponseReader(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static ReferenceItemResponseReader GetReader(string name)
		{
			ReferenceItemResponseReader instance = XmlReaderCache.Find<ReferenceItemResponseReader>(name);
			if(instance == null)
			{
				instance = new ReferenceItemResponseReader(name);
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

			// No name is checked here. Everything this reader does comes from the start step, the
			// loop and the advance steps around the fallback call.
			do
			{
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element ReferenceItemResponseReader.ELEMENT.AnyIdentifier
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
    /// Reads an account descriptor through ReferenceItemResponseReader. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class AcceptSharingInvitationReader: XmlObjectReader<AcceptSharingInvitation> 
	{
		private ReferenceItemResponseReader inner;
		public AcceptSharingInvitationReader(string name) : base(name)
		{
			// Fetching the fallback may construct a ReferenceItemResponseReader, whose constructor
			// in turn fetches its own fallback. The first use of this reader can therefore build a
			// two-level chain.
			this.inner = ReferenceItemResponseReader.GetReader(null);
		}
        
		public static AcceptSharingInvitationReader GetReader(string name)
		{
			AcceptSharingInvitationReader instance = XmlReaderCache.Find<AcceptSharingInvitationReader>(name);
			if(instance == null)
			{
				instance = new AcceptSharingInvitationReader(name);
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
				// The inner ReferenceItemResponseReader runs its own do-while over the same reader
				// until HasMoreNodes reports false. When it returns, this loop's NeedsAdvance and
				// HasMoreNodes steps see the reader wherever the inner loop left it.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element AcceptSharingInvitationReader.ELEMENT.AccountDescriptor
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
    /// Reads allowed response actions through ReferenceItemResponseReader. Every element is handled the same way as an
    /// identifier.
    /// </summary>
    internal class SuppressReadReceiptReader: XmlObjectReader<SuppressReadReceipt> 
	{
		private ReferenceItemResponseReader inner;
		public SuppressReadReceiptReader(string name) : base(name)
		{
			// Asks the cache for the ReferenceItemResponseReader under a null name, the same key
			// AcceptSharingInvitationReader uses, so both delegate to the object the cache returns
			// for that key.
			this.inner = ReferenceItemResponseReader.GetReader(null);
		}
        
		public static SuppressReadReceiptReader GetReader(string name)
		{
			SuppressReadReceiptReader instance = XmlReaderCache.Find<SuppressReadReceiptReader>(name);
			if(instance == null)
			{
				instance = new SuppressReadReceiptReader(name);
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
				// As in AcceptSharingInvitationReader, the SuppressReadReceipt target is handed
				// down unchanged, so values set by the inner reader land on it.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element SuppressReadReceiptReader.ELEMENT.AllowedResponseActions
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
    /// Matches no names of its own. Every element or attribute node of an AddItemToMyCalendar is
    /// handed, with the same target, to the fallback fetched in the constructor.
    /// </summary>
    internal class AddItemToMyCalendarReader: XmlObjectReader<AddItemToMyCalendar> 
	{
		private PH inner;

		public AddItemToMyCalendarReader(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static AddItemToMyCalendarReader GetReader(string name)
		{
			AddItemToMyCalendarReader instance = XmlReaderCache.Find<AddItemToMyCalendarReader>(name);
			if(instance == null)
			{
				instance = new AddItemToMyCalendarReader(name);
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
					// element AddItemToMyCalendarReader.ELEMENT.ExcludedOccurrences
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
    /// Reads a FileAs element by passing every element to the shared PH reader. SmartResponseReader relies on this
    /// class as its fallback.
    /// </summary>
    internal class SmartResponseBaseReader: XmlObjectReader<SmartResponseBase> 
	{
		private PH inner;

		public SmartResponseBaseReader(string name) : base(name)
		{
			// The fallback is fetched here under a null name. SmartResponseReader, through its own
			// constructor, can cause this reader to be created first.
			this.inner = PH.GetReader(null);
		}
        
		public static SmartResponseBaseReader GetReader(string name)
		{
			SmartResponseBaseReader instance = XmlReaderCache.Find<SmartResponseBaseReader>(name);
			if(instance == null)
			{
				instance = new SmartResponseBaseReader(name);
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
				// Every element or attribute node goes to the fallback with the SmartResponseBase
				// target. This reader matches no names itself.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element SmartResponseBaseReader.ELEMENT.FileAs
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
    /// Reads an item whose NewBodyContent is read separately. All other elements go through SmartResponseBaseReader and
    /// from there to PH.
    /// </summary>
    internal class SmartResponseReader: XmlObjectReader<SmartResponse> 
	{
		private SmartResponseBaseReader inner;
		/// <summary>
		/// Set to the cached BodyReader each time NewBodyContent appears. It holds only that
		/// reference between parses, not body data.
		/// </summary>
		private BodyReader bodyContentReader;

		public SmartResponseReader(string name) : base(name)
		{
			// SmartResponseBaseReader.GetReader(null) may build that reader, so the first
			// SmartResponseReader also creates the base reader beneath it, and that one's fallback
			// too.
			this.inner = SmartResponseBaseReader.GetReader(null);
		}
        
		public static SmartResponseReader GetReader(string name)
		{
			SmartResponseReader instance = XmlReaderCache.Find<SmartResponseReader>(name);
			if(instance == null)
			{
				instance = new SmartResponseReader(name);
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
					// element SmartResponseReader.ELEMENT.NewBodyContent
					//
					switch(reader.LocalName)
	                {
						
						case "NewBodyContent":
							bodyContentReader = BodyReader.GetReader("NewBodyContent");
							// The body is read as a whole subtree by the cached BodyReader and
							// replaces QU.
							target.NewBodyContent = bodyContentReader.Read(reader.ReadSubtree());
							// Called with the same element name as the case label after the body
							// subtree has been read, before the loop's advance step runs.
							SkipToEndElement(reader, "NewBodyContent");
							break;
						// Only NewBodyContent is caught at this level. Every other name goes to
						// the base reader with the same SmartResponse target.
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
    /// Reads an Item through SmartResponseReader, so NewBodyContent is handled and everything else falls through to
    /// SmartResponseBaseReader.
    /// </summary>
    internal class CancelCalendarItemReader: XmlObjectReader<CancelCalendarItem> 
	{
		private SmartResponseReader inner;
		public CancelCalendarItemReader(string name) : base(name)
		{
			// Asks the cache for the SmartResponseReader under a null name, the same key
			// ForwardItemReader, ReplyAllToItemReader and ReplyToItemReader use.
			this.inner = SmartResponseReader.GetReader(null);
		}
        
		public static CancelCalendarItemReader GetReader(string name)
		{
			CancelCalendarItemReader instance = XmlReaderCache.Find<CancelCalendarItemReader>(name);
			if(instance == null)
			{
				instance = new CancelCalendarItemReader(name);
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
				// Because every node goes to SmartResponseReader, a NewBodyContent element reached
				// here is still read as a body there, and all other names go on down the chain.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element CancelCalendarItemReader.ELEMENT.Item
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
    /// Reads a Folder through SmartResponseReader, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class ForwardItemReader: XmlObjectReader<ForwardItem> 
	{
		private SmartResponseReader inner;
		public ForwardItemReader(string name) : base(name)
		{
			// Shares the null-named SmartResponseReader lookup with the other response readers, so
			// it gets the same NewBodyContent handling.
			this.inner = SmartResponseReader.GetReader(null);
		}
        
		public static ForwardItemReader GetReader(string name)
		{
			ForwardItemReader instance = XmlReaderCache.Find<ForwardItemReader>(name);
			if(instance == null)
			{
				instance = new ForwardItemReader(name);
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
				// The ForwardItem target is passed through unchanged, so whatever the chain below
				// sets lands on it.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element ForwardItemReader.ELEMENT.Folder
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
    /// Reads a Folder through SmartResponseReader, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class ReplyAllToItemReader: XmlObjectReader<ReplyAllToItem> 
	{
		private SmartResponseReader inner;
		public ReplyAllToItemReader(string name) : base(name)
		{
			// Same null-named SmartResponseReader lookup as ForwardItemReader. Creating the first
			// of these readers also builds SmartResponseReader and SmartResponseBaseReader if they
			// are not cached yet.
			this.inner = SmartResponseReader.GetReader(null);
		}
        
		public static ReplyAllToItemReader GetReader(string name)
		{
			ReplyAllToItemReader instance = XmlReaderCache.Find<ReplyAllToItemReader>(name);
			if(instance == null)
			{
				instance = new ReplyAllToItemReader(name);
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
					// element ReplyAllToItemReader.ELEMENT.Folder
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
    /// Reads an Item through SmartResponseReader, sharing the item handling including NewBodyContent.
    /// </summary>
    internal class ReplyToItemReader: XmlObjectReader<ReplyToItem> 
	{
		private SmartResponseReader inner;
		public ReplyToItemReader(string name) : base(name)
		{
			// Same null-named SmartResponseReader lookup. This reader adds nothing beyond the loop
			// around the delegation.
			this.inner = SmartResponseReader.GetReader(null);
		}
        
		public static ReplyToItemReader GetReader(string name)
		{
			ReplyToItemReader instance = XmlReaderCache.Find<ReplyToItemReader>(name);
			if(instance == null)
			{
				instance = new ReplyToItemReader(name);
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
					// element ReplyToItemReader.ELEMENT.Item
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
    internal class DeclineItemReader: XmlObjectReader<DeclineItem> 
	{
		private MeetingRegistrationResponseObjectReader inner;
		public DeclineItemReader(string name) : base(name)
		{
			// The fallback is fetched once under a null name. TentativelyAcceptItemReader asks for
			// it with the same key.
			this.inner = MeetingRegistrationResponseObjectReader.GetReader(null);
		}
        
		public static DeclineItemReader GetReader(string name)
		{
			DeclineItemReader instance = XmlReaderCache.Find<DeclineItemReader>(name);
			if(instance == null)
			{
				instance = new DeclineItemReader(name);
				XmlReaderCache.Add(instance);   
			}
			return(instance);
		}
		
		public override void
		Read(XmlReader reader, DeclineItem target)
		{
			if(IsAtStart(reader))
			{
				Advance(reader);
			}

			do
			{
				// Every element or attribute node goes to the fallback with the DeclineItem
				// target. No name is matched here.
				if(reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) 
				{        
					//
					// element DeclineItemReader.ELEMENT.RequiredAttendees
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
    /// Reads a Body element by passing every element to the shared PH reader. PostReplyItemReader relies on this
    /// class as its fallback.
    /// </summary>
    internal class PostReplyItemBaseReader: XmlObjectReader<PostReplyItemBase> 
	{
		private PH inner;

		public PostReplyItemBaseReader(string name) : base(name)
		{
			// The fallback is fetched under a null name. PostReplyItemReader's constructor can
			// cause this reader, and so its fallback, to be created.
			this.inner = PH.GetReader(null);
		}
        
		public static PostReplyItemBaseReader GetReader(string name)
		{
			PostReplyItemBaseReader instance = XmlReaderCache.Find<PostReplyItemBaseReader>(name);
			if(instance == null)
			{
				instance = new PostReplyItemBaseReader(name);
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
					// element PostReplyItemBaseReader.ELEMENT.Body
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
    /// Works like SmartResponseReader, but its fallback is PostReplyItemBaseReader instead of SmartResponseBaseReader. NewBodyContent is still read here
    /// first.
    /// </summary>
    internal class PostReplyItemReader: XmlObjectReader<PostReplyItem> 
	{
		private PostReplyItemBaseReader inner;
		/// <summary>
		/// Same role as in SmartResponseReader: it holds the last cached BodyReader used, not body
		/// data.
		/// </summary>
		private BodyReader bodyContentReader;

		public PostReplyItemReader(string name) : base(name)
		{
			// Building the first PostReplyItemReader may also build PostReplyItemBaseReader and,
			// through it, that reader's fallback.
			this.inner = PostReplyItemBaseReader.GetReader(null);
		}
        
		public static PostReplyItemReader GetReader(string name)
		{
			PostReplyItemReader instance = XmlReaderCache.Find<PostReplyItemReader>(name);
			if(instance == null)
			{
				instance = new PostReplyItemReader(name);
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
					// element PostReplyItemReader.ELEMENT.NewBodyContent
					//
					switch(reader.LocalName)
	                {
						
						case "NewBodyContent":
							bodyContentReader = BodyReader.GetReader("NewBodyContent");
							target.NewBodyContent = bodyContentReader.Read(reader.ReadSubtree());
							SkipToEndElement(reader, "NewBodyContent");
							break;
						// Other names, including Body, go to PostReplyItemBaseReader with the
						// PostReplyItem as target. A NewBodyContent element at this level never
						// reaches it.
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
    /// Matches no names of its own. Each element or attribute node of a ProposeNewTime is handed to
    /// the fallback fetched once in the constructor.
    /// </summary>
    internal class ProposeNewTimeReader: XmlObjectReader<ProposeNewTime> 
	{
		private PH inner;

		public ProposeNewTimeReader(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static ProposeNewTimeReader GetReader(string name)
		{
			ProposeNewTimeReader instance = XmlReaderCache.Find<ProposeNewTimeReader>(name);
			if(instance == null)
			{
				instance = new ProposeNewTimeReader(name);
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
					// element ProposeNewTimeReader.ELEMENT.Body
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
    /// Like ProposeNewTimeReader, this adds only the loop. A RemoveItem target and every element or
    /// attribute node are passed to the constructor's fallback.
    /// </summary>
    internal class RemoveItemReader: XmlObjectReader<RemoveItem> 
	{
		private PH inner;

		public RemoveItemReader(string name) : base(name)
		{
			this.inner = PH.GetReader(null);
		}
        
		public static RemoveItemReader GetReader(string name)
		{
			RemoveItemReader instance = XmlReaderCache.Find<RemoveItemReader>(name);
			if(instance == null)
			{
				instance = new RemoveItemReader(name);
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
					// element RemoveItemReader.ELEMENT.Body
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
    internal class TentativelyAcceptItemReader: XmlObjectReader<TentativelyAcceptItem> 
	{
		private MeetingRegistrationResponseObjectReader inner;

		public TentativelyAcceptItemReader(string name) : base(name)
		{
			// Same null-named lookup as DeclineItemReader, so both readers delegate to the
			// instance the cache returns for that key.
			this.inner = MeetingRegistrationResponseObjectReader.GetReader(null);
		}
        
		public static TentativelyAcceptItemReader GetReader(string name)
		{
			TentativelyAcceptItemReader instance = XmlReaderCache.Find<TentativelyAcceptItemReader>(name);
			if(instance == null)
			{
				instance = new TentativelyAcceptItemReader(name);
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
					// element TentativelyAcceptItemReader.ELEMENT.ReferenceAttachment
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
    internal class EffectiveRightsReader: XmlObjectReader<EffectiveRights> 
	{
		public EffectiveRightsReader(string name) : base(name)
		{
		}
        
		public static EffectiveRightsReader GetReader(string name)
		{
			EffectiveRightsReader instance = XmlReaderCache.Find<EffectiveRightsReader>(name);
			if(instance == null)
			{
				instance = new EffectiveRightsReader(name);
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
					// There is no default branch and no fallback. Names not listed are ignored
					// apart from the advance step.
					switch(reader.LocalName)   
					{
						//
						// element EffectiveRightsReader.ELEMENT.CreateAssociated
						//
						case "CreateAssociated":
							// Example: <CreateAssociated>TRUE</CreateAssociated> sets true because
							// Convert.ToBoolean ignores letter case. <CreateAssociated/> leaves
							// the property unchanged, and text such as yes throws FormatException.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.CreateAssociated = Convert.ToBoolean(value);
							}
							break;

						//
						// element EffectiveRightsReader.ELEMENT.CreateContents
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
						// element EffectiveRightsReader.ELEMENT.CreateHierarchy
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
						// element EffectiveRightsReader.ELEMENT.Delete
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
						// element EffectiveRightsReader.ELEMENT.Modify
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
						// element EffectiveRightsReader.ELEMENT.Read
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
						// element EffectiveRightsReader.ELEMENT.ViewPrivateItems
						//
						case "ViewPrivateItems":
							// The only switch with a presence flag. An empty or absent
							// ViewPrivateItems leaves ViewPrivateItemsSpecified at its earlier
							// value, usually telling absence apart from false.
							if(reader.IsEmptyElement == false)
							{                    
								reader.Read();
								string value = reader.Value;
								target.ViewPrivateItems = Convert.ToBoolean(value);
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
    internal class FlagReader: XmlObjectReader<Flag> 
	{
		public FlagReader(string name) : base(name)
		{
		}
        
		public static FlagReader GetReader(string name)
		{
			FlagReader instance = XmlReaderCache.Find<FlagReader>(name);
			if(instance == null)
			{
				instance = new FlagReader(name);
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
					// There is no default branch, so any other child of the flag element is
					// skipped by the advance step alone.
					switch(reader.LocalName)
	                {
						//
						// element FlagReader.ELEMENT.FlagStatus
						//
						case "FlagStatus":
							// No presence flag goes with FlagStatus. After parsing, an absent
							// element and one left at the property's earlier value look the same.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								// The status text is mapped through FlagStatusTypeTextParser.Parse, which decides what text
								// is accepted.
								target.FlagStatus = FlagStatusTypeTextParser.Parse(value);
							}
							break;

						//
						// element FlagReader.ELEMENT.StartDate
						//
						case "StartDate":
							// StartDate, DueDate and CompleteDate follow one rule. A self-closed
							// element leaves both the date and its flag untouched, a filled one
							// sets both, and text Convert.ToDateTime rejects throws
							// FormatException before the flag is set.
							if(reader.IsEmptyElement == false)
							{
								reader.Read();
								string value = reader.Value;
								target.StartDate = Convert.ToDateTime(value);
								target.StartDateSpecified = true;
							}
							break;

						//
						// element FlagReader.ELEMENT.DueDate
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
						// element FlagReader.ELEMENT.CompleteDate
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
					}
				}
				
				// The same advance-then-continue step closes every loop in this file. HasMoreNodes
				// alone decides when reading this Flag ends.
				if(NeedsAdvance)
				{
					Advance(reader);
				}
				
			}
			while(HasMoreNodes(reader));
                    
		}
	}
}
