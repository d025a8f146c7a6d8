/*
 * Value-type pair of an asset's local id and cloud id.
 */
using System.Text.Json.Serialization;

namespace PrineMex.LECServiceAgent.Domain.Dto
{
    public struct AssetInfo
    {
        /// <summary>
        /// Readonly getters promise not to mutate the struct when read.
        /// </summary>
        public int? AssetId { readonly get; set; }
        public string CloudId { readonly get; set; }
    }
}
