using System.Runtime.InteropServices;

namespace PrineMex.Domain.Helpdesk
{
    /// <summary>
    /// The email template text chosen for a ticket mail, and whether the English text was used.
    /// </summary>
    [ComVisible(false)]
    public class FilteredTemplate
    {
        public string Text { get; set; } = string.Empty;
        public bool ForcedEnglish { get; set; }
        public bool AddNoteHistory { get; set; }
    }
}
