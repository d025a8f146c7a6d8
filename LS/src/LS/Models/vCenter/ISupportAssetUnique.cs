/*
 * Internal vCenter contract for producing a unique identifier string.
 */
namespace LS.Models.vCenter
{
  interface ISupportAssetUnique
  {
    string GetUniqueIdentifier();
  }
}
