/*
 * Pairs one Agent with a flag for whether that agent may edit the event. Event keeps these in its
 * Agents dictionary and prints each one through this ToString, which nests the agent's own
 * ToString output.
 */
using System.Linq;
using System.Text;

namespace LS.Models {
    public class EventAgent {
        public Agent Agent {
            get;
            set;
        }
        public bool CanEditEvent {
            get;
            set;
        }

        public EventAgent(Agent agent, bool canEditEvent) {
            this.Agent = agent;
            this.CanEditEvent = canEditEvent;
        }

        public override string ToString() {
            StringBuilder output = new StringBuilder("*** EventAgent ***   \n");
            output.Append("Agent : \n"+this.Agent+"\n");
            output.Append("CanEditEvent : " + CanEditEvent.ToString() + "\n");
            output.Append("******   \n");
            return output.ToString();
        }
    }
}
