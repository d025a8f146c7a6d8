/*
 * Pairs one Team with a flag for whether the team may edit the event. Event holds these in its
 * Teams dictionary and prints each one through this ToString.
 */
using System.Linq;
using System.Text;

namespace LS.Models {
    public class EventTeam {
        public Team Team {
            get;
            set;
        }
        public bool CanEditEvent {
            get;
            set;
        }

        public EventTeam(Team team, bool canEditEvent) {
            this.Team = team;
            this.CanEditEvent = canEditEvent;
        }

        public override string ToString() {
            StringBuilder output = new StringBuilder("*** EventTeam ***   \n");
            output.Append("Agent :\n "+this.Team+"\n");
            output.Append("CanEditEvent : " + CanEditEvent.ToString() + "\n");
            output.Append("******   \n");
            return output.ToString();
        }
    }
}
