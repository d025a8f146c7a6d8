/*
 * Converts one of nine exact conversation action names into ConversationActionTypeType in two
 * steps. First a string-to-index table, created on the first non-null call and kept in the shared
 * StringSwitchTables.ConversationActionTypeTypeValues field, gives an index. Then a switch turns
 * that index into the member. Null or unlisted text throws InvalidOperationException.
 */
using System.Collections.Generic;
namespace Rebex.Exchange {
    internal class ConversationActionTypeTypeParser {
        public ConversationActionTypeTypeParser() {
        }
        public static ConversationActionTypeType Parse(string value) {
            string text;
            if ((text = value) != null) {
                // The table is built only while the shared field is null, so later calls skip the
                // nine Add calls. Add rejects a repeated key, and the field is set only after all
                // entries are in.
                if (StringSwitchTables.ConversationActionTypeTypeValues == null) {
                    Dictionary<string, int> dictionary = new Dictionary<string, int>(9);
                    dictionary.Add("AlwaysCategorize", 0);
                    dictionary.Add("AlwaysDelete", 1);
                    dictionary.Add("AlwaysMove", 2);
                    dictionary.Add("Delete", 3);
                    dictionary.Add("Move", 4);
                    dictionary.Add("Copy", 5);
                    dictionary.Add("SetReadState", 6);
                    dictionary.Add("SetRetentionPolicy", 7);
                    dictionary.Add("Flag", 8);
                    StringSwitchTables.ConversationActionTypeTypeValues = dictionary;
                }
                // The lookup is case-sensitive. For example, "Move" gives 4 and case 4 returns
                // Move. A new action needs both an entry in the table and a case here.
                if (StringSwitchTables.ConversationActionTypeTypeValues.TryGetValue(text, out int index)) switch (index) {
                        case 0:return ConversationActionTypeType.AlwaysCategorize;
                        case 1:return ConversationActionTypeType.AlwaysDelete;
                        case 2:return ConversationActionTypeType.AlwaysMove;
                        case 3:return ConversationActionTypeType.Delete;
                        case 4:return ConversationActionTypeType.Move;
                        case 5:return ConversationActionTypeType.Copy;
                        case 6:return ConversationActionTypeType.SetReadState;
                        case 7:return ConversationActionTypeType.SetRetentionPolicy;
                        case 8:return ConversationActionTypeType.Flag;
                    }
            }
            throw new System.InvalidOperationException(string.Format("Could not parse string enum value '{0}' to enum type 'ConversationActionTypeType'.", value));
        }
    }
}
