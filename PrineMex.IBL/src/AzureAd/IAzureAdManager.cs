/*
 * Declares Azure AD processing with a credential list against a target, saving results and
 * containers, and per-asset rescans that take a DateTime. It also declares parameterless refresh
 * and removal passes, and device deletion by a list of asset ids.
 */
using PrineMex.Domain;
using PrineMex.Domain.AzureAd;
using System;
using System.Collections.Generic;

namespace PrineMex.IBL.AzureAd
{
    public interface IAzureAdManager
    {
        void ProcessAzureAd(List<SystemCredential> credentials, AzureAdScanningTarget target);
        void Save(AzureAdScanResult scanResult, AzureAdScanningTarget target);
        void SaveContainers(AzureAdScanResult scanResult);
        void RescanAsset(int assetId, DateTime databaseTime);
        void RefreshAzureAdUserDetails();
        void RemoveNotFoundAzureAdUsers();
        void RemoveNotFoundAzureAdGroups();
        void RemoveDisabledAzureAdUsers();
        void DeleteAzureAdDevices(List<int> assetIds);
    }
}
