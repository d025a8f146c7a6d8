/*
 * Pairs a map of field names to values with a list of AssetInfo entries and a CloudId; OnPremId is
 * fixed at 0, not null.
 */
using System.Collections.Generic;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public class AssetMassEditDto : ICloudDto
    {
        public Dictionary<string, object> SetFields { get; set; }
        public List<AssetInfo> AssetList { get; set; }
        public long? OnPremId => 0;
        public string CloudId { get; set; }
    }
}
