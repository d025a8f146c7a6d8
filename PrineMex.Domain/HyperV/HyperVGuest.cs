/*
 * Scan record for one Hyper-V guest linked to an asset, which renders itself as a GUEST XML
 * fragment made of value attributes.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using Ralvorix.Echo.Client.BL.Scanning.Model;
using PrineMex.Utilities.Strings;

namespace PrineMex.Domain.HyperV
{
    [ComVisible(false)]
    public class HyperVGuest : IScanResult
    {

        #region Properties
        public int Id { get; set; }
        public int AssetId { get; set; }
        public Asset Asset { get; set; }
        public string Name { get; set; }
        public int? EnabledState { get; set; }
        public int? HealthState { get; set; }
        public DateTime LastChanged { get; set; }
        public int? Memory { get; set; }
        public string InstanceId { get; set; }
        #endregion

        #region Class Methods

        /// <summary>
        /// Each field becomes one self-closing element on its own line. String values pass through
        /// MyStrings.XmlEncode, and only InstanceId is trimmed first.
        /// </summary>
        public string ToXml()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<GUEST>");
            sb.AppendLine("<name value=\"" + MyStrings.XmlEncode(Name) + "\"/>");
            // Interpolating a null int? yields empty text, so an unknown state is written as
            // value="".
            sb.AppendLine($"<enabledState value=\"{EnabledState}\"/>");
            sb.AppendLine($"<healthState value=\"{HealthState}\"/>");
            // Invariant-culture date text, so the format does not change with machine locale.
            sb.AppendLine("<lastChanged value=\"" + MyStrings.XmlEncode(LastChanged.ToString(CultureInfo.InvariantCulture)) + "\"/>");
            sb.AppendLine("<instanceId value=\"" + MyStrings.XmlEncode(MyStrings.Trim(InstanceId)) + "\"/>");
            sb.AppendLine("</GUEST>");
            return sb.ToString();
        }

        /// <summary>
        /// Returns Name unchanged, so the result is null when no name is set.
        /// </summary>
        public override string ToString()
        {
            string returnStr = Name;
            return returnStr;
        }

        #endregion
        
        
        /// <summary>
        /// Set independently of AssetId; nothing here keeps the two in step.
        /// </summary>
        public int? GuestAssetId { get; set; }
    }
}
