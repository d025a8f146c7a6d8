/*
 * Converts an attendee role name ("Organizer", "Required", "Optional", "Room" or "Resource") into
 * MeetingAttendeeType, checking each in turn and returning on the first exact match.
 */
namespace Rebex.Exchange {
    internal class MeetingAttendeeTypeParser {
        public MeetingAttendeeTypeParser() {
        }
        public static MeetingAttendeeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                if (text == "Organizer") return MeetingAttendeeType.Organizer;
                if (text == "Required") return MeetingAttendeeType.Required;
                if (text == "Optional") return MeetingAttendeeType.Optional;
                if (text == "Room") return MeetingAttendeeType.Room;
                if (text == "Resource") return MeetingAttendeeType.Resource;
            }
            // Null, empty and unlisted roles all end here, as do differently cased ones such as
            // "room".
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'MeetingAttendeeType'.", value));
        }
    }
}
