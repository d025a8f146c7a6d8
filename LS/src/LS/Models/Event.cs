/*
 * Holds one calendar event with its optional repeat rules, agents, teams, per-agent reminders and
 * info entries, and is exchanged as JSON through Newtonsoft.Json. The ShouldSerialize methods at
 * the end leave the related objects out of JSON output, so serialized events carry only scalar and
 * repeat fields. GetNextOccurence hands repeating events to the EventController occurrence method
 * chosen by RepeatType. GetRepeatSummary builds a translated sentence from the same repeat fields
 * and is read through Summary and ToString. Clone copies the collections into new containers but
 * shares the objects held in them.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

using System.Text;
using System.Web;
using LS.Controllers;
using LS.Models;

namespace LS.Models {
    public class Event {
        /// <summary>
        /// Starts as an empty dictionary, so events built with the empty constructor or the two
        /// shorter overloads never hold null here. The longer constructors replace it with whatever
        /// is passed, and Clone needs it non-null because copying a null dictionary throws.
        /// </summary>
        public Dictionary<int, EventReminder> ReminderPerAgent = new Dictionary<int, EventReminder>();
        /// <summary>
        /// Follows the same rule as ReminderPerAgent: it is empty by default, overwritten by the
        /// constructors that take eventInfo, and copied into a new list by Clone.
        /// </summary>
        public List<EventInfo> EventInfo = new List<EventInfo>();

        [JsonProperty(ItemConverterType=typeof(LargeIntConverter))]
        public int EventID {
            get;
            set;
        }
        /// <summary>
        /// Serialized under the JSON name "text" instead of "Title"; Start and End likewise use
        /// "startDate" and "endDate", so JSON readers must use those names.
        /// </summary>
        [JsonProperty(PropertyName = "text")]
        public string Title {
            get;
            set;
        }
        [JsonProperty(PropertyName = "startDate", ItemConverterType=typeof(Newtonsoft.Json.Converters.JavaScriptDateTimeConverter))]
        public DateTime Start {
            get;
            set;
        }
        [JsonProperty(PropertyName = "endDate", ItemConverterType=typeof(Newtonsoft.Json.Converters.JavaScriptDateTimeConverter))]
        public DateTime End {
            get;
            set;
        }
        public string Description {
            get;
            set;
        }
        public bool IsAllDay {
            get;
            set;
        }
        /// <summary>
        /// ShouldSerializeTicket returns false, so this property is left out of serialized JSON and
        /// the converter acts only when JSON is read into an Event. The same holds for EventType,
        /// Teams and Creator.
        /// </summary>
        [JsonConverter(typeof(JsonTicketConverter), "Ticket")]
        public Ticket Ticket {
            get;
            set;
        }
        public string Subject {
            get;
            set;
        }
        [JsonConverter(typeof(JsonEventTypeConverter), "EventType")]
        public EventType EventType {
            get;
            set;
        }
        public bool IsRepeating {
            get;
            set;
        }
        /// <summary>
        /// Recomputed on every read against the local clock, and an End equal to the current
        /// instant is not yet passed. For a repeating event it looks only at this End, not at later
        /// occurrences.
        /// </summary>
        public bool IsPassed {
            get {
                return End < DateTime.Now;
            }
        }
        /// <summary>
        /// True exactly when a Ticket object is attached; the ticket's content is not checked.
        /// </summary>
        public bool IsTicketEvent {
            get {
                return Ticket != null;
            }
        }

        public Dictionary<int, EventAgent> Agents {
            get;
            set;
        }
        [JsonConverter(typeof(JsonTeamsConverter), "Teams")]
        public Dictionary<int, EventTeam> Teams {
            get;
            set;
        }
        [JsonConverter(typeof(JsonAgentConverter), "Creator")]
        public Agent Creator {
            get;
            set;
        }
        public bool IsPublic {
            get;
            set;
        }
        public int ReminderTime {
            get;
            set;
        }
        public bool Deleted {
            get;
            set;
        }
        /// <summary>
        /// The repeat fields below are read only when IsRepeating is true, and both
        /// GetNextOccurence and GetRepeatSummary switch on this value.
        /// </summary>
        public LS.Enums.Period RepeatType {
            get;
            set;
        }
        /// <summary>
        /// Appears in the summary only when EndType is 2.
        /// </summary>
        public int Occurences {
            get;
            set;
        }
        /// <summary>
        /// GetRepeatSummary treats 2 as ending after Occurences times and 3 as ending on
        /// RepeatEndDate; any other value adds no end clause.
        /// </summary>
        public int EndType {
            get;
            set;
        }
        [JsonProperty(ItemConverterType=typeof(Newtonsoft.Json.Converters.JavaScriptDateTimeConverter))]
        public DateTime RepeatEndDate {
            get;
            set;
        }
        /// <summary>
        /// Repeat interval. A value of 1 selects the single-word wording ("Daily", "Weekly on", and
        /// so on), and every other value, 0 included, selects the "Every {Amount} ..." wording.
        /// </summary>
        public int Amount {
            get;
            set;
        }
        /// <summary>
        /// Read only for weekly repeats, where GetRepeatSummary calls Contains on it, so it must be
        /// non-null then. Clone passes on this same list instead of a copy.
        /// </summary>
        public List<DayOfWeek> WeekDays {
            get;
            set;
        }
        /// <summary>
        /// For monthly repeats, true uses DayOfMonth and false uses WeekNumber and Weekday, both in
        /// the summary and in the choice of EventController method.
        /// </summary>
        public bool ByDayOfMonth {
            get;
            set;
        }
        public int DayOfMonth {
            get;
            set;
        }
        /// <summary>
        /// In the summary, 2, 3 and 4 give "second" to "fourth", 5 gives "last", and any other
        /// value falls back to "first".
        /// </summary>
        public int WeekNumber {
            get;
            set;
        }
        public DayOfWeek Weekday {
            get;
            set;
        }
        /// <summary>
        /// Rebuilt on every read, so it reflects the current translations and, for EndType 3, the
        /// current user's date format.
        /// </summary>
        public string Summary {
            get {
                return GetRepeatSummary();
            }
        }

        /// <summary>
        /// Leaves every property at its default: Agents, Teams and WeekDays stay null, while
        /// ReminderPerAgent and EventInfo keep their empty starting collections.
        /// </summary>
        public Event() { }


        /// <summary>
        /// Full constructor with isPublic before isRepeating. The fourth overload takes the same
        /// values in another order (isPublic after creator, repeat fields after deleted), so check
        /// which overload is bound when passing arguments by position.
        /// </summary>
        public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, Ticket ticket, string subject, EventType eventType, bool isPublic, bool isRepeating, Dictionary<int, EventAgent> agents, Dictionary<int, EventTeam> teams, Agent creator, LS.Enums.Period repeatType, int occurences, int endType, DateTime repeatEndDate, int amount, List<DayOfWeek> weekDays, bool byDayOfMonth, int dayOfMonth, int weekNumber, DayOfWeek weekday, int reminderTime, bool deleted, Dictionary<int, EventReminder> reminderPerAgent, List<EventInfo> eventInfo) {
            this.EventID = eventId;
            this.Title = title;
            this.Start = start;
            this.End = end;
            this.Description = description;
            this.IsAllDay = isAllDay;
            this.Ticket = ticket;
            this.Subject = subject;
            this.EventType = eventType;
            this.IsRepeating = isRepeating;
            this.Agents = agents;
            this.Teams = teams;
            this.Creator = creator;
            this.RepeatType = repeatType;
            this.Occurences = occurences;
            this.EndType = endType;
            this.RepeatEndDate = repeatEndDate;
            this.Amount = amount;
            this.WeekDays = weekDays;
            this.ByDayOfMonth = byDayOfMonth;
            this.DayOfMonth = dayOfMonth;
            this.WeekNumber = weekNumber;
            this.Weekday = weekday;
            this.IsPublic = isPublic;
            this.ReminderTime = reminderTime;
            this.Deleted = deleted;
            this.ReminderPerAgent = reminderPerAgent;
            this.EventInfo = eventInfo;
        }

        /// <summary>
        /// RepeatType, WeekDays and the other repeat fields keep their type defaults here, with
        /// WeekDays left null, even when isRepeating is true.
        /// </summary>
        public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, Ticket ticket, string subject, EventType eventType, bool isPublic, bool isRepeating, Dictionary<int, EventAgent> agents, Dictionary<int, EventTeam> teams, Agent creator, int reminderTime, bool deleted, Dictionary<int, EventReminder> reminderPerAgent, List<EventInfo> eventInfo) {
            this.EventID = eventId;
            this.Title = title;
            this.Start = start;
            this.End = end;
            this.Description = description;
            this.IsAllDay = isAllDay;
            this.Ticket = ticket;
            this.Subject = subject;
            this.EventType = eventType;
            this.IsRepeating = isRepeating;
            this.Agents = agents;
            this.Teams = teams;
            this.Creator = creator;
            this.IsPublic = isPublic;
            this.ReminderTime = reminderTime;
            this.Deleted = deleted;
            this.ReminderPerAgent = reminderPerAgent;
            this.EventInfo = eventInfo;
        }

        /// <summary>
        /// Like the previous overload but without reminders and info, so ReminderPerAgent and
        /// EventInfo keep their empty starting collections.
        /// </summary>
        public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, Ticket ticket, string subject, EventType eventType, bool isPublic, bool isRepeating, Dictionary<int, EventAgent> agents, Dictionary<int, EventTeam> teams, Agent creator, int reminderTime, bool deleted) {
            this.EventID = eventId;
            this.Title = title;
            this.Start = start;
            this.End = end;
            this.Description = description;
            this.IsAllDay = isAllDay;
            this.Ticket = ticket;
            this.Subject = subject;
            this.EventType = eventType;
            this.IsRepeating = isRepeating;
            this.Agents = agents;
            this.Teams = teams;
            this.Creator = creator;
            this.IsPublic = isPublic;
            this.ReminderTime = reminderTime;
            this.Deleted = deleted;
        }

        /// <summary>
        /// The overload Clone uses; its argument order differs from the first constructor.
        /// </summary>
        public Event(int eventId, string title, DateTime start, DateTime end, string description, bool isAllDay, Ticket ticket, string subject, EventType eventType, bool isRepeating, Dictionary<int, EventAgent> agents, Dictionary<int, EventTeam> teams, Agent creator, bool isPublic, int reminderTime, bool deleted, LS.Enums.Period repeatType, int occurences, int endType, DateTime repeatEndDate, int amount, List<DayOfWeek> weekDays, bool byDayOfMonth, int dayOfMonth, int weekNumber, DayOfWeek weekday, Dictionary<int, EventReminder> reminderPerAgent, List<EventInfo> eventInfo) {
            this.EventID = eventId;
            this.Title = title;
            this.Start = start;
            this.End = end;
            this.Description = description;
            this.IsAllDay = isAllDay;
            this.Ticket = ticket;
            this.Subject = subject;
            this.EventType = eventType;
            this.IsRepeating = isRepeating;
            this.Agents = agents;
            this.Teams = teams;
            this.Creator = creator;
            this.IsPublic = isPublic;
            this.ReminderTime = reminderTime;
            this.Deleted = deleted;
            this.RepeatType = repeatType;
            this.Occurences = occurences;
            this.EndType = endType;
            this.RepeatEndDate = repeatEndDate;
            this.Amount = amount;
            this.WeekDays = weekDays;
            this.ByDayOfMonth = byDayOfMonth;
            this.DayOfMonth = dayOfMonth;
            this.WeekNumber = weekNumber;
            this.Weekday = weekday;
            this.ReminderPerAgent = reminderPerAgent;
            this.EventInfo = eventInfo;
        }


        /// <summary>
        /// Debug dump. Agents and Teams are enumerated directly, so both must be non-null, and
        /// reading Summary runs GetRepeatSummary with its translation calls.
        /// </summary>
        public override string ToString() {
            StringBuilder output = new StringBuilder("*** Event ***   \n");
            output.Append("EventID : " + EventID + "\n");
            output.Append("Title : " + Title + "\n");
            output.Append("Start : " + Start + "\n");
            output.Append("End : " + End + "\n");
            output.Append("Description : " + Description + "\n");
            output.Append("IsAllDay : " + IsAllDay.ToString() + "\n");
            output.Append("Ticket : " + Ticket + "\n");
            output.Append("Subject : " + Subject + "\n");
            output.Append("EventType : "+EventType+"\n");
            output.Append("IsRepeating : " + IsRepeating.ToString() + "\n");
            output.Append("IsPassed : " + IsPassed.ToString() + "\n");
            output.Append("IsTicketEvent : " + IsTicketEvent.ToString() + "\n");
            output.Append("Agents : \n");
            foreach(var a in Agents.Values) {
                output.Append("\t" + a + "\n");
            }
            output.Append("Teams : \n");
            foreach (EventTeam t in Teams.Values) {
                output.Append("\t" + t + "\n");
            }
            output.Append("RepeatType : "+this.RepeatType+"\n");
            output.Append("Occurences : " + Occurences + "\n");
            output.Append("EndType : " + EndType + "\n");
            output.Append("RepeatEndDate : " + RepeatEndDate + "\n");
            output.Append("WeekDays : " + WeekDays + "\n");
            output.Append("ByDayOfMonth : " + ByDayOfMonth.ToString()+"\n");
            output.Append("DayOfMonth : " + DayOfMonth + "\n");
            output.Append("WeekNumber : " + WeekNumber + "\n");
            output.Append("Weekday : " + Weekday + "\n");
            output.Append("Summary : " + Summary + "\n");
            output.Append("******   \n");
            return output.ToString();
        }

        /// <summary>
        /// Shallow copy. The four collections become new containers, so adding or removing entries
        /// on the clone leaves this event untouched, but the objects inside them, plus WeekDays,
        /// Ticket, Creator and EventType, are shared. The Dictionary and List copy constructors
        /// throw on null, so ReminderPerAgent, Agents, Teams and EventInfo must all be set.
        /// </summary>
        public Event Clone() {
            Dictionary<int, EventReminder> reminders = new Dictionary<int, EventReminder>(this.ReminderPerAgent);
            Dictionary<int, EventAgent> agents = new Dictionary < int, EventAgent>(this.Agents);
            Dictionary<int, EventTeam> teams = new Dictionary<int, EventTeam>(this.Teams);
            List<EventInfo> info = new List<EventInfo>(this.EventInfo);
            return new Event(EventID, Title, Start, End, Description, IsAllDay, Ticket, Subject, EventType, IsRepeating, agents, teams, Creator, IsPublic, ReminderTime, Deleted, RepeatType, Occurences, EndType, RepeatEndDate, Amount, WeekDays, ByDayOfMonth, DayOfMonth, WeekNumber, Weekday, reminders, info);
        }

        /// <summary>
        /// Non-repeating events return Start. Repeating ones are delegated to the EventController
        /// method for their RepeatType, with null as the second argument, and Monthly picks the
        /// by-month-day or by-weekday variant from ByDayOfMonth. A RepeatType outside the four
        /// handled cases leaves the result null.
        /// </summary>
        internal DateTime? GetNextOccurence() {
            DateTime? occurence = null;
            if(this.IsRepeating) {
                switch(this.RepeatType) {
                    case LS.Enums.Period.Daily:
                        occurence = EventController.GetUpcommingDailyOccurence(this, null);
                        break;
                    case LS.Enums.Period.Weekly:
                        occurence = EventController.GetUpcommingWeeklyOccurence(this, null);
                        break;
                    case LS.Enums.Period.Monthly:
                        if(ByDayOfMonth) {
                            occurence = EventController.GetUpcommingMonthlyByMonthdayOccurence(this, null);
                        } else {
                            occurence = EventController.GetUpcommingMonthlyByWeekdayOccurence(this, null);
                        }
                        break;
                    case LS.Enums.Period.Yearly:
                        occurence = EventController.GetUpcommingYearlyOccurence(this, null);
                        break;
                }
            } else {
                occurence = this.Start;
            }
            return occurence;
        }

        /// <summary>
        /// Repeat Summary
        /// When repeating = off, then leave "", otherwise: 
        /// Example of a summary: "Repeat every 4 weeks on Monday, Tuesday, Thursday, Sunday, 3 times"
        /// Split:
        /// 
        /// "Repeat" get text from translations (order in sentence)
        /// "every | Daily | Weekly on | Monthly | Yearly" get text from translations (depends on the repeat type / day amount)
        ///      -> Daily
        ///      -> Weekly
        ///      -> Monthly
        ///      -> Yearly
        ///      -> amount of days
        ///      *Every 1 day*
        /// "{amount}" amount
        /// "day | days | weeks | months | years" get text from translations (depends on the amount / repeattype)
        ///      -> its a day since its daily, dont need +      
        /// "on" get text from translations (order in sentence)
        ///     -> {the days} if Weekly
        ///     -> the first | second | third | fourth | last ---  get text from translations
        ///        Monday | Tuesday | Wednesday | Thursday | Friday | Saturday | Sunday ---  get text from translations
        ///        {date} if Monthly + ByDayOfMonth === true
        ///            -> {8} 
        ///            -> "on day 8" get text from translations order in sentence
        /// ", {amount} times" - get text from translations (order in sentence) and add {amount} add comma.
        /// ", until" - get text from translations (order in sentence) and add {date} add comma.
        /// </summary>
        public string GetRepeatSummary() {
            // Non-repeating events return an empty string. Worked example, with keys shown
            // untranslated: Weekly, Amount 2, WeekDays {Thursday, Monday}, EndType 2 and
            // Occurences 3 give "Every 2 weeks on" + " " + "Monday, Thursday" + ", 3 times".
            string result = "";
            if (this.IsRepeating) {

                // when amount is 1 :
                if(this.Amount == 1) {
                    // The single-interval wording is fetched with the Javascript translation
                    // encoding, while the "Every" branch below calls Tr.Do without an encoding
                    // argument.
                    switch(this.RepeatType) {
                        case LS.Enums.Period.Weekly:
                            result = Tr.Do("Weekly on", Tr.TranslationEncoding.Javascript);
                            break;
                        case LS.Enums.Period.Monthly:
                            result = Tr.Do("Monthly", Tr.TranslationEncoding.Javascript);
                            break;
                        case LS.Enums.Period.Yearly:
                            result = Tr.Do("Yearly", Tr.TranslationEncoding.Javascript);
                            break;
                        default:
                            result = Tr.Do("Daily", Tr.TranslationEncoding.Javascript);
                            break;
                    }
                } else {
                    // Amount is inserted as a plain number, so for example Amount 3 with Monthly
                    // gives "Every 3 months".
                    result = Tr.Do("Every") + " "+(this.Amount)+" ";
                    switch(this.RepeatType) {
                        case LS.Enums.Period.Weekly:
                            result += Tr.Do("weeks on");
                            break;
                        case LS.Enums.Period.Monthly:
                            result += Tr.Do("months");
                            break;
                        case LS.Enums.Period.Yearly:
                            result += Tr.Do("years");
                            break;
                        default:
                            result += Tr.Do("days");
                            break;
                    }
                }

                // Separator before the day part. Daily and Yearly add no day part, so their
                // summary ends with this space unless an end clause follows.
                result += " ";

                // if weekly, we have to post the weekdays setting:
                if (this.RepeatType == LS.Enums.Period.Weekly) {
                    // Days are listed in a fixed Monday-to-Sunday order, whatever their order in
                    // WeekDays, with ", " only between entries. Duplicates in the list do not
                    // repeat a name, because each day is tested once with Contains.
                    string weekDaysString = "";
                    int weekDaysCount = 0;
                    if (this.WeekDays.Contains(DayOfWeek.Monday)) {
                        weekDaysString += Tr.Do("Monday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Tuesday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Tuesday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Wednesday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Wednesday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Thursday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Thursday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Friday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Friday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Saturday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Saturday");
                        weekDaysCount++;
                    }
                    if(this.WeekDays.Contains(DayOfWeek.Sunday)) {
                        if (weekDaysString != "") {
                            weekDaysString += ", ";
                        }
                        weekDaysString += Tr.Do("Sunday");
                        weekDaysCount++;
                    }
                    // An empty selection and a selection of all seven days both collapse to "all
                    // days".
                    if(weekDaysString == "" || weekDaysCount == 7) {
                        result += Tr.Do("all days");
                    } else {
                        result += weekDaysString;
                    }
                } else if (this.RepeatType == LS.Enums.Period.Monthly) {
                    // By weekday: for example, WeekNumber 5 with Weekday Friday gives "on the last
                    // Friday". Monday has no case of its own and is reached through the default
                    // branch.
                    if(this.ByDayOfMonth == false) {
                        result += Tr.Do("on the")+" ";
                        switch(this.WeekNumber) {
                            case 2:
                                result += Tr.Do("second");
                                break;
                            case 3:
                                result += Tr.Do("third");
                                break;
                            case 4:
                                result += Tr.Do("fourth");
                                break;
                            case 5:
                                result += Tr.Do("last");
                                break;
                            default:
                                result += Tr.Do("first");
                                break;
                        }
                        result += " ";
                        switch(this.Weekday) {
                            case DayOfWeek.Tuesday:
                                result += Tr.Do("Tuesday");
                                break;
                            case DayOfWeek.Wednesday:
                                result += Tr.Do("Wednesday");
                                break;
                            case DayOfWeek.Thursday:
                                result += Tr.Do("Thursday");
                                break;
                            case DayOfWeek.Friday:
                                result += Tr.Do("Friday");
                                break;
                            case DayOfWeek.Saturday:
                                result += Tr.Do("Saturday");
                                break;
                            case DayOfWeek.Sunday:
                                result += Tr.Do("Sunday");
                                break;
                            default:
                                result += Tr.Do("Monday");
                                break;
                        }
                    } else {
                        // By day of month: DayOfMonth 8 gives "on day 8", and the number is not
                        // checked against the length of any month.
                        result += Tr.Do("on day")+" "+this.DayOfMonth;
                    }
                }


                // With EndType 3, RepeatEndDate is formatted with the current user's DateFormat,
                // so that case needs a current user.
                if(this.EndType == 2) {
                    result += ", " + this.Occurences + " " + Tr.Do("times");
                } else if(this.EndType == 3) {
                    result += ", " + Tr.Do("until") + " " + this.RepeatEndDate.ToString(User.Current().DateFormat);
                }
            }
            return result;
        }

        /// <summary>
        /// These methods follow the Newtonsoft.Json ShouldSerialize naming convention. Returning
        /// false leaves the matching member out of serialized JSON, the public fields
        /// ReminderPerAgent and EventInfo included, and reading JSON is not affected.
        /// </summary>
        public bool ShouldSerializeAgents() {
            return false;
        }

        public bool ShouldSerializeTeams() {
            return false;
        }

        public bool ShouldSerializeCreator() {
            return false;
        }

        public bool ShouldSerializeEventType() {
            return false;
        }

        public bool ShouldSerializeReminderPerAgent() {
            return false;
        }

        public bool ShouldSerializeEventInfo() {
            return false;
        }
        public bool ShouldSerializeTicket() {
            return false;
        }

    }
}
