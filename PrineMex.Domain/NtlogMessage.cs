/*
 * Entity holding one event-log message text with an integer Id and a Hash.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class NtlogMessage : IEntity
    {
        public int Id { get; set; }

        public string Hash { get; set; }

        public string Message { get; set; }
    }
}
