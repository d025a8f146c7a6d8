/*
 * Three enum settings without Specified flags, so each defaults to its enum's zero value.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class OnlineMeetingSettingsType {
        public Rebex.Exchange.LobbyBypassType LobbyBypass;
        public Rebex.Exchange.OnlineMeetingAccessLevelType AccessLevel;
        public Rebex.Exchange.PresentersType Presenters;
        public OnlineMeetingSettingsType() {
        }
    }
}
