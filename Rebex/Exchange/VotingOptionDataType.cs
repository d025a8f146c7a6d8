/*
 * Voting option with a DisplayName and an optional SendPrompt enum gated by SendPromptSpecified.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class VotingOptionDataType {
        public string DisplayName;
        public Rebex.Exchange.SendPromptType SendPrompt;
        public bool SendPromptSpecified;
        public VotingOptionDataType() {
        }
    }
}
