/*
 * Voting options held as an array, with a VotingResponse string kept separate from them.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class VotingInformationType {
        public Rebex.Exchange.VotingOptionDataType[] UserOptions;
        public string VotingResponse;
        public VotingInformationType() {
        }
    }
}
