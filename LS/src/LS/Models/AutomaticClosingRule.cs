/*
 * Holds a closing rule's settings, which are three times, three day flags and two mail flags, plus
 * the ticket types and states the rule covers. It renders these both as text and as HTML snippets.
 * ToString includes the HTML produced by PrintTicketTypes and PrintTicketStates, and Clone
 * rebuilds the object through the same constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace LS.Models
{
    public class AutomaticClosingRule
    {
        /// <summary>
        /// A null ticketTypes or ticketStates becomes an empty list, so the Print methods can read
        /// Count without a null check.
        /// </summary>
        public AutomaticClosingRule(int autoCloseId, string name, int time1, int time2, int time3, bool day1, bool day2, bool day3, bool mail1, bool mail2, DateTime lastEdited, List<TicketType> ticketTypes = null, List<State> ticketStates = null)
        {
            this.AutoCloseID = autoCloseId;
            this.Name = name;
            this.Time1 = time1;
            this.Time2 = time2;
            this.Time3 = time3;
            this.Day1 = day1;
            this.Day2 = day2;
            this.Day3 = day3;
            this.Mail1 = mail1;
            this.Mail2 = mail2;
            this.LastEdited = lastEdited;
            this.TicketTypes = ticketTypes ?? new List<TicketType>();
            this.TicketStates = ticketStates ?? new List<State>();
        }

        public int AutoCloseID { get; set; }

        public string Name { get; set; }

        public int Time1 { get; set; }

        public int Time2 { get; set; }

        public int Time3 { get; set; }

        public bool Day1 { get; set; }

        public bool Day2 { get; set; }

        public bool Day3 { get; set; }

        public bool Mail1 { get; set; }

        public bool Mail2 { get; set; }

        public DateTime LastEdited { get; set; }
        
        public List<TicketType> TicketTypes { get; set; }
        
        public List<State> TicketStates { get; set; }
        
        /// <summary>
        /// Clone passes along the existing lists, so the copy shares TicketTypes and TicketStates
        /// with the original; adding or removing an entry on one shows in the other.
        /// </summary>
        public AutomaticClosingRule Clone()
        {
            return new AutomaticClosingRule(this.AutoCloseID, this.Name, this.Time1, this.Time2, this.Time3, this.Day1, this.Day2, this.Day3, this.Mail1, this.Mail2, this.LastEdited, this.TicketTypes, this.TicketStates);
        }

        public override string ToString()
        {
            var sb = new StringBuilder("*** AutomaticClosingRule ***   \n");

            sb.Append("AutoCloseID : " + AutoCloseID + "\n");
            // Name is HTML-encoded before it is appended; the numeric and boolean fields are
            // appended as they are.
            sb.Append("Name : " + HttpUtility.HtmlEncode(Name) + "\n");
            sb.Append("Time1 : " + Time1 + "\n");
            sb.Append("Time2 : " + Time2 + "\n");
            sb.Append("Time3 : " + Time3 + "\n");
            sb.Append("Day1 : " + Day1 + "\n");
            sb.Append("Day2 : " + Day2 + "\n");
            sb.Append("Day3 : " + Day3 + "\n");

            sb.Append("\nTicketTypes : \n");
            sb.Append(PrintTicketTypes());

            sb.Append("TicketStates : \n");
            sb.Append(PrintTicketStates());

            sb.Append("Mail1 : " + Mail1 + "\n");
            sb.Append("Mail2 : " + Mail2 + "\n");

            sb.Append("******   \n");
            return sb.ToString();
        }

        /// <summary>
        /// Builds one div whose title attribute lists every type name, encoded and comma-separated.
        /// Its body shows only the first three names, each as a span with an icon background taken
        /// from General.PathPrefix() plus helpdesk/icons/. With five types, the title holds all
        /// five names and the body holds three spans followed by "..."; with exactly three there is
        /// no ellipsis; with none the result is an empty string.
        /// </summary>
        public string PrintTicketTypes()
        {

            if (TicketTypes.Count > 0)
            {
                return "<div title=\"" + string.Join(", ", TicketTypes.Select(x => HttpUtility.HtmlEncode(x.Name)).ToList()) + "\">" + string.Join(", ", TicketTypes.Select(x => "<span style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + x.Icon + "') 0px 0px no-repeat; padding-left: 18px;\">" + HttpUtility.HtmlEncode(x.Name) + "</span>").Take(3).ToList()) + ((TicketTypes.Count > 3) ? "..." : "") + "</div>";
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Uses the same layout as PrintTicketTypes, but each of the first three spans is coloured
        /// with the state's Color instead of an icon.
        /// </summary>
        public string PrintTicketStates()
        {

            if (TicketStates.Count > 0)
            {
                return "<div title=\"" + string.Join(", ", TicketStates.Select(x => HttpUtility.HtmlEncode(x.Name)).ToList()) + "\">" + string.Join(", ", TicketStates.Select(x => "<span style=\"color: " + x.Color + "\">" + HttpUtility.HtmlEncode(x.Name) + "</span>").Take(3).ToList()) + ((TicketStates.Count > 3) ? "..." : "") + "</div>";
            }
            else
            {
                return "";
            }
        }
    }
}
