using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LS.WS.Exclude
{
    /// <summary>
    /// Answer of the ticket page's poll (HelpdeskActions.PollTicket), written as JSON: the ticket's header (subject,
    /// status, flag, age, SLA, client and ticket data), who else edits it or adds a note, and what changed since the
    /// page's last note and schedule (notes, files, schedules, edited and deleted items).
    /// </summary>
    public class JsPollTicket
    {
        public bool Redirect { get; set; }
        public int EditRestriction { get; set; }
        public string EditingUsers { get; set; } = "";
        public int AddingNotes { get; set; }
        public string NoteUsers { get; set; } = "";
        public string Subject { get; set; } = "";
        public string Description { get; set; } = "";
        public string DescriptionEdit { get; set; } = "";
        public int Status { get; set; }
        public string Flag { get; set; } = "";
        public string Age { get; set; } = "";
        public string AgentImg { get; set; } = "";
        public string SLA { get; set; } = "";
        public int Ispersonal { get; set; }
        public DateTime LastUpdate { get; set; }
        public int HistoryCount { get; set; }
        public int TimeWorked { get; set; }
        public string TimeWorkedOn { get; set; } = "";
        public string UpdateText { get; set; } = "";
        public bool AddCCClient { get; set; }
        public string[] ClientData { get; set; }
        public string[] TicketData { get; set; }
        public List<string[]> Lastnotes { get; set; } = new List<string[]>();
        public List<string[]> Lastfiles { get; set; } = new List<string[]>();
        public List<string[]> Lastschedules { get; set; } = new List<string[]>();
        public List<string[]> EditedNotes { get; set; } = new List<string[]>();
        public List<string[]> DeletedAttachments { get; set; } = new List<string[]>();
        public List<string[]> CCusers { get; set; } = new List<string[]>();
        public List<string[]> Subscribers { get; set; } = new List<string[]>();
        public List<string> NotesTimeWorked { get; set; } = new List<string>();
        public List<string> OutsideNotes { get; set; } = new List<string>();
        public List<string> Customfields { get; set; } = new List<string>();
        public List<int> Unsentnotes { get; set; } = new List<int>();

        public string GetJson()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
