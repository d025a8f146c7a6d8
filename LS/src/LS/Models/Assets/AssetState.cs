using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LS.Models.Assets
{
    /// <summary>An asset state of tblState (e.g. Active), the state editor's choice on the all-assets page.</summary>
    public class AssetState
    {
        public int State { get; set; }
        public string StateName { get; set; }

        public static List<AssetState> FromTable(DataTable states)
        {
            return states.AsEnumerable().Select(r => new AssetState { State = Utils.FixDbNull<int>(r["State"]), StateName = Utils.FixDbNull<string>(r["Statename"]) ?? "" }).ToList();
        }
    }

    /// <summary>A custom asset field of tsysCustomNames (Customname is tblAssetCustom's column, e.g. Custom3).</summary>
    public class CustomField
    {
        public string CustomName { get; set; }
        public string DisplayName { get; set; }
        public string Type { get; set; }
        public string Values { get; set; }

        /// <summary>The fields in their column's order (Custom2 before Custom10), as the grid's rows give them.</summary>
        public static List<CustomField> FromTable(DataTable fields)
        {
            return fields.AsEnumerable()
                .Select(r => new CustomField
                {
                    CustomName = Utils.FixDbNull<string>(r["Customname"]) ?? "",
                    DisplayName = Utils.FixDbNull<string>(r["Displayname"]) ?? "",
                    Type = Utils.FixDbNull<string>(r["Type"]) ?? "",
                    Values = Utils.FixDbNull<string>(r["Values"]) ?? ""
                })
                .OrderBy(f => int.TryParse(f.CustomName.Replace("Custom", ""), out int n) ? n : int.MaxValue).ToList();
        }
    }
}
