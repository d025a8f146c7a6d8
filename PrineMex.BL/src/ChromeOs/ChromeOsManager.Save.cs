using Ralvorix.EF.Toolkit;
using PrineMex.Domain;
using PrineMex.Domain.Enums;
using PrineMex.Logging;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Strings;

namespace PrineMex.BL.ChromeOs;

/// <summary>
/// The part of ChromeOsManager that stores scanned devices (its callers: the rescan, the JSON and file imports), with
/// the helpers of ChromeOsManager.cs: each device is matched to an asset (by its stored device id, else its MAC
/// addresses), the asset is created or updated, takes its user from the latest recent user's e-mail and the Chrome OS
/// scan's marks, and the device's row replaces the one stored for it.
/// </summary>
public sealed partial class ChromeOsManager
{
    /// <summary>
    /// Imported devices are saved as one batch of a scan; who asked for the scan changes nothing in the save.
    /// </summary>
    public bool HandleScanResult(List<Domain.ChromeOs.ChromeOs> chromeOsDevices, bool scanFromTimeConstraint, bool scanRequestedByUser)
    {
        return SaveChromeOsDevices(new[] { chromeOsDevices });
    }

    public bool SaveChromeOsDevices(IEnumerable<List<Domain.ChromeOs.ChromeOs>> chromeOsDevices, Action<Asset, IDbContext> actionOnAsset = null)
    {
        try
        {
            var emailDictionary = new Dictionary<string, UserIdentity>(StringComparer.OrdinalIgnoreCase);
            var activate = scanConfig.MakeActiveIndirect(ScannedBy.Abi, true);
            foreach (var batch in chromeOsDevices)
            {
                if (batch == null || batch.Count == 0)
                {
                    continue;
                }

                using var contextManager = new ContextManager(dbContextFactory);
                var context = contextManager.Context;
                var date = dateTimeService.GetDatabaseDateTime();
                var chromeOsAssetIds = chromeOsRepository.GetAllChromeOsByDeviceIds(batch.Select(x => x.DeviceId).ToList(), context)
                    .GroupBy(x => x.DeviceId)
                    .ToDictionary(x => x.Key, x => x.First().AssetId);
                var newAssets = new List<Asset>();

                foreach (var chromeOs in batch.Where(x => !string.IsNullOrEmpty(x?.DeviceId)))
                {
                    var possibleAsset = GetAssetBasedOnId(chromeOsAssetIds, chromeOs, context);
                    var asset = UpdateAssetData(possibleAsset, () => CreateNewChromeOsAsset(chromeOs, possibleAsset?.AssetUnique, date, context),
                        possibleAsset?.AssetUnique, context, activate, date);
                    UpdateAssetVariables(asset, date);
                    chromeOs.Asset = asset;
                    HandleAssets(emailDictionary, chromeOs);

                    if (asset.Id == 0)
                    {
                        context.Set<Asset>().Add(asset);
                        newAssets.Add(asset);
                    }
                    else
                    {
                        context.Edit(asset);
                    }

                    context.SaveChanges();

                    var stored = chromeOsRepository.GetChromeOsByDeviceId(chromeOs.DeviceId, FetchType.None, context);
                    if (stored != null)
                    {
                        context.Set<Domain.ChromeOs.ChromeOs>().Remove(stored);
                    }

                    chromeOs.Id = 0;
                    chromeOs.AssetId = asset.Id;
                    UpdateLastChanged(date, chromeOs);
                    context.Set<Domain.ChromeOs.ChromeOs>().Add(chromeOs);
                    context.SaveChanges();

                    var macs = new[] { chromeOs.MacAddress, chromeOs.EthernetMacAddress }.Where(mac => !string.IsNullOrEmpty(mac)).ToList();
                    assetMacAddressRepository.MarkLastSeenByScanType(macs, ScannedBy.Abi, true, context);
                    indirectScanRepository.AddOrUpdateAndSave(asset.Id, ScannedBy.Abi, context, date);
                    actionOnAsset?.Invoke(asset, context);
                    WriteLog($"Saved Chrome OS device {chromeOs.DeviceId} as asset {asset.Id}");
                }

                if (newAssets.Count > 0 && assetGroupRepository.GetAssetGroupById(0, context) != null)
                {
                    UpdateAssetGroup(newAssets, context);
                }

                contextManager.SaveChanges();
            }

            return true;
        }
        catch (Exception ex)
        {
            WriteLog("Failed to save the Chrome OS devices", ex, LogLevel.Error);
            return false;
        }
    }
}

/// <summary>
/// A stored credential in the form the Chrome OS rescan reads it: its kind's name (a Chrome OS credential is a
/// <see cref="ChromeOsCredential"/>), its user and its service account key.
/// </summary>
internal class GeneratedCredential
{
    public string EtypeName { get; init; }

    public string Username { get; init; }

    public string JsonKey { get; init; }
}

internal sealed class ChromeOsCredential : GeneratedCredential
{
}

internal static class GeneratedCredentialExtensions
{
    public static GeneratedCredential ToGenerated(this ICredential credential)
    {
        if (credential == null)
        {
            return null;
        }

        return credential.Type == CredentialType.ChromeOs
            ? new ChromeOsCredential { EtypeName = nameof(ChromeOsCredential), Username = credential.Username, JsonKey = credential.JsonKey.SecureStringToString() }
            : new GeneratedCredential { EtypeName = credential.Type + "Credential", Username = credential.Username, JsonKey = credential.JsonKey.SecureStringToString() };
    }
}
