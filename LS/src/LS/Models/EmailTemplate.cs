/*
 * Describes an email template by id, name, reply type and flags, and restricts it to lists of
 * ticket types, ticket states and priorities. The constructor makes sure none of the three lists
 * is null on a new object, and the Print methods rely on this when they read Count. Each Print
 * method turns its list into an HTML div. The div's tooltip names every item, while its visible
 * text shows at most three. ToString joins those fragments with the plain fields into one text
 * block.
 */
using LS.Enums;
using LS.Extensions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LS.Models
{
    /// <summary>
    /// Represents the EmailTemplate
    /// </summary>
    public class EmailTemplate
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public EmailTemplate(int templateId, string name, ReplyType replyType, bool addNoteHistory, bool enabled,
            List<TicketType> ticketTypes = null, List<State> ticketStates = null, List<Priority> priorities = null)
        {
            TemplateID = templateId;
            Name = name;
            ReplyType = replyType;
            AddNoteHistory = addNoteHistory;
            Enabled = enabled;
            // A null argument becomes a new empty list, so leaving out the optional parameters
            // gives a template with no types, states or priorities instead of null lists.
            TicketTypes = ticketTypes ?? new List<TicketType>();
            TicketStates = ticketStates ?? new List<State>();
            Priorities = priorities ?? new List<Priority>();
        }

        /// <summary>
        /// Represents the TemplateID
        /// </summary>
        public int TemplateID { get; set; }
        /// <summary>
        /// Represents the Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Represents the ReplyType
        /// </summary>
        public ReplyType ReplyType { get; set; }
        /// <summary>
        /// Represents the AddNoteHistory
        /// </summary>
        public bool AddNoteHistory { get; set; }
        /// <summary>
        /// Represents the Enabled
        /// </summary>
        public bool Enabled { get; set; }
        /// <summary>
        /// Represents the TicketTypes
        /// </summary>
        public List<TicketType> TicketTypes { get; set; }
        /// <summary>
        /// Represents the TicketStates
        /// </summary>
        public List<State> TicketStates { get; set; }
        /// <summary>
        /// Represents the Priorities
        /// </summary>
        public List<Priority> Priorities { get; set; }

        public EmailTemplate Clone()
        {
            // The three lists are passed as they are, so the clone and the original share the same
            // list objects; adding or removing an item through one is seen by the other.
            return new EmailTemplate(TemplateID, Name, ReplyType, AddNoteHistory, Enabled, TicketTypes, TicketStates, Priorities);
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        #region override ToString()
        public override string ToString()
        {
            // The result mixes plain text lines with the HTML div fragments that the Print methods
            // return; Name and the reply type's description are HTML-encoded before they are
            // added.
            StringBuilder result = new StringBuilder("*** EmailTemplate ***   \n");
            result.Append("TemplateID : " + TemplateID + "\n");
            result.Append("Name : " + System.Web.HttpUtility.HtmlEncode(Name) + "\n");
            result.Append("ReplyType : " + System.Web.HttpUtility.HtmlEncode(ReplyType.GetDescription()) + "\n");
            result.Append("AddNoteHistory : " + AddNoteHistory.ToString() + "\n");
            result.Append("Enabled : " + Enabled.ToString() + "\n");
            result.Append("\nTicketTypes : ");
            result.Append("\n");
            result.Append(this.PrintTicketTypes());
            result.Append("TicketStates : ");
            result.Append("\n");
            result.Append(this.PrintTicketStates());
            result.Append("Priorities : ");
            result.Append("\n");
            result.Append(this.PrintPriorities());
            result.Append("******   \n");
            return result.ToString();
        }
        #endregion

        public string PrintTicketTypes()
        {
            // The title attribute lists every type name, HTML-encoded and comma-separated, while
            // the visible part keeps only the first three icon spans. With five types, for
            // example, the tooltip names all five, three spans are shown, and "..." follows
            // because the count is above three.
            if (TicketTypes.Count != 0) {
                return "<div title=\"" + string.Join(", ", TicketTypes.Select(x => System.Web.HttpUtility.HtmlEncode(x.Name)).ToList()) + "\">"
                    + string.Join(", ", TicketTypes.Select(x => "<span style=\"background: url('" + General.PathPrefix() + "helpdesk/icons/" + x.Icon + "') 0px 0px no-repeat; padding-left: 18px;\">"
                        + System.Web.HttpUtility.HtmlEncode(x.Name) + "</span>")
                        .Take(3).ToList())
                    + (TicketTypes.Count > 3 ? "..." : "")
                    + "</div>";
            } else {
                // An empty list produces no div at all, so in ToString the label is followed
                // directly by the next heading.
                return "";
            }
        }

        public string PrintTicketStates()
        {
            if (TicketStates.Count != 0) {
                // Uses the same layout as PrintTicketTypes, but each visible span is coloured with
                // the state's Color instead of showing an icon.
                return "<div title=\"" + string.Join(", ", TicketStates.Select(x => System.Web.HttpUtility.HtmlEncode(x.Name)).ToList()) + "\">"
                    + string.Join(", ", TicketStates.Select(x => "<span style=\"color: " + x.Color + "\">" + System.Web.HttpUtility.HtmlEncode(x.Name) + "</span>")
                    .Take(3).ToList())
                    + (TicketStates.Count > 3 ? "..." : "")
                    + "</div>";
            } else {
                return "";
            }
        }

        public string PrintPriorities()
        {
            if (Priorities.Count != 0) {
                // Works like PrintTicketStates: the full encoded list goes in the tooltip, the
                // first three names are coloured by each priority's Color, and "..." follows when
                // there are more than three.
                return "<div title=\"" + string.Join(", ", Priorities.Select(x => System.Web.HttpUtility.HtmlEncode(x.Name)).ToList()) + "\">"
                    + string.Join(", ", Priorities.Select(x => "<span style=\"color: " + x.Color + "\">" + System.Web.HttpUtility.HtmlEncode(x.Name) + "</span>")
                    .Take(3).ToList())
                    + (Priorities.Count > 3 ? "..." : "")
                    + "</div>";
            } else {
                return "";
            }
        }
    }
}
