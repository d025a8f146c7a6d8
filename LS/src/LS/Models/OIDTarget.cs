/*
 * Describes a device target with its type, make, model, description, icon and list of OIDKey
 * entries, shaped for XmlSerializer. Properties marked XmlIgnore are left out of the XML, and the
 * parameterless constructor lets the serializer create instances.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace LS.Models
{
    public class OIDTarget
    {
        public OIDTarget()
        {
            // Starts with an empty key list. The other constructor stores oidKeys exactly as
            // passed, which can be null.
            OidKeys = new List<OIDKey>();
        }

        public OIDTarget(int targetID, int targetTypeId, string target, string manufacturer, string model, bool enabled, bool deleteOnRescan, string description, List<OIDKey> oidKeys, string icon = "", string targetTypeName = "")
        {
            TargetID = targetID;
            TargetTypeID = targetTypeId;
            Target = target;
            Manufacturer = manufacturer;
            Model = model;
            Enabled = enabled;
            DeleteOnRescan = deleteOnRescan;
            Description = description;
            OidKeys = oidKeys;
            Icon = icon;
            TargetTypeName = targetTypeName;

        }

        /// <summary>
        /// TargetID, Enabled and DeleteOnRescan are not written to XML, so after reading back from
        /// XML they hold 0 and false.
        /// </summary>
        [XmlIgnore]
        public int TargetID { get; set; }
        public int TargetTypeID { get; set; }
        public string Target { get; set; }
        public string Manufacturer { get; set; }
        public string Model { get; set; }
         [XmlIgnore]
        public bool Enabled { get; set; }
         [XmlIgnore]
        public bool DeleteOnRescan { get; set; }
        public string Description { get; set; }
        public string Icon { get; set; }
        public string TargetTypeName { get; set; }
        public List<OIDKey> OidKeys { get; set; }

    }
}
