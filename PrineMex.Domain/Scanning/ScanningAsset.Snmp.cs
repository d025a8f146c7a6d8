using System.Data;

namespace PrineMex.Domain.Scanning
{
    public partial class ScanningAsset
    {
        /// <summary>The UPS-MIB values of a device that answers them over SNMP (saved in tblUps); null for any other.</summary>
        public UpsSnmpInfo UpsSnmpInfo { get; set; }

        /// <summary>The links to other assets the scan found (saved in tblAssetRelations).</summary>
        public List<Relation> Relations { get; set; } = new List<Relation>();
    }

    /// <summary>
    /// A link between the scanned asset and another stored asset, as tblAssetRelations holds it (Type: the console's
    /// relation type number).
    /// </summary>
    public class Relation
    {
        /// <summary>Which side of the link the scanned asset stands on; Any: either, stored as Child when new.</summary>
        public enum RelationDirection
        {
            Any,
            Child,
            Parent
        }

        public RelationDirection Direction { get; set; }
        public int RelatedAssetId { get; set; }
        public int Type { get; set; }
        public string Comment { get; set; }
    }

    /// <summary>The UPS-MIB (1.3.6.1.2.1.33) values a UPS answers; each fills the tblUps column of its name.</summary>
    public class UpsSnmpInfo
    {
        public string UpsSoftwareVersion { get; set; }
        public string AgentSoftwareVersion { get; set; }
        public string BatteryStatus { get; set; }
        public string SecondsOnBattery { get; set; }
        public string EstimatedMinutesRemaining { get; set; }
        public string EstimatedChargeRemaining { get; set; }
        public string BatteryVoltage { get; set; }
        public string BatteryCurrent { get; set; }
        public string BatteryTemperature { get; set; }
        public string AlarmsPresent { get; set; }

        public void FillDataRow(DataRow row)
        {
            foreach (var property in GetType().GetProperties())
                row[property.Name] = property.GetValue(this) ?? DBNull.Value;
        }
    }
}
