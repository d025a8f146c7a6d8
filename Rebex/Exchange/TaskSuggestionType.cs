/*
 * Extracted task with its TaskString and an array of assignee users.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class TaskSuggestionType : Rebex.Exchange.EntityType {
        public string TaskString;
        public Rebex.Exchange.EmailUserType[] Assignees;
        public TaskSuggestionType() {
        }
    }
}
