using System.Collections.Generic;

namespace LS.Models.Assets
{
    /// <summary>A row of an asset summary table (AssetPageActions.MakeSummaryRow): the title and value, an explanation and a
    /// warning shown as info balloons, extra labelled values after the value, and the grey background of every other row.</summary>
    public class AssetSummaryRow
    {
        public string Title { get; set; }
        public string Data { get; set; }
        public string Info { get; set; }
        public string Warning { get; set; }
        public bool BackgroundColor { get; set; }
        public Dictionary<string, string> Extras { get; set; } = new Dictionary<string, string>();
    }
}
