/*
 * Represents a team with a name, image, color, per-language names and dictionaries of ticket
 * types, members and team leads keyed by int. GetNameTranslation picks the name for the given or
 * current user's language, falling back to Name. Clone shares every dictionary with the original
 * rather than copying it. The three ShouldSerialize methods keep ticket types, members and team
 * leads out of serialised output, while ToString prints them all.
 */
using System.Collections.Generic;
using System.Text;
using LS.Enums;
using Newtonsoft.Json;

namespace LS.Models
{
    public class Team
    {
        public Team(int teamId, string name, string image, Dictionary<Language, string> nameTranslations,
            string color, Dictionary<int, TicketType> ticketTypes, Dictionary<int, Agent> members, Dictionary<int, Agent> teamleads)
        {
            TeamID = teamId;
            Name = name;
            Image = image;
            NameTranslations = nameTranslations;
            Color = color;
            TicketTypes = ticketTypes;
            Members = members;
            Teamleads = teamleads;
        }

        public int TeamID { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public Dictionary<Language, string> NameTranslations { get; set; }
        public string Color { get; set; }

        public Dictionary<int, TicketType> TicketTypes { get; set; }
        public Dictionary<int, Agent> Members { get; set; }
        public Dictionary<int, Agent> Teamleads { get; set; }

        /// <summary>
        /// A new Team over the same dictionaries: adding a member to the clone also adds it to the
        /// original.
        /// </summary>
        public Team Clone()
        {
            return new Team(TeamID, Name, Image, NameTranslations, Color, TicketTypes, Members, Teamleads);
        }

        public string GetNameTranslation(Language? lang = null)
        {
            if (NameTranslations.ContainsKey(lang ?? User.Current().Lang))
            {
                return NameTranslations[lang ?? User.Current().Lang];
            }
            return Name;
        }

        public bool ShouldSerializeTicketTypes()
        {
            return false;
        }

        /// <summary>
        /// Each ticket type and agent is written through its own ToString, one per line after a
        /// tab; a null dictionary throws when its loop is reached.
        /// </summary>
        public override string ToString()
        {
            var returnString = new StringBuilder("*** Team ***  \n");
            returnString.Append("TeamID : " + TeamID + "\n");
            returnString.Append("Name : " + Name + "\n");
            returnString.Append("Image : " + Image + "\n");
            returnString.Append("Color : " + Color + "\n");
            returnString.Append("NameTranslations : " + "\n");
            foreach (var keyValuePair in NameTranslations)
            {
                returnString.Append("\t" + keyValuePair.Key + " : " + keyValuePair.Value + "\n");
            }
            returnString.Append("TicketTypes : " + "\n");
            foreach (var ticketType in TicketTypes.Values)
            {
                returnString.Append("\t" + ticketType + "\n");
            }
            returnString.Append("Members : " + "\n");
            foreach (var agent in Members.Values)
            {
                returnString.Append("\t" + agent + "\n");
            }
            returnString.Append("Teamleads : " + "\n");
            foreach (var agent in Teamleads.Values)
            {
                returnString.Append("\t" + agent + "\n");
            }
            returnString.Append("******   \n");
            return returnString.ToString();
        }

        /// <summary>
        /// Members and Teamleads are skipped by serialisers that honour ShouldSerialize, the same
        /// as TicketTypes.
        /// </summary>
        public bool ShouldSerializeMembers()
        {
            return false;
        }

        public bool ShouldSerializeTeamleads()
        {
            return false;
        }
    }
}
