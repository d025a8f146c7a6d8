/*
 * Represents one ActiveX control reported by a scan and renders it as four self-closing XML
 * elements. Each property is passed through Trimm and then XMLEncode before it goes into the value
 * attribute.
 */
using System.Text;
using Ralvorix.Echo.Client.Tools;

namespace Ralvorix.Echo.Client.BL.Scanning.Model
{
    public class ActiveXInfo:IScanResult
    {
        public string Control { get; set; }
        public string CodeBase { get; set; }
        public string Info { get; set; }
        public string Osd { get; set; }

        /// <summary>
        /// Returns a fragment with no root element. XmlGenerator wraps it in a numbered item
        /// element inside the IEACTIVEX section.
        /// </summary>
        public string ToXml()
        {
            var output = new StringBuilder();
            output.AppendLine("<Control value=\"" + Control.Trimm().XMLEncode() + "\"/>");
            output.AppendLine("<Codebase value=\"" + CodeBase.Trimm().XMLEncode() + "\"/>");
            output.AppendLine("<INF value=\"" + Info.Trimm().XMLEncode() + "\"/>");
            output.AppendLine("<OSD value=\"" + Osd.Trimm().XMLEncode() + "\"/>");
            return output.ToString();
        }
    }
}
