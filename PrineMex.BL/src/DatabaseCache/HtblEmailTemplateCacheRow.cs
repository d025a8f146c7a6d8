/*
 * Holds one template or translation row for the template cache. Its Id is not read from the
 * database. Instead it is a hash of ticket type, ticket state, reply type, priority and language,
 * so rows that differ only in language get different keys.
 */
using PrineMex.Utilities.Caching;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailTemplateCacheRow : ICachedData<int>
    {
        private int _id;
        public int Id { get => _id; }
        public int TicketTypeId;
        public int TicketStateId;
        public int ReplyType;
        public int Priority;
        public int Language;
        public string Text;
        public string TranslatedText;
        public bool AddNoteHistory;

        public HtblEmailTemplateCacheRow(int ticketTypeId, int ticketStateId, int replyType, int priority, int language, string text, string translatedText, bool addnotehistory)
        {
            // Wrapping multiply-add: seed 23, then hash*31 plus each key. With all five keys at
            // zero, Id is 23*31^5 = 658470473. Text fields do not affect Id, and distinct key sets
            // can collide.
            unchecked
            {
                var hash = 23;
                hash = hash * 31 + ticketTypeId;
                hash = hash * 31 + ticketStateId;
                hash = hash * 31 + replyType;
                hash = hash * 31 + priority;
                hash = hash * 31 + language;

                SetId(hash);
            }

            TicketTypeId = ticketTypeId;
            TicketStateId = ticketStateId;
            ReplyType = replyType;
            Priority = priority;
            Language = language;
            Text = text;
            TranslatedText = translatedText;
            AddNoteHistory = addnotehistory;
        }
        private void SetId(int hash)
        {
            _id = hash;
        }
    }
}
