using PrineMex.Domain;
using PrineMex.Logging;
using System;

namespace PrineMex.BL.Intune
{
    public partial class IntuneV2Manager
    {
        /// <summary>
        /// The asset of the device's directory object: its Entra ID (Azure AD) device object, else the on-premises AD
        /// computer of the same GUID, as the older Intune scan matches. Null when neither is linked to an asset.
        /// </summary>
        private Asset FindAssetFromAzureAdObjectId(Guid azureAdObjectGuid, Guid intuneId, IDbContext context)
        {
            if (azureAdObjectGuid == Guid.Empty)
            {
                return null;
            }

            var assetId = azureAdObjectRepository.GetAssetIdByDeviceId(azureAdObjectGuid, context) ??
                          adComputerRepository.GetAssetIdByObjectGuid(azureAdObjectGuid, context);

            if (!assetId.HasValue)
            {
                return null;
            }

            LogTrace($"Found matching asset {assetId.Value} of directory object {azureAdObjectGuid} for Intune device {intuneId}.", null, LogLevel.Debug_1);
            return assetRepository.GetAsset(assetId.Value, context);
        }
    }
}
