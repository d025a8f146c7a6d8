/*
 * Scan record for one Hyper-V event log entry. It links the scanned, source and destination hosts
 * and an optional guest, and renders as a HYPERVLOG XML fragment.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Domain.Enums;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.HyperV
{
    [ComVisible(false)]
    public class HyperVLog : IScanResult
    {

        #region Properties
        public int Id { get; set; }
        /// <summary>
        /// Each host link is an optional id paired with its Asset navigation property, and the id
        /// and the object are set separately.
        /// </summary>
        public int? HyperVHostScannedId { get; set; }
        public Asset HyperVHostScanned { get; set; }
        public int? HyperVHostSourceId { get; set; }
        public Asset HyperVHostSource { get; set; }

        public int? HyperVHostDestinationId { get; set; }
        public Asset HyperVHostDestination { get; set; }
        public int? HyperVGuestId { get; set; }
        public HyperVGuest HyperVGuest { get; set; }
        public NtlogMessage NtlogMessage { get; set; }
        public LogAction? Action { get; set; }
        public DateTime EventTimeCreated { get; set; }
        public int EventId { get; set; }
        public int EventLevelId { get; set; }
        public int? EventMessageId { get; set; }
        public DateTime LastChanged { get; set; }

        #endregion

        #region Not Mapped Properties

        /// <summary>
        /// Not mapped, and not written by ToXml, which reads NtlogMessage.Message instead.
        /// </summary>
        [NotMapped]
        public string MessageContent { get; set; }

        #endregion
        #region Class Methods

        /// <summary>
        /// Expects Action and NtlogMessage to be set: casting a null Action throws
        /// InvalidOperationException, and a null NtlogMessage throws NullReferenceException. Host
        /// and guest links are not written.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<HYPERVLOG>");
            // Writes the enum's numeric value, not its name.
            sb.AppendLine($"<action value=\"{(int) Action}\"/>");
            // InvariantCulture keeps the date text the same whatever the machine locale.
            sb.AppendLine("<eventTimeCreated value=\"" + MyStrings.XmlEncode(EventTimeCreated.ToString(CultureInfo.InvariantCulture)) + "\"/>");
            sb.AppendLine($"<eventId value=\"{EventId}\"/>");
            sb.AppendLine($"<eventLevelId value=\"{EventLevelId}\"/>");
            sb.AppendLine("<messageContent value=\"" + MyStrings.XmlEncode(NtlogMessage.Message) + "\"/>");
            sb.AppendLine("</HYPERVLOG>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns empty text for every log entry.
        /// </summary>
        public override string ToString()
        {
            string returnStr = "";
            return returnStr;
        }

        #endregion
        
        
    }
}
